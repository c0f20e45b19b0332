
public class fcGM_Net_UpgradeAccountAck : fcGameMessage
{
	private int _iResult;

	public fcGM_Net_UpgradeAccountAck()
	{
	}
	public override void SetData(byte[] pData)
	{
#if _DEV_LOG
		fcDebug.Log("_NET_RECV_ : fcGM_Net_UpgradeAccountAck ");
#endif
        IxlaBex.UpgradeAccountAck packet = new IxlaBex.UpgradeAccountAck();
        packet.ByteToPacket(pData);
		_iResult = packet.result;
	}
	public override bool Update()
	{
		if( _iResult == 0 )
		{
			fcSingleton<fcUserConfig>.Instance.SaveFacebookLogin(true);
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FB_Upgrade_Account_Success"), fcE_MESSAGEBOX_TYPE.OK, _Logout);
		}
		//게스트 이미 계정이 있음.
		else if(_iResult == 3)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ERROR_REGIST"), fcE_MESSAGEBOX_TYPE.OK);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FB_Upgrade_Account_Fail"), fcE_MESSAGEBOX_TYPE.OK);
		}
		return false;
	}

	void _Logout(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		fcSingleton<fcGameManager>.Instance.Logout();
	}
}
