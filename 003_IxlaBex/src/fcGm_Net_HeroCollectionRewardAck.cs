/*
 * Records one received hero collection reward. The collection key is added to player info in
 * SetData, as the packet is read. Update then redraws the collection group UI and shows the
 * gift-received message.
 */
using UnityEngine;

public class fcGM_Net_HeroCollectionRewardAck : fcGameMessage {
    public override void SetData(byte[] pData) {
        fcDebug.Log("_NET_RECV_ : HeroCollectionRewardAck ", "None");
        IxlaBex.HeroCollectionRewardAck pkHeroCollectionRewardAck = new IxlaBex.HeroCollectionRewardAck();
        pkHeroCollectionRewardAck.ByteToPacket(pData);

        // The key is appended without a duplicate check.
        fcPlayerInfo.Instance.m_HeroCollectionGroupInfo.Add( (int)pkHeroCollectionRewardAck.collection_key );
    }

    public override bool Update() {
        fcUIManager.m_Collection.p_scHero.p_scGroup.UpdateUI();
        fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Msg_Gift_Receive"), fcE_MESSAGEBOX_TYPE.OK);
        return false;
    }
}
