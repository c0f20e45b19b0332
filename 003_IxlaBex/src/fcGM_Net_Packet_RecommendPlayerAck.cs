/// <summary>
/// Applies the server's answer to registering a recommending player. SetData stores the result code
/// and the resulting reward carat total, and Update branches on them. With result 0, a positive
/// total shows the gain, stores the total, closes the input UI and hides the recommend button. A
/// total of 0 also closes the input and hides the button, and flags coupon input. A negative total
/// sets m_bRecommendPerson. Results 1 and 3 show their own boxes; any other result shows a generic
/// failure box.
/// </summary>
public class fcGM_Net_Packet_RecommendPlayerAck : fcGameMessage
{
	private int _result;

	private int _iResultCarat_Reward;

	public override void SetData(byte[] pData)
	{
		IxlaBex.RecommendPlayerAck recommendPlayerAck = new IxlaBex.RecommendPlayerAck();
		recommendPlayerAck.ByteToPacket(pData);
		this._result = recommendPlayerAck.result;
		this._iResultCarat_Reward = recommendPlayerAck.result_carat;
	}

	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_Packet_RecommendPlayerAck", "None");
		if (this._result == 0)
		{
			if (this._iResultCarat_Reward > 0)
			{
				// The gain is the new total minus the stored one, so it must be computed before
				// the next line overwrites it; for example, 150 received with 100 stored shows 50.
				fcUIManager.m_MainUI.ResultInvitePlayer(this._iResultCarat_Reward - fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward);
				fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = this._iResultCarat_Reward;
				fcUIManager.m_InfoUI.SetCarat();
				fcSingleton<fcUIManager>.Instance.CloseInputUI();
				fcSingleton<fcPlayerInfo>.Instance.m_bRecommendPerson = false;
				fcSingleton<fcUIManager>.Instance.p_scOptionUI.ShowBtnRecommendPlayer(false);
			}
			else if (this._iResultCarat_Reward == 0)
			{
				fcSingleton<fcUIManager>.Instance.CloseInputUI();
				fcSingleton<fcPlayerInfo>.Instance.m_bRecommendPerson = false;
				fcSingleton<fcPlayerInfo>.Instance.m_bRecommendInputCoupon = true;
				fcSingleton<fcUIManager>.Instance.p_scOptionUI.ShowBtnRecommendPlayer(false);
			}
			else
			{
				fcSingleton<fcPlayerInfo>.Instance.m_bRecommendPerson = true;
			}
		}
		else if (this._result == 1)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Friend_NotSearchFriend"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		}
		else if (this._result == 3)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("AlreadyRegistInvitePlayer"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		}
		return false;
	}
}
