/*
 * Applies the skill chosen for one awakening step. SetData copies the result, hero id, 0-based
 * step and skill key. On result 0, Update clears the pending awakening id set by
 * fcGM_Net_HeroAwakeningRandomAck, then fills the hero's skill slot at that step with the skill
 * data for the key. It refreshes the hero screens when the matching scene and UI are open.
 */
using UnityEngine;

public class fcGM_Net_HeroAwakeningSelectAck : fcGameMessage {
    private byte _result;
    private ulong _hero_id;
    private byte _step;
    private int _skill_key;

    public override void SetData(byte[] pData) {
        fcDebug.Log("_NET_RECV_ : HeroAwakeningSelectAck ", "None");
        
        IxlaBex.HeroAwakeningSelectAck pkHeroAwakeningSelectAck = new IxlaBex.HeroAwakeningSelectAck();
        pkHeroAwakeningSelectAck.ByteToPacket(pData);

        this._result = pkHeroAwakeningSelectAck.result;
        this._hero_id = pkHeroAwakeningSelectAck.hero_id;
        // This uses the same 1-based to 0-based step conversion as the random handler, so both
        // address the same slot.
        this._step = (byte)(pkHeroAwakeningSelectAck.step - 1);
        this._skill_key = (int)pkHeroAwakeningSelectAck.skill_key;
    }

    public override bool Update() {
        if (0 != _result) {
            return false;
        }
        // The pending id is cleared before the hero lookup, so it is reset even when the hero is
        // not found.
        fcPlayerInfo.Instance.m_ulHeroAwakeningNo = 0;

        fcCharacterObject pkHero = fcPlayerInfo.Instance.FindHaveHero(this._hero_id);
        if (null == pkHero) {
            return false;
        }

        // This fills the slot that the random handler emptied, using the skill definition looked
        // up by its key.
        pkHero.p_CharacterData.m_AwakeningSkill[this._step] = fcDataManager.Instance.GetDataInfo<fcDataInfoSkill>(this._skill_key, fcE_DATAINFO_TYPE.Skill);

        if (Application.loadedLevel == 2
            && fcUIManager.Instance.m_iCurUI == 10
            ) {
            fcUIManager.m_HeroUI.p_scHeroInfo.Refresh();     // 개화 후 스킬 리프레쉬

            // The awakening panel and its result display update only while the hero UI is in the
            // Awakening state. The info refresh above runs in any state of UI 10.
            if (fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Awakening) {
                fcUIManager.m_HeroUI.p_scHeroAwakening.SetData(pkHero);
                fcUIManager.m_HeroUI.p_scUpgradeShowPanel.SetResultHeroAwakening(this._skill_key, this._step);
            }
        }

        return false;
    }
}
