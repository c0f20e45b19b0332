/*
 * Turns guestbook, present and notification packets into game messages, and sends guestbook and
 * present requests. Names are padded with NUL to 13 characters. Page numbers are narrowed to byte.
 * Record numbers go out as ulong values, unchanged. Every send here passes true for the Send flag.
 */
using UnityEngine;
using IxlaBex;

public class fcPacketHandler_Community : fcPacketHandler
{
	public fcPacketHandler_Community() : base()
	{
	}

	/// <summary>
	/// Every listed ack closes the message box except the world notify ack and the invite check
	/// result ack.
	/// </summary>
	public override fcGameMessage FindPaketMessage( IxlaBex.PacketType eType )
	{
		fcGameMessage pkMessage = null;
		bool				bCloseMBox = false;

		switch( eType )
		{
		case PacketType.Packet_SignGuestBookAck:	pkMessage = new fcGM_Net_SignGuestBookAck();	bCloseMBox = true;	break;
		case PacketType.Packet_GetGuestBookAck:		pkMessage = new fcGM_Net_GetGuestBookAck();		bCloseMBox = true;	break;
		case PacketType.Packet_DeleteGuestBookAck:	pkMessage = new fcGM_Net_DeleteGuestBookAck();	bCloseMBox = true;	break;
		case PacketType.Packet_GetPresentListAck:	pkMessage = new fcGM_Net_GetPresentListAck();	bCloseMBox = true;	break;
		case PacketType.Packet_SendCaratPresentAck:	pkMessage = new fcGM_Net_Packet_SendCaratPresentAck(); bCloseMBox = true; break;
		case PacketType.Packet_OpenPresentAck:		pkMessage = new fcGM_Net_Packet_OpenPresentAck();	bCloseMBox = true; break;
		case PacketType.Packet_WorldNotifyAck:		pkMessage = new fcGM_Net_Packet_WorldNotifyAck();	break;
		case PacketType.Packet_InviteKakaoBuddyCheckResultAck: pkMessage = new fcGM_Net_Packet_InviteKakaoBuddyCheckResultAck(); break;
		case PacketType.Packet_SendCaratHeroPresentAck: pkMessage = new fcGM_Net_Packet_SendCaratHeroPresentAck(); bCloseMBox = true; break;
		}

		if( pkMessage != null )
			pkMessage.m_bCloseBox = bCloseMBox;

		return pkMessage;
	}

	public void Packet_SignGuestBookReq( string strOwener, string strMessage, bool bSecret = false )
	{
		fcDebug.Log("_NET_SEND_ : Packet_SignGuestBookReq");
		SignGuestBookReq		packet = new SignGuestBookReq();
		// PadRight only lengthens a string, so an owner name of 13 or more characters is sent at
		// its own length.
		packet.name				= strOwener.PadRight( 13, '\0' ).ToCharArray();		// byte[13];
		// Pads the message to 65 chars so that only the first 64 are encoded and the last stays
		// NUL. Text longer than 64 is cut.
		packet.message			= ( strMessage.Length > 64 ? strMessage.Substring( 0, 64 ) : strMessage ).PadRight( 65, '\0' ).ToCharArray();
		// The secret flag goes out as 1 or 0.
		packet.secret			= (byte)( bSecret ? 1 : 0 );

		// Only the first 64 characters are encoded, so the padded NUL at index 64 stays as it is.
		fcSingleton<fcNetManager>.Instance.EncodeString( ref packet.message, 64 );
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte(), true );
	}

	public void Packet_GetGuestBookReq( string strOwner, int iPage, ulong ullastItem = 0 )
	{
		fcDebug.Log("_NET_SEND_ : Packet_GetGuestBookReq");
		GetGuestBookReq		packet = new GetGuestBookReq();
		packet.name				= strOwner.PadRight( 13, '\0' ).ToCharArray();		// byte[13];
		// Pages above 255 keep only their low byte.
		packet.page				= (byte)iPage;
		// ullastItem is passed through unchanged, and it is 0 when the caller leaves it out.
		packet.last_guestbook_no = ullastItem;
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte(), true );
	}

	public void Packet_DeleteGuestBookReq( ulong id )
	{
		fcDebug.Log("_NET_SEND_ : Packet_DeleteGuestBookReq");
		DeleteGuestBookReq		packet = new DeleteGuestBookReq();

		// The guestbook entry number is sent as given.
		packet.guestbook_no		= id;
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte(), true );
	}

	public void Packet_GetPresentListReq( int iPage, ulong ulLastItem = 0 )
	{
		fcDebug.Log("_NET_SEND_ : Packet_GetPresentListReq");
		GetPresentListReq		packet = new GetPresentListReq();
		packet.page				= (byte)iPage;
		// ulLastItem is passed through unchanged, and it is 0 when the caller leaves it out.
		packet.last_present_no	= ulLastItem;
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte(), true );
	}
	
	public void Packet_OpenPresentReq( ulong iGiftNum )
	{
		fcDebug.Log("_NET_SEND_ : Packet_OpenPresentReq");
		OpenPresentReq		packet = new OpenPresentReq();
		// The gift number goes into the packet's mail_no field.
		packet.mail_no				= iGiftNum;
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte(), true );
	}

	public void Packet_SendCaratPresentReq( ulong ulAccountNo, ulong ulMailNo )
	{
		fcDebug.Log("_NET_SEND_ : Packet_SendCaratPresentReq");

		SendCaratPresentReq		packet = new SendCaratPresentReq();
		// The receiving account number and the mail number are passed through unchanged.
		packet.recv_account_no	= ulAccountNo;
		packet.mail_no			= ulMailNo;
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte(), true );
	}	
}
