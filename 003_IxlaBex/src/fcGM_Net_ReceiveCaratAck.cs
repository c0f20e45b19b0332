/*
 * Applies a carat collection from the server and reports it. SetData reads the result, the new
 * reward carat total and the next receive time. On a nonzero result, Update only shows a failure
 * box. On success it stores the total, refreshes the carat display, sets the next provide time and
 * shows a message with {Carat}, {hour} and {minute} filled in. It then updates the main UI and, if
 * present, its mine panel.
 */
using System;

public class fcGM_Net_ReceiveCaratAck : fcGameMessage
{
	private int _iResult;

	private int _iResultCarat_Reward;

	private ulong _iNextProvideCaratTime;

	public override void SetData(byte[] pData)
	{
		IxlaBex.ReceiveCaratAck receiveCaratAck = new IxlaBex.ReceiveCaratAck();
		receiveCaratAck.ByteToPacket(pData);
		this._iResult = receiveCaratAck.result;
		this._iResultCarat_Reward = receiveCaratAck.result_carat;
		this._iNextProvideCaratTime = (ulong)receiveCaratAck.next_receive_time;
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ReceiveCaratAck", "None");
	}

	public override bool Update()
	{
		if (this._iResult != 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			return false;
		}
		// The carat in the message comes from the per-level value for the player's level, not from
		// the received total.
		int mineCaratByLevel = fcSingleton<fcDataManager>.Instance.m_OtherData.GetMineCaratByLevel(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel);
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = this._iResultCarat_Reward;
		fcUIManager.m_InfoUI.SetCarat();
		fcSingleton<fcPlayerInfo>.Instance.SetNextProvideCaratTime((int)this._iNextProvideCaratTime);
		string text = fcSingleton<fcGameText>.Instance.GetText("ProvideCarat");
		// The wait runs from now to the time set just above, so SetNextProvideCaratTime must come
		// first. Only the Hours and Minutes parts are used, so 1 day 2 hours 5 minutes shows as 2
		// and 5.
		TimeSpan timeSpan = fcSingleton<fcPlayerInfo>.Instance.m_dtNextProvideCarat - DateTime.Now;
		text = text.Replace("{Carat}", mineCaratByLevel.ToString());
		text = text.Replace("{hour}", timeSpan.Hours.ToString());
		text = text.Replace("{minute}", timeSpan.Minutes.ToString());
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		fcUIManager.m_MainUI.UpdateUI();
		if (fcUIManager.m_MainUI.p_scMainMine != null)
		{
			fcUIManager.m_MainUI.p_scMainMine.UpdateUI();
		}
		return false;
	}
}
