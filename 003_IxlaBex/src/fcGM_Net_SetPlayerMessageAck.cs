/// <summary>
/// Reports the outcome of saving the player's message. SetData keeps the result code. In Update, a
/// nonzero result restores m_strTodayMessage from m_strOldTodayMessage and shows a failure box. A
/// result of 0 shows a success box and keeps the new message.
/// </summary>
public class fcGM_Net_SetPlayerMessageAck : fcGameMessage
{
	private int _result;

	public override void SetData(byte[] pData)
	{
		IxlaBex.SetPlayerMessageAck setPlayerMessageAck = new IxlaBex.SetPlayerMessageAck();
		setPlayerMessageAck.ByteToPacket(pData);
		this._result = setPlayerMessageAck.result;
		fcDebug.Log("_NET_RECV_ : fcGM_Net_SetPlayerMessageAck", "None");
	}

	public override bool Update()
	{
		if (this._result != 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_strTodayMessage = fcSingleton<fcPlayerInfo>.Instance.m_strOldTodayMessage;
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			return false;
		}
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("SuccessRegistMsg"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		return false;
	}
}
