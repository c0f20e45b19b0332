/*
 * Marks a hero's resurrection as finished. The state is not read from the packet: it is always
 * reset to None. Update applies that state, redraws the hero list only when the hero UI exists and
 * scene index 2 is loaded, and removes the revive entry that fcGM_Net_ResurrectHeroAck registered.
 */
using UnityEngine;

public class fcGM_Net_CompleteResurrectionAck : fcGameMessage {
    private ulong _iID;
    private fcE_HERO_STATE _eHeroState;

    public override void SetData( byte[] pData ) {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_CompleteResurrectionAck ", "None");
        IxlaBex.CompleteResurrectionAck pkCompleteResurrectionAck = new IxlaBex.CompleteResurrectionAck();
        pkCompleteResurrectionAck.ByteToPacket(pData);

        this._iID = pkCompleteResurrectionAck.hero_id;
        // The hero state is fixed to None here rather than taken from the packet.
        this._eHeroState = fcE_HERO_STATE.None;
    }

    public override bool Update() {
        fcPlayerInfo.Instance.SetHeroState(this._iID, this._eHeroState);

        // Both conditions must hold: the hero UI object exists and the loaded level index is 2.
        if (null != fcUIManager.m_HeroUI
            && Application.loadedLevel == 2
            ) {
            fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHero();
        }

        fcNotificationManager.Instance.RemoveHeroReviveInfo( this._iID );

        return false;
    }
}
