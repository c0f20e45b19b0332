/*
 * Account and login handler: FindPaketMessage maps twelve packet types to new message objects, and
 * all of them are acks except Packet_AuthorizeReq. The request methods build and send keep-alive,
 * unregister, device-change, nickname-change, player-list and invitation packets, each with false
 * as Send's second argument. Unlisted types give null.
 */
using IxlaBex;

public class fcPacketHandler_Auth : fcPacketHandler
{
	public fcPacketHandler_Auth()
	{
	}

	public override fcGameMessage FindPaketMessage(PacketType eType)
	{
		fcGameMessage result = null;
		// No case here sets bCloseMessageBox, so every returned message has m_bCloseBox false.
		bool bCloseMessageBox = false;
		switch (eType)
		{
		case PacketType.Packet_AuthorizeReq:
			result = new fcGM_Net_AuthorizeReq();
			break;
		case PacketType.Packet_AccountLoginAck:
			result = new fcGM_Net_AccountLoginAck();
			break;
		case PacketType.Packet_GetPlayerListAck:
			result = new fcGM_Net_GetPlayerListAck();
			break;
		case PacketType.Packet_GetGatewayInfoAck:
			result = new fcGM_Net_GetGatewayInfoAck();
			break;
		case PacketType.Packet_UnregisterAccountAck:
			result = new fcGM_Net_UnregisterAccountAck();
			break;
		case PacketType.Packet_AnnounceAck:
			result = new fcGM_Net_AnnounceAck();
			break;
		case PacketType.Packet_WaitInfoAck:
			result = new fcGM_Net_WaitInfoAck();
			break;
		case PacketType.Packet_CheckAccountAck:
			result = new fcGM_Net_CheckAccountAck();
			break;
		case PacketType.Packet_DeviceChangeAck:
			result = new fcGM_Net_DeviceChangeAck();
			break;
		case PacketType.Packet_UpgradeAccountAck:
			result = new fcGM_Net_UpgradeAccountAck();
			break;
		case PacketType.Packet_LoginChangeNickNameAck:
			result = new fcGM_Net_LoginChangeNickNameAck();
			break;
		case PacketType.Packet_InvitedFacebookFriendAck:
			result = new fcGM_Net_InvitedFacebookFriendAck();
			break;
		}
		if (result != null)
		{
			result.m_bCloseBox = bCloseMessageBox;
		}
		return result;
	}

	public void Packet_KeepAliveReq()
	{
		fcDebug.Log("_NET_SEND_ : Packet_KeepAliveReq", new object[0]);
		KeepAliveReq keepAliveReq = new KeepAliveReq();
		fcSingleton<fcNetManager>.Instance.Send(keepAliveReq.PacketToByte(), false);
	}

	public void Packet_UnregisterAccountReq()
	{
		// A nonzero guild number blocks unregistering: the player sees the Unregister_Error_Guild
		// text in an OK box and nothing is sent.
		if (fcSingleton<fcGuildManager>.Instance._ulGuildNo > 0uL)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Unregister_Error_Guild"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			return;
		}
		fcDebug.Log("_NET_SEND_ : Packet_UnregisterAccountReq", new object[0]);
		UnregisterAccountReq unregisterAccountReq = new UnregisterAccountReq();
		fcSingleton<fcNetManager>.Instance.Send(unregisterAccountReq.PacketToByte(), false);
	}

	public void Packet_DeviceChangeReq()
	{
		fcDebug.Log("_NET_SEND_ : Packet_DeviceChangeReq", new object[0]);
		DeviceChangeReq deviceChangeReq = new DeviceChangeReq();
		fcSingleton<fcNetManager>.Instance.Send(deviceChangeReq.PacketToByte(), false);
	}

	public void Packet_LoginChangeNickNameReq(string strNickName)
	{
		fcDebug.Log("_NET_SEND_ : Packet_LoginChangeNickNameReq", new object[0]);
		LoginChangeNickNameReq loginChangeNickNameReq = new LoginChangeNickNameReq();
		// PadRight pads to 13 characters with NULs but never shortens: "abcde" becomes 5 letters
		// plus 8 NULs, while a 15-character name stays 15 long; a null strNickName throws here.
		loginChangeNickNameReq.name = strNickName.PadRight(13, '\0').ToCharArray();
		// The account number comes from the player info singleton, not from a parameter.
		loginChangeNickNameReq.select_account_no = fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber;
		// EncodeString gets the array by ref, with 12 as its length argument, before
		// serialization, so whatever it leaves in name is what PacketToByte writes.
		fcSingleton<fcNetManager>.Instance.EncodeString(ref loginChangeNickNameReq.name, 12);
		fcSingleton<fcNetManager>.Instance.Send(loginChangeNickNameReq.PacketToByte(), false);
	}

	public void Packet_GetPlayerListReq()
	{
		fcDebug.Log("_NET_SEND_ : Packet_GetPlayerListReq", new object[0]);
		GetPlayerListReq getPlayerListReq = new GetPlayerListReq();
		fcSingleton<fcNetManager>.Instance.Send(getPlayerListReq.PacketToByte(), false);
	}

	public void Packet_InvitedFacebookFriendReq(ulong invitation_no)
	{
		fcDebug.Log("_NET_SEND_ : Packet_InvitedFacebookFriendReq", new object[0]);
		InvitedFacebookFriendReq invitedFacebookFriendReq = new InvitedFacebookFriendReq();
		// The caller's invitation number is copied as is, with no check.
		invitedFacebookFriendReq.invitation_no = invitation_no;
		fcSingleton<fcNetManager>.Instance.Send(invitedFacebookFriendReq.PacketToByte(), false);
	}
}
