/*
 * Processes the reply to rejecting a join request. SetData keeps the target account and result. On
 * result zero, Update removes that account's request from the guild manager and, when the story
 * level shows the guild menu's Info part, from the request panel. Nonzero results only log.
 */
using UnityEngine;

public class fcGM_Net_RejectRequestToJoinGuildAck : fcGameMessage
{
	//

	private ulong	_ulAccount_No;
	private int		_iResult;
	private string	_strName;
	//

	#region Constructor

	public fcGM_Net_RejectRequestToJoinGuildAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.RejectRequestToJoinGuildAck Get = new IxlaBex.RejectRequestToJoinGuildAck();
		Get.ByteToPacket(pData);
		
		_ulAccount_No = (ulong)Get.target_account_no;
		_iResult = Get.result;
	}
	
	#endregion

	//

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_RejectRequestToJoinGuildAck", "None");

		if(_iResult == 0) {
			fcSingleton<fcGuildManager>.Instance.RemoveRequestData(_ulAccount_No);
			
			if(Application.loadedLevel == (int)fcE_SCENE.StoryLevel && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_MC.eGuild && fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_GuildPart.Info) {
				fcUIManager.m_GuildUI.p_scGuildInfo.p_scGuildRequestPanel.RemoveRequest(_ulAccount_No);
			}
		}

		return false;
	}

	#endregion
}
