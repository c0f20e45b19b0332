/*
 * Turns chat and guild notification packets into game messages, and sends chat, room registration
 * and room move requests. Each text field is copied into the packet's fixed char array up to a
 * limit and ended with a NUL. It is then encoded over that limit with fcNetManager.EncodeString
 * before sending. The arrays must hold at least limit plus one chars, because the terminator is
 * written at that index.
 */
using UnityEngine;
using IxlaBex;

public class fcPacketHandler_Chat : fcPacketHandler
{
	public fcPacketHandler_Chat() : base()
	{
	}

	/// <summary>
	/// Every listed ack keeps m_bCloseBox false.
	/// </summary>
	public override fcGameMessage FindPaketMessage( IxlaBex.PacketType eType )
	{
		fcGameMessage pkMessage = null;
		bool				bCloseMBox = false;

		switch( eType )
		{
		case PacketType.Packet_ChatAck:					pkMessage = new fcGM_Net_ChatAck();						break;
		case PacketType.Packet_RegisterPlayerChatAck:	pkMessage = new fcGM_Net_RegisterPlayerChatAck();		break;
		case PacketType.Packet_MoveChatRoomAck:			pkMessage = new fcGM_Net_MoveChatRoomAck();				break;
		case PacketType.Packet_GuildChatAck:			pkMessage = new fcGM_Net_GuildChatAck();				break;
		case PacketType.Packet_RegisterGuildPlayerChatAck: pkMessage = new fcGM_Net_RegisterGuildPlayerChatAck(); break;
		case PacketType.Packet_NotifyGuildMemberInfoAck:	pkMessage = new fcGM_Net_NotifyGuildMemberInfoAck(); break;
		case PacketType.Packet_NotifyGuildMessageAck:	pkMessage = new fcGM_Net_NotifyGuildMessageAck();		break;
		case PacketType.Packet_NotifyGuildScalarAck:	pkMessage = new fcGM_Net_NotifyGuildScalarAck();		break;
		case PacketType.Packet_AnnounceNotificationAck: pkMessage = new fcGM_Net_AnnounceNotificationAck();		break;
		}

		if( pkMessage != null )
			pkMessage.m_bCloseBox = bCloseMBox;

		return pkMessage;
	}

	public void Packet_ChatReq( fcE_CHATTING_TYPE eChatTyp, string strMessage )
	{
		fcDebug.Log("_NET_SEND_ : fcNetPacket_ChatReq");
		ChatReq		packet = new ChatReq();
		// The sender's PVP grade goes out as a byte with the message.
		packet.arena_grade			= (byte)fcSingleton<fcPlayerInfo>.Instance.m_ePVPGrade;

		// A 100-character message keeps only its first 64 characters. Index 64 is then forced to
		// NUL, and only indices 0 through 63 are encoded.
		strMessage.CopyTo( 0, packet.message, 0, (strMessage.Length > 64) ? 64 : strMessage.Length );
		packet.message[64] = '\0';
		fcSingleton<fcNetManager>.Instance.EncodeString( ref packet.message, 64 );
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}

	public void Packet_RegisterPlayerChatReq( string strLanguage )
	{
		fcDebug.Log("_NET_SEND_ : Packet_RegisterPlayerChatReq");
		RegisterPlayerChatReq		packet = new RegisterPlayerChatReq();

		// The language code uses the same scheme with a limit of 10: index 10 is the terminator.
		strLanguage.CopyTo( 0, packet.language, 0, (strLanguage.Length > 10) ? 10 : strLanguage.Length );
		packet.language[10] = '\0';
		fcSingleton<fcNetManager>.Instance.EncodeString( ref packet.language, 10 );
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}

	public void Packet_MoveChatRoomReq( string strLanguage, short usNumber )
	{
		// The room number is lowered by one before sending, so room 1 goes out as 0.
		usNumber--;
		fcDebug.Log("_NET_SEND_ : Packet_MoveChatRoomReq");
		MoveChatRoomReq		packet = new MoveChatRoomReq();
		
		strLanguage.CopyTo( 0, packet.move_to_language, 0, (strLanguage.Length > 10) ? 10 : strLanguage.Length );
		packet.move_to_language[10] = '\0';
		fcSingleton<fcNetManager>.Instance.EncodeString( ref packet.move_to_language, 10 );
		packet.move_to = usNumber;
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}
	
	public void Packet_GuildChatReq( fcE_CHATTING_TYPE eChatTyp, string strMessage )
	{
		fcDebug.Log("_NET_SEND_ : Packet_GuildChatReq");
		GuildChatReq		packet = new GuildChatReq();
		packet.arena_grade			= (byte)fcSingleton<fcPlayerInfo>.Instance.m_ePVPGrade;
		
		// Same 64-character copy, terminator and encoding as Packet_ChatReq.
		strMessage.CopyTo( 0, packet.message, 0, (strMessage.Length > 64) ? 64 : strMessage.Length );
		packet.message[64] = '\0';
		fcSingleton<fcNetManager>.Instance.EncodeString( ref packet.message, 64 );
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}
	
	public void Packet_RegisterGuildPlayerChatReq()
	{
		fcDebug.Log("_NET_SEND_ : Packet_RegisterGuildPlayerChatReq");
		RegisterGuildPlayerReq		packet = new RegisterGuildPlayerReq();
		
		// No fields are set before sending.
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}
}
