/*
 * Sets one hero's state to the value sent by the server, then rebuilds the hero list when the hero
 * UI exists.
 */
using UnityEngine;

public class fcGM_Net_UpdateHeroStateAck : fcGameMessage {
    private ulong _iID;
    private fcE_HERO_STATE _eHeroState;

    public override void SetData( byte[] pData ) {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_UpdateHeroStateAck ", "None");
        IxlaBex.UpdateHeroStateAck pkUpdateHeroStateAck = new IxlaBex.UpdateHeroStateAck();
        pkUpdateHeroStateAck.ByteToPacket(pData);

        this._iID = pkUpdateHeroStateAck.hero_id;
        this._eHeroState = (fcE_HERO_STATE) pkUpdateHeroStateAck.state;
    }

    public override bool Update() {
        // The state is applied to player data whether or not the UI is open.
        fcPlayerInfo.Instance.SetHeroState(this._iID, this._eHeroState);

        if (null != fcUIManager.m_HeroUI) {
            fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList(false);
        }

        return false;
    }
}
