/*
 * Applies a hero slot expansion. SetData copies the result, the new gold total and the new maximum
 * slot count. Update changes anything only when the result is 0: it stores the gold and slot
 * limit, redraws gold, hides the slot dialog and converts the list's empty-slot item. Any other
 * result is ignored without a message.
 */
using UnityEngine;

public class fcGM_Net_Packet_ExpandHeroSlotAck : fcGameMessage {
    private int _iResult;
    private int _iGold;
    private int _iMaxSlot;

    public override void SetData( byte[] pData ) {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_Packet_ExpandHeroSlotAck ", "None");
        IxlaBex.ExpandHeroSlotAck pkExpandHeroSlotAck = new IxlaBex.ExpandHeroSlotAck();
        pkExpandHeroSlotAck.ByteToPacket(pData);

        this._iResult = pkExpandHeroSlotAck.result;
        this._iGold = pkExpandHeroSlotAck.result_gold;
        this._iMaxSlot = pkExpandHeroSlotAck.result_slot;
    }

    public override bool Update() {
        // A nonzero result makes Update return without any visible feedback.
        if( 0 == this._iResult ) {
            fcPlayerInfo.Instance.m_BaseData.m_iGold = this._iGold;
            fcPlayerInfo.Instance.m_iHeroSlotMax = this._iMaxSlot;

            fcUIManager.m_InfoUI.SetGold(this._iGold);
            fcUIManager.m_HeroUI.p_scHeroSlot.Show(false);

            // The item returned for index -1 is the one this code treats as the empty-slot entry.
            // When the list has such an item, it is switched to a dummy.
            fcUIM_Hero_DragItemInfo pEmptySlotItem = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItemByIndex(-1);
            if (null != pEmptySlotItem) {
                pEmptySlotItem.SetDummy();
            }
        }

        return false;
    }
}
