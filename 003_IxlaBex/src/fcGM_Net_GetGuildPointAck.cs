/// <summary>
/// Records a guild point amount: SetData reads acquire_guild_point, and Update stores it in
/// m_ResultGuildPoint and passes it to UpdateGuildPoint.
/// </summary>
public class fcGM_Net_GetGuildPointAck : fcGameMessage
{
	//

	int _iGuildPoint = 0;

	//

	#region Constructor

	public fcGM_Net_GetGuildPointAck()
	{
	}

	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.GetGuildPointAck Get = new IxlaBex.GetGuildPointAck();
		Get.ByteToPacket(pData);

		_iGuildPoint = Get.acquire_guild_point;
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_GetGuildPointAck", "None");

		fcSingleton<fcGuildManager>.Instance.m_ResultGuildPoint = _iGuildPoint;		
		// The same value is written to the field and handed to the manager's update call.
		fcSingleton<fcGuildManager>.Instance.UpdateGuildPoint(_iGuildPoint);

		return false;
	}

	#endregion
}
