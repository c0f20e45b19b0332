/*
 * Decodes the reply to accepting a join request into a target account number and a result code.
 * Update acts on that code: some codes drop the account's pending request from the guild manager
 * and, if the guild info screen is open, from its request panel; the rest raise a message box.
 * SetData must run before Update, because Update only reads the two fields that SetData fills.
 */
using UnityEngine;

public class fcGM_Net_AcceptRequestToJoinGuildAck : fcGameMessage
{
	//

	private ulong	_ulAccount_No;
	private int		_iResult;

	//

	#region Constructor

	public fcGM_Net_AcceptRequestToJoinGuildAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.AcceptRequestToJoinGuildAck Get = new IxlaBex.AcceptRequestToJoinGuildAck();
		Get.ByteToPacket(pData);
		
		// Cast to ulong, the type that both RemoveRequestData and RemoveRequest receive.
		_ulAccount_No = (ulong)Get.target_account_no;
		_iResult = Get.result;
	}
	
	#endregion

	//

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_AcceptRequestToJoinGuildAck", "None");

		switch(_iResult)
		{
		// Codes 0, 2 and 3 share the removal path. Code 9 gets its own text, and every other code
		// falls to the generic failure box.
		case 0:
		case 2:
		case 3:
			fcSingleton<fcGuildManager>.Instance.RemoveRequestData(_ulAccount_No);
			
			// The panel is touched only when the story level is loaded and the guild menu is on
			// its Info part, so no other screen's UI is reached.
			if(Application.loadedLevel == (int)fcE_SCENE.StoryLevel && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_MC.eGuild && fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_GuildPart.Info)
			{
				fcUIManager.m_GuildUI.p_scGuildInfo.p_scGuildRequestPanel.RemoveRequest(_ulAccount_No);
			}
			
			fcSingleton<fcGuildManager>.Instance.RemoveRequestData(_ulAccount_No);
			break;
		case 9:
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_JoinRequest_Faile_Max"), fcE_MESSAGEBOX_TYPE.OK);
			break;
		default:
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
			break;
		}

		return false;
	}

	#endregion
}
