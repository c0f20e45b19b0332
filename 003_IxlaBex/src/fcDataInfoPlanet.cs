/*
 * Describes one playable map and its missions. The object is loaded from a data sheet row and then
 * filled with monster teams. Load reads the row's columns, derives the stamina and finish-battle
 * flags from the mission mode, and registers the planet with the fcDataManager singleton depending
 * on its mode and continent index. AddMissionMonsterInfo and DeleteMissionMonsterInfo keep each
 * mission's team list, sector total and consume count together. GetSectorMonsterTeam,
 * GetMissionRewardList and GetUseValue read that state, and the boss key methods scan the
 * OtherType rows held by the same singleton.
 */
using System.Collections.Generic;

public class fcDataInfoPlanet : fcDataInfoBase {
	public string m_strResName;
	public string m_strStageFile;

	/// <summary>
	/// Maps a mission index to its monster teams in the order they were added. The order matters
	/// because GetSectorMonsterTeam walks the list cumulatively.
	/// </summary>
	public Dictionary<int, List<fcDataInfoMonsterTeam>> m_MonsterTeamList = new Dictionary<int, List<fcDataInfoMonsterTeam>>();
	/// <summary>
	/// Running total of m_iSectorCount over a mission's teams, kept by the add and delete methods.
	/// </summary>
	public Dictionary<int, int> m_MissionSectorCount = new Dictionary<int, int>();
	/// <summary>
	/// Sized from MISSION_STAGE_COUNT when the object is built; Load fills one entry per Stage_N
	/// column.
	/// </summary>
	public fcE_MISSION_STAGE_TYPE[] m_eStageTypeList = new fcE_MISSION_STAGE_TYPE[(int)fcDataInfoPlanet.MISSION_STAGE_COUNT];
	/// <summary>
	/// Per mission, the m_iUserValue of the first team added for it. GetUseValue uses it as the
	/// base cost.
	/// </summary>
	public Dictionary<int, int> m_MissionConsumeCount = new Dictionary<int, int>();

	public int m_iNextPlanetKey;
	public int m_iNextGradeKey;
	public int m_iSpaceIndex;
	public int m_iContinentIndex;
	public int m_iUseValue;
	public fcE_REWARD_TYPE m_eRewardType;
	public int m_iRewardKey;
	
	public static int MISSION_STAGE_COUNT = 10;
	public static int MISSION_CONTINENT_COUNT = 10;
	/// <summary>
	/// Equals the number of declared mission grade values.
	/// </summary>
	public static int MISSION_LEVEL_COUNT = (int)fcE_MISSION_GRADE_TYPE.Count;
	
	/// <summary>
	/// Count until Load parses the StartGrade column.
	/// </summary>
	public fcE_GRADE_TYPE m_eStartGrade = fcE_GRADE_TYPE.Count;

	public int m_iMaxClearCount;

	public fcE_MISSION_MODE_TYPE m_eMissionModeType;
	public fcE_MISSION_GRADE_TYPE m_eMissionGrade;

	public string m_strBGMFile;

	public bool m_bFinishBattleRun;
	public bool m_bUseStamina;
	
	/// <summary>
	/// Load overwrites this default with the PlusHeroExpRate column.
	/// </summary>
	public float m_fPlusHeroExpRate = 1.0f;

	/// <summary>
	/// Counts mission keys, not teams. A key stays after DeleteMissionMonsterInfo empties its list,
	/// so an emptied mission is still counted.
	/// </summary>
	public int p_iMissionCount {
		get {
			return this.m_MonsterTeamList.Count;
		}
	}

	public int m_iWantedGroupKey;

    public int m_iGuildBossGroupKey;

	public fcE_PRESENT_TYPE m_ePresentType;
	public int m_iPresentValue;
	public int m_iRepeatPresent;


	/// <summary>
	/// Compares against the tutorial key held in m_OtherData at the time of each call.
	/// </summary>
	public bool p_IsTutorialMap {
		get {
			return this.m_iKey == fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTutorialKey;
		}
	}

	public bool p_IsPvpMap {
		get {
			return this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.PVP || this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.RealPVP;
		}
	}

	public bool p_IsRealPvp {
		get {
			return this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.RealPVP;
		}
	}

	public bool p_IsRaid {
		get {
			return this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Raid || this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid || this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.DarkRaid;
		}
	}

	public bool p_IsDarkDungeon {
		get {
			return this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.DarkDungeon;
		}
	}

	/// <summary>
	/// Each grade test is an inclusive range over the enum's numeric order, from the NORMAL to the
	/// FROZEN value of that tier.
	/// </summary>
	public bool p_IsMissionGradeBasic {
		get {
			return this.m_eMissionGrade >= fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL && this.m_eMissionGrade <= fcE_MISSION_GRADE_TYPE.fcEMG_FROZEN;
		}
	}

	public bool p_IsMissionGradeNightmare {
		get {
			return this.m_eMissionGrade >= fcE_MISSION_GRADE_TYPE.fcEMG_NIGHTMARE_NORMAL && this.m_eMissionGrade <= fcE_MISSION_GRADE_TYPE.fcEMG_NIGHTMARE_FROZEN;
		}
	}

	public bool p_IsMissionGradeHell {
		get {
			return this.m_eMissionGrade >= fcE_MISSION_GRADE_TYPE.fcEMG_HELL_NORMAL && this.m_eMissionGrade <= fcE_MISSION_GRADE_TYPE.fcEMG_HELL_FROZEN;
		}
	}

	public bool p_IsMissionGradeGod {
		get {
			return this.m_eMissionGrade >= fcE_MISSION_GRADE_TYPE.fcEMG_GOD_NORMAL && this.m_eMissionGrade <= fcE_MISSION_GRADE_TYPE.fcEMG_GOD_FROZEN;
		}
	}

	/// <summary>
	/// True for every mode except TimeAttack, both PVP modes and DarkDungeon.
	/// </summary>
	public bool p_IsAffectTimeAttackBuff {
		get {
			return this.m_eMissionModeType != fcE_MISSION_MODE_TYPE.TimeAttack && 
					this.m_eMissionModeType != fcE_MISSION_MODE_TYPE.PVP && 
					this.m_eMissionModeType != fcE_MISSION_MODE_TYPE.RealPVP &&
					this.m_eMissionModeType != fcE_MISSION_MODE_TYPE.DarkDungeon;
		}
	}

	/// <summary>
	/// Returns the stored list itself, so a caller that changes it changes this planet. Returns
	/// null when no team was added for the mission.
	/// </summary>
	public List<fcDataInfoMonsterTeam> GetMissionMonsterList(int iMission) {
		List<fcDataInfoMonsterTeam> dataList = null;

		if (this.m_MonsterTeamList.TryGetValue(iMission, out dataList) == false) {
			return null;
		}

		return dataList;
	}

	/// <summary>
	/// Flattens the rewards in team order, then sub-group order, then reward order, keeping
	/// duplicates. Builds a new list on each call; the result is null for an unknown mission and
	/// empty when the teams carry no rewards.
	/// </summary>
	public List<fcDataInfoReward> GetMissionRewardList(int iMission) {
		List<fcDataInfoMonsterTeam> monsterTeamList = this.GetMissionMonsterList(iMission);
		if (monsterTeamList == null) {
			return null;
		}

		List<fcDataInfoReward> rewardList = new List<fcDataInfoReward>();
		foreach (fcDataInfoMonsterTeam monsterTeam in monsterTeamList) {
			foreach (fcDataRewardSubGroup subGroupData in monsterTeam.m_RewardGroup._RewardGroupList) {
				foreach (fcDataInfoReward rewardData in subGroupData._RewardList) {
					rewardList.Add(rewardData);
				}
			}
		}

		return rewardList;
	}

	/// <summary>
	/// Both counts are reset first, so they read zero when the method returns false. For piece
	/// rewards the count is taken from m_iRewardKey. For example, legend piece rewards with keys 2
	/// and 3 give legendCount 5 and a result of true.
	/// </summary>
	public bool GetMissionRewardItemPieceCount(int iMission, ref int uniqueCount, ref int legendCount) {
		uniqueCount = 0;
		legendCount = 0;

		List<fcDataInfoReward> rewardList = this.GetMissionRewardList(iMission);
		if (rewardList == null) {
			return false;
		}

		foreach (fcDataInfoReward rewardData in rewardList) {
			switch (rewardData.m_eRewardType) {
			case fcE_REWARD_TYPE.LegendItemPiece:
				legendCount += rewardData.m_iRewardKey;

				break;

			case fcE_REWARD_TYPE.UniqueItemPiece:
				uniqueCount += rewardData.m_iRewardKey;

				break;
			}
		}

		return (0 < uniqueCount) || (0 < legendCount);
	}

	/// <summary>
	/// The first team added for a mission creates its list and records its consume value. Any
	/// consume entry that already exists is kept.
	/// </summary>
	public void AddMissionMonsterInfo(int iMission, fcDataInfoMonsterTeam dataInfo) {
		List<fcDataInfoMonsterTeam> dataList = this.GetMissionMonsterList(iMission);
		if (dataList == null) {
			dataList = new List<fcDataInfoMonsterTeam>();

			this.m_MonsterTeamList.Add(iMission, dataList);

			int iValue = 0;
			if (this.m_MissionConsumeCount.TryGetValue(iMission, out iValue) == false) {
				this.m_MissionConsumeCount.Add(iMission, dataInfo.m_iUserValue);
			}
		}

		dataList.Add(dataInfo);

		// Both branches store the running total: with teams of 3 and then 2 sectors the mission
		// total becomes 3, then 5.
		int iSectorCount = this.GetMissionSectorCount(iMission);
		if (iSectorCount == 0) {
			this.m_MissionSectorCount[iMission] = dataInfo.m_iSectorCount;
		}
		else {
			this.m_MissionSectorCount[iMission] = iSectorCount + dataInfo.m_iSectorCount;
		}
	}

	/// <summary>
	/// Does nothing for a null team or an unknown mission. Subtracts the team's sectors only while
	/// the total is positive, then removes the team from the list. The mission key and its consume
	/// entry stay.
	/// </summary>
	public void DeleteMissionMonsterInfo(int iMission, fcDataInfoMonsterTeam deleteData) {
		if (deleteData != null) {
			var dataList = GetMissionMonsterList(iMission);
			if (dataList != null) {
				if (this.GetMissionSectorCount(iMission) > 0) {
					this.m_MissionSectorCount[iMission] = this.m_MissionSectorCount[iMission] - deleteData.m_iSectorCount;
				}
				
				dataList.Remove(deleteData);
			}
		}
	}



	/// <summary>
	/// Returns 0 for a mission with no recorded total.
	/// </summary>
	public int GetMissionSectorCount(int iMission) {
		int iSectorCount = 0;
		if (this.m_MissionSectorCount.TryGetValue(iMission, out iSectorCount) == false) {
			return 0;
		}

		return iSectorCount;
	}

	/// <summary>
	/// Maps a sector index across the whole mission to the team that covers it, using cumulative
	/// sector counts. With teams of 3 and 2 sectors, sectors 0 to 2 give the first team, 3 and 4
	/// give the second, and 5 gives null.
	/// </summary>
	public fcDataInfoMonsterTeam GetSectorMonsterTeam(int iMission, int iSector) {
		List<fcDataInfoMonsterTeam> monsterTeamList = GetMissionMonsterList(iMission);
		if (monsterTeamList == null) {
			return null;
		}

		int iSectorCount = 0;
		foreach (fcDataInfoMonsterTeam monsterTeam in monsterTeamList) {
			iSectorCount += monsterTeam.m_iSectorCount;
			if (iSector < iSectorCount) {
				return monsterTeam;
			}
		}

		return null;
	}

	/// <summary>
	/// Columns are read in a fixed order and the first unreadable one returns Fail. Text columns
	/// for reward, grade, mission and present types are converted through fcDataType.
	/// </summary>
	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet) {
		var rc = base.Load(dataSheet);
		if (rc != fcE_DATA_LOAD_RESULT.Ok) return rc;

		if (dataSheet.GetData("Name", ref this.m_strName) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("ResourceName", ref this.m_strResName) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("StageFile", ref this.m_strStageFile) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("NextPlanetKey", ref this.m_iNextPlanetKey) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("NextGradeKey", ref this.m_iNextGradeKey) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("SpaceIndex", ref this.m_iSpaceIndex) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("ContinentIndex", ref this.m_iContinentIndex) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("UseValue", ref this.m_iUseValue) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("PlusHeroExpRate", ref this.m_fPlusHeroExpRate) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		string sRewardType = string.Empty;
		if (dataSheet.GetData("RewardType", ref sRewardType) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}
		this.m_eRewardType = fcDataType.GetRewardType(sRewardType);

		if (dataSheet.GetData("RewardKey", ref this.m_iRewardKey) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		string sGetGrade = string.Empty;
		if (dataSheet.GetData("StartGrade", ref sGetGrade) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}
		this.m_eStartGrade = fcDataType.GetGradeType(sGetGrade);

		if (dataSheet.GetData("MaxClearCount", ref this.m_iMaxClearCount) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		string sMissionMode = string.Empty;
		if (dataSheet.GetData("MissionType", ref sMissionMode) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}
		this.m_eMissionModeType = fcDataType.GetMissionType(sMissionMode);

		// The grade column holds the enum's numeric value and is cast directly.
		int iMissionGrade = 0;
		if (dataSheet.GetData("MissionGrade", ref iMissionGrade) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}
		this.m_eMissionGrade = (fcE_MISSION_GRADE_TYPE)iMissionGrade;

		if (dataSheet.GetData("BGM", ref this.m_strBGMFile) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// Reads the columns Stage_1 up to Stage_10, one for each element of the stage type array.
		for (int i = 0 ; i < fcDataInfoPlanet.MISSION_STAGE_COUNT ; ++i) {
			string sStage = string.Empty;
			if (dataSheet.GetData("Stage_" + (i + 1).ToString(), ref sStage) == false) {
				return fcE_DATA_LOAD_RESULT.Fail;
			}
			this.m_eStageTypeList[i] = fcDataType.GetMissionStageType(sStage);
		}

		// Both flags are only ever set to true here, so they keep their default false for the
		// other modes.
		if (this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.TimeAttack ||
			this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Dungeon ||
			this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.DarkDungeon ||
			this.p_IsRaid ||
			this.p_IsPvpMap) {
			this.m_bFinishBattleRun = true;
		}

		if (this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal ||
			this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Hell ||
            this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Event ||
			this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Wanted) {
			this.m_bUseStamina = true;
		} 

		// These two side effects run before the remaining columns are read, so a row that fails
		// later has already touched the manager. Each TimeAttack planet overwrites the enter
		// value, and the last one loaded wins.
		if (this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Hell && this.m_iContinentIndex == 0) {
			fcSingleton<fcDataManager>.Instance.SetNextCheckPlanet(this);
		}

		if (this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.TimeAttack) {
			fcSingleton<fcDataManager>.Instance.m_iTimeAttackEnterValue = this.m_iUseValue;
		}

		if (dataSheet.GetData("WantedGroupKey", ref this.m_iWantedGroupKey) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}


		if (dataSheet.GetData("GuildBossGroupKey", ref this.m_iGuildBossGroupKey) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		string sPresent = string.Empty;
		if (dataSheet.GetData("PresentType", ref sPresent) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}
		this.m_ePresentType = fcDataType.GetPresentType(sPresent);

		if (dataSheet.GetData("PresentValue", ref this.m_iPresentValue) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		if (dataSheet.GetData("RepeatPresent", ref this.m_iRepeatPresent) == false) {
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// Registration by continent and by Wanted mode runs only after every column has loaded.
		if (this.m_iContinentIndex > 0) {
			fcSingleton<fcDataManager>.Instance.SetContinentPlanet(this.m_eMissionGrade, this);
		}

		if (this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Wanted) {
			fcSingleton<fcDataManager>.Instance.SetWantedMissionKey(this);
		}
		
		return fcE_DATA_LOAD_RESULT.Ok;
	}

	/// <summary>
	/// Starts from the mission's recorded consume value, or 0 when there is none. Mission 0 uses
	/// m_iUseValue instead. The game-event reduction is tested against the recorded value taken
	/// before that replacement. For example, a stamina map with cost 5 and an AllStamina buff whose
	/// Param1 is 2 gives 3, and because 5 is at least 3 the event reduction is also subtracted.
	/// </summary>
	public int GetUseValue(fcDataInfoEventBuff buff, int iMission) {
		int missionConsumeValue;
		this.m_MissionConsumeCount.TryGetValue(iMission, out missionConsumeValue);
		int iOriginConsumeValue = missionConsumeValue;

		if (iMission == 0)
		{
			missionConsumeValue = this.m_iUseValue;
		}

		if (buff != null) {
			// Stamina maps take a stamina buff only when its target matches (grade, planet key,
			// Event mode, or any map). Other maps only take an Energy buff.
			if (this.m_bUseStamina) {
				switch (buff.m_eBuffType) {
				case fcE_EVENTBUFF_TYPE.GradeStamina:
					if (this.m_eMissionGrade == (fcE_MISSION_GRADE_TYPE)buff.m_Param2)	missionConsumeValue -= buff.m_Param1;
					break;

				case fcE_EVENTBUFF_TYPE.PlanetStamina:
					if (this.m_iKey == buff.m_Param2)	missionConsumeValue -= buff.m_Param1;
					break;

				case fcE_EVENTBUFF_TYPE.EventStamina:
					if (this.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Event)	missionConsumeValue -= buff.m_Param1;
					break;

				case fcE_EVENTBUFF_TYPE.AllStamina:
					missionConsumeValue -= buff.m_Param1;
					break;
				}
			} else if (buff.m_eBuffType == fcE_EVENTBUFF_TYPE.Energy) {
				missionConsumeValue -= buff.m_Param1;
			}
		}

		if (3 <= iOriginConsumeValue) {
			missionConsumeValue -= fcSingleton<fcGameEventManager>.Instance.GetPlanetUseValue(this.m_iKey, this.m_bUseStamina);
		}

		return missionConsumeValue;
	}

	/// <summary>
	/// Takes the first WorldBossInfo row, in enumeration order, whose Param3 equals this planet's
	/// key: Param1 is the boss key and Param2 the position. The ref arguments are left unchanged
	/// when the method returns false.
	/// </summary>
	public bool GetWorldBossKey(ref int iWorldBossKey, ref int iPosIndex) {
		foreach (var keyValue in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.OtherType]) {
			fcDataInfoOtherType data = keyValue.Value as fcDataInfoOtherType;
			if (data.m_eType == fcE_OTHER_TYPE.WorldBossInfo) {
				if (this.m_iKey == data.m_Param3) {
					iWorldBossKey = data.m_Param1;
					iPosIndex = data.m_Param2;
					return true;
				}
			}
		}


		return false;
	}

	/// <summary>
	/// Reverse lookup from a boss key to its map key through Param1 and Param3. Returns 0 when no
	/// row matches.
	/// </summary>
	public static int GetWorldBossMapKey(int iWorldBossKey) {
		foreach (var keyValue in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.OtherType]) {
			fcDataInfoOtherType data = keyValue.Value as fcDataInfoOtherType;
			if (data.m_eType == fcE_OTHER_TYPE.WorldBossInfo) {
				if (iWorldBossKey == data.m_Param1) {
					return data.m_Param3;
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// Same lookup as GetWorldBossKey, applied to WorldDarkBossInfo rows.
	/// </summary>
	public bool GetDarkRaidBossKey(ref int iDarkRaidBossKey, ref int iPosIndex) {
		foreach (var keyValue in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.OtherType]) {
			fcDataInfoOtherType data = keyValue.Value as fcDataInfoOtherType;
			if (data.m_eType == fcE_OTHER_TYPE.WorldDarkBossInfo) {
				if (this.m_iKey == data.m_Param3) {
					iDarkRaidBossKey = data.m_Param1;
					iPosIndex = data.m_Param2;
					return true;
				}
			}
		}


		return false;
	}

	/// <summary>
	/// Reverse lookup over WorldDarkBossInfo rows; returns 0 when no row matches.
	/// </summary>
	public static int GetDarkRaidMapKey(int iBossKey) {
		foreach (var keyValue in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.OtherType]) {
			fcDataInfoOtherType data = keyValue.Value as fcDataInfoOtherType;
			if (data.m_eType == fcE_OTHER_TYPE.WorldDarkBossInfo) {
				if (iBossKey == data.m_Param1) {
					return data.m_Param3;
				}
			}
		}

		return 0;
	}
}
