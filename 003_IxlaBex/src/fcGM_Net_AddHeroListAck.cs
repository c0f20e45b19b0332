/*
 * Handles a batch of newly added heroes from the server. SetData decodes the packet and fills two
 * parallel arrays: slot i of _obectData and slot i of _eReason describe the same hero, and only
 * the first _iCount slots are used. Update relies on those arrays being filled, so SetData must
 * run first. For each hero, Update creates the character, marks it as new, updates the hero
 * collection and notification flags, and shows a reward popup only for purchase reasons.
 */
using UnityEngine;

public class fcGM_Net_AddHeroListAck : fcGameMessage {
    private int _iCount;
    /// <summary>
    /// Both arrays have a fixed capacity of 11 entries and are read by the same index in SetData
    /// and Update.
    /// </summary>
    private fcCharacterObjectData[] _obectData = new fcCharacterObjectData[11];
    private IxlaBex.AddHeroAck.CreateHeroReason[] _eReason = new IxlaBex.AddHeroAck.CreateHeroReason[11];

    public override void SetData( byte[] pData ) {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_AddHeroListAck ", "None");
        IxlaBex.AddHeroListAck pkAddHeroListAck = new IxlaBex.AddHeroListAck();
        pkAddHeroListAck.ByteToPacket(pData);

        this._iCount = pkAddHeroListAck.count;

        for (int i = 0; i < this._iCount; i++) {
            this._obectData[i] = new fcCharacterObjectData();
            // The static character definition is looked up from the data manager by the packet's
            // key. The per-instance values (uid, level, exp, reinforcement) come straight from the
            // packet.
            this._obectData[i].m_CharacterData = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>((int)pkAddHeroListAck.AddHeroInfo[i].key, fcE_DATAINFO_TYPE.Character);
            this._obectData[i].m_iUid = pkAddHeroListAck.AddHeroInfo[i].id;
            this._obectData[i].m_iLevel = pkAddHeroListAck.AddHeroInfo[i].level;
            this._obectData[i].m_iExp = pkAddHeroListAck.AddHeroInfo[i].exp;
            // The packet does not carry a hero state, so every added hero starts as None.
            this._obectData[i].m_eHeroState = fcE_HERO_STATE.None;
            this._obectData[i].m_iUpgradeLevel = pkAddHeroListAck.AddHeroInfo[i].reinforcement;
            this._eReason[i] = (IxlaBex.AddHeroAck.CreateHeroReason) pkAddHeroListAck.AddHeroInfo[i].reason;
        }
    }

    public override bool Update() {
        for (int i = 0; i < this._iCount; i++) {
            fcCharacterObject pCharacter = fcPlayerInfo.Instance.CreateCharacter(this._obectData[i]);
			pCharacter.m_bNewHero = true;
            pCharacter.m_bNewHeroAchievement = true;

            // m_iPlayerIndex is 1-based while the collection array is 0-based, so a player index
            // of 3 reads collection slot 2.
            if( fcPlayerInfo.Instance.p_HeroCollection[pCharacter.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag == 0 )
            {
                // A flag of 0 means this hero type was not yet collected. Only that first
                // acquisition sets the flag to 1, marks the entry as new and raises the
                // CollectHero notification; later copies of the same type skip all three.
                fcPlayerInfo.Instance.p_HeroCollection[pCharacter.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag = 1;
                fcPlayerInfo.Instance.p_HeroCollection[pCharacter.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_bNew = true;
                fcPlayerInfo.Instance.SetNotify( fcE_NOTIFYUI.CollectHero, true );
            }
            // The Hero notification is raised for every added hero, collected before or not.
            fcPlayerInfo.Instance.SetNotify(fcE_NOTIFYUI.Hero, true);

            // A world-raid reward skips the rest of this entry and moves on to the next hero in
            // the batch.
            if (this._eReason[i] == IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_REWARD_WORLD_RAID) {
                continue;
            }

            // Only the three purchase reasons show a reward popup. Any other reason adds the hero
            // with no popup.
            switch (this._eReason[i]) {
                case IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_HONOR:
                case IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_CARAT:
                case IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_CARAT_PACKAGE:
                    fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Hero, pCharacter.p_iCharacterKey, "List", false, 
                        IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN);
                    break;
            }
        }

        return false;
    }
}
