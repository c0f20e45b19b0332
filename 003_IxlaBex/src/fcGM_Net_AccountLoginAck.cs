using System;
using UnityEngine;

public class fcGM_Net_AccountLoginAck : fcGameMessage
{
    private fcE_LOGIN_ERROR_TYPE _eResult = fcE_LOGIN_ERROR_TYPE.LOGIN_UNKNOWN_ERROR;
    private byte                 _iExpired;
    private int                  _iBlockTime = -1;
    private int                  _iChatBlockRemainTime;
    private uint                 _uiCertifiedKey;

    public fcGM_Net_AccountLoginAck()
    {
    }
    public override void SetData(byte[] pData)
    {
#if _DEV_LOG
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AccountLoginAck ");
#endif
        IxlaBex.AccountLoginAck packet = new IxlaBex.AccountLoginAck();
        packet.ByteToPacket(pData);
        _eResult = (fcE_LOGIN_ERROR_TYPE)packet.result;
        _iExpired = packet.device_info_expired;
        _iBlockTime = packet.block_time_seconds;
        fcSingleton<fcPlayerInfo>.Instance.m_strPublisherID = packet.publisher_no.ToString();
        _iChatBlockRemainTime = packet.block_chat_time_seconds;
        _uiCertifiedKey = packet.certified_key;

        fcSingleton<fcNetManager>.Instance.m_eConnectServerType = fcE_CONNECT_SERVER_TYPE.None;
	}
    public override bool Update()
    {
		fcSingleton<fcPlayerInfo>.Instance.m_iBlockChatRemainTime = _iChatBlockRemainTime;
		
		string strMassage = string.Empty;

        if (_eResult == fcE_LOGIN_ERROR_TYPE.LOGIN_NO_ERROR)
        {
			if( 24 < _iExpired )
			{
                GameObject MyGameObject = new GameObject();
                MyGameObject.AddComponent(typeof(fcPushMessageReq));
			}

			fcSingleton<fcUserConfig>.Instance.SaveCertifiedKey(_uiCertifiedKey);
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Auth.Packet_GetPlayerListReq();
			fcSingleton<fcUserConfig>.Instance.SaveFacebookLogin(!fcSingleton<fcPlayerInfo>.Instance.m_bGlobalGuestLogin);
			return false;
		}

		fcUIManager.m_LoginUI.p_curLogin.SetLogin(false);

		strMassage = fcSingleton<fcGameText>.Instance.GetText(_eResult.ToString());
		
		if(fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.KAKAO && fcSingleton<fcKakaoManager>.Instance.p_bKakaoClick)
		{
			fcSingleton<fcKakaoManager>.Instance.Unregister();
		}

		if(_eResult == fcE_LOGIN_ERROR_TYPE.ERROR_DATAVERSION)
		{
			fcSingleton<fcResourceManager>.Instance.DeleteDataInfo();
		}
		else if( _eResult == fcE_LOGIN_ERROR_TYPE.ERROR_BLOCKED )
		{
            System.DateTime currentTime = DateTime.Now.AddSeconds(_iBlockTime);
			strMassage = fcSingleton<fcGameText>.Instance.GetText("BLOCK_REASON_1");
			strMassage = strMassage.Replace("{Year}", currentTime.Year.ToString());
			strMassage = strMassage.Replace("{Month}", currentTime.Month.ToString());
			strMassage = strMassage.Replace("{Day}", currentTime.Day.ToString());
			strMassage = strMassage.Replace("{Hour}", currentTime.Hour.ToString());
			strMassage = strMassage.Replace("{Minute}", currentTime.Minute.ToString());
        }

		if( strMassage.Length <= 0 )
		{
			strMassage = fcSingleton<fcGameText>.Instance.GetText("LOGIN_UNKNOWN_ERROR");
			strMassage = strMassage.Replace("{Error}", "1:" + (int)_eResult);
		}

		if (strMassage.Length > 0)
        {
			fcSingleton<fcNetManager>.Instance.Close();
#if _DEV_LOG
			Debug.Log("MessageBox - " + strMassage);
#endif
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMassage, fcE_MESSAGEBOX_TYPE.OK, _LoginError);
		}

		return false;
	}

	void _LoginError(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			if (_eResult == fcE_LOGIN_ERROR_TYPE.ERROR_VERSION || _eResult == fcE_LOGIN_ERROR_TYPE.ERROR_DATAVERSION || _eResult == fcE_LOGIN_ERROR_TYPE.ERROR_SERVICE_VERSION)
			{
                fcSingleton<fcGameManager>.Instance.GameExit(true);
			}
		}
	}
}
