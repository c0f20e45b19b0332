/*
 * Maps the two shop-event acknowledgement types to new message objects and returns null for
 * anything else. flag is never set, so m_bCloseBox is always false on either message.
 */
using UnityEngine;
public class fcPacketHandler_ShopEvent : fcPacketHandler
{
	public override fcGameMessage FindPaketMessage(IxlaBex.PacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		bool flag = false;
		IxlaBex.PacketType packetType = eType;
		if (packetType != IxlaBex.PacketType.Packet_NotifyShopEventListack)
		{
			if (packetType == IxlaBex.PacketType.Packet_ShopEventHistoryAck)
			{
				fcGameMessage = new fcGM_Net_ShopEventHistoryAck();
			}
		}
		else
		{
			fcGameMessage = new fcGM_Net_NotifyShopEventListAck();
		}
		if (fcGameMessage != null)
		{
			fcGameMessage.m_bCloseBox = flag;
		}
		return fcGameMessage;
	}
}
