using System;

public class fcGM_Net_UnregisterAccountAck : fcGameMessage
{
	private int _iResult;

	public fcGM_Net_UnregisterAccountAck()
	{
	}
	public override void SetData(byte[] pData)
	{
#if _DEV_LOG
		fcDebug.Log("_NET_RECV_ : fcGM_Net_UnregisterAccountAck ");
#endif

        IxlaBex.UnregisterAccountAck packet = new IxlaBex.UnregisterAccountAck();
        packet.ByteToPacket(pData);
		_iResult = packet.result;
	}
	public override bool Update()
	{
		if( _iResult == 0 )
		{
			fcSingleton<fcUserConfig>.Instance.ResetLastServerName();
			if(fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.KAKAO)
			{
				fcSingleton<fcKakaoManager>.Instance.Unregister();
				fcSingleton<fcGameManager>.Instance.Logout();
			}
			else if(fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.GLOBAL)
			{
				fcFacebookManager.Instance.LogoutFacebook();
				fcSingleton<fcGameManager>.Instance.Logout();
			}
			else
				fcSingleton<fcGameManager>.Instance.Logout();
			fcSingleton<fcUIManager>.Instance.p_scOptionUI.SetShow(false);

		}
		else
		{
			switch(_iResult)
            {
			case 11:
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Unregister_Error_Guild_2"), fcE_MESSAGEBOX_TYPE.OK);
				break;
			default:
				string MessageString = fcSingleton<fcGameText>.Instance.GetText("LOGIN_UNKNOWN_ERROR");
				MessageString = MessageString.Replace("{Error}", "5:" + _iResult);
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(MessageString, fcE_MESSAGEBOX_TYPE.OK);
				break;
			}
		}
		return false;
	}
}
