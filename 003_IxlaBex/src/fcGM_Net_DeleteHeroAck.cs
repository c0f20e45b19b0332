/*
 * Removes one hero by id from the player's data when the server reports the deletion, and rebuilds
 * the hero list if the hero UI exists.
 */
using UnityEngine;

public class fcGM_Net_DeleteHeroAck : fcGameMessage {
    private ulong _iID;

    public override void SetData( byte[] pData ) {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_AddHeroAck ", "None");
        IxlaBex.DeleteHeroAck pkDeleteHeroAck = new IxlaBex.DeleteHeroAck();
        pkDeleteHeroAck.ByteToPacket(pData);

        this._iID = pkDeleteHeroAck.id;
    }

    public override bool Update() {
        fcPlayerInfo.Instance.DeleteCharacter(this._iID);

        // The player data is changed even when no hero UI exists. Only the list redraw depends on
        // the UI.
        if (null != fcUIManager.m_HeroUI) {
            fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList(false);
        }

        return false;
    }
}
