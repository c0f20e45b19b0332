/*
 * Adds the hero granted during the tutorial. SetData builds character data at level 1 with 0 exp
 * and no hero state, from the table entry for hero_key and the server's hero_no. Update creates
 * the character, flags it as new and updates the hero collection and the notifications.
 */
using UnityEngine;

public class fcGM_Net_TutorialHeroRewardAck : fcGameMessage
{
    private fcCharacterObjectData _obectData = new fcCharacterObjectData();

	public fcGM_Net_TutorialHeroRewardAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
    {
		IxlaBex.TutorialHeroRewardAck		kAck = new IxlaBex.TutorialHeroRewardAck();

		kAck.ByteToPacket(pData);

        this._obectData.m_CharacterData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(kAck.hero_key, fcE_DATAINFO_TYPE.Character);
        this._obectData.m_iUid = kAck.hero_no;
        this._obectData.m_iLevel = 1;
        this._obectData.m_iExp = 0;
        this._obectData.m_eHeroState = fcE_HERO_STATE.None;
	}

	public override bool Update()
	{
        fcCharacterObject _character = fcSingleton<fcPlayerInfo>.Instance.CreateCharacter(this._obectData);
        _character.m_bNewHero = true;
        _character.m_bNewHeroAchievement = true;

        // 도감에 등록 표시 함께해준다.
        if (fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[_character.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag == 0)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[_character.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag = 1;
            fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[_character.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_bNew = true;
            fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.CollectHero);
        }

        // The hero notify is raised for every reward, even when the hero was already collected.
        fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Hero);

        return false;
	}

}
