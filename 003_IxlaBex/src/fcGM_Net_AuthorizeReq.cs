using System;
using UnityEngine;

public class fcGM_Net_AuthorizeReq : fcGameMessage
{
	private int _server_type;
	private bool _bLimitAdTrackingEnabled;
	private string _system_language = string.Empty;
	private string _adID = string.Empty;

	public fcGM_Net_AuthorizeReq()
    {
    }
    public override void SetData(byte[] pData)
    {
#if _DEV_LOG
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AuthorizeReq ");
#endif

        IxlaBex.AuthorizeReq packet = new IxlaBex.AuthorizeReq();
        packet.ByteToPacket(pData);
		_server_type = packet.tmp1;
		_system_language = Application.systemLanguage.ToString();
	
#if _DEV_LOG
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AuthorizeReq _bLimitAdTrackingEnabled : " + _bLimitAdTrackingEnabled);//////////
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AuthorizeReq _adID : " + _adID);//////////
#endif
	}
    public override bool Update()
    {
		if(_server_type == 1)
		{
			IxlaBex.CheckAccountReq netPacket = new IxlaBex.CheckAccountReq();
			netPacket.publisher_type = (byte)fcGameServiceInfo.SERVICE_TYPE;
			fcSingleton<fcPlayerInfo>.Instance.m_bRegist = false;
			netPacket.id1 = fcSingleton<fcPlayerInfo>.Instance.m_strID.PadRight(37, '\0').ToCharArray();

			string strEncode = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(fcSingleton<fcPlayerInfo>.Instance.m_strID));
			netPacket.id1_encode = strEncode.PadRight(49, '\0').ToCharArray();
			netPacket.change_device = 0;

			switch (fcGameServiceInfo.SERVICE_TYPE)
			{
				case fcE_SERVICE_TYPE.DEV:
					break;
				case fcE_SERVICE_TYPE.VALREVO:
					if (0 < fcSingleton<fcPlayerInfo>.Instance.m_strChangeID.Length)
					{
						netPacket.change_device = 1;
						netPacket.id1 = fcSingleton<fcPlayerInfo>.Instance.m_strChangeID.PadRight(37, '\0').ToCharArray();
						strEncode = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(fcSingleton<fcPlayerInfo>.Instance.m_strChangeID));
						netPacket.id1_encode = strEncode.PadRight(49, '\0').ToCharArray();
						netPacket.id2 = fcGetPhoneStatus.GetUUID().PadRight(37, '\0').ToCharArray();
						string strEncode2 = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(fcGetPhoneStatus.GetUUID()));
						netPacket.id2_encode = strEncode2.PadRight(49, '\0').ToCharArray();
					}
					else
					{
						netPacket.id1 = fcGetPhoneStatus.GetMacAddress().PadRight(37, '\0').ToCharArray();
						strEncode = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(fcGetPhoneStatus.GetMacAddress()));
						netPacket.id1_encode = strEncode.PadRight(49, '\0').ToCharArray();
						netPacket.id2 = fcGetPhoneStatus.GetUUID().PadRight(37, '\0').ToCharArray();
						string strEncode2 = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(fcGetPhoneStatus.GetUUID()));
						netPacket.id2_encode = strEncode2.PadRight(49, '\0').ToCharArray();
					}
					break;
				case fcE_SERVICE_TYPE.KAKAO:
				case fcE_SERVICE_TYPE.GLOBAL:
					{
						if (fcSingleton<fcPlayerInfo>.Instance.m_bGlobalGuestLogin || fcSingleton<fcPlayerInfo>.Instance.p_bKakaoGuestLogin)
						{
							if (fcSingleton<fcPlayerInfo>.Instance.p_bKakaoGuestLogin && fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 2)
							{
								netPacket.publisher_type = 150;
							}
							else
							{
								netPacket.publisher_type = 100;
							}
							netPacket.id1 = fcGetPhoneStatus.GetMacAddress().PadRight(37, '\0').ToCharArray();
							strEncode = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(fcGetPhoneStatus.GetMacAddress()));
							netPacket.id1_encode = strEncode.PadRight(49, '\0').ToCharArray();
						}

						netPacket.id2 = fcGetPhoneStatus.GetUUID().PadRight(37, '\0').ToCharArray();
						string strEncode2 = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(fcGetPhoneStatus.GetUUID()));
						netPacket.id2_encode = strEncode2.PadRight(49, '\0').ToCharArray();
						netPacket.id3 = _adID.PadRight(49, '\0').ToCharArray();
						netPacket.system_language = _system_language.PadRight(33, '\0').ToCharArray();
						fcSingleton<fcNetManager>.Instance.EncodeString(ref netPacket.id3, 48);
					}
					break;
				case fcE_SERVICE_TYPE.SELTENOR:
                    netPacket.id2 = fcGetPhoneStatus.GetUUID().PadRight(37, '\0').ToCharArray();
                    string strEncode3 = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(fcGetPhoneStatus.GetUUID()));
                    netPacket.id2_encode = strEncode3.PadRight(49, '\0').ToCharArray();
                    break;
				default:
					netPacket.id2 = string.Empty.PadRight(37, '\0').ToCharArray();
					break;
			}
			fcSingleton<fcNetManager>.Instance.EncodeString(ref netPacket.id1, 36);
			fcSingleton<fcNetManager>.Instance.EncodeString(ref netPacket.id1_encode, 48);
			fcSingleton<fcNetManager>.Instance.EncodeString(ref netPacket.id2, 36);
			fcSingleton<fcNetManager>.Instance.EncodeString(ref netPacket.id2_encode, 48);

			netPacket.session_id = 31;
			
			fcSingleton<fcNetManager>.Instance.Send(netPacket.PacketToByte());
#if _DEV_LOG
			fcDebug.Log("_NET_SEND_ : CheckAccountReq ");
#endif
		}
		else if (_server_type == 6)
		{
			IxlaBex.AccountLoginReq netPacket = new IxlaBex.AccountLoginReq();
			netPacket.publisher_type = (byte)fcGameServiceInfo.SERVICE_TYPE;
			netPacket.publisher_no = fcSingleton<fcUserConfig>.Instance.GetPublisherNo();

			netPacket.client_version = 31;
			netPacket.data_version = fcSingleton<fcDataManager>.Instance.m_iDataVerion;
			netPacket.certified_key = fcSingleton<fcUserConfig>.Instance.GetCertifiedKey();
			netPacket.os = 0;
			string token = string.Empty;
			switch (fcGameServiceInfo.SERVICE_TYPE)
			{
				case fcE_SERVICE_TYPE.KAKAO:
					if (fcSingleton<fcPlayerInfo>.Instance.p_bKakaoGuestLogin)
					{
						if (fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 2)
						{
							netPacket.publisher_type = 150;
						}
						else
						{
							netPacket.publisher_type = 100;
						}
						token = string.Empty;
					}
					else
					{
						token = fcSingleton<fcKakaoManager>.Instance.p_strKakaoToken;
					}
					break;
				case fcE_SERVICE_TYPE.GLOBAL:
					if (fcSingleton<fcPlayerInfo>.Instance.m_bGlobalGuestLogin)
					{
						netPacket.publisher_type = 100;
						token = string.Empty;
					}
					else
					{
						netPacket.id1 = fcFacebookManager.Instance.ID.PadRight(37, '\0').ToCharArray();
						fcSingleton<fcNetManager>.Instance.EncodeString(ref netPacket.id1, 36);

						token = fcFacebookManager.Instance.AccessToken;
					}
					break;
				case fcE_SERVICE_TYPE.SELTENOR:
					token = fcSeltenorManager.Instance.KLSSO;
					break;
			}
			netPacket.access_token = token.PadRight(1025, '\0').ToCharArray();

			fcSingleton<fcNetManager>.Instance.Send(netPacket.PacketToByte());
#if _DEV_LOG
			fcDebug.Log("_NET_SEND_ : AccountLoginReq ");
#endif
		}

		return false;
	}
}
