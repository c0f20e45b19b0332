/*
 * Links dark-raid reply packet types to new message objects and sends the dark-raid requests.
 * FindPaketMessage marks every message it recognises to close the box and returns null for all
 * other types. Each request method builds its packet, logs the send, and passes the serialized
 * bytes to the fcNetManager singleton. None of the methods keeps state between calls.
 */
using UnityEngine;
using IxlaBex;

public class fcPacketHandler_DarkRaid : fcPacketHandler
{
    /// <summary>
    /// 타입에 따른 결과 메시지 매칭
    /// </summary>
    public override fcGameMessage FindPaketMessage(IxlaBex.PacketType eType)
    {
        fcGameMessage gmAck = null;
        // Every listed case sets this to true, so each message returned here closes the box. The
        // false start value is never stored, because unmatched types leave gmAck null.
        bool bCloseBox = false;

        // 메시지 매칭 
        switch (eType)
        {
            case PacketType.Packet_UpdateHeroResurrectionTimeAck:
                gmAck = new fcGM_Net_UpdateHeroResurrectionTimeAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_SetDarkRaidHeroDeckAck:
                gmAck = new fcGM_Net_SetDarkRaidHeroDeckAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_DarkRaidPlayerAck:
                gmAck = new fcGM_Net_DarkRaidPlayerAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_DarkRaidBattleInfoAck:
                gmAck = new fcGM_Net_DarkRaidBattleInfoAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_DarkRaidBossPowerUpAck:
                gmAck = new fcGM_Net_DarkRaidBossPowerUpAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_NotifyFinishDarkRaidAck:
                gmAck = new fcGM_Net_NotifyFinishDarkRaidAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_GetDarkRaidInfoAck:
                gmAck = new fcGM_Net_GetDarkRaidInfoAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_GetDarkRaidRankInfoAck:
                gmAck = new fcGM_Net_GetDarkRaidRankInfoAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_RequestDarkRaidRewardAck:
                gmAck = new fcGM_Net_RequestDarkRaidRewardAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_NotifyStartDarkRaidAck:
                gmAck = new fcGM_Net_NotifyStartDarkRaidAck();
                bCloseBox = true;
                break;
        }

        // 창닫기 여부 
        if (gmAck != null) { gmAck.m_bCloseBox = bCloseBox; }

        // Returns null for any type outside the ten cases above.
        return gmAck;
    }

    /// <summary>
    /// 암흑영역 덱 설정 요청
    /// </summary>
    public void SetDarkRaidHeroDeckReq(ulong[] heroNo)
    {
        fcDebug.Log("_NET_SEND_ : SetDarkRaidHeroDeckReq");

        SetDarkRaidHeroDeckReq req = new SetDarkRaidHeroDeckReq();
        // The array is cloned so later changes by the caller do not reach the request. A null
        // heroNo throws before the send.
        req.hero_no = (ulong[])(heroNo.Clone());

        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// 암흑영역 정보 요청
    /// </summary>
    public void GetDarkRaidInfoReq()
    {
        fcDebug.Log("_NET_SEND_ : GetDarkRaidInfoReq");

        GetDarkRaidInfoReq req = new GetDarkRaidInfoReq();
        // The request has no fields. Its answer is matched above as Packet_GetDarkRaidInfoAck.
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// 암흑영역 랭킹 정보 요청
    /// </summary>
    public void GetDarkRaidRankInfoReq()
    {
        fcDebug.Log("_NET_SEND_ : GetDarkRaidRankInfoReq");

        GetDarkRaidRankInfoReq req = new GetDarkRaidRankInfoReq();
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// 암흑영역 보상 수령 요청
    /// </summary>
    public void RequestDarkRaidRewardReq()
    {
        fcDebug.Log("_NET_SEND_ : RequestDarkRaidRewardReq");

        RequestDarkRaidRewardReq req = new RequestDarkRaidRewardReq();
        // Sends an empty request. The answer comes back as Packet_RequestDarkRaidRewardAck, which
        // is marked to close the box.
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }
}
