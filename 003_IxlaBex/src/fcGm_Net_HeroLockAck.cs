/*
 * Sets or clears the lock flag on one owned hero. SetData copies the hero id and lock value.
 * Update ignores unknown heroes, stores the flag on the hero's data, and updates the lock button
 * when scene index 2 and UI 10 are active.
 */
using UnityEngine;

public class fcGM_Net_HeroLockAck : fcGameMessage {
    private ulong _hero_id;
    private bool _do_lock;

    public override void SetData(byte[] pData) {
        fcDebug.Log("_NET_RECV_ : HeroLockAck ", "None");
                
        IxlaBex.HeroLockAck pkHeroLockAck = new IxlaBex.HeroLockAck();
        pkHeroLockAck.ByteToPacket(pData);

        this._hero_id = pkHeroLockAck.hero_id;
        this._do_lock = pkHeroLockAck.do_lock;
    }

    public override bool Update() {
        fcCharacterObject pkHero = fcPlayerInfo.Instance.FindHaveHero(this._hero_id);
        // A hero id that the player does not own is ignored without a message.
        if (null == pkHero) {
            return false;
        }

        pkHero.p_CharacterData.m_bLock = this._do_lock;

        // 잠김 처리에 대한 업데이트

        if( Application.loadedLevel == 2
            && fcUIManager.Instance.m_iCurUI == 10
            ) {            
            // Outside scene index 2 or UI 10, only the stored flag changes and no button is
            // redrawn.
            fcUIManager.m_HeroUI.p_scHeroInfo.SetLockButton(this._do_lock);
        }

        return false;
    }
}
