/// <summary>
/// Acts on this acknowledgement according to the loaded scene index; SetData only parses and logs
/// the packet. In scene 4 or 8, Update closes the battle scene and goes to the main loading scene.
/// In scene 2, a nonzero m_FriendPVPPublisher_no makes Update show a cancelable waiting box, send a
/// PVP request with the stored battle name, and then clear both values. Otherwise it runs the login
/// purchase check. Other scenes do nothing.
/// </summary>
public class fcGM_Net_ActiveMainSceneAck : fcGameMessage
{
	public override void SetData(byte[] pData)
	{
		IxlaBex.ActiveMainSceneAck activeMainSceneAck = new IxlaBex.ActiveMainSceneAck();
		activeMainSceneAck.ByteToPacket(pData);
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ActiveMainSceneAck ", "None");
	}

	public override bool Update()
	{
		if (UnityEngine.Application.loadedLevel == 4 || UnityEngine.Application.loadedLevel == 8)
		{
			fcUIManager.m_BattleUI.CloseBattleScene();
			fcSingleton<fcGameManager>.Instance.GoToMainLoadingScene();
		}
		else if (UnityEngine.Application.loadedLevel == 2)
		{
			if (fcSingleton<fcNetManager>.Instance.m_FriendPVPPublisher_no != 0L)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("WAIT_PVP_PLAYER"), fcE_MESSAGEBOX_TYPE.CANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(this._WaitBattlePlayer), 0f, false, false);
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_RequestPVPReq(fcSingleton<fcPlayerInfo>.Instance.m_strBattleName);
				fcSingleton<fcPlayerInfo>.Instance.m_strBattleName = string.Empty;
				fcSingleton<fcNetManager>.Instance.m_FriendPVPPublisher_no = 0L;
			}
			else
			{
				fcSingleton<fcInAppBillingManager>.Instance.CheckPurchase(fcE_Billing_CheckType.Login_Game);
			}
		}
		return false;
	}

	/// <summary>
	/// Cancelling the waiting box sends a PVP cancel request; any other confirm type is ignored.
	/// </summary>
	private void _WaitBattlePlayer(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL)
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_RequestPVPCancelReq();
		}
	}
}
