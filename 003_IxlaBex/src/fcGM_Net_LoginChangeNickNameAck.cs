/*
 * Handles the server's reply to a nickname change made at login. SetData keeps only the packet's
 * result code, and Update then acts on it. A nonzero code shows an error box. On success the login
 * UI is hidden and the player's basic info is requested.
 */
using System;

public class fcGM_Net_LoginChangeNickNameAck : fcGameMessage
{
	private int _iResult;

	public fcGM_Net_LoginChangeNickNameAck()
    {
    }
    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : LoginChangeNickNameAck ");

        IxlaBex.LoginChangeNickNameAck packet = new IxlaBex.LoginChangeNickNameAck();
        packet.ByteToPacket(pData);
        _iResult = packet.result;
	}
    public override bool Update()
    {
		string strMassage = string.Empty;
		// A result of 0 leaves strMassage empty, which selects the success branch below.
		if (_iResult != 0)
		{
            switch (_iResult)
            {
			case 2:
				strMassage = fcSingleton<fcGameText>.Instance.GetText("ERROR_DUPLICATED_NICKNAME");
				break;
			case 3:
				strMassage = fcSingleton<fcGameText>.Instance.GetText("ERROR_DUPLICATED_ACCOUNTNICKNAME");
				break;
			case 20:
				strMassage = fcSingleton<fcGameText>.Instance.GetText("WRONG_NICKNAME");
				break;
			default:
				strMassage = fcSingleton<fcGameText>.Instance.GetText("LOGIN_UNKNOWN_ERROR");
				// Unlisted codes get a "3:" prefix, so result 7 shows "3:7".
				strMassage = strMassage.Replace("{Error}", "3:" + _iResult);
				break;
			}
		}
		
		if( strMassage.Length > 0 )
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMassage, fcE_MESSAGEBOX_TYPE.OK);
		}
		else
		{
			// This copies whatever nickname fcPlayerInfo holds at this point.
			if (fcSingleton<fcUserConfig>.Instance.GetCheckedAccountLogin())
			{
				fcSingleton<fcUserConfig>.Instance.SetAccountNickName(fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
			}

			fcUIManager.m_LoginUI.Hide();

			if (fcSingleton<fcNetManager>.Instance.m_FriendPVPPublisher_no != 0)
			{
				//	상대방 계정 데이터 얻어올때까지 대기
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GET_PLAYER_INFO"), fcE_MESSAGEBOX_TYPE.NONE);
			}
			// This is the same request fcGM_Net_GetPlayerListAck sends, keyed by
			// p_iUserAccountNumber.
			IxlaBex.GetPlayerBasicInfoReq netPacket = new IxlaBex.GetPlayerBasicInfoReq();
			netPacket.tmp1 = (long)fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber;
			fcSingleton<fcNetManager>.Instance.Send(netPacket.PacketToByte());
		}
		return false;
	}
}
