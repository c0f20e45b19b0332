/*
 * Maps expedition reply packet types to message objects and sends the expedition requests, most of
 * which name a slot by its short slot number. FindPaketMessage sets the close-box flag to true for
 * every type it knows and returns null for any other. Each request method fills in its slot number
 * and any hero list or cost, logs the send, and hands the serialized bytes to the fcNetManager
 * singleton. Nothing is stored between calls.
 */
using UnityEngine;
using IxlaBex;

public class fcPacketHandler_Expedition : fcPacketHandler
{
    /// <summary>
    /// 타입에 따른 결과 메시지 매칭
    /// </summary>
    public override fcGameMessage FindPaketMessage(IxlaBex.PacketType eType)
    {
        fcGameMessage gmAck = null;
        // All nine cases set this to true, so every message this handler returns is marked to
        // close the box.
        bool bCloseBox = false;

        // 메시지 매칭 
        switch (eType)
        {
            case PacketType.Packet_GetExpeditionListAck:
                gmAck = new fcGM_Net_GetExpeditionListAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_ResetExpeditionAck:
                gmAck = new fcGM_Net_ResetExpeditionAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_SetExpeditionHeroDeckAck:
                gmAck = new fcGM_Net_SetExpeditionHeroDeckAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_StartExpeditionAck:
                gmAck = new fcGM_Net_StartExpeditionAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_GetExpeditionRewardAck:
                gmAck = new fcGM_Net_GetExpeditionRewardAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_ExtendExpeditionSlotAck:
                gmAck = new fcGM_Net_ExtendExpeditionSlotAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_SetExpeditionCompleteAck:
                gmAck = new fcGM_Net_SetExpeditionCompleteAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_ResetExpeditionCoolTimeAck:
                gmAck = new fcGM_Net_ResetExpeditionCoolTimeAck();
                bCloseBox = true;
                break;
            case PacketType.Packet_ExpireExpeditionSlotAck:
                gmAck = new fcGM_Net_ExpireExpeditionSlotAck();
                bCloseBox = true;
                break;
        }

        // 창닫기 여부 
        if (gmAck != null) { gmAck.m_bCloseBox = bCloseBox; }

        return gmAck;
    }

    /// <summary>
    /// 원정 목록 요청
    /// </summary>
    public void GetExpeditionListReq()
    {
        fcDebug.Log("_NET_SEND_ : GetExpeditionListReq");

        GetExpeditionListReq req = new GetExpeditionListReq();
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// 원정 초기화 요청
    /// </summary>
    public void ResetExpeditionReq(short slotNo)
    {
        fcDebug.Log("_NET_SEND_ : ResetExpeditionReq");

        ResetExpeditionReq req = new ResetExpeditionReq();
        // slotNo is passed through without a range check.
        req.slot_no = slotNo;
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// 원정 영웅배치 설정 요청
    /// </summary>
    public void SetExpeditionHeroDeckReq(short slotNo, ulong[] heroNoArray)
    {
        fcDebug.Log("_NET_SEND_ : SetExpeditionHeroDeckReq");

        SetExpeditionHeroDeckReq req = new SetExpeditionHeroDeckReq();
        req.slot_no = slotNo;
        // The caller's array is stored itself, not a copy. It is serialized before this method
        // returns, so changes the caller makes afterwards do not alter the bytes already sent.
        req.hero_no = heroNoArray;

        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// 원정 시작 요청
    /// </summary>
    public void StartExpeditionReq(short slotNo, ulong[] heroNoArray)
    {
        fcDebug.Log("_NET_SEND_ : StartExpeditionReq");

        StartExpeditionReq req = new StartExpeditionReq();
        req.slot_no = slotNo;
        // Takes the same slot and hero-list fields as the deck request above. Only the request
        // type tells the server to start the expedition rather than just save the deck.
        req.hero_no = heroNoArray;

        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// 원정 결과 요청
    /// </summary>
    public void GetExpeditionRewardReq(short slotNo)
    {
        fcDebug.Log("_NET_SEND_ : GetExpeditionRewardReq");

        GetExpeditionRewardReq req = new GetExpeditionRewardReq();
        req.slot_no = slotNo;
        // The answer is Packet_GetExpeditionRewardAck, handled by the matching case above.
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// Asks for the given slot to be extended. The answer comes back as
    /// Packet_ExtendExpeditionSlotAck.
    /// </summary>
    public void ExtendExpeditionSlotReq(short slotNo)
    {
        fcDebug.Log("_NET_SEND_ : ExtendExpeditionHeroSlotReq");

        ExtendExpeditionSlotReq req = new ExtendExpeditionSlotReq();
        req.slot_no = slotNo;
        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// costCarat defaults to 0 when left out. For example, SetExpeditionCompleteReq(2) sends slot 2
    /// with cost_carat 0.
    /// </summary>
    public void SetExpeditionCompleteReq(short slotNo, int costCarat = 0)
    {
        fcDebug.Log("_NET_SEND_ : SetExpeditionCompleteReq");

        SetExpeditionCompleteReq req = new SetExpeditionCompleteReq();
        req.slot_no = slotNo;
        req.cost_carat = costCarat;

        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// costGold defaults to 0 in the same way. ResetExpeditionCoolTimeReq(1, 500) sends slot 1 with
    /// cost_gold 500.
    /// </summary>
    public void ResetExpeditionCoolTimeReq(short slotNo, int costGold = 0)
    {
        fcDebug.Log("_NET_SEND_ : ResetExpeditionCoolTimeReq");

        ResetExpeditionCoolTimeReq req = new ResetExpeditionCoolTimeReq();
        req.slot_no = slotNo;
        req.cost_gold = costGold;

        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }

    /// <summary>
    /// Sends only the slot number. The answer is Packet_ExpireExpeditionSlotAck.
    /// </summary>
    public void ExpireExpeditionSlotReq(short slotNo)
    {
        fcDebug.Log("_NET_SEND_ : ExpireExpeditionSlotReq");

        ExpireExpeditionSlotReq req = new ExpireExpeditionSlotReq();
        req.slot_no = slotNo;

        fcSingleton<fcNetManager>.Instance.Send(req.PacketToByte());
    }
}
