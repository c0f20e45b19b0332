/// <summary>
/// Reports the outcome of editing the guild notice. Result 0 calls ModifyGuildNoticeAck on the
/// guild info view and shows the registered text. Result 20 shows the wrong-message text, and every
/// other code only logs.
/// </summary>
public class fcGM_Net_ModifyGuildNoticeAck : fcGameMessage
{
	//

	private int _iResult;
	
	//

	#region Constructor

	public fcGM_Net_ModifyGuildNoticeAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.SetGuildNoticeAck Get = new IxlaBex.SetGuildNoticeAck();
		Get.ByteToPacket(pData);
		_iResult = Get.result;
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_ModifyGuildNoticeAck", "None");
		
		if(_iResult == 0) {
			fcUIManager.m_GuildUI.p_scGuildInfo.ModifyGuildNoticeAck();
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("SuccessRegistMsg"), fcE_MESSAGEBOX_TYPE.OK);
		} else if(_iResult == 20) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_Wrong_Message"), fcE_MESSAGEBOX_TYPE.OK);
		}

		return false;
	}

	#endregion
}
