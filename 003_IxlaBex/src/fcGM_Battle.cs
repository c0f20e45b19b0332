/*
 * Turns battle-related server replies into game messages and applies them to the running battle.
 * Each network message class decodes its packet in SetData through the matching IxlaBex packet
 * type and keeps the fields it needs. It then acts on them later in Update, using
 * fcTutorialBattleManager during single-play tutorials and fcBattleManager otherwise. A start
 * acknowledgement either routes to a loading scene or resumes the battle, and it rebuilds the
 * player's battle team stats; a team acknowledgement installs the enemy team. Attack and status
 * acknowledgements register or drop per-action hero status info by action count, then drive cut
 * scenes, damage and abnormal states; every Update shown returns false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reply to a battle start request. Planet and mission default to 1, so a message built with the
/// empty constructor still carries a positive planet and passes the planet check in Update. The
/// four-argument constructor lets code build the reply locally without a packet.
/// </summary>
public class fcGM_Net_StartBattleAck : fcGameMessage
{
	/// <summary>
	/// Server result. Any value other than Ok makes Update show a message and stop, before any
	/// scene change or team setup.
	/// </summary>
	fcE_START_BATTLE_ACK_TYPE	_eResult;

	int _iTeamID;
	int _iSector;
	int _iPlanet = 1;
	int _iMission = 1;

	public fcGM_Net_StartBattleAck()
	{
	}

	public fcGM_Net_StartBattleAck(int iPlanet, int iMission, int iSector, int iTeamID)
	{
		_iPlanet = iPlanet;
		_iMission = iMission;
		_iTeamID = iTeamID;
		_iSector = iSector;
	}

	/// <summary>
	/// Copies every field from the decoded packet, overwriting any constructor values; the result
	/// is cast straight to the enum without a range check.
	/// </summary>
	public override void SetData(byte[] pData)
	{
		IxlaBex.StartBattleAck Pkt = new IxlaBex.StartBattleAck();
		Pkt.ByteToPacket(pData);

		fcDebug.Log("_NET_RECV_ : fcGM_Net_StartBattleAck planet(" + Pkt.planet + ") mission(" + Pkt.mission + ") teamID(" + Pkt.teamID + ")");
		
		_eResult		= (fcE_START_BATTLE_ACK_TYPE)Pkt.result;
		_iPlanet		= Pkt.planet;
		_iMission		= Pkt.mission;
		_iTeamID		= Pkt.teamID;
		_iSector		= Pkt.sector;
		
	}

	public override bool Update()
	{
		if(_eResult != fcE_START_BATTLE_ACK_TYPE.Ok)
		{
            // On scene indices 4 and 8, the battle result panel's mission controls are switched to
            // None before the failure message is shown.
            if( Application.loadedLevel == 4 ||
                Application.loadedLevel == 8 )
            {
                fcUIManager.m_BattleUI.p_scResult.EnableMissionControl(fcE_Mission_Control.None);
            }


		    // A result not named in this switch, including an undefined code, shows no message box
		    // but still ends Update.
		    switch (_eResult)
            {
                case fcE_START_BATTLE_ACK_TYPE.NoPVPPlayer:
    				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NotExistPVPEnermy"));
    				break;
                case fcE_START_BATTLE_ACK_TYPE.NoDungeon:
    				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NO_ENTER_MISSION"));
    				break;
			    case fcE_START_BATTLE_ACK_TYPE.NoRunRaid:
				    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NO_ENTER_RAID"));
				    break;
			    case fcE_START_BATTLE_ACK_TYPE.NoMoreEnterRaid:
				    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NO_MORE_ENTER_RAID"));
				    break;
			    case fcE_START_BATTLE_ACK_TYPE.WANTED_TIME_OUT:
				    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("WANTED_TIME_OUT"));
                    // A timed-out wanted target is first removed from player info, and then the
                    // mission panel re-checks wanted state, so the check sees the updated info.
                    fcSingleton<fcPlayerInfo>.Instance.RemoveWantedInfo();
				    fcUIManager.m_MissionUI.p_MissionPanel.CheckWantedInfo();
				    break;
                case fcE_START_BATTLE_ACK_TYPE.NoRunGuildRaid:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NO_RUN_GUILD_RAID"));
                    break;
                case fcE_START_BATTLE_ACK_TYPE.NoJoingGuildRaid:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Enter_Wait"));
                    break;
                case fcE_START_BATTLE_ACK_TYPE.NoDarkDungeon:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Battle_CantEnter"));
                    break;
                case fcE_START_BATTLE_ACK_TYPE.NoDarkDungeonSeasonEnd:
                    // Only this case passes a callback: closing the OK box calls
                    // MessageBoxHandle_FinishBattle, which sends a finish-battle request.
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Battle_SeasonEnd"), fcE_MESSAGEBOX_TYPE.OK, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(MessageBoxHandle_FinishBattle));
                    break;
                case fcE_START_BATTLE_ACK_TYPE.NoRunDarkRaid:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Battle_CantEnter"));
                    break;
                case fcE_START_BATTLE_ACK_TYPE.NoDarkRaidHero:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Battle_CantEnter_Hero"));
                    break;
                // Three dark raid deck results share one text key, so the player sees the same
                // message for all of them.
                case fcE_START_BATTLE_ACK_TYPE.NoExistHeroDarkRaidDeck:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Battle_CantEnter_Hero"));
                    break;
                case fcE_START_BATTLE_ACK_TYPE.NoHeroDarkRaidDeck:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Battle_CantEnter_Hero"));
                    break;
                case fcE_START_BATTLE_ACK_TYPE.FullDailyAttendArena:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NO_MORE_ENTER_ARENA_TODAY"));
                    break;
                case fcE_START_BATTLE_ACK_TYPE.NoMoreEnterDarkRaid:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NO_ENTER_DARK_RAID_INVALID_HERO"));
                    break;
			}
			return false;
		}

        // A planet of zero or less is rejected here; otherwise it would be passed on to scene
        // loading and the planet data lookup.
        if (_iPlanet <= 0)
        {
            fcDebug.LogError("_iPlanet is 0!!!");
            return false;
        }

        // 싱글플레이 전투씬에서 '다음 버튼' 을 누른 경우를 체크
        if(Application.loadedLevel == 4)
        {
            if(fcBattleManager.Instance.p_eBattleFinishType == fcE_BATTLE_FINISH_TYPE.Normal)
            {
                Time.timeScale = 1f;
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_ActiveBattleReq();
            }
            else
            {
                fcSingleton<fcGameManager>.Instance.GoToBattleLoadingScene(_iPlanet, _iMission);
            }
        }
        else if(Application.loadedLevel == 8)
        {
            if (fcTutorialBattleManager.Instance.p_eBattleFinishType == fcE_BATTLE_FINISH_TYPE.Normal)
            {
                Time.timeScale = 1f;
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_ActiveBattleReq();
            }
            else
            {
                fcSingleton<fcGameManager>.Instance.GoToTutorialBattleLoadingScene(_iPlanet, _iMission);
            }
        }
        else if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
        {
            fcSingleton<fcGameManager>.Instance.GoToTutorialBattleLoadingScene(_iPlanet, _iMission);
        }
		else
		{
            fcSingleton<fcGameManager>.Instance.GoToBattleLoadingScene(_iPlanet, _iMission);
		}

        // The battle team defaults to the regular team, and the planet's mission mode can swap in
        // the PVP, dark dungeon attack or dark raid team. If no planet data is found, the regular
        // team stays.
        fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam = fcSingleton<fcPlayerInfo>.Instance.m_Team;

        fcDataInfoPlanet DataInfoPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(_iPlanet, fcE_DATAINFO_TYPE.Planet);
        if (DataInfoPlanet != null)
        {
            if (DataInfoPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.PVP)
            {
                fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam = fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam;
            }
            else if (DataInfoPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.DarkDungeon)
            {
                fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam = fcSingleton<fcPlayerInfo>.Instance.m_DarkDungeonAttackTeam;
            }
            else if (DataInfoPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.DarkRaid)
            {
                fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam = fcSingleton<fcPlayerInfo>.Instance.m_DarkRaidTeam;
            }
        }

	    // Picks the manager by tutorial state alone, then gives it the chosen team and the sector,
	    // and gives the cut scene manager the team ID.
	    fcBattleManagerBase BattleManager;
	    if(fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
		    BattleManager = fcTutorialBattleManager.Instance;
	    else
		    BattleManager = fcBattleManager.Instance;

	    BattleManager.SetPlayerTeam(_iTeamID, fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam);
	    BattleManager.m_iCurrnetSector = _iSector;
        fcSingleton<fcCutSceneManager>.Instance.p_iPlayerTeamID = _iTeamID;
                    
        // Stat rebuild order: additive buffs are cleared; then leader, optional time-attack and
        // awakening stats are applied; then mode-specific HP or buff flags are set. InitStat runs
        // last, after all of these updates.
        fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.ResetAddBuffStat();
        fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.UpdateLeaderBuffStat(fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID);
        // The time-attack buff applies only when planet data exists and is flagged as affected by
        // it.
        if (DataInfoPlanet != null && DataInfoPlanet.p_IsAffectTimeAttackBuff)
            fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.UpdateTimeAttackBuffStat(fcSingleton<fcPlayerInfo>.Instance.GetTimeAttackBuff()); 
        fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.UpdateAwakeningStat();
        if (DataInfoPlanet != null)
        {
            // The PVP flag is tested first and the dark dungeon flag second; guild boss raid is
            // checked by mode type only when neither flag is set.
            if (DataInfoPlanet.p_IsPvpMap)
            {
                fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.SetNeedAdjustHpForVsPcDeck();
            }
            else if (DataInfoPlanet.p_IsDarkDungeon)
            {
                // The dark dungeon deck skips the HP adjustment when the enemy is a monster; dark
                // dungeon stats and hero attendance are set in both cases.
                if (!fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonEnemyIsMonster)
                    fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.SetNeedAdjustHpForDarkDungeonDeck();
                fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.UpdateDarkDungeonStat();
                fcSingleton<fcPlayerInfo>.Instance.SetHeroAttendDarkDungeon();
            }
            else if (DataInfoPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid)
            {
                fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.SetNeedComputeGuildBossRaidBuffStat();
            }
        }
        fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.InitStat();
	
        return false;
	}

    /// <summary>
    /// Ignores which button was pressed and always sends a finish request with a false flag and the
    /// Normal finish type.
    /// </summary>
    private void MessageBoxHandle_FinishBattle(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq(false, fcE_BATTLE_FINISH_TYPE.Normal);
    }
}

/// <summary>
/// Reply carrying five hero slots plus sector, reconnect flag and leader hero number. Update
/// installs it as the enemy team unless the team ID is the player's own.
/// </summary>
public class fcGM_Net_SetBattleTeamAck : fcGameMessage
{
	int _iTeamID;
	bool _bReconnectBattle;
	int _sector;
	ulong _leader_hero_no;

	/// <summary>
	/// Five slots by default. A slot stays null when the packet's hero key at that index is zero or
	/// negative; the constructor swaps in the caller's array, whose length it does not check.
	/// </summary>
	fcCharacterObjectData[] _MonsterList	= new fcCharacterObjectData[5];
	
	public fcGM_Net_SetBattleTeamAck()
	{
	}

	public fcGM_Net_SetBattleTeamAck(fcCharacterObjectData[] monsterList, int iTeamID, int iSector)
	{
		_MonsterList = monsterList;
		_iTeamID = iTeamID;
		_sector = iSector;
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.SetBattleTeamAck Pkt = new IxlaBex.SetBattleTeamAck();
		Pkt.ByteToPacket(pData);

		fcDebug.Log("_NET_RECV_ : fcGM_Net_SetBattleTeamAck teamid(" + Pkt.team_id + ")");

		// Reads exactly five entries. For keys 12, 0, 7, -1, 3, slots 0, 2 and 4 get character
		// data and slots 1 and 3 are left untouched.
		for(int i = 0; i < 5; ++i)
		{
			IxlaBex.HeroInfo OneInfo = Pkt.hero_data[i];
			if(OneInfo.key <= 0)
				continue;

			_MonsterList[i] = new fcCharacterObjectData();
			_MonsterList[i].SetData(OneInfo);
		}
		
		_iTeamID            = Pkt.team_id;
		_sector             = Pkt.sector;
		// Any nonzero reconnect value counts as a reconnect.
		_bReconnectBattle   = Pkt.reconnect_battle != 0 ? true : false;
		_leader_hero_no     = Pkt.leader_hero_no;
	}

	public override bool Update()
	{
        fcBattleManagerBase BattleManager;
        if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
            BattleManager = fcTutorialBattleManager.Instance;
        else
            BattleManager = fcBattleManager.Instance;

        // The sector is stored before the UI check, so it is updated even when the battle UI is
        // missing and the method returns early.
        BattleManager.m_iCurrnetSector = _sector;
		if(fcUIManager.m_BattleUI == null)
		{
			fcDebug.LogError("fcUIManager.m_BattleUI is null (fcGM_Net_SetBattleTeamAck)");
			return false;
		}

		// A team ID matching the player's own ends processing here; only the other team is
		// installed as the enemy.
		if(fcSingleton<fcPlayerInfo>.Instance.m_iTeamID == _iTeamID)
			return false;
		
		fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.SetAnimation("Idle", string.Empty, false);
		
        // The last argument is true for a fresh battle and false on a reconnect.
        BattleManager.SetEnemyTeam(_MonsterList, _iTeamID, !_bReconnectBattle);
        // PVP and dark dungeon enemies get the same stat rebuild as the player side, using the
        // leader hero number from this packet, with InitStat last. On other map kinds the enemy
        // stats are left as SetEnemyTeam set them.
        if (BattleManager.p_IsPvpMap)
        {
            BattleManager.m_TeamList[_iTeamID].ResetAddBuffStat();
            BattleManager.m_TeamList[_iTeamID].UpdateLeaderBuffStat(_leader_hero_no);
            BattleManager.m_TeamList[_iTeamID].UpdateAwakeningStat();
            BattleManager.m_TeamList[_iTeamID].SetNeedAdjustHpForVsPcDeck();
            BattleManager.m_TeamList[_iTeamID].InitStat();
        }
        else if (BattleManager.p_IsDarkDungeonMap)
        {
            BattleManager.m_TeamList[_iTeamID].ResetAddBuffStat();
            BattleManager.m_TeamList[_iTeamID].UpdateLeaderBuffStat(_leader_hero_no);
            BattleManager.m_TeamList[_iTeamID].UpdateAwakeningStat();
            // As on the player side, monster enemies in a dark dungeon skip the HP adjustment.
            if (!fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonEnemyIsMonster)
                BattleManager.m_TeamList[_iTeamID].SetNeedAdjustHpForDarkDungeonEnemyDeck();
            BattleManager.m_TeamList[_iTeamID].InitStat();
        }

        fcCharacterObject GuildRaidBossObj = null;
        // A boss battle ID of zero means no guild raid boss is tracked, so no lookup is made.
        if (BattleManager.m_GuildRaidBossBattleID != 0)
            GuildRaidBossObj = BattleManager.FindCharacterByBattleUid(BattleManager.m_GuildRaidBossBattleID);

        if (GuildRaidBossObj != null)
        {
            // Writes the boss HP kept on the battle manager back onto the boss object. The raid
            // gauge then shows HP divided by MaxHP; for example, 3000 of 12000 gives 0.25.
            GuildRaidBossObj.p_iHP = BattleManager.m_GuildRaidBossHP;

            if (fcUIManager.m_BattleUI != null)
            {
                fcUIManager.m_BattleUI.p_scRaid.SetData((float)GuildRaidBossObj.p_iHP / (float)GuildRaidBossObj.p_iMaxHP);

                // All five gauge slots on each side are refreshed so they show the current HP.
                for (int i = 0; i < 5; ++i)
                {
                    fcUIManager.m_BattleUI.p_scPlayerTeamGaugeInfo[i].UpdateHP();
                    fcUIManager.m_BattleUI.p_scEnemyTeamGaugeInfo[i].UpdateHP();
                }
            }
        }

		return false;
	}
}

/// <summary>
/// Reply describing one attack action: attacker, targets, skill and damage type. Update plays the
/// attack presentation and queues the attack-end message; it changes no HP itself.
/// </summary>
public class fcGM_Net_BattleAttackActionAck : fcGameMessage
{
	int	_iAttackerBattleUid;
	int	_iSkillKey;
    int[] _TargetList;
    fcDAMAGE_TYPE _eDamageType;

    public fcGM_Net_BattleAttackActionAck()
	{
	}

	/// <summary>
	/// Besides filling the fields, this drops the pending pre-battle status info for the action
	/// count from the manager chosen by tutorial state. The delay is stored in the inherited
	/// _fDelayTime.
	/// </summary>
	public fcGM_Net_BattleAttackActionAck(int iAttackerBattleUid, int[] targetList, int iSkillKey, fcDAMAGE_TYPE damageType, float fDelayTime, int iActionCount)
	{
		_iAttackerBattleUid = iAttackerBattleUid;
		_TargetList = targetList;
		_iSkillKey = iSkillKey;
        _eDamageType = damageType;
		_fDelayTime = fDelayTime;

		if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
			fcTutorialBattleManager.Instance.RemovePreBattleHeroStatusInfo(iActionCount);
		else
			fcBattleManager.Instance.RemovePreBattleHeroStatusInfo(iActionCount);
	}

	/// <summary>
	/// Copies target IDs into a new array sized by target_count, so zero targets give an empty
	/// array. The pre-battle status removal here always goes to fcBattleManager.
	/// </summary>
	public override void SetData(byte[] pData)
	{
		IxlaBex.BattleAttackActionAck Pkt = new IxlaBex.BattleAttackActionAck();
		Pkt.ByteToPacket(pData);
		
		fcDebug.Log("_NET_RECV_ : fcGM_Net_BattleAttackActionAck action_count(" + Pkt.action_count + ") target_count(" + Pkt.target_count + ") attacker_battle_id(" + Pkt.attacker_battle_id + ") use_skill_key(" + Pkt.use_skill_key + ") delay_time(" + Pkt.delay_time + ")");

        _TargetList = new int[Pkt.target_count];
		for(int i = 0; i < Pkt.target_count; ++i)
		{
			_TargetList[i] = Pkt.target_battle_id[i];
		}

		_iAttackerBattleUid = Pkt.attacker_battle_id;
		_iSkillKey = Pkt.use_skill_key;
		_fDelayTime = Pkt.delay_time;
        _eDamageType = (fcDAMAGE_TYPE)Pkt.damageType;

        fcBattleManager.Instance.RemovePreBattleHeroStatusInfo(Pkt.action_count);
	}
	
	public override bool Update()
	{
		if(fcUIManager.m_BattleUI == null)
		{
			fcDebug.LogError("fcUIManager.m_BattleUI is null (BattleAttackActionAck)");
			return false;
		}

        fcBattleManagerBase BattleManager;
        if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial()) 
            BattleManager =  fcTutorialBattleManager.Instance;
        else 
            BattleManager = fcBattleManager.Instance;

		fcCharacterObject AttackerObj = BattleManager.FindCharacterByBattleUid(_iAttackerBattleUid);
        if (AttackerObj != null )
        {
            // Attack play time and cut scene name start from the attacker's own values. A positive
            // skill key with known skill data overrides them and the message delay. Critical hits
            // use the critical time and name, except in TimeAttack mode, which uses the normal
            // skill time and cut scene.
            float fAttackPlayTime = AttackerObj.p_fAttackPlayTime;
            string cutSceneResName = AttackerObj.p_strCutSceneName;

            fcDataInfoSkill skillInfo = null;
            float fMsgDelayTime = AttackerObj.p_fAttackPlayTime;
            if (_iSkillKey > 0)
            {
                skillInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_iSkillKey, fcE_DATAINFO_TYPE.Skill);
                if (skillInfo != null)
                {
                    if (_eDamageType == fcDAMAGE_TYPE.Critical && BattleManager.p_MissionModeType != fcE_MISSION_MODE_TYPE.TimeAttack)
                    {
                        fAttackPlayTime = skillInfo.m_fCriticalTime;
                        cutSceneResName = skillInfo.m_strCriticalName;
                        fMsgDelayTime = skillInfo.m_fCriticalTime;
                    }
                    else
                    {
                        fAttackPlayTime = skillInfo.m_fSkillUseTime;
                        cutSceneResName = skillInfo.m_strCutSceneName;
                        fMsgDelayTime = skillInfo.m_fSkillUseTime;
                    }
                }
            }

            // The attack-end message is queued with the chosen delay before any cut scene checks,
            // so it is sent even when an early return below skips the cut scene.
            fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_SendBattleAttackAtackEnd(fMsgDelayTime));

            // With no cut scene name, only skill attacks get a UseSkill effect at the base
            // position; a plain attack shows nothing here.
            if (cutSceneResName.Length <= 0)
            {
                if (skillInfo != null)
                    AttackerObj.CreateBattleEffect(fcE_BATTLE_EFFECT.UseSkill, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            }
            else
            {
                // If the prefab fails to load, the cut scene is skipped without any log.
                GameObject cutSceneObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab(cutSceneResName);
                if (cutSceneObject != null)
                {
                    fcTeam AttackerTeamObj = null;
                    fcCharacterObject TargetObj = null;
                    fcTeam TargetTeamObj = null;

                    AttackerTeamObj = BattleManager.FindTeam(AttackerObj.p_iTeamID);
                    if (AttackerTeamObj == null)
                    {
                        return false;
                    }

                    // Only the first target picks the enemy team for the cut scene. An empty
                    // target list skips the cut scene.
                    if (_TargetList.Length == 0)
                    {
                        return false;
                    }

                    TargetObj = BattleManager.FindCharacterByBattleUid(_TargetList[0]);
                    if (TargetObj == null)
                    {
                        return false;
                    }

                    TargetTeamObj = BattleManager.FindTeam(TargetObj.p_iTeamID);
                    if (TargetTeamObj == null)
                    {
                        return false;
                    }

                    // The ally and enemy lists hold only characters that have a GameObject, each
                    // paired with its spawn position and rotation; empty team slots are skipped.
                    List<fcCutSceneCharacterInfo> pAllyObjList = new List<fcCutSceneCharacterInfo>();
                    List<fcCutSceneCharacterInfo> pEnemyObjList = new List<fcCutSceneCharacterInfo>();
                    for (int i = 0; i < AttackerTeamObj.m_CharacterObjectList.Length; i++)
                    {
                        fcCharacterObject chObject = AttackerTeamObj.m_CharacterObjectList[i];
                        if (chObject != null && chObject.m_GameObject != null)
                        {
                            pAllyObjList.Add(new fcCutSceneCharacterInfo(chObject.m_GameObject, chObject.p_vSpwanPosition, chObject.p_qSpwanRotation));
                        }
                    }

                    for (int i = 0; i < TargetTeamObj.m_CharacterObjectList.Length; i++)
                    {
                        fcCharacterObject chObject = TargetTeamObj.m_CharacterObjectList[i];
                        if (chObject != null && chObject.m_GameObject != null)
                        {
                            pEnemyObjList.Add(new fcCutSceneCharacterInfo(chObject.m_GameObject, chObject.p_vSpwanPosition, chObject.p_qSpwanRotation));
                        }
                    }

                    // The cut scene starts only when at least one enemy has a GameObject; the ally
                    // list may be empty.
                    if (pEnemyObjList.Count > 0)
                    {
                        fcSingleton<fcCutSceneManager>.Instance.SetCutSceneInfo(fAttackPlayTime, pAllyObjList.ToArray(),
                                                                                         pEnemyObjList.ToArray(),
                                                                                         fcSingleton<fcStageManager>.Instance.p_strCutScenePlaneTexture);
                        fcSingleton<fcCutSceneManager>.Instance.StartCutScene(cutSceneObject, AttackerObj.m_GameObject, TargetObj.m_GameObject, AttackerObj.p_iTeamID);
                    }
                }
            }
        }
        return false;
	}
}

/// <summary>
/// Per-target result of one action. SetData in this file fills skill key, apply type, damage type,
/// battle uid, HP, plus HP and the counter flag; m_iRemainHp, m_CharacterObject and
/// m_bAbnormalUpdate keep their defaults here.
/// </summary>
public class fcTargetBattleStatus
{
    public int                          m_iSkillKey;
    public fcABNORMAL_APPLY_TYPE        m_eApplyType;
    public fcDAMAGE_TYPE                m_eDamageType;
    public int                          m_iBattleUid;
    public int                          m_iHp;
    public int                          m_iHpPlus;
    public int                          m_iRemainHp;
    public fcCharacterObject            m_CharacterObject;
    public bool                         m_bCounterAttack;
    public bool                         m_bAbnormalUpdate;
}

/// <summary>
/// Reply with the status outcome of an action, holding per-target HP and abnormal states. It
/// registers the target list with the battle manager under the action count. Update either hands
/// the whole result to CutSceneInit or applies abnormal-only changes directly.
/// </summary>
public class fcGM_Net_SetHeroBattleStatusAck : fcGameMessage
{
	int								_iSkillKey;
	int								_iAttackerBattleUid;
    /// <summary>
    /// True when the action only applies abnormal states; together with a missing attacker, this
    /// selects the direct path in Update.
    /// </summary>
    bool                            _bOnlyApplyAbnormal     = false;

    fcDAMAGE_TYPE _eDamageType;

    fcTargetBattleStatus[] _TargetList;
	
	public fcGM_Net_SetHeroBattleStatusAck()
	{
	}

	/// <summary>
	/// Adds the status info for this action count before removing the pre-battle entry for the same
	/// count, on the manager chosen by tutorial state.
	/// </summary>
	public fcGM_Net_SetHeroBattleStatusAck(int iAttackerBattleUid, fcTargetBattleStatus[] targetList, int iSkillKey, fcDAMAGE_TYPE eDamageType, float fDelayTime, bool bOnlyApplyAbnormal, int iActionCount)
	{
		_iAttackerBattleUid = iAttackerBattleUid;
		_TargetList = targetList;
		_iSkillKey = iSkillKey;
        _eDamageType = eDamageType;
		_fDelayTime = fDelayTime;
        _bOnlyApplyAbnormal = bOnlyApplyAbnormal;

		if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
		{
			fcTutorialBattleManager.Instance.AddBattleHeroStatusInfo(iActionCount, _TargetList);
			fcTutorialBattleManager.Instance.RemovePreBattleHeroStatusInfo(iActionCount);
		}
		else
		{
			fcBattleManager.Instance.AddBattleHeroStatusInfo(iActionCount, _TargetList);
			fcBattleManager.Instance.RemovePreBattleHeroStatusInfo(iActionCount);
		}
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.SetHeroBattleStatusAck Pkt = new IxlaBex.SetHeroBattleStatusAck();
		Pkt.ByteToPacket(pData);

		fcDebug.Log("_NET_RECV_ : fcGM_Net_SetHeroBattleStatusAck action_count(" + Pkt.action_count + ") target_count(" + Pkt.target_count + ") attacker_battle_id(" + Pkt.attacker_battle_id + ") use_skill_key(" + Pkt.use_skill_key + ") _bOnlyApplyAbnormal(" + Pkt.is_only_apply_abnormal + ")");
		
        // Each target record is built from the packet entry at the same index.
        _TargetList = new fcTargetBattleStatus[Pkt.target_count];
		for(int i = 0; i < Pkt.target_count; ++i)
		{
			IxlaBex.HeroBattleStatus OneInfo = Pkt.target_status[i];
			_TargetList[i]                  = new fcTargetBattleStatus();
            _TargetList[i].m_iSkillKey      = OneInfo.skill_key;
			_TargetList[i].m_eApplyType     = (fcABNORMAL_APPLY_TYPE)OneInfo.apply_type;
            _TargetList[i].m_eDamageType    = (fcDAMAGE_TYPE)OneInfo.damageType;
            _TargetList[i].m_iBattleUid     = OneInfo.battle_id;
            _TargetList[i].m_iHp            = OneInfo.hp;
            _TargetList[i].m_iHpPlus        = OneInfo.plus_hp;
            _TargetList[i].m_bCounterAttack = OneInfo.counter_attacker;
		}
		
		_iAttackerBattleUid     = Pkt.attacker_battle_id;
		_iSkillKey              = Pkt.use_skill_key;
        _eDamageType            = (fcDAMAGE_TYPE)Pkt.damageType;
		_fDelayTime             = Pkt.delay_time;
        // Only the value 1 counts as true; any other value, such as 2, is false.
        _bOnlyApplyAbnormal     = Pkt.is_only_apply_abnormal == 1 ? true : false;

		// Registration and removal go to fcBattleManager regardless of tutorial state, in the same
		// add-then-remove order as the constructor.
		fcBattleManager.Instance.AddBattleHeroStatusInfo(Pkt.action_count, _TargetList);
		fcBattleManager.Instance.RemovePreBattleHeroStatusInfo(Pkt.action_count);
	}

	public override bool Update()
	{
		if(fcUIManager.m_BattleUI == null)
		{
			fcDebug.LogError("fcUIManager.m_BattleUI is null (SetHeroBattleStatusAck)");
			return false;
		}

        fcBattleManagerBase BattleManager;
        if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial()) 
            BattleManager =  fcTutorialBattleManager.Instance;
        else 
            BattleManager = fcBattleManager.Instance;

        // The direct path runs only when there is no positive attacker uid and the action is
        // abnormal-only. For example, uid 0 with abnormal-only true is applied per target below,
        // while uid 0 with abnormal-only false still goes to CutSceneInit.
        if(_iAttackerBattleUid > 0 || !_bOnlyApplyAbnormal)
        {
            // 공격 모션 후 즉시 대미지 전달용
            BattleManager.CutSceneInit(_iAttackerBattleUid, _TargetList, _iSkillKey, _eDamageType);
        }
        else
        {
            // Targets whose battle uid is not found are skipped.
            foreach(fcTargetBattleStatus battleProc in _TargetList)
            {
                fcCharacterObject targetObj = BattleManager.FindCharacterByBattleUid(battleProc.m_iBattleUid);
                if(targetObj != null)
                {
                    BattleManager.ApplyAbnormalType(battleProc, targetObj);

                    // Liveness is read before the new HP is written. A live target at 0 HP or less
                    // is killed and its abnormal display refreshed, but an already dead target is
                    // not killed again. HP and the gauge are then set for every target found; for
                    // example, HP 0 stores 0 after OnDead.
                    if( targetObj.p_bLive && battleProc.m_iHp <= 0)
                    {
                        targetObj.OnDead();
                        fcUIManager.m_BattleUI.UpdateAbnormal(targetObj);
                    }

                    targetObj.p_iHP = battleProc.m_iHp;
                    fcUIManager.m_BattleUI.UpdateHpGauge(targetObj);
                }
            }
        }
        return false;
	}
}


/// <summary>
/// Local message that applies a time-attack score change when processed. It has no SetData, and its
/// delay defaults to 0.
/// </summary>
public class fcGM_SetTimeAttackModeScore : fcGameMessage
{
	fcE_TIMEATTACK_SCORE_TYPE _eType;
	int _iParam;

	public fcGM_SetTimeAttackModeScore(fcE_TIMEATTACK_SCORE_TYPE eType, int iParam, float fDelayTime = 0f)
	{
		_eType = eType;
		_iParam = iParam;
		_fDelayTime = fDelayTime;
	}

 	public override bool Update()
 	{
		// Always targets fcBattleManager, never the tutorial manager.
		fcBattleManager.Instance.ComputeAttackModeScore(_eType, _iParam);
 		return false;
 	}
}
