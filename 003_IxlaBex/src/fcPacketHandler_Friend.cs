/*
 * Maps friend-related packet types to the message objects that parse them, and builds the outgoing
 * friend requests. FindPaketMessage takes a received packet type and returns a new fcGameMessage
 * subclass, or null when the type is not a friend packet. The caller then passes the bytes in
 * through SetData and later calls Update. Each Packet_ method fills one IxlaBex request, padding
 * name fields to a fixed length first, and hands its bytes to fcNetManager.Send.
 */
using UnityEngine;
using IxlaBex;

public class fcPacketHandler_Friend : fcPacketHandler
{
	/// <summary>
	/// 타입에 따른 결과 메시지 매칭
	/// </summary>
	public override fcGameMessage FindPaketMessage(IxlaBex.PacketType eType)
	{
		fcGameMessage gmAck = null;
		// Only the request-list and receive-list replies get m_bCloseBox set to true; all other
		// friend replies keep false. The flag is applied once, after the switch, and only when a
		// message was created, so unknown types come back as null with nothing set.
		bool bCloseBox = false;
		
		// 메시지 매칭 
		switch (eType)
		{
		    case PacketType.Packet_BuddyListAck:
				gmAck = new fcGM_Net_GetFriendListAck();
				break;
		    case PacketType.Packet_DeleteBuddyAck:
				gmAck = new fcGM_Net_RemoveFriendAck();
				break;
		    case PacketType.Packet_SearchBuddyAck:
				gmAck = new fcGM_Net_SearchFriendAck();
				break;
		    case PacketType.Packet_AcceptBuddyAck:
				gmAck = new fcGM_Net_AcceptBuddyAck();
				break;
		    case PacketType.Packet_VisitBuddyAck:
				gmAck = new fcGM_Net_VisitAck();
				break;
		    case PacketType.Packet_GetBuddyHeroListAck:
				gmAck = new fcGM_Net_GetBuddyHeroListAck();
				break;
		    case PacketType.Packet_HelpBuddyAck:
				gmAck = new fcGM_Net_HelpBuddyAck();
				break;
		    case PacketType.Packet_GetBuddyRequestListAck:
				gmAck = new fcGM_Net_GetBuddyRequestListAck();
				bCloseBox = true;
    			break;
		    case PacketType.Packet_GetBuddyReceiveListAck:
				gmAck = new fcGM_Net_GetBuddyReceiveListAck();
				bCloseBox = true;
    			break;
		    case PacketType.Packet_RequestBuddyAck:
				gmAck = new fcGM_Net_RequestBuddyAck();
    			break;
		    case PacketType.Packet_RefuseBuddyAck:
				gmAck = new fcGM_Net_RefuseBuddyAck();
    			break;
		    case PacketType.Packet_CancelBuddyRequestAck:
				gmAck = new fcGM_Net_CancelBuddyRequestAck();
    			break;
		    case PacketType.Packet_ReceiveBuddyHelpAck:
				gmAck = new fcGM_Net_ReceiveBuddyHelpAck();
    			break;
		    case PacketType.Packet_RequestKakaoBuddyAck:
				gmAck = new fcGM_Net_RequestKakaoBuddyAck();
    			break;
			case PacketType.Packet_InviteKakaoBuddyAck:
				gmAck = new fcGM_Net_InviteKakaoBuddyAck();
    			break;
			case PacketType.Packet_GetInvitedListAck:
				gmAck = new fcGM_Net_GetInvitedListAck();
				break;
			case PacketType.Packet_AllGiveHelpBuddyAck:
				gmAck = new fcGM_Net_AllGiveHelpBuddyAck();
				break;
			case PacketType.Packet_AllReceiveHelpBuddyAck:
				gmAck = new fcGM_Net_AllReceiveHelpBuddyAck();
				break;
		}

		// 창닫기 여부 
		if (gmAck != null) { gmAck.m_bCloseBox = bCloseBox; }

		return gmAck;
	}

    public void Packet_GetFriendListReq()
    {
        fcDebug.Log("_NET_SEND_ : Packet_GetFriendListReq");
        // The friend manager is reset before the list request is sent, so the reply fills an empty
        // store instead of adding to old entries.
        fcSingleton<fcFriendManager>.Instance.Reset();
        IxlaBex.BuddyListReq req = new IxlaBex.BuddyListReq();
        // The friend list and the two request/receive list requests use the one-argument Send
        // overload. The other friend requests pass false as the second argument.
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    public void Packet_RemoveFriendReq(ulong ulRemoveNo)
    {
        fcDebug.Log("_NET_SEND_ : Packet_RemoveFriendReq");

        IxlaBex.DeleteBuddyReq req = new IxlaBex.DeleteBuddyReq();
        req.buddy_account_no = ulRemoveNo;
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
    }

    public void Packet_SearchFriendReq(string strSearchName)
    {
        fcDebug.Log("_NET_SEND_ : Packet_SearchFriendReq");
 
        IxlaBex.SearchBuddyReq req = new IxlaBex.SearchBuddyReq();
        // PadRight(13, '\0') fills short names with NUL characters up to 13. Names longer than 13
        // are not cut, so the array can be longer. EncodeString receives 12, one less than the
        // padded length.
        req.search_name = strSearchName.PadRight(13, '\0').ToCharArray();
        fcSingleton<fcNetManager>.Instance.EncodeString(ref req.search_name, 12);

        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
    }

    public void Packet_AcceptBuddyReq(ulong ulAddNo)
    {
        fcDebug.Log("_NET_SEND_ : Packet_AcceptBuddyReq");

        IxlaBex.AcceptBuddyReq req = new IxlaBex.AcceptBuddyReq();
        req.buddy_account_no = ulAddNo;
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
    }

    public void Packet_VisitReq(string strFriendName, fce_FRIEND_VISIT_TYPE eVisitType = fce_FRIEND_VISIT_TYPE.Default)
    {
        fcDebug.Log("_NET_SEND_ : Packet_VisitReq");

        IxlaBex.VisitBuddyReq req = new IxlaBex.VisitBuddyReq();
        req.buddy_name = strFriendName.PadRight(13, '\0').ToCharArray();
        // The visit type is sent as its byte value; it is Default unless the caller passes
        // another.
        req.visit_code = (byte)eVisitType;
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
    }

    public void Packet_GetBuddyHeroListReq()
    {
        fcDebug.Log("_NET_SEND_ : Packet_GetBuddyHeroListReq");

        IxlaBex.GetBuddyHeroListReq req = new IxlaBex.GetBuddyHeroListReq();
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
    }

    public void Packet_HelpBuddyReq(ulong ulNo)
    {
        fcDebug.Log("_NET_SEND_ : Packet_HelpBuddyReq");

        IxlaBex.HelpBuddyReq req = new IxlaBex.HelpBuddyReq();
        req.buddy_account_no = ulNo;
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
    }

    public void Packet_GetBuddyRequestListReq()
    {
        fcDebug.Log("_NET_SEND_ : Packet_GetBuddyRequestListReq");

        IxlaBex.GetBuddyRequestListReq req = new IxlaBex.GetBuddyRequestListReq();
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    public void Packet_GetBuddyReceiveListReq()
    {
        fcDebug.Log("_NET_SEND_ : Packet_GetBuddyReceiveListReq");

        IxlaBex.GetBuddyReceiveListReq req = new IxlaBex.GetBuddyReceiveListReq();
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

	public void Packet_RequestBuddyReq(string strFriendName)
    {
		// When IsFriendFull reports true, the Friend_Limit_Count message is shown and nothing is
		// sent. The log line is written only for requests that actually go out.
		if( fcSingleton<fcFriendManager>.Instance.IsFriendFull() == true ) {	// 친구가 꽉 찼는지 검사한다
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_Count"), fcE_MESSAGEBOX_TYPE.OK, null);
			return;
		}
        fcDebug.Log("_NET_SEND_ : Packet_RequestBuddyReq");

        IxlaBex.RequestBuddyReq req = new IxlaBex.RequestBuddyReq();
        // The name is padded like the search name but, unlike in Packet_SearchFriendReq, it is not
        // passed through EncodeString.
        req.buddy_name = strFriendName.PadRight(13, '\0').ToCharArray(); ;
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
    }

    public void Packet_RefuseBuddyReq(ulong ulRefuseNo)
    {
        fcDebug.Log("_NET_SEND_ : Packet_RefuseBuddyReq");

        IxlaBex.RefuseBuddyReq req = new IxlaBex.RefuseBuddyReq();
        req.buddy_account_no = ulRefuseNo;
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
    }

    public void Packet_CancelBuddyRequestReq(ulong ulCancelNo)
    {
        fcDebug.Log("_NET_SEND_ : Packet_CancelBuddyRequestReq");

        IxlaBex.CancelBuddyRequestReq req = new IxlaBex.CancelBuddyRequestReq();
        req.buddy_account_no = ulCancelNo;
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
    }

	public void Packet_ReceiveBuddyHelpReq(ulong ulFriendNo)
    {
        fcDebug.Log("_NET_SEND_ : Packet_ReceiveBuddyHelpReq");

        IxlaBex.ReceiveBuddyHelpReq req = new IxlaBex.ReceiveBuddyHelpReq();
        req.buddy_account_no = ulFriendNo;
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
    }

	public void Packet_RequestKakaoBuddyReq(string strRequestName)
    {
        fcDebug.Log("_NET_SEND_ : Packet_RequestKakaoBuddyReq");

        IxlaBex.RequestKakaoBuddyReq req = new IxlaBex.RequestKakaoBuddyReq();
        // ulong.Parse throws FormatException for non-numeric text and OverflowException for
        // negative or too-large values, so the argument must be a plain unsigned number.
        req.kakao_no =  ulong.Parse(strRequestName);
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
    }
	public void Packet_InviteKakaoBuddyReq(string strUserID)
	{
		fcDebug.Log("_NET_SEND_ : Packet_InviteKakaoBuddyReq");
		
		IxlaBex.InviteKakaoBuddyReq req = new IxlaBex.InviteKakaoBuddyReq();
		// Every '-' is removed before parsing. This undoes the '-' prefix that
		// fcGM_Net_InviteKakaoBuddyAck adds when it forms the id; for example, "-12345" is sent as
		// 12345.
		strUserID = strUserID.Replace("-", string.Empty);
        req.buddy_publisher_no = long.Parse(strUserID);
		fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
	}

	public void Packet_InviteKakaoBuddyCheckResultReq(string strUserID)
	{
		fcDebug.Log("_NET_SEND_ : Packet_InviteKakaoBuddyCheckResultReq");
		
		IxlaBex.InviteKakaoBuddyCheckResultReq req = new IxlaBex.InviteKakaoBuddyCheckResultReq();
		strUserID = strUserID.Replace("-", string.Empty);
        // Uses the same '-' stripping and long.Parse as Packet_InviteKakaoBuddyReq. Text that is
        // empty after stripping makes long.Parse throw.
        req.buddy_publisher_no = long.Parse(strUserID);
		fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
	}

	public void Packet_GetInvitedListReq()
	{
		fcDebug.Log("_NET_SEND_ : Packet_GetInvitedListReq");
		
		IxlaBex.GetInvitedListReq req = new IxlaBex.GetInvitedListReq();
		fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
	}

	public void Packet_RequestAllGiveHelpBuddy()
	{
		fcDebug.Log("_NET_SEND_ : Packet_RequestAllHelpBuddy");
		
		// The request carries no fields. Its reply is parsed by fcGM_Net_AllGiveHelpBuddyAck.
		IxlaBex.AllGiveHelpBuddyReq req = new IxlaBex.AllGiveHelpBuddyReq();
		fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
	}

	public void Packet_RequestAllReceiveHelpBuddy()
	{
		fcDebug.Log("_NET_SEND_ : Packet_RequestAllReceiveHelpBuddy");
		
		// The request carries no fields. Its reply is parsed by fcGM_Net_AllReceiveHelpBuddyAck,
		// which also raises the player's honor.
		IxlaBex.AllReceiveHelpBuddyReq req = new IxlaBex.AllReceiveHelpBuddyReq();
		fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte(), false);
	}
}
