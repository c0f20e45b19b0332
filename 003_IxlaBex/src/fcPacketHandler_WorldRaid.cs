/*
 * Maps world-raid server replies to new message objects and builds the four world-raid requests.
 * Every request here is sent with true, and the Acks that answer them (info, rank info, reward and
 * guild rank info) are created with m_bCloseBox true. NotifyFinishWorldRaid, RaidInfo and
 * WorldRaidBossPowerUp have no request here and keep it false. Unlisted types return null.
 */
using UnityEngine;

public class fcPacketHandler_WorldRaid : fcPacketHandler
{
    #region fcPacketHandler implements
    public override fcGameMessage FindPaketMessage(IxlaBex.PacketType eType)
    {
        fcGameMessage pPacketMessage = null;
        bool bClose = false;
        switch (eType)
        {
            case IxlaBex.PacketType.Packet_GetWorldRaidInfoAck: pPacketMessage = new fcGM_Net_GetWorldRaidInfoAck(); bClose = true; break;
            case IxlaBex.PacketType.Packet_GetWorldRaidRankInfoAck: pPacketMessage = new fcGM_Net_GetWorldRaidRankInfoAck(); bClose = true; break;
            case IxlaBex.PacketType.Packet_RequestWorldRaidRewardAck: pPacketMessage = new fcGM_Net_RequestWorldRaidRewardAck(); bClose = true; break;
            case IxlaBex.PacketType.Packet_NotifyFinishWorldRaidAck: pPacketMessage = new fcGM_Net_NotifyFinishWorldRaidAck(); break;
            case IxlaBex.PacketType.Packet_RaidInfoAck: pPacketMessage = new fcGM_Net_RaidInfoAck(); break;
            case IxlaBex.PacketType.Packet_WorldRaidBossPowerUpAck: pPacketMessage = new fcGM_Net_WorldRaidBossPowerUpAck(); break;
            case IxlaBex.PacketType.Packet_GetGuildWorldRaidRankInfoAck: pPacketMessage = new fcGM_Net_GetGuildWorldRaidRankInfoAck(); bClose = true; break;
        }

        if( pPacketMessage != null ) pPacketMessage.m_bCloseBox = bClose;

        return pPacketMessage;
    }
    #endregion

    #region Request
    /// <summary>
    /// No fields are set; only the packet itself is serialized and sent.
    /// </summary>
    public void Packet_GetWorldRaidInfoReq()
    {
        fcDebug.Log( "_NET_SEND_ : GetWorldRaidInfoReq", "None" );

        IxlaBex.GetWorldRaidInfoReq kPacket = new IxlaBex.GetWorldRaidInfoReq();

        fcSingleton<fcNetManager>.Instance.Send( kPacket.PacketToByte(), true );
    }

    public void Packet_GetWorldRaidRankInfoReq( int rank_kind )
    {
        fcDebug.Log( "_NET_SEND_ : Packet_GetWorldRaidRankInfoReq", "None" );

        IxlaBex.GetWorldRaidRankInfoReq kPacket = new IxlaBex.GetWorldRaidRankInfoReq();
        // Convert.ToByte checks the range: a rank_kind outside 0..255 throws OverflowException
        // instead of wrapping.
        kPacket.kind_rank_info = System.Convert.ToByte(rank_kind);

        fcSingleton<fcNetManager>.Instance.Send( kPacket.PacketToByte(), true );
    }

    public void Packet_RequestWorldRaidRewardReq()
    {
        fcDebug.Log( "_NET_SEND_ : Packet_RequestWorldRaidRewardReq", "None" );
        
        IxlaBex.RequestWorldRaidRewardReq kPacket = new IxlaBex.RequestWorldRaidRewardReq();

        fcSingleton<fcNetManager>.Instance.Send( kPacket.PacketToByte(), true );
    }

    public void Packet_GetGuildWorldRaidRankInfoReq(int type)
    {
        fcDebug.Log("_NET_SEND_ : Packet_GetGuildWorldRaidRankInfoReq", "None");

        IxlaBex.GetGuildWorldRaidRankInfoReq kPacket = new IxlaBex.GetGuildWorldRaidRankInfoReq();
        // A plain byte cast, unlike the Convert.ToByte in the rank request above, so out-of-range
        // values wrap: 257 is sent as 1 with no exception.
        kPacket.guild_raid_data_type = (byte)type;

        fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true);
    }

    #endregion
}
