/// <summary>
/// Copies the guild info carried by this reply into the guild manager's m_cRequestGuildInfo record.
/// SetData first turns the notice, name, master name and introduction into strings with
/// fcNetManager.ConvertString. It then passes them, together with the guild number, level, member
/// count, join type and point, to SetGuildInfo. Update only logs.
/// </summary>
public class fcGM_Net_GetGuildInfoRequestedToJoinAck : fcGameMessage
{
	//

	#region Constructor

	public fcGM_Net_GetGuildInfoRequestedToJoinAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.GetGuildInfoRequestedToJoinAck Get = new IxlaBex.GetGuildInfoRequestedToJoinAck();
		Get.ByteToPacket(pData);

		string strNotice = fcNetManager.ConvertString(Get.guild_info.notice);
		string strName = fcNetManager.ConvertString(Get.guild_info.public_info.name);
		string strMasterName = fcNetManager.ConvertString(Get.guild_info.public_info.master_name);
		string strIntroduction = fcNetManager.ConvertString(Get.guild_info.public_info.introduction);
		
		// The guild number arrives signed and is cast to ulong before it is stored.
		fcSingleton<fcGuildManager>.Instance.m_cRequestGuildInfo.SetGuildInfo(strNotice, (ulong)Get.guild_info.public_info.no, strName, Get.guild_info.public_info.level, Get.guild_info.public_info.member_count, strMasterName, strIntroduction, Get.guild_info.public_info.join_type, Get.guild_info.point);
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_GetGuildInfoRequestedToJoinAck", "None");

		return false;
	}

	#endregion
}
