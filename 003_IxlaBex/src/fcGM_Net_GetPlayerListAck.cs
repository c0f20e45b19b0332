using System.Collections.Generic;

public class fcGM_Net_GetPlayerListAck : fcGameMessage
{
	private List<fcUIL_AccountCharacterData> _listAccountCharacterData;

	private bool _bAccountCharacter = false;

	public fcGM_Net_GetPlayerListAck()
    {
    }
    public override void SetData(byte[] pData)
    {
#if _DEV_LOG
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetPlayerListAck ");
#endif
        IxlaBex.GetPlayerListAck packet = new IxlaBex.GetPlayerListAck();
        packet.ByteToPacket(pData);
		fcSingleton<fcPlayerInfo>.Instance.m_bMultiAccount = false;

        if ( packet.login_player_list_count > 1 && fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber == 0 )
		{
			_listAccountCharacterData = new List<fcUIL_AccountCharacterData>();
			_listAccountCharacterData.Clear();

			bool bAccountLogin = fcSingleton<fcUserConfig>.Instance.GetCheckedAccountLogin();
			string strAccountNickName = string.Empty;

			if (bAccountLogin)
			{
				strAccountNickName = fcSingleton<fcUserConfig>.Instance.GetAccountNickName();
			}

            for (int i = 0; i < packet.login_player_list_count; i++)
            {
                string strName = fcNetManager.ConvertString(packet.login_player_list[i].name);

				if (bAccountLogin && strName == strAccountNickName)
				{
                    fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber = packet.login_player_list[i].account_no;
					_bAccountCharacter = false;
					return;
				}

                fcUIL_AccountCharacterData data = new fcUIL_AccountCharacterData(
                    packet.login_player_list[i].account_no, 
                    strName,
                    packet.login_player_list[i].leader_hero_key,
                    packet.login_player_list[i].level,
                    packet.login_player_list[i].isDuplicationName);
				_listAccountCharacterData.Add(data);
			}

			_bAccountCharacter = true;
			//캐릭터 선택을 리스트로 보이게 한다.
			fcSingleton<fcPlayerInfo>.Instance.m_bMultiAccount = true;
		}
        else if ( packet.login_player_list_count > 0 && fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber == 0 )
		{
            fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber = packet.login_player_list[0].account_no;
		}
	}
    public override bool Update()
    {
		if(_bAccountCharacter)
		{
			fcSingleton<fcUIManager>.Instance.CloseMessageBox();
			fcSingleton<fcNetManager>.Instance.ResetConnectInfo(true);
			fcUIManager.m_LoginUI.ShowAccountCharacter(_listAccountCharacterData.ToArray());
			return false;
		}


		if (fcSingleton<fcNetManager>.Instance.m_FriendPVPPublisher_no != 0)
		{
			//	상대방 계정 데이터 얻어올때까지 대기
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GET_PLAYER_INFO"), fcE_MESSAGEBOX_TYPE.NONE);
		}
		 IxlaBex.GetPlayerBasicInfoReq netPacket = new IxlaBex.GetPlayerBasicInfoReq();
        netPacket.tmp1 = (long)fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber;
        fcSingleton<fcNetManager>.Instance.Send(netPacket.PacketToByte());

        return false;
	}
}
