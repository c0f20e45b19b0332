/*
 * When run, sends one sell request for the stored hero uid after the given delay, then ends.
 */
using UnityEngine;
using IxlaBex;

public class fcGM_SendSellHero : fcGameMessage {
    private ulong _uid;

    public fcGM_SendSellHero(ulong uid, float fTime) {
        _uid = uid;
        _fDelayTime = fTime;
    }

    public override bool Update() {
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_SellHeroReq(_uid);
        return false;
    }
}
