/*
 * Processes the reply to expelling a member. SetData keeps the result and target account. On
 * result zero, Update removes that member from the guild manager and, if the story level shows the
 * guild menu's Management part, from the management panel. Any other result does nothing beyond
 * the log.
 */
using UnityEngine;

public class fcGM_Net_ExpelFromGuildAck : fcGameMessage
{
	//

	private int		_iResult;
	private long	_lAccount_No;

	//

	#region Constructor

	public fcGM_Net_ExpelFromGuildAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.ExpelFromGuildAck Get = new IxlaBex.ExpelFromGuildAck();
		Get.ByteToPacket(pData);

		_iResult = Get.result;
		_lAccount_No = Get.target_account_no;
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_ExpelFromGuildAck", "None");

		if(_iResult == 0) {
			// The account is stored as long and cast to ulong here and in the panel call.
			fcSingleton<fcGuildManager>.Instance.RemoveGuildMemberData((ulong)_lAccount_No);
			
			if(Application.loadedLevel == (int)fcE_SCENE.StoryLevel && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_MC.eGuild && fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_GuildPart.Management) {
				fcUIManager.m_GuildUI.p_scGuildInfo.p_scGuildManagementPanel.RemoveMember((ulong)_lAccount_No);
			}
		}

		return false;
	}

	#endregion
}
