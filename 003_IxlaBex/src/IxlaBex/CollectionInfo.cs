namespace IxlaBex
{
	/// <summary>
	/// Values of a hero's collection flag (CollectionInfoAck.collection): 2 is a master.
	/// </summary>
	public class CollectionInfo
	{
		public enum COLLECTION_INFO
		{
			COLLECTION_INFO_MASTER = 2,
		}
	}
}
