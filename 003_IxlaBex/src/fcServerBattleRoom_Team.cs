/*
 * Defines the server-side battle character and the team that holds it. fcServerCharacterObject
 * adds an attack gauge, extra stats, a list of abnormal effects and a back-reference to its battle
 * room to the shared character. It rebuilds total stats in a fixed order: base, added, item and
 * awakening stats, then buffs, then the PvP HP scale, then clamping. fcServerTeam keeps a fixed
 * array of character slots and a skill controller. Init, SetCharacter, ResetCharacter and
 * DestroyCharacter each pass the slot change on to SetSkillInfo, which keeps the two in step.
 * SetBattleRoom has to run before battle so that each character gets its room and a fresh
 * InitState.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcServerCharacterObject : fcCharacterObject
{
	public fcServerCharacterObject(fcDataInfoCharacter dataCharacter, ulong iUid, int iLevel, fcE_HERO_STATE eHeroState = fcE_HERO_STATE.None, int iUpgradeLevel = 0, int iTranscendence = 0) 
		: base(dataCharacter, iUid, iLevel, eHeroState, iUpgradeLevel, iTranscendence)
	{
		// The attack gauge starts empty. It grows through UpdateAttackValue and goes back to zero
		// in ResetAttackValue, in OnDead and in InitState when that call is not a level-up.
		_iAttackValue = 0;   
	}

	/// <summary>
	/// Null until fcServerTeam.SetBattleRoom assigns it. ComputeTotalStates and OnDead check for
	/// null, but AbnormalUpdate needs the room to be set.
	/// </summary>
	public fcServerBattleRoom m_BattleRoom;
	private int _iAttackValue; public int p_iAttackValue { get{return _iAttackValue;} }
	public fcCharacterStates m_AddStates = new fcCharacterStates();
	public fcServerAbnormalList m_AbnormalList = new fcServerAbnormalList();
	/// <summary>
	/// Zero marks a character that is not a summon. OnDead compares a non-zero value with the
	/// summoner's p_iBattleUid.
	/// </summary>
	public int m_SummonerUid;

	/// <summary>
	/// When set, InitState keeps the current HP instead of refilling it, and Damage does nothing.
	/// </summary>
	private bool _bRaidBoss; public bool p_bServerRaidBoss { get{return _bRaidBoss;} set{_bRaidBoss = value;}}

	public void AbnormalUpdate(bool bBeforeApply)
	{
		m_AbnormalList.Update(bBeforeApply);
		
		// The second argument tells the room which pass ran: 1.0 for the before-apply update and
		// 0.0 for the after-apply update.
		m_BattleRoom.SendApplyTargetInfo(0, bBeforeApply == true ? 1.0f : 0.0f, 0, fcDAMAGE_TYPE.Normal);
	}
	
	public int  UpdateAttackValue()
	{
		// Each call adds the current attack speed, passed through GetLimitStatValue with the base
		// value and the base-plus-item value. The gauge keeps accumulating across calls until
		// something resets it.
		int iAttackValue = fcSingleton<fcDataManager>.Instance.GetLimitStatValue(this.p_iAttackSpeed,
			                                                                     this.m_BaseStates.p_iAttackSpeed,
			                                                                     this.m_BaseStates.p_iAttackSpeed + this.m_ItemStates.p_iAttackSpeed);
		_iAttackValue += iAttackValue;
		return _iAttackValue;
	}
	
	/// <summary>
	/// Adds a raw amount. A negative value lowers the gauge.
	/// </summary>
	public int UpdateAttackValue(int iValue)
	{
		_iAttackValue += iValue;
		return _iAttackValue;
	}
	
	public void ResetAttackValue()
	{
		_iAttackValue = 0;
	}

	public override void InitState(bool bLevelUp = false, bool bPVPReset = false, bool bPowerUp = false, bool bImmunity = false)
	{
		// A level-up keeps the added stats, the gauge, the abnormal effects and the battle status.
		// Only a full init clears them.
		if (bLevelUp == false)
		{
			m_AddStates.Reset();
			_iAttackValue = 0;
			m_AbnormalList.Clear(true);
			m_BattleStatus.Reset();
		}
	
		m_BaseStates.SetStates(_Data.m_CharacterData, _Data.m_iLevel, p_iUpgradeLevel);
		if (bPowerUp == true)
		{
			m_BaseStates.SetRaidBossPowerUp(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iWorldBossPowerUpStatRate);
			_bBuffImmunity = bImmunity;
		}
		// Item stats have to be computed before the totals, because ComputeTotalStates adds
		// m_ItemStates.
		ComputeItemStates();
		ComputeTotalStates(bPVPReset);

		// Raid bosses skip the HP refill, so their damage carries over through a re-init.
		if (p_bServerRaidBoss == false)
		{
			_iHP = m_TotalStates.p_iHP;
		}
	}
	public override void ComputeTotalStates(bool bPVPReset = false)
	{
		m_TotalStates.Reset();      
		m_TotalStates.AddStates(m_BaseStates);
		m_TotalStates.AddStates(m_AddStates);
		m_TotalStates.AddStates(m_ItemStates);
		m_TotalStates.AddStates(m_AwakenigStates);
			

		// HP, attack and defense buffs are in thousandths, and the cast to int truncates the
		// bonus. Example: HP 10000 with a buff of 150 gives 10000 * 150 * 0.001 = 1500, so HP
		// becomes 11500. The other buffed stats are added as flat values.
		m_TotalStates.p_iHP += (int)(((float)m_TotalStates.p_iHP) * ((float)m_AddBuffStatus.p_iHP) * 0.001f);
		m_TotalStates.p_iAttack += (int)(((float)m_TotalStates.p_iAttack) * ((float)m_AddBuffStatus.p_iAttack) * 0.001f);
		m_TotalStates.p_iDefense += (int)(((float)m_TotalStates.p_iDefense) * ((float)m_AddBuffStatus.p_iDefense) * 0.001f);
		m_TotalStates.p_iAttackSpeed += m_AddBuffStatus.p_iAttackSpeed;
		m_TotalStates.p_iEvade += m_AddBuffStatus.p_iEvade;
		m_TotalStates.p_iCounterAttack += m_AddBuffStatus.p_iCounterAttack;
		m_TotalStates.p_iCritical += m_AddBuffStatus.p_iCritical;
		m_TotalStates.p_iConcentration += m_AddBuffStatus.p_iConcentration;


		// The PvP scale applies after buffs and is skipped when bPVPReset is true. Example: with a
		// rate of 1.5, HP 11500 becomes 17250.
		if (m_BattleRoom != null && m_BattleRoom.p_CurrentDataPlanet.p_IsPvpMap == true && bPVPReset == false)
		{
			m_TotalStates.p_iHP = (int)(m_TotalStates.p_iHP * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fPVPHpRate);
		}
		
		// Clamps the first eight stat entries at zero. This code expects m_StatList to have at
		// least eight entries.
		for (int iCnt = 0; iCnt < 8; ++iCnt)
		{
			if (m_TotalStates.m_StatList[iCnt] < 0) //PvP 탈진을 고려해서 최소값은 0이어야 한다.
			{
				m_TotalStates.m_StatList[iCnt] = 0; 
			}
		}
		
		// After the zero clamp, attack, defense, HP and attack speed are raised to a floor of 1,
		// so none of these four ends at zero.
		if (m_TotalStates.p_iAttack <= 0)
		{
			m_TotalStates.p_iAttack = 1;
		}
		
		if (m_TotalStates.p_iDefense <= 0)
		{
			m_TotalStates.p_iDefense = 1;
		}
		
		if (m_TotalStates.p_iHP <= 0)
		{
			m_TotalStates.p_iHP = 1;
		}
		
		if (m_TotalStates.p_iAttackSpeed <= 0)
		{
			m_TotalStates.p_iAttackSpeed = 1;
		}
	}

	public void Damage(int iDamage)
	{
		if (p_bServerRaidBoss == true)
		{
			return;
		}

		// Damage is applied as a negative HP change.
		PlusHp(-iDamage, true);
	}
	public override void Revival()
	{
		// Clears abnormals with false, and then InitState clears them again with true as part of a
		// full re-init that refills HP.
		m_AbnormalList.Clear(false);
		InitState(false, false, false, false);
	}

	public void AddExp(int iAddExp) 
	{
		// Dead characters gain no experience.
		if (p_bLive == false)
		{
			return;
		}

		_Data.m_iExp += iAddExp;

		// Gains at most one level per call. The leftover is the old level's p_iMaxExp subtracted
		// from p_iExp. Example: exp 90, max 100, add 250 gives 340, which becomes the next level
		// with 240 exp, even if that is above the new level's requirement.
		if (p_iExp >= p_iMaxExp)
		{
			this.SetLevelAndExp(p_iLevel + 1, p_iExp - p_iMaxExp);
		}
	}
	

	public override void SetLevelAndExp(int iLevel, int iExp) 
	{
		bool bChangeLevel = false;
		// The comparison has to happen before base.SetLevelAndExp, which changes p_iLevel.
		if (p_iLevel != iLevel)
		{
			bChangeLevel = true;
		}

		base.SetLevelAndExp(iLevel, iExp);


		// Base and total stats are rebuilt only when the level changes, and HP is not refilled
		// here.
		if (bChangeLevel == true)
		{
			m_BaseStates.SetStates(_Data.m_CharacterData, _Data.m_iLevel, _Data.m_iUpgradeLevel);
			ComputeTotalStates(false);
		}
	}

	public override void OnDead()
	{
		// Zeroes HP and the gauge and clears abnormals and battle status before any summons are
		// handled.
		_iHP = 0;
		_iAttackValue = 0;
		m_AbnormalList.Clear(false);
		m_BattleStatus.Reset();

		//서머너일 경우 소환수의 죽음
		if (m_BattleRoom != null &&
	 		m_SummonerUid == 0)
		{
			// Only characters that are not summons scan their own team. Each live summon whose
			// m_SummonerUid matches this character dies with it. This character's pending skills
			// are then cancelled, but only when the team is found.
			fcServerTeam serverTeam = m_BattleRoom.FindTeam(p_iTeamID);
			if (serverTeam != null)
			{
				for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
				{
					fcServerCharacterObject summonMobObject = serverTeam.m_CharacterObjectList[iCnt];
					if (summonMobObject != null &&
						summonMobObject.p_bLive == true &&
						summonMobObject.m_SummonerUid == p_iBattleUid)
					{
						// HP is read before OnDead zeroes it, so the recorded change is the
						// summon's full former HP, negated.
						int iDamage = summonMobObject.p_iHP;
						summonMobObject.OnDead();
						m_BattleRoom.AddApplyTargetInfo(0, fcABNORMAL_APPLY_TYPE.Dead, fcDAMAGE_TYPE.Normal, summonMobObject.p_iBattleUid, summonMobObject.p_iHP, -iDamage, false);
						
					}
				}  
				m_BattleRoom.CancelDeadPlayerSkill(this);
			}
		}
	}
}



public class fcServerTeam
{
	public fcServerTeam(int iTeamID)
	{
		_iTeamID = iTeamID;
		// The skill controller is told whether this team is the Defence side.
		m_SkillControl.Init(iTeamID == (int)fcE_BATTLE_SIDE.Defence ? true : false);
	}


	public bool m_bAutoBattle;
	/// <summary>
	/// Has one slot per team position. A null slot is empty.
	/// </summary>
	public fcServerCharacterObject[]		m_CharacterObjectList = new fcServerCharacterObject[(int)fcE_TEAM_CHARACTER_INDEX.MAX];
	public fcBattleSkillController	        m_SkillControl = new fcBattleSkillController();
	private int _iTeamID; public int p_iTeamID { get{return _iTeamID;} }
	private int _iAddExp; public int p_iAddExp { get{return _iAddExp;} }


	public void Init(int iTeamID)
	{
		_iTeamID = iTeamID;
		// Changes the team id, then reapplies it to occupied slots and refreshes skill info for
		// every slot, empty ones included.
		m_SkillControl.Init(iTeamID == (int)fcE_BATTLE_SIDE.Defence ? true : false);
		for(int iCnt = 0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			if (m_CharacterObjectList[iCnt] != null)
			{
				m_CharacterObjectList[iCnt].p_iTeamID = iTeamID;
			}
			m_SkillControl.SetSkillInfo(m_CharacterObjectList[iCnt], iCnt, _iTeamID == (int)fcE_BATTLE_SIDE.Attack);
		}
	}

	public void ResetCharacter()
	{
		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			if (m_CharacterObjectList[iCnt] != null)
			{
				// The team index is set to -1 before the slot is cleared, so the removed object no
				// longer claims a position.
				m_CharacterObjectList[iCnt].p_iTeamIndex = -1;
				m_CharacterObjectList[iCnt] = null;
			}
			m_SkillControl.SetSkillInfo(m_CharacterObjectList[iCnt], iCnt, false);
		}
	}

	public void SetCharacter(int iIndex, fcServerCharacterObject co, bool bAddExp = false)
	{
		// A null co empties the slot and its skill info. With bAddExp, the hero's
		// fcFormula.AddHeroExp value is added to the team's total.
		if(co !=null)
		{
			co.p_iTeamIndex = iIndex;
			co.p_iTeamID = _iTeamID;

			if (bAddExp == true)
			{
				_iAddExp	+= fcFormula.AddHeroExp(co.p_iLevel, co.p_eGrade);
			}
		}
		
		m_CharacterObjectList[iIndex] = co;
		m_SkillControl.SetSkillInfo(co, iIndex, _iTeamID == (int)fcE_BATTLE_SIDE.Attack);
	}
	
	public void DestroyCharacter()
	{
		// Unlike ResetCharacter, this leaves p_iTeamIndex unchanged on the removed objects.
		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			m_CharacterObjectList[iCnt] = null;
			m_SkillControl.SetSkillInfo(null, iCnt, false);
		}
	}

	public ulong[] GetHeroUidList()
	{
		// Holds five entries, with 0 for an empty slot. This requires MAX to be at most 5.
		ulong[] uidList = new ulong[5];

		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			fcServerCharacterObject  serverCharacter =  this.m_CharacterObjectList[iCnt];
            
            uidList[iCnt] = (ulong)(serverCharacter != null ? serverCharacter.p_iUid : 0);
		}

		return uidList;
	}

	public bool CheckAllDead()
	{
		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			if (m_CharacterObjectList[iCnt] != null &&
			    m_CharacterObjectList[iCnt].p_bLive == true)
			{
				return false;
			}
		}

		// Also returns true for a team with no characters.
		return true;
	}

	public void SetBattleRoom(fcServerBattleRoom battleRoom)
	{
		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			if (m_CharacterObjectList[iCnt] != null)
			{
				m_CharacterObjectList[iCnt].m_BattleRoom = battleRoom;
				// Also runs InitState with its defaults, which resets stats and refills HP for
				// each character that is not a raid boss.
				m_CharacterObjectList[iCnt].InitState();
			}
		}
	}

	public void AddExp(int iExp)
	{
		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			fcServerCharacterObject serverCharacter = this.m_CharacterObjectList[iCnt];

			// Only live heroes below their maximum level gain experience. Each one queues a
			// message with its level and exp after the gain.
			if (serverCharacter != null &&
				serverCharacter.p_bLive == true &&
				serverCharacter.p_iLevel < serverCharacter.p_iMaxLevel)
			{
				serverCharacter.AddExp(iExp);

				fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_UpdateHeroLevelAndExpAck(serverCharacter.p_iUid,
                               		                                                      serverCharacter.p_iLevel,
                               		                                                      serverCharacter.p_iExp));
			}
		}
	}

	public bool CheckDeck()
	{
		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			fcServerCharacterObject serverCharacter = this.m_CharacterObjectList[iCnt];

			// True as soon as any slot is occupied.
			if (serverCharacter != null)
			{
				return true;
			}
		}

		return false;
	}

	public void ResetAttackValue()
	{
		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			fcServerCharacterObject serverCharacter = this.m_CharacterObjectList[iCnt];

			if (serverCharacter != null &&
			    serverCharacter.p_bLive == true)
			{
				serverCharacter.ResetAttackValue();
			}
		}
	}

	public void FindProvokeTargetList(fcServerCharacterObject attacker, ref List<fcServerCharacterObject> targetList)
	{
		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			fcServerCharacterObject serverCharacter = this.m_CharacterObjectList[iCnt];

			// A provoke target is alive, provoking, not iced and not hidden, and is never the
			// attacker.
			if (serverCharacter != null &&
			    attacker != serverCharacter &&
				serverCharacter.p_bLive == true &&
				serverCharacter.p_IsProvoke == true &&
				serverCharacter.p_IsIce == false &&
				serverCharacter.p_IsHide == false)
			{
				targetList.Add(serverCharacter);
			}
		}

	}

	public void GetTargetList(fcServerCharacterObject attacker, fcDataInfoSkill dataSkill, ref List<fcServerCharacterObject> targetList, bool bUseAI, bool bCheck)
	{
		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			fcServerCharacterObject serverCharacter = this.m_CharacterObjectList[iCnt];

			if (serverCharacter != null )
			{
				if (fcServerAbnormalType.CheckSkillTarget(attacker, dataSkill, serverCharacter, bUseAI, bCheck) == false)
				{
					continue;
				}

				targetList.Add(serverCharacter);
			}
		}
	}

	public void GetPositionTargetList(fcServerCharacterObject attacker, fcDataInfoSkill dataSkill, ref List<fcServerCharacterObject> frontTargetList, ref List<fcServerCharacterObject> rearTargetList, bool bUseAI, bool bCheck)
	{
		bool bExceptSelf = false;

		// The attacker is left out when there is no skill or when the skill targets enemies.
		if (dataSkill == null ||
		    dataSkill.p_bEnemyTarget == true)
		{
			bExceptSelf = true;
		}

		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			fcServerCharacterObject serverCharacter = this.m_CharacterObjectList[iCnt];
			
			if (serverCharacter != null &&
			    (bExceptSelf == false || attacker != serverCharacter))
			{
				if (fcServerAbnormalType.CheckSkillTarget(attacker, dataSkill, serverCharacter, bUseAI, bCheck) == false)
				{
					continue;
				}

				// Slots INDEX_0 and INDEX_1 form the front row, and every other slot is rear.
				if (iCnt == (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0 ||
				    iCnt == (int)fcE_TEAM_CHARACTER_INDEX.INDEX_1)
				{
					frontTargetList.Add(serverCharacter);
				}
				else
				{
					rearTargetList.Add(serverCharacter);
				}
			}
		}
	}

	public int GetLiveHeroCount()
	{
		int iCount = 0;

		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			fcServerCharacterObject serverCharacter = this.m_CharacterObjectList[iCnt];
			
			if(serverCharacter != null &&
			   serverCharacter.p_bLive == true)
			{
				iCount++;
			}
		}

		return iCount;
	}
	public int GetSummonEnableIndex()
	{
		List<int> enableIndexList = new List<int>();
		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			fcServerCharacterObject serverCharacter = this.m_CharacterObjectList[iCnt];
			// Empty slots and dead characters' slots can take a summon. One is picked at random,
			// since Random.Range with int arguments excludes the upper bound. NONE means every
			// slot is taken by a live character.
			if (serverCharacter == null || serverCharacter.p_bLive == false)
			{
				enableIndexList.Add(iCnt);
			}
		}

        if (enableIndexList.Count > 0)
        {
            return enableIndexList[UnityEngine.Random.Range(0, enableIndexList.Count)];
        }

        return (int)fcE_TEAM_CHARACTER_INDEX.NONE;
	}

	public void UpdateRemoveAbnormalList()
	{
		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			fcServerCharacterObject serverCharacter = this.m_CharacterObjectList[iCnt];
			
			if (serverCharacter != null)
			{
				serverCharacter.m_AbnormalList.UpdateRemoveAbnormalList();
			}
		}
	}

	public void EndBattleRemoveAbormal()
	{
		for(int iCnt = (int)fcE_TEAM_CHARACTER_INDEX.INDEX_0; iCnt < (int)fcE_TEAM_CHARACTER_INDEX.MAX; ++iCnt)
		{
			fcServerCharacterObject serverCharacter = this.m_CharacterObjectList[iCnt];
			
			// The end-of-battle cleanup runs only for live characters, while
			// UpdateRemoveAbnormalList runs for every occupied slot.
			if (serverCharacter != null &&
				serverCharacter.p_bLive == true)
			{
				serverCharacter.m_AbnormalList.EndBattleRemoveAbnormal();
			}
		}
	}
}
