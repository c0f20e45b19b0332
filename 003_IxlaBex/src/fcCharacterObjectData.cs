/*
 * Holds one hero's state, filled from a server HeroInfo, from a shorter MiniHeroInfo, or copied
 * from another instance. Character and awakening skill definitions are looked up by key through
 * the data manager, and the other fields come straight from the source. Each SetData writes only
 * the fields its source supplies, so the fields it skips stay as they were.
 */
using UnityEngine;
using System;
using IxlaBex;

public class fcCharacterObjectData
{
    /// <summary>
    /// HeroInfo Data 
    /// </summary>
    public fcDataInfoCharacter m_CharacterData;
    public ulong m_iUid;
    public int m_iLevel = 1;
	public int m_iExp;
    public int[] m_ItemKey = new int[3];
    public int[] m_ItemUnEquipCnt = new int[3];
	public fcE_HERO_STATE m_eHeroState;
    /// <summary>
    /// Defaults to the time the object is created; SetData(HeroInfo) moves it forward by the
    /// server's seconds value.
    /// </summary>
    public DateTime m_dtDarkRaidResurrectionTime = DateTime.Now;
	public int m_iUpgradeLevel;
	public int m_iUpgradeCount;
	public int m_iTranscendence;
	public int m_iItemIndex;
	public fcDataInfoSkill[] m_AwakeningSkill = new fcDataInfoSkill[3];
	public bool m_bLock;
    /// <summary>
    /// Starts at 100 until a HeroInfo supplies a value.
    /// </summary>
    public int m_iDarkDungeonVitality       = 100;
    public bool m_bDarkDungeonAttended      = false;
    public bool m_bDarkDungeonDead          = false;
    public int m_iDarkDungeonResurrectCount = 0;
    public int m_iDarkDungeonRecoveryCount  = 0;
    public int m_iDarkRaidAttendCount       = 0;
    public fcE_HERO_ALIVE_STATE m_eAliveState;

    public fcCharacterObjectData()
	{
    }
	
	public fcCharacterObjectData(HeroInfo heroInfo)
	{
		SetData(heroInfo);
	}

    public fcCharacterObjectData(MiniHeroInfo miniHeroInfo)
    {
        SetData(miniHeroInfo);
    }

    public void SetData(fcCharacterObjectData original)
    {
        // Copies every field but m_eAliveState. The three arrays are cloned, so changes to one
        // object's slots don't reach the other, but the character data and the skill objects
        // inside the arrays stay shared.
        m_CharacterData = original.m_CharacterData;
        m_iUid = original.m_iUid;
        m_iLevel = original.m_iLevel;
        m_iExp = original.m_iExp;
        m_ItemKey = (int[])(original.m_ItemKey.Clone());
        m_ItemUnEquipCnt = (int[])(original.m_ItemUnEquipCnt.Clone());
        m_eHeroState = original.m_eHeroState;
        m_dtDarkRaidResurrectionTime = original.m_dtDarkRaidResurrectionTime;
        m_iUpgradeLevel = original.m_iUpgradeLevel;
        m_iUpgradeCount = original.m_iUpgradeCount;
        m_iTranscendence = original.m_iTranscendence;
        m_iItemIndex = original.m_iItemIndex;
        m_AwakeningSkill = (fcDataInfoSkill[])(original.m_AwakeningSkill.Clone());
        m_bLock = original.m_bLock;
        m_iDarkDungeonVitality = original.m_iDarkDungeonVitality;
        m_bDarkDungeonAttended = original.m_bDarkDungeonAttended;
        m_bDarkDungeonDead = original.m_bDarkDungeonDead;
        m_iDarkDungeonResurrectCount = original.m_iDarkDungeonResurrectCount;
        m_iDarkDungeonRecoveryCount = original.m_iDarkDungeonRecoveryCount;
        m_iDarkRaidAttendCount = original.m_iDarkRaidAttendCount;
    }
    /// <summary>
    /// 서버에서 내려받은 HeroInfo를 이용해 데이터를 저장해 둔다.
    /// </summary>
    public void SetData(HeroInfo heroInfo)
	{
        m_CharacterData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(heroInfo.key, fcE_DATAINFO_TYPE.Character);
		m_iUid = heroInfo.id;
		m_iLevel = heroInfo.level;
		m_iExp = heroInfo.exp;
		m_eHeroState = (fcE_HERO_STATE)heroInfo.state;
        // heroInfo.time is taken as seconds from now, so 60 gives a time one minute after this
        // call.
        m_dtDarkRaidResurrectionTime = DateTime.Now.Add(TimeSpan.FromSeconds(heroInfo.time));
        // m_iUpgradeCount is not set here and keeps its previous value.
        m_iUpgradeLevel = heroInfo.reinforcement;		
		m_iTranscendence = heroInfo.transcend;
		m_iItemIndex = heroInfo.item_tap;
        m_iDarkDungeonVitality = heroInfo.vitality;
        m_bDarkDungeonAttended = heroInfo.dark_dungeon_attend;
        m_bDarkDungeonDead = heroInfo.dark_dungeon_hero_dead;
        m_iDarkDungeonResurrectCount = heroInfo.dark_dungeon_resurrect_cnt;
        m_iDarkDungeonRecoveryCount = heroInfo.dark_dungeon_recovery_cnt;
        m_iDarkRaidAttendCount = heroInfo.dark_raid_attend_cnt;
        // Reads the first three entries of both server arrays, so each needs at least three.
        for (int i = 0; i < 3; i++)
        {
            m_ItemKey[i] = heroInfo.item[i];
            m_ItemUnEquipCnt[i] = heroInfo.unequipcnt[i];
        }

			
		for (int i = 0; i < 3; i++) {
			int iSkillKey = heroInfo.awakening_skill_key [i];
			// A zero key leaves that slot as it was, which is null on a new object.
			if (0 != iSkillKey) 
			{
				m_AwakeningSkill [i] 
					= fcSingleton<fcDataManager>.Instance.GetDataInfo
						<fcDataInfoSkill>(iSkillKey, fcE_DATAINFO_TYPE.Skill);
			}
		}

		m_bLock = heroInfo.hero_lock;
    }

    public void SetData(MiniHeroInfo miniHeroInfo)
    {
        // Only the key, id, level and reinforcement grade come from MiniHeroInfo; the other fields
        // keep their values.
        m_CharacterData = fcSingleton<fcDataManager>.Instance
            .GetDataInfo<fcDataInfoCharacter>(miniHeroInfo._key, 
                fcE_DATAINFO_TYPE.Character);
        m_iUid = miniHeroInfo._id;
        m_iLevel = miniHeroInfo._level;
        m_iUpgradeLevel = miniHeroInfo._reinforcement_grade;

        // Transcendence is derived from level with integer division. With m_iTranscendPlusMaxLevel
        // at 5, level 38 gives (38 - 30 + 2) / 5 = 2 and level 31 gives 3 / 5 = 0; level 30 or
        // below gives 0.
        if (30 < m_iLevel)
        {
            m_iTranscendence = (m_iLevel - 30 + 2) 
                / fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTranscendPlusMaxLevel;
        }
        else
        {
            m_iTranscendence = 0;
        }
    }
}
