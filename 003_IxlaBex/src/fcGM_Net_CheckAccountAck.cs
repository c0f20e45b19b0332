using System;

public class fcGM_Net_CheckAccountAck : fcGameMessage
{
	private int  _iResult;
	private long _publisherNo;
	private uint _certified_key;

	public fcGM_Net_CheckAccountAck()
    {
    }
    public override void SetData(byte[] pData)
    {
#if _DEV_LOG
		fcDebug.Log("_NET_RECV_ : fcGM_Net_CheckAccountAck ");
#endif
        IxlaBex.CheckAccountAck packet = new IxlaBex.CheckAccountAck();
        packet.ByteToPacket(pData);
        _iResult      = (int)packet.result;
        _publisherNo  = packet.publisher_no;
        _certified_key	= packet.certified_key;
	}
    public override bool Update()
    {
		fcSingleton<fcPlayerInfo>.Instance.m_ulHeroAwakeningNo = 0;

        if (_iResult == 0)
        {
			fcSingleton<fcUserConfig>.Instance.SaveCertifiedKey(_certified_key);
			fcSingleton<fcUserConfig>.Instance.SavePublisherNo(_publisherNo);

			fcSingleton<fcPlayerInfo>.Instance.m_strPublisherID = _publisherNo.ToString();

			fcSingleton<fcGuildManager>.Instance.Reset();
			IxlaBex.GetGatewayInfoReq netPacket = new IxlaBex.GetGatewayInfoReq();
			netPacket.publisher_no = _publisherNo;

			if (fcSingleton<fcNetManager>.Instance.m_eConnectServerType == fcE_CONNECT_SERVER_TYPE.LoadBalancer_Other)
				netPacket.new_gateway = 1;
			else if (fcSingleton<fcNetManager>.Instance.m_eConnectServerType == fcE_CONNECT_SERVER_TYPE.LoadBalancer_PVP &&
				fcSingleton<fcNetManager>.Instance.m_FriendPVPPublisher_no > 0)
				netPacket.publisher_no2 = fcSingleton<fcNetManager>.Instance.m_FriendPVPPublisher_no;

			fcSingleton<fcNetManager>.Instance.m_eConnectServerType = fcE_CONNECT_SERVER_TYPE.None;
			fcSingleton<fcNetManager>.Instance.Send(netPacket.PacketToByte());
        }
		else
		{
            fcSingleton<fcNetManager>.Instance.ResetConnectInfo(true);
			fcUIManager.m_LoginUI.p_curLogin.SetLogin(false);
#if _DEV_LOG
			fcDebug.Log("CheckAccountAck result - " + _iResult); 
#endif
			switch (_iResult)
			{
				case 1:fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("LOGIN_ID_ERROR"), fcE_MESSAGEBOX_TYPE.OK);
					break;
				case 2:
					string strMassage = fcSingleton<fcGameText>.Instance.GetText("ERROR_REGIST");
					if( fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.KAKAO && fcSingleton<fcKakaoManager>.Instance.p_bKakaoClick )
					{
						fcSingleton<fcKakaoManager>.Instance.Unregister();
					}

					fcSingleton<fcNetManager>.Instance.Close();
#if _DEV_LOG
					fcDebug.Log("MessageBox - " + strMassage);
#endif
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMassage, fcE_MESSAGEBOX_TYPE.OK);
					break;
				case 3:fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ERROR_CREATE_ID"), fcE_MESSAGEBOX_TYPE.OK);
					break;
				case 5://계정 이관 중인 계정입니다.
					fcSingleton<fcNetManager>.Instance.Close();
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ERROR_TRANSFER_INVALID_ID"), fcE_MESSAGEBOX_TYPE.OK);
					break;
				case 6://이관할 게임 계정 UID가 이미 존재합니다.
					fcSingleton<fcNetManager>.Instance.Close();
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ERROR_TRANSFER_EXIST_ID"), fcE_MESSAGEBOX_TYPE.OK);
					break;
				case 7://잘못된 계정 이관 상태입니다.
					fcSingleton<fcNetManager>.Instance.Close();
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ERROR_TRANSFER_NOT_STATE"), fcE_MESSAGEBOX_TYPE.OK);
					break;
				case 8:
				case 16:
				case 17:
					fcSingleton<fcNetManager>.Instance.Close();
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ERROR_TRANSFER_FAILED"), fcE_MESSAGEBOX_TYPE.OK);
					break;
				case 18://게임 계정 등록에 실패했습니다.
					fcSingleton<fcNetManager>.Instance.Close();
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ERROR_TRANSFER_REGISTER"), fcE_MESSAGEBOX_TYPE.OK);
					break;

				case 100://버전정보가 일치하지 않습니다.
					fcSingleton<fcNetManager>.Instance.Close();
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ERROR_VERSION"), fcE_MESSAGEBOX_TYPE.OK);
					break;

				default:					
					string strBuffer = fcSingleton<fcGameText>.Instance.GetText("LOGIN_UNKNOWN_ERROR");
					strBuffer = strBuffer.Replace("{Error}", "2:" + _iResult);
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(strBuffer, fcE_MESSAGEBOX_TYPE.OK);
					break;
			}
		}

		return false;
	}
}
