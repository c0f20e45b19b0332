/*
 * Rebuilds the guild manager's list of join requests. SetData clears the list and adds one record
 * (account number, converted name, level) per non-null entry. Update then refreshes the request
 * list on the guild info screen when the story level shows the guild menu's Info part.
 */
using UnityEngine;

public class fcGM_Net_GetRequestsToJoinGuildAck : fcGameMessage
{
	//

	public int	m_iRequest_Count;
	
	//

	#region Constructor

	public fcGM_Net_GetRequestsToJoinGuildAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.GetRequestsToJoinGuildAck Get = new IxlaBex.GetRequestsToJoinGuildAck();
		Get.ByteToPacket(pData);
		fcSingleton<fcGuildManager>.Instance.GuildRequestReset();

		// Kept in a public field; it holds request_count from the most recent SetData, null slots
		// included.
		m_iRequest_Count = Get.request_count;

		for(int i = 0; i < m_iRequest_Count; ++i) {
			
			if(Get.requests[i] == null) {
				continue;
				}

			fcSingleton<fcGuildManager>.Instance.AddGuildRequestData(new fcUIM_Guild_RequestData((ulong)Get.requests[i].account_no, fcNetManager.ConvertString(Get.requests[i].name), Get.requests[i].level));
		}
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_GetRequestsToJoinGuildAck", "None");
		 
		if(fcUIManager.m_GuildUI != null && Application.loadedLevel == (int)fcE_SCENE.StoryLevel) {
			if( fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_MC.eGuild && fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_GuildPart.Info) {
				fcUIManager.m_GuildUI.p_scGuildInfo.UpdateGuildRequest();
			}
		}
		return false;
	}
	
	#endregion
}
