/*
 * Maps wanted-related server replies to new message objects and sends the one wanted request here,
 * a cancel. FindPaketMessage returns null for unlisted types and sets m_bCloseBox true only for
 * CancelWantedAck, which answers CancelWantedReq sent with true.
 */
using UnityEngine;

public class fcPacketHandler_Wanted : fcPacketHandler
{
    #region fcPacketHandler implements
    public override fcGameMessage FindPaketMessage(IxlaBex.PacketType eType)
    {
        fcGameMessage pPacketMessage = null;
        bool bClose = false;
        switch (eType)
        {
            case IxlaBex.PacketType.Packet_AddWantedAck: pPacketMessage = new fcGM_Net_AddWantedAck(); break;
            case IxlaBex.PacketType.Packet_CompleteWantedAck: pPacketMessage = new fcGM_Net_CompleteWantedAck(); break;
            case IxlaBex.PacketType.Packet_AddHpWantedAck: pPacketMessage = new fcGM_Net_AddHpWantedAck(); break;
            case IxlaBex.PacketType.Packet_CancelWantedAck: pPacketMessage = new fcGM_Net_CancelWantedAck(); bClose = true; break;
            case IxlaBex.PacketType.Packet_AddPointWantedAck: pPacketMessage = new fcGM_Net_AddPointWantedAck(); break;
            case IxlaBex.PacketType.Packet_WantedInfoAck: pPacketMessage = new fcGM_Net_WantedInfoAck(); break;
        }

        if (pPacketMessage != null) pPacketMessage.m_bCloseBox = bClose;

        return pPacketMessage;
    }
    #endregion

    #region Request
    public void CancelWantedReq(int iDifficult, int iContinent)
    {
        fcDebug.Log("_NET_SEND_ : CancelWantedReq", "None");

        IxlaBex.CancelWantedReq kPacket = new IxlaBex.CancelWantedReq();
        // Difficulty goes out as a byte grade and the continent as a ushort planet. Both casts
        // keep only the low bits, so a difficulty of 256 is sent as 0.
        kPacket.grade = (byte)iDifficult;
        kPacket.planet = (ushort)iContinent;

        fcSingleton<fcNetManager>.Instance.Send(kPacket.PacketToByte(), true);
    }
    #endregion
}
