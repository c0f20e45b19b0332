/*
 * Records the hero collection groups whose reward was already received. The player state is
 * changed during SetData, while the packet is read, and Update does nothing.
 */
using UnityEngine;

public class fcGM_Net_HeroCollectionRewardListAck : fcGameMessage {
    public override void SetData(byte[] pData) {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_HeroCollectionRewardListAck ", "None");
        IxlaBex.HeroCollectionRewardListAck pkHeroCollectionRewardListAck = new IxlaBex.HeroCollectionRewardListAck();
        pkHeroCollectionRewardListAck.ByteToPacket(pData);

        // Each key is appended in packet order. Nothing here checks for keys that are already
        // present.
        for (int i = 0; i < pkHeroCollectionRewardListAck.collection_count; ++i) {
            fcPlayerInfo.Instance.m_HeroCollectionGroupInfo.Add((int)pkHeroCollectionRewardListAck.collection_key[i]);
        }
    }

    public override bool Update() {
        return false;
    }
}
