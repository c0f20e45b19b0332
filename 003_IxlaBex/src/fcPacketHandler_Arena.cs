/*
 * Arena handler: FindPaketMessage maps four arena ack types to new message objects, and three
 * request methods build arena requests and send them through fcNetManager. Unlisted types return
 * null.
 */
using IxlaBex;

public class fcPacketHandler_Arena : fcPacketHandler
{
	public fcPacketHandler_Arena()
	{
	}

	public override fcGameMessage FindPaketMessage(PacketType eType)
	{
		fcGameMessage result = null;
		bool bCloseMessageBox = false;
		switch (eType)
		{
		case PacketType.Packet_ArenaRewardAck:
			// A new message object is created on each lookup, not reused.
			result = new fcGM_Net_ArenaRewardAck();
			break;
		case PacketType.Packet_NotifyFinishWorldArenaAck:
			result = new fcGM_Net_NotifyFinishWorldArenaAck();
			break;
		case PacketType.Packet_BuddyArenaRankInfoListAck:
			result = new fcGM_Net_BuddyArenaRankInfoListAck();
			// The two rank-info acks are the only ones here that set m_bCloseBox, and their
			// requests below are the only ones sent with true.
			bCloseMessageBox = true;
			break;
		case PacketType.Packet_GetGuildArenaRankInfoAck:
			result = new fcGM_Net_GetGuildArenaRankInfoAck();
			bCloseMessageBox = true;
			break;
		}
		if (result != null)
		{
			result.m_bCloseBox = bCloseMessageBox;
		}
		return result;
	}

	public void Packet_ArenaRewardReq()
	{
		fcDebug.Log("_NET_SEND_ : Packet_ArenaRewardReq", new object[0]);
		ArenaRewardReq arenaRewardReq = new ArenaRewardReq();
		fcSingleton<fcNetManager>.Instance.Send(arenaRewardReq.PacketToByte(), false);
	}

	public void Packet_BuddyArenaRankInfoListReq()
	{
		fcDebug.Log("_NET_SEND_ : Packet_BuddyArenaRankInfoListReq", new object[0]);
		BuddyArenaRankInfoListReq buddyArenaRankInfoListReq = new BuddyArenaRankInfoListReq();
		fcSingleton<fcNetManager>.Instance.Send(buddyArenaRankInfoListReq.PacketToByte(), true);
	}

	public void Packet_GetGuildArenaRankInfoReq(int iType)
	{
		fcDebug.Log("_NET_SEND_ : Packet_GetGuildArenaRankInfoReq", new object[0]);
		GetGuildArenaRankInfoReq getGuildArenaRankInfoReq = new GetGuildArenaRankInfoReq();
		// iType is narrowed to a byte, so values above 255 wrap (256 becomes 0).
		getGuildArenaRankInfoReq.guild_arena_data_type = (byte)iType;
		fcSingleton<fcNetManager>.Instance.Send(getGuildArenaRankInfoReq.PacketToByte(), true);
	}
}
