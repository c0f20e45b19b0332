/*
 * Maps game-event and event-dungeon notification packets to message objects and sends the request
 * for the active game-event list. Only the active-list-to-player message is marked to close the
 * box. The other listed types leave the flag false, and unlisted types return null.
 */
using UnityEngine;
using IxlaBex;

public class fcPacketHandler_GameEvent : fcPacketHandler
{
	/// <summary>
	/// 타입에 따른 결과 메시지 매칭
	/// </summary>
	public override fcGameMessage FindPaketMessage(IxlaBex.PacketType eType)
	{
		fcGameMessage gmAck = null;
		bool bCloseBox = false;
		
		// 메시지 매칭 
		switch (eType)
		{
		    case PacketType.Packet_NotifyActiveGameEventListToPlayerAck:
				gmAck = new fcGM_Net_NotifyActiveGameEventListToPlayerAck();
				bCloseBox = true;
				break;
		    case PacketType.Packet_NotifyGameEventActivatedAck:
				gmAck = new fcGM_Net_NotifyGameEventActivatedAck();
				// Activation and deactivation notices leave bCloseBox false.
				break;
		    case PacketType.Packet_NotifyGameEventDeactivatedAck:
				gmAck = new fcGM_Net_NotifyGameEventDeactivatedAck();
				break;

				// 이벤트 던전
			case PacketType.Packet_NotifyActiveEventDungeonListAck:
				// All four event-dungeon notifications leave bCloseBox false.
				gmAck = new fcGM_Net_NotifyActiveEventDungeonListAck();
				break;
			case PacketType.Packet_NotifyActiveEventDungeonListToPlayerAck:
				gmAck = new fcGM_Net_NotifyActiveEventDungeonListToPlayerAck();
				break;
			case PacketType.Packet_NotifyCompleteEventDungeonCountAck:
				gmAck = new fcGM_Net_NotifyCompleteEventDungeonCountAck();
				break;
			case PacketType.Packet_NotifyCompleteEventDungeonAck:
				gmAck = new fcGM_Net_NotifyCompleteEventDungeonAck();
				break;
		}

		// 창닫기 여부 
		if (gmAck != null) { gmAck.m_bCloseBox = bCloseBox; }

		return gmAck;
	}
	
    public void RequestActiveGameEventListReq()
    {
        fcDebug.Log("_NET_SEND_ : RequestActiveGameEventListReq");

        RequestActiveGameEventListReq req = new RequestActiveGameEventListReq();
        // The request has no fields; it is created and serialized as is.
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }
}
