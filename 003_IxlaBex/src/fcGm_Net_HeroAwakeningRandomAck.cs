/*
 * Stores the outcome of rolling awakening skills for one hero. SetData copies the result, hero id,
 * step, four rolled skill keys, the gold and carat totals, and seven material counts. On result 0,
 * Update overwrites the currencies and materials, empties the hero's skill at that step, and
 * stores the hero id, step and rolled keys in player info. fcGM_Net_HeroAwakeningSelectAck later
 * reads that pending state and clears the hero id.
 */
using UnityEngine;

public class fcGM_Net_HeroAwakeningRandomAck : fcGameMessage {
    private byte _result;
    private ulong _hero_id;
    private byte _step;
    /// <summary>
    /// Exactly four rolled keys and seven material counts are copied, matching the loops in SetData
    /// and Update.
    /// </summary>
    private int[] _random_skill_key = new int[4];
    private int _result_gold;
    int _result_carat_purchase;
    int _result_carat_reward;
    private int[] _result_material = new int[7];

    public override void SetData(byte[] pData) {
        fcDebug.Log("_NET_RECV_ : HeroAwakeningRandomAck ", "None");
        
        IxlaBex.HeroAwakeningRandomAck pkHeroAwakeningRandomAck = new IxlaBex.HeroAwakeningRandomAck();
        pkHeroAwakeningRandomAck.ByteToPacket(pData);

        this._result = pkHeroAwakeningRandomAck.result;
        this._hero_id = pkHeroAwakeningRandomAck.hero_id;
        // The server's step is 1-based and is stored 0-based for indexing, so step 1 becomes 0.
        // Because of the byte cast, a step of 0 would wrap to 255.
        this._step = (byte)(pkHeroAwakeningRandomAck.step - 1);

        for (int i = 0; i < 4; ++i) {
            this._random_skill_key[i] = (int) pkHeroAwakeningRandomAck.random_skill_key[i];
        }

        this._result_gold = (int)pkHeroAwakeningRandomAck.result_gold;
        this._result_carat_purchase = pkHeroAwakeningRandomAck.result_carat_purchase;
        this._result_carat_reward = pkHeroAwakeningRandomAck.result_carat_reward;

        for (int i = 0; i < 7; ++i) {
            this._result_material[i] = pkHeroAwakeningRandomAck.result_material[i];
        }
    }

    public override bool Update() {
        // A nonzero result returns silently, with no message and no state change.
        if (0 != _result) {
            return false;
        }

        // 게임에 사용되는 머니와 재료 업데이트
        fcPlayerInfo.Instance.m_BaseData.m_iGold = this._result_gold;
        fcPlayerInfo.Instance.m_BaseData.m_iCarat_Purchase = this._result_carat_purchase;
        fcPlayerInfo.Instance.m_BaseData.m_iCarat_Reward = this._result_carat_reward;
        for (int index = 0; index < 7; ++index) {
            fcPlayerInfo.Instance.m_BaseData.m_iMaterial[index] = this._result_material[index];
        }
        // The time-attack point value is the same number as material slot 0.
        fcPlayerInfo.Instance.m_iTimeAttackPoint = this._result_material[0];

        // 이전에 뽑았던 스킬을 지운다.
        fcCharacterObject pkHero = fcPlayerInfo.Instance.FindHaveHero(this._hero_id);
        // If the hero is not found, the skill slot is not cleared, but the roll is still stored
        // below.
        if (null != pkHero) {
            pkHero.p_CharacterData.m_AwakeningSkill[this._step] = null;
        }

        // 몇번째 슬롯인지 알려주기 위해서 저장
        fcPlayerInfo.Instance.m_ulHeroAwakeningNo = this._hero_id;
        fcPlayerInfo.Instance.m_byStep = this._step;

        // 굴려진 스킬 키 저장
        for (int i = 0; i < 4; ++i) {
            fcPlayerInfo.Instance.m_iHeroAwakeningSkillList[i] = this._random_skill_key[i];
        }

        // The awakening panel is redrawn only when scene index 2 is loaded, the current UI is 10,
        // the hero was found and the hero UI is in the Awakening state.
        if (Application.loadedLevel == 2
            && fcUIManager.Instance.m_iCurUI == 10
            && null != pkHero
            && fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Awakening
            ) {            
            fcUIManager.m_HeroUI.p_scHeroAwakening.SetData(pkHero);
        }

        if (null != fcUIManager.m_InfoUI) {
            // Gold is read back from player info, which was just overwritten with the server
            // total.
            fcUIManager.m_InfoUI.SetGold(fcPlayerInfo.Instance.m_BaseData.m_iGold);
            fcUIManager.m_InfoUI.SetCarat();
        }

        return false;
    }
}
