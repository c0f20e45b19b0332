/// <summary>
/// Copies the guild tags from the reply into the guild manager's m_strGuildTags; Update only logs.
/// </summary>
public class fcGM_Net_GetGuildTagsAck : fcGameMessage
{
	//

	#region Constructor

	public fcGM_Net_GetGuildTagsAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.GetGuildTagsAck Get = new IxlaBex.GetGuildTagsAck();
		Get.ByteToPacket(pData);
		
		// Fills every index below fcE_GUILD_TAG.Max, converting each packet tag with
		// ConvertString.
		for(int i = 0; i < (int)fcE_GUILD_TAG.Max; ++i) {
			fcSingleton<fcGuildManager>.Instance.m_strGuildTags[i] = fcNetManager.ConvertString(Get.tags[i]);
		}
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_GetGuildTagsAck", "None");
		 
		return false;
	}

	#endregion
}
