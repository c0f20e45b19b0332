/*
 * Loads every client data table from one binary file into per-type dictionaries keyed by row key,
 * then builds lookup structures from them and answers gameplay queries. LoadData sets the order:
 * clear the tables, open the file through fcDataLoader, patch text cells from fcGameText, parse
 * each of the 28 sheet types with _LoadDataInfo, load the effect, sound and abnormal lists, run
 * DoAfterLoad on every row, and then build the quest, tutorial, planet-step and dark dungeon
 * structures. _LoadDataInfo builds some side indexes as it adds each row: level tables, reward
 * groups, biggest-expedition entries and planet monster teams. Several other arrays are filled
 * only through the public Add and Set methods, which LoadData does not call directly. Most lookups
 * return null or 0 when nothing matches, and many array reads depend on enum values staying inside
 * fixed array sizes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcDataManager : fcSingleton<fcDataManager>
{
	/// <summary>
	/// GetDataFileName returns the same literal instead of this constant, so the two must be
	/// changed together.
	/// </summary>
	private const string DATA_FILENAME = "GameData_Client.bytes";

	public const int MASTER_HERO_LEVEL = 30;

	public const int MAX_DAILY_COUNT = 31;

	/// <summary>
	/// Set from the loader's version both by a full LoadData and by PreloadGameData_Emoticon.
	/// </summary>
	public int m_iDataVerion;

	public readonly string DEFAULT_LUT_TEXTURE_NAME = "LUT_Normal.png";

	public fcOtherData m_OtherData = new fcOtherData();

	public int m_iTimeAttackEnterValue;

	/// <summary>
	/// One dictionary per fcE_DATAINFO_TYPE, indexed by the enum's integer value. The literal
	/// indices used below (6 characters, 7 planets, 8 quests, 11 carat shop items, 14 event buffs,
	/// 19 cut scenes, 20 tutorials, 22 awakening resources, 24 dark dungeon floors, 25 emoticons,
	/// 27 promotions) must match those enum values, because the casts on each slot assume that row
	/// class.
	/// </summary>
	public Dictionary<int, fcDataInfoBase>[] m_DataList = new Dictionary<int, fcDataInfoBase>[28];

	/// <summary>
	/// Outer key is the mission grade and inner key is the continent index.
	/// _ProcessPlanetStepStageList fills it, and the first Normal-mode planet found for a pair is
	/// kept.
	/// </summary>
	public Dictionary<int, Dictionary<int, fcDataInfoPlanet>> m_PlanetStepStageList = new Dictionary<int, Dictionary<int, fcDataInfoPlanet>>();

	/// <summary>
	/// Level tables are indexed by level minus 1, so their Count is the highest level loaded.
	/// _LoadDataInfo pads gaps so that every index up to the largest key holds a row.
	/// </summary>
	private List<fcDataInfoHeroLevel> _HeroMaxExpTable = new List<fcDataInfoHeroLevel>();

	private List<fcDataInfoPlayerLevel> _PlayerLevelInfo = new List<fcDataInfoPlayerLevel>();

	private List<fcDataInfoGuildLevel> _GuildMaxExpTable = new List<fcDataInfoGuildLevel>();

	/// <summary>
	/// 27 slots written by SetAbnormalInfo, which checks no bounds.
	/// </summary>
	public fcAbnormalInfo[] m_AbnormalInfoList = new fcAbnormalInfo[27];

	private Dictionary<int, fcDataRewardGroup> _DataRewardGroupList = new Dictionary<int, fcDataRewardGroup>();

	/// <summary>
	/// For each expedition map key, holds the row with the largest m_iActionPower seen during
	/// loading.
	/// </summary>
	private Dictionary<int, fcDataInfoExpedition> _biggestActionPointExpeditionList = new Dictionary<int, fcDataInfoExpedition>();

	public List<fcDataInfoQuest> m_DataTutorialList = new List<fcDataInfoQuest>();

	/// <summary>
	/// Indexed by quest type. _ProcessQuestList fills each list with non-tutorial quests and sorts
	/// it by ascending level.
	/// </summary>
	public List<fcDataInfoQuest>[] m_DataQuestlList = new List<fcDataInfoQuest>[31];

	/// <summary>
	/// Both reward pools are indexed by grade type (9 grades) and feed the random picks in
	/// GetRewardHeroGrade and GetRewardItemGrade.
	/// </summary>
	private List<fcDataInfoCharacter>[] _DataRewardHeroGrade = new List<fcDataInfoCharacter>[9];

	private List<fcDataInfoItem>[] _DataRewardItemGrade = new List<fcDataInfoItem>[9];

	/// <summary>
	/// Keyed by space index. SetNextCheckPlanet uses Dictionary.Add, so a second planet with the
	/// same space index throws.
	/// </summary>
	private Dictionary<int, fcDataInfoPlanet> _DataNextCheckPlanet = new Dictionary<int, fcDataInfoPlanet>();

	/// <summary>
	/// 12 mission grades, each mapping continent index to planet. Filled by SetContinentPlanet.
	/// </summary>
	public Dictionary<int, fcDataInfoPlanet>[] m_DataPlanetGrade = new Dictionary<int, fcDataInfoPlanet>[12];

	/// <summary>
	/// One list per day of the month, stored at day minus 1 by AddDailyQuest.
	/// </summary>
	private List<fcDataInfoDailyQuest>[] _DailyQuestList = new List<fcDataInfoDailyQuest>[31];

	/// <summary>
	/// Four dark dungeon buff lists, built in LoadData from event buff types 26 to 29 and sorted by
	/// m_Param2.
	/// </summary>
	private List<fcDataInfoEventBuff>[] m_DarkDungeonEventBuffListArray = new List<fcDataInfoEventBuff>[4];

	public Dictionary<int, fcDataInfoHeroCameraSetting> m_DataHeroCameraSetting = new Dictionary<int, fcDataInfoHeroCameraSetting>();

	private Dictionary<int, fcDataInfoTutorial> m_DataTutorial = new Dictionary<int, fcDataInfoTutorial>();

	public int[] m_DataHeroCount = new int[9];

	/// <summary>
	/// Planet key per mission grade for Wanted missions. A grade that was never set stays 0.
	/// </summary>
	public int[] m_DataWantedMissionKeyArray = new int[12];

	/// <summary>
	/// Highest m_iFloor among dark dungeon rows, computed at the end of LoadData.
	/// </summary>
	private int m_iDarkDungeonMaxFloor;

	/// <summary>
	/// Package shop items keyed by buy step. SetPackageShopItem replaces any entry already stored
	/// for that step.
	/// </summary>
	private Dictionary<int, fcDataInfoCaratShopItem> _DataPackageShopItem = new Dictionary<int, fcDataInfoCaratShopItem>();

	private fcDataInfoCaratShopItem _DataBonusHeroShopItem;

	public int p_iDarkDungeonMaxFloor
	{
		get
		{
			return this.m_iDarkDungeonMaxFloor;
		}
	}

	public Dictionary<int, fcDataInfoTutorial> p_DataTutorial
	{
		get
		{
			return this.m_DataTutorial;
		}
	}

	public fcDataInfoCaratShopItem p_DataBonusHeroShopItem
	{
		get
		{
			return this._DataBonusHeroShopItem;
		}
	}

	/// <summary>
	/// Allocates every inner list and dictionary up front so indexed reads never meet a null slot.
	/// Each loop bound equals the length of the array it fills.
	/// </summary>
	public fcDataManager()
	{
		int i;
		for (i = 0; i < 28; i++)
		{
			this.m_DataList[i] = new Dictionary<int, fcDataInfoBase>();
		}
		for (i = 0; i < 31; i++)
		{
			this.m_DataQuestlList[i] = new List<fcDataInfoQuest>();
		}
		for (i = 0; i < 9; i++)
		{
			this._DataRewardHeroGrade[i] = new List<fcDataInfoCharacter>();
			this._DataRewardItemGrade[i] = new List<fcDataInfoItem>();
		}
		for (i = 0; i < 31; i++)
		{
			this._DailyQuestList[i] = new List<fcDataInfoDailyQuest>();
		}
		for (i = 0; i < 12; i++)
		{
			this.m_DataPlanetGrade[i] = new Dictionary<int, fcDataInfoPlanet>();
		}
		for (i = 0; i < 4; i++)
		{
			this.m_DarkDungeonEventBuffListArray[i] = new List<fcDataInfoEventBuff>();
		}
		for (i = 0; i < 9; i++)
		{
			this.m_DataHeroCount[i] = 0;
		}
	}

	/// <summary>
	/// Only start-player heroes without the no-package flag join the random reward pool for their
	/// grade.
	/// </summary>
	public void AddRewardHeroGrade(fcDataInfoCharacter hero)
	{
		if (hero.m_bStartPlayer && !hero.m_bNoPackage)
		{
			this._DataRewardHeroGrade[(int)hero.m_eGradeType].Add(hero);
		}
	}

	public void AddRewardItemGrade(fcDataInfoItem item)
	{
		if (item.m_eSpecialType == fcE_ITEM_SPECIAL_TYPE.Normal)
		{
			this._DataRewardItemGrade[(int)item.m_eGradeType].Add(item);
		}
	}

	/// <summary>
	/// Picks uniformly from the grade's pool. UnityEngine.Random.Range with int arguments excludes
	/// the maximum, so a pool of 3 yields index 0, 1 or 2. An empty pool returns null.
	/// </summary>
	public fcDataInfoCharacter GetRewardHeroGrade(fcE_GRADE_TYPE eType)
	{
		if (this._DataRewardHeroGrade[(int)eType].Count <= 0)
		{
			return null;
		}
		int iIndex = global::UnityEngine.Random.Range(0, this._DataRewardHeroGrade[(int)eType].Count);
		return this._DataRewardHeroGrade[(int)eType][iIndex];
	}

	/// <summary>
	/// Same as GetRewardHeroGrade, but draws from the item pool, which only holds items whose
	/// special type is Normal.
	/// </summary>
	public fcDataInfoItem GetRewardItemGrade(fcE_GRADE_TYPE eType)
	{
		if (this._DataRewardItemGrade[(int)eType].Count <= 0)
		{
			return null;
		}
		int iIndex = global::UnityEngine.Random.Range(0, this._DataRewardItemGrade[(int)eType].Count);
		return this._DataRewardItemGrade[(int)eType][iIndex];
	}

	/// <summary>
	/// iIndex is zero-based while shop rows are keyed from 1, so index 0 reads key 1. A missing row
	/// is logged by GetDataInfo, and an empty string is returned.
	/// </summary>
	public string GetCaratShopItemPrice(int iIndex)
	{
		fcDataInfoCaratShopItem dataInfo = this.GetDataInfo<fcDataInfoCaratShopItem>(iIndex + 1, fcE_DATAINFO_TYPE.CaratShopItem);
		if (dataInfo == null)
		{
			return string.Empty;
		}
		return dataInfo.GetCaratShopItemPrice();
	}

	public string GetCaratshopItemCashIcon(int iIndex)
	{
		fcDataInfoCaratShopItem dataInfo = this.GetDataInfo<fcDataInfoCaratShopItem>(iIndex + 1, fcE_DATAINFO_TYPE.CaratShopItem);
		if (dataInfo == null)
		{
			return string.Empty;
		}
		return dataInfo.GetCaratshopItemCashIcon();
	}

	public string GetCaratshopItemKeyName(int iIndex)
	{
		fcDataInfoCaratShopItem dataInfo = this.GetDataInfo<fcDataInfoCaratShopItem>(iIndex + 1, fcE_DATAINFO_TYPE.CaratShopItem);
		if (dataInfo == null)
		{
			return string.Empty;
		}
		return dataInfo.m_strName;
	}

	/// <summary>
	/// Returns 0 when the row for key iIndex + 1 is missing.
	/// </summary>
	public int GetCaratshopItemCaratCount(int iIndex)
	{
		fcDataInfoCaratShopItem dataInfo = this.GetDataInfo<fcDataInfoCaratShopItem>(iIndex + 1, fcE_DATAINFO_TYPE.CaratShopItem);
		if (dataInfo == null)
		{
			return 0;
		}
		return dataInfo.m_iCaratCount;
	}

	/// <summary>
	/// Linear scan over carat shop rows. The first row in dictionary enumeration order whose carat
	/// count matches wins, and None is returned when no row matches.
	/// </summary>
	public fcE_Carat_Event_Type GetCaratShopItemEventTypeByCaratCount(int cartCount)
	{
		foreach (fcDataInfoBase current in this.m_DataList[11].Values)
		{
			fcDataInfoCaratShopItem shopItem = (fcDataInfoCaratShopItem)((object)current);
			if (cartCount == shopItem.m_iCaratCount)
			{
				return shopItem.m_eCaratEventType;
			}
		}
		return fcE_Carat_Event_Type.None;
	}

	/// <summary>
	/// Same scan as the event-type lookup, but returns the row itself, or null when nothing
	/// matches.
	/// </summary>
	public fcDataInfoCaratShopItem GetCaratShopItemByCaratCount(int cartCount)
	{
		foreach (fcDataInfoBase current in this.m_DataList[11].Values)
		{
			fcDataInfoCaratShopItem shopItem = (fcDataInfoCaratShopItem)((object)current);
			if (cartCount == shopItem.m_iCaratCount)
			{
				return shopItem;
			}
		}
		return null;
	}

	/// <summary>
	/// Rejects anything that is not a Package item. An entry already stored for the same buy step
	/// is removed first, so Add cannot throw.
	/// </summary>
	public void SetPackageShopItem(int buyStep, fcDataInfoCaratShopItem data)
	{
		if (data.m_eCaratEventType != fcE_Carat_Event_Type.Package)
		{
			return;
		}
		if (this._DataPackageShopItem.ContainsKey(buyStep))
		{
			this._DataPackageShopItem.Remove(buyStep);
		}
		this._DataPackageShopItem.Add(buyStep, data);
	}

	public fcDataInfoCaratShopItem GetPackageShopItem(int buyStep)
	{
		fcDataInfoCaratShopItem result = null;
		if (!this._DataPackageShopItem.TryGetValue(buyStep, out result))
		{
			return null;
		}
		return result;
	}

	/// <summary>
	/// Only a HeroBonusShop item is stored; any other type leaves the previous value in place.
	/// </summary>
	public void SetBonusHeroShopItem(fcDataInfoCaratShopItem data)
	{
		if (data.m_eCaratEventType != fcE_Carat_Event_Type.HeroBonusShop)
		{
			return;
		}
		this._DataBonusHeroShopItem = data;
	}

	/// <summary>
	/// Level 1 reads table entry 0. Levels of 0 or less and levels above the table size give 0
	/// instead of an index error.
	/// </summary>
	public int GetHeroMaxExp(int iLevel)
	{
		if (iLevel > this.GetHeroMaxLevel())
		{
			return 0;
		}
		if (iLevel <= 0)
		{
			return 0;
		}
		return this._HeroMaxExpTable[iLevel - 1].m_iExp;
	}

	public int GetHeroMaxLevel()
	{
		return this._HeroMaxExpTable.Count;
	}

	public int GetPlayerMaxExp(int iLevel)
	{
		if (iLevel > this.GetPlayerMaxLevel())
		{
			return 0;
		}
		if (iLevel <= 0)
		{
			return 0;
		}
		return this._PlayerLevelInfo[iLevel - 1].m_iExp;
	}

	public int GetPlayerMaxLevel()
	{
		return this._PlayerLevelInfo.Count;
	}

	public static string GetDataFileName()
	{
		return "GameData_Client.bytes";
	}

	/// <summary>
	/// Returns false on the first failing step without undoing what was already loaded, so a failed
	/// load can leave tables partly filled.
	/// </summary>
	public bool LoadData()
	{
		// Empties only the 28 per-type dictionaries; the derived lists and maps are not touched
		// here.
		this._Clear();
		string dataFileName = fcDataManager.GetDataFileName();
		fcDataLoader dataLoader = new fcDataLoader();
		if (!dataLoader.LoadBinary(dataFileName))
		{
			return false;
		}
		this.m_iDataVerion = dataLoader.p_iDataVersion;
		// Text patching rewrites sheet cells before any row is parsed, so the replaced strings
		// reach the rows that Load creates.
		this._LoadGameDataText(dataLoader);
		// Types load in ascending enum order. MonsterTeam rows look up Planet rows while loading,
		// which works because Planet's value (7) is lower than MonsterTeam's (15).
		for (int i = 0; i < 28; i++)
		{
			if (!this._LoadDataInfo(dataLoader, (fcE_DATAINFO_TYPE)i))
			{
				return false;
			}
		}
		if (!g_EffectManager.LoadEffectListInfo(dataLoader))
		{
			return false;
		}
		if (!fcSingleton<fcSoundManager>.Instance.LoadSoundList(dataLoader))
		{
			return false;
		}
		if (!fcAbnormalInfo.LoadAbnormalInfoList(dataLoader))
		{
			return false;
		}
		// DoAfterLoad runs only after every sheet is in memory, so a row may refer to rows of any
		// type. Any false aborts the load.
		for (int i = 0; i < 28; i++)
		{
			foreach (fcDataInfoBase current in this.m_DataList[i].Values)
			{
				if (!current.DoAfterLoad())
				{
					return false;
				}
			}
		}
		if (!this._ProcessQuestList())
		{
			return false;
		}
		this._ProcessTutorialList();
		this._ProcessPlanetStepStageList();
		// Buff type 26 + i feeds list i. The ascending sort by m_Param2 means grade 1 in
		// GetDarkDungeonBuffValue reads the row with the smallest m_Param2. For example, Param2
		// values 5, 1, 3 sort to 1, 3, 5.
		for (int i = 0; i < 4; i++)
		{
			List<fcDataInfoEventBuff> list = this.m_DarkDungeonEventBuffListArray[i];
			fcE_EVENTBUFF_TYPE buffType = (fcE_EVENTBUFF_TYPE)(26 + i);
			foreach (fcDataInfoBase current2 in this.m_DataList[14].Values)
			{
				fcDataInfoEventBuff eventBuff = (fcDataInfoEventBuff)((object)current2);
				if (buffType == eventBuff.m_eBuffType)
				{
					list.Add(eventBuff);
				}
			}
			list.Sort(delegate(fcDataInfoEventBuff x, fcDataInfoEventBuff y)
			{
				if (x.m_Param2 < y.m_Param2)
				{
					return -1;
				}
				if (y.m_Param2 < x.m_Param2)
				{
					return 1;
				}
				return 0;
			});
		}
		// Keeps the largest floor number. The field starts at 0, so with no rows it stays 0.
		foreach (fcDataInfoBase current3 in this.m_DataList[24].Values)
		{
			fcDataInfoDarkDungeon darkDungeon = (fcDataInfoDarkDungeon)((object)current3);
			if (this.m_iDarkDungeonMaxFloor < darkDungeon.m_iFloor)
			{
				this.m_iDarkDungeonMaxFloor = darkDungeon.m_iFloor;
			}
		}
		fcDebug.Log("Data Load Complete!! : " + dataFileName, "None");
		return true;
	}

	/// <summary>
	/// Loads only the emoticon sheet, with no text patching and no DoAfterLoad. If the file cannot
	/// be opened, the emoticon table stays empty after being cleared.
	/// </summary>
	public void PreloadGameData_Emoticon()
	{
		this.m_DataList[25].Clear();
		string dataFileName = fcDataManager.GetDataFileName();
		fcDataLoader dataLoader = new fcDataLoader();
		if (!dataLoader.LoadBinary(dataFileName))
		{
			dataLoader = null;
			return;
		}
		this.m_iDataVerion = dataLoader.p_iDataVersion;
		this._LoadDataInfo(dataLoader, fcE_DATAINFO_TYPE.EmoticonList);
		// Releases the loader's sheet data, since only the emoticon rows are kept.
		dataLoader.Clear();
		dataLoader = null;
	}

	/// <summary>
	/// A missing key is logged and gives null. If T does not match the row class stored for
	/// dataType, the cast throws InvalidCastException.
	/// </summary>
	public T GetDataInfo<T>(int iKey, fcE_DATAINFO_TYPE dataType) where T : fcDataInfoBase
	{
		return (T)((object)this._GetDataInfo(iKey, dataType, true));
	}

	/// <summary>
	/// bError is false only when _LoadDataInfo probes for duplicates, where a miss is expected and
	/// should not be logged.
	/// </summary>
	private fcDataInfoBase _GetDataInfo(int iKey, fcE_DATAINFO_TYPE eDataInfoType, bool bError = true)
	{
		fcDataInfoBase result;
		if (this.m_DataList[(int)eDataInfoType].TryGetValue(iKey, out result))
		{
			return result;
		}
		if (bError)
		{
			fcDebug.LogError(string.Concat(new string[]
			{
				"Not Find data type(",
				eDataInfoType.ToString(),
				") key(",
				iKey.ToString(),
				")"
			}), "None");
		}
		return null;
	}

	public fcDataRewardGroup GetDataRewardGroup(int iKey)
	{
		fcDataRewardGroup result;
		if (this._DataRewardGroupList.TryGetValue(iKey, out result))
		{
			return result;
		}
		return null;
	}

	public fcDataInfoExpedition GetBiggestActionPointExpedition(int expeditionMapKey)
	{
		fcDataInfoExpedition result = null;
		if (this._biggestActionPointExpeditionList.TryGetValue(expeditionMapKey, out result))
		{
			return result;
		}
		return null;
	}

	/// <summary>
	/// Linear search by data name. A miss is logged as an error and returns null.
	/// </summary>
	public fcDataInfoCutScene GetCutSceneData(string strDataName)
	{
		foreach (fcDataInfoBase current in this.m_DataList[19].Values)
		{
			if (current.p_strDataName == strDataName)
			{
				return (fcDataInfoCutScene)((object)current);
			}
		}
		fcDebug.LogError(string.Concat(new string[]
		{
			"Not found data type(",
			fcE_DATAINFO_TYPE.CutScene.ToString(),
			") DataName(",
			strDataName,
			")"
		}), "None");
		return null;
	}

	/// <summary>
	/// Maps each data type to its row class. An unknown type logs an error and returns null, which
	/// makes _LoadDataInfo fail.
	/// </summary>
	private fcDataInfoBase _CreateDataInfo(fcE_DATAINFO_TYPE eDataInfoType)
	{
		switch (eDataInfoType)
		{
		case fcE_DATAINFO_TYPE.OtherData:
			return new fcDataInfoOtherData();
		case fcE_DATAINFO_TYPE.PlayerLevel:
			return new fcDataInfoPlayerLevel();
		case fcE_DATAINFO_TYPE.LevelStat:
			return new fcDataInfoLevelStat();
		case fcE_DATAINFO_TYPE.Reward:
			return new fcDataInfoReward();
		case fcE_DATAINFO_TYPE.Skill:
			return new fcDataInfoSkill();
		case fcE_DATAINFO_TYPE.Item:
			return new fcDataInfoItem();
		case fcE_DATAINFO_TYPE.Character:
			return new fcDataInfoCharacter();
		case fcE_DATAINFO_TYPE.Planet:
			return new fcDataInfoPlanet();
		case fcE_DATAINFO_TYPE.Quest:
			return new fcDataInfoQuest();
		case fcE_DATAINFO_TYPE.DailyQuest:
			return new fcDataInfoDailyQuest();
		case fcE_DATAINFO_TYPE.ShopItem:
			return new fcDataInfoShopItem();
		case fcE_DATAINFO_TYPE.CaratShopItem:
			return new fcDataInfoCaratShopItem();
		case fcE_DATAINFO_TYPE.OtherType:
			return new fcDataInfoOtherType();
		case fcE_DATAINFO_TYPE.HeroCollection:
			return new fcDataInfoHeroCollection();
		case fcE_DATAINFO_TYPE.EventBuff:
			return new fcDataInfoEventBuff();
		case fcE_DATAINFO_TYPE.MonsterTeam:
			return new fcDataInfoMonsterTeam();
		case fcE_DATAINFO_TYPE.HeroLevel:
			return new fcDataInfoHeroLevel();
		case fcE_DATAINFO_TYPE.GuildLevel:
			return new fcDataInfoGuildLevel();
		case fcE_DATAINFO_TYPE.Scenario:
			return new fcDataInfoScenario();
		case fcE_DATAINFO_TYPE.CutScene:
			return new fcDataInfoCutScene();
		case fcE_DATAINFO_TYPE.Tutorial:
			return new fcDataInfoTutorial();
		case fcE_DATAINFO_TYPE.Awakening:
			return new fcDataInfoAwakening();
		case fcE_DATAINFO_TYPE.AwakeningResource:
			return new fcDataInfoAwakeningResource();
		case fcE_DATAINFO_TYPE.Expedition:
			return new fcDataInfoExpedition();
		case fcE_DATAINFO_TYPE.DarkDungeon:
			return new fcDataInfoDarkDungeon();
		case fcE_DATAINFO_TYPE.EmoticonList:
			return new fcDataInfoEmoticon();
		case fcE_DATAINFO_TYPE.HeroCameraSetting:
			return new fcDataInfoHeroCameraSetting();
		case fcE_DATAINFO_TYPE.Promotion:
			return new fcDataInfoPromotion();
		default:
			fcDebug.LogError("Error CreateInfoBase : " + eDataInfoType.ToString(), "None");
			return null;
		}
	}

	/// <summary>
	/// Reads the sheet named exactly like the enum value. Each row is created, parsed and added to
	/// the type's dictionary, and side indexes are updated only for rows that are actually added.
	/// </summary>
	private bool _LoadDataInfo(fcDataLoader dataLoader, fcE_DATAINFO_TYPE eDataInfoType)
	{
		fcDataSheet dataSheet = dataLoader.FindSheet(eDataInfoType.ToString());
		if (dataSheet == null)
		{
			fcDebug.LogError("Error SheetName data! : " + eDataInfoType.ToString(), "None");
			return false;
		}
		dataSheet.Begin();
		while (dataSheet.Next())
		{
			fcDataInfoBase dataInfo = this._CreateDataInfo(eDataInfoType);
			if (dataInfo == null)
			{
				return false;
			}
			fcE_DATA_LOAD_RESULT loadResult = dataInfo.Load(dataSheet);
			// A Skip result drops the row without error, while Fail aborts the whole load.
			if (loadResult == fcE_DATA_LOAD_RESULT.Skip)
			{
				continue;
			}
			if (loadResult == fcE_DATA_LOAD_RESULT.Fail)
			{
				return false;
			}
			// Resolves duplicate keys by service type. Two rows with the same key and service type
			// fail the load. If the incoming row is GLOBAL, it is dropped and the existing row
			// kept. Otherwise the existing row is removed and replaced. For example, key 100
			// loaded as GLOBAL and then as another service type ends with the second row, while
			// the reverse order keeps the first.
			fcDataInfoBase existInfo = this._GetDataInfo(dataInfo.m_iKey, eDataInfoType, false);
			fcDataInfoBase removedInfo = null;
			if (existInfo != null)
			{
				if (existInfo.m_eServiceType == dataInfo.m_eServiceType && existInfo.m_iKey == dataInfo.m_iKey)
				{
					fcDebug.LogError(string.Concat(new object[]
					{
						"duplicate : type ( ",
						eDataInfoType.ToString(),
						" ) key ( ",
						existInfo.m_iKey,
						" )"
					}), "None");
					return false;
				}
				if (dataInfo.m_eServiceType == fcE_SERVICE_TYPE.GLOBAL)
				{
					continue;
				}
				if (this.m_DataList[(int)eDataInfoType].TryGetValue(existInfo.m_iKey, out removedInfo))
				{
					this.m_DataList[(int)eDataInfoType].Remove(existInfo.m_iKey);
				}
			}
			this.m_DataList[(int)eDataInfoType].Add(dataInfo.m_iKey, dataInfo);
			if (eDataInfoType == fcE_DATAINFO_TYPE.OtherData)
			{
				this.m_OtherData.SetData((fcDataInfoOtherData)((object)dataInfo));
			}
			else if (eDataInfoType == fcE_DATAINFO_TYPE.Reward)
			{
				// Adds the new reward to its group, then passes the replaced row (null when
				// nothing was replaced) to DeleteRewardData so the group drops it.
				fcDataInfoReward reward = (object)dataInfo as fcDataInfoReward;
				fcDataRewardGroup rewardGroup = null;
				if (!this._DataRewardGroupList.TryGetValue(reward.m_iGroupKey, out rewardGroup))
				{
					rewardGroup = new fcDataRewardGroup();
					this._DataRewardGroupList.Add(reward.m_iGroupKey, rewardGroup);
				}
				rewardGroup.AddRewardData(reward);
				rewardGroup.DeleteRewardData(reward, (fcDataInfoReward)((object)removedInfo));
			}
			else if (eDataInfoType == fcE_DATAINFO_TYPE.Expedition)
			{
				fcDataInfoExpedition expedition = (object)dataInfo as fcDataInfoExpedition;
				fcDataInfoExpedition biggestExpedition = null;
				// Replaces the map's entry only on a strictly larger action power, so on a tie the
				// row loaded first stays.
				if (this._biggestActionPointExpeditionList.TryGetValue(expedition.m_iMapKey, out biggestExpedition))
				{
					if (expedition.m_iActionPower > biggestExpedition.m_iActionPower)
					{
						this._biggestActionPointExpeditionList.Remove(expedition.m_iMapKey);
						this._biggestActionPointExpeditionList.Add(expedition.m_iMapKey, expedition);
					}
				}
				else
				{
					this._biggestActionPointExpeditionList.Add(expedition.m_iMapKey, expedition);
				}
			}
			else if (eDataInfoType == fcE_DATAINFO_TYPE.MonsterTeam)
			{
				fcDataInfoMonsterTeam monsterTeam = (object)dataInfo as fcDataInfoMonsterTeam;
				// Needs the Planet table already loaded. A missing planet prints an error on the
				// row and fails the load.
				fcDataInfoPlanet planet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(monsterTeam.m_iPlanetKey, fcE_DATAINFO_TYPE.Planet);
				if (planet == null)
				{
					monsterTeam.PrintError("Not Found DataPlanet ( " + monsterTeam.m_iPlanetKey + " )");
					return false;
				}
				planet.AddMissionMonsterInfo(monsterTeam.m_iMission, monsterTeam);
				// As with rewards, the replaced team (or null) is handed over so the planet drops
				// it for that mission.
				planet.DeleteMissionMonsterInfo(monsterTeam.m_iMission, (fcDataInfoMonsterTeam)((object)removedInfo));
			}
			else if (eDataInfoType == fcE_DATAINFO_TYPE.PlayerLevel)
			{
				fcDataInfoPlayerLevel playerLevel = (object)dataInfo as fcDataInfoPlayerLevel;
				// Pads the table with the current row up to its key, then puts it at key minus 1.
				// Keys are 1-based levels and must be 1 or more. For example, on an empty table
				// key 3 fills slots 0 to 2 with row 3, and later keys 1 and 2 overwrite slots 0
				// and 1.
				for (int i = this._PlayerLevelInfo.Count; i < playerLevel.m_iKey; i++)
				{
					this._PlayerLevelInfo.Add(playerLevel);
				}
				this._PlayerLevelInfo[dataInfo.m_iKey - 1] = playerLevel;
			}
			else if (eDataInfoType == fcE_DATAINFO_TYPE.HeroLevel)
			{
				fcDataInfoHeroLevel heroLevel = (object)dataInfo as fcDataInfoHeroLevel;
				// Same padding scheme for hero levels, so GetHeroMaxLevel equals the largest key
				// loaded.
				for (int i = this._HeroMaxExpTable.Count; i < heroLevel.m_iKey; i++)
				{
					this._HeroMaxExpTable.Add(heroLevel);
				}
				this._HeroMaxExpTable[dataInfo.m_iKey - 1] = heroLevel;
			}
			else if (eDataInfoType == fcE_DATAINFO_TYPE.GuildLevel)
			{
				fcDataInfoGuildLevel guildLevel = (object)dataInfo as fcDataInfoGuildLevel;
				// Same padding scheme for guild levels, read by GetGuildMaxLevel.
				for (int i = this._GuildMaxExpTable.Count; i < guildLevel.m_iKey; i++)
				{
					this._GuildMaxExpTable.Add(guildLevel);
				}
				this._GuildMaxExpTable[dataInfo.m_iKey - 1] = guildLevel;
			}
		}
		return true;
	}

	/// <summary>
	/// No bounds check is done, so i must be 0 to 26.
	/// </summary>
	public void SetAbnormalInfo(int i, fcAbnormalInfo abnormalInfo)
	{
		this.m_AbnormalInfoList[i] = abnormalInfo;
	}

	private void _Clear()
	{
		for (int i = 0; i < 28; i++)
		{
			this.m_DataList[i].Clear();
		}
	}

	/// <summary>
	/// Splits quests into the tutorial list and the per-type lists. Two quests with the same level
	/// in the tutorial list, or in the same quest type, fail the load. Each list is sorted by
	/// ascending level afterward, so dictionary order does not matter.
	/// </summary>
	private bool _ProcessQuestList()
	{
		foreach (fcDataInfoBase current in this.m_DataList[8].Values)
		{
			fcDataInfoQuest quest = (fcDataInfoQuest)((object)current);
			if (quest.m_bTutorial)
			{
				using (List<fcDataInfoQuest>.Enumerator enumerator = this.m_DataTutorialList.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						fcDataInfoQuest tutorialQuest = enumerator.Current;
						if (quest.m_iLevel == tutorialQuest.m_iLevel)
						{
							fcDebug.LogError("Tutorial Level is duplicated", "None");
							return false;
						}
					}
				}
				this.m_DataTutorialList.Add(quest);
			}
			else
			{
				using (List<fcDataInfoQuest>.Enumerator enumerator = this.m_DataQuestlList[(int)quest.m_eQuestType].GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						fcDataInfoQuest otherQuest = enumerator.Current;
						if (quest.m_iLevel == otherQuest.m_iLevel)
						{
							fcDebug.LogError("Quest Level is duplicated", "None");
							return false;
						}
					}
				}
				this.m_DataQuestlList[(int)quest.m_eQuestType].Add(quest);
			}
		}
		this.m_DataTutorialList.Sort((fcDataInfoQuest p1, fcDataInfoQuest p2) => p1.m_iLevel.CompareTo(p2.m_iLevel));
		for (int i = 0; i < 31; i++)
		{
			this.m_DataQuestlList[i].Sort((fcDataInfoQuest p1, fcDataInfoQuest p2) => p1.m_iLevel.CompareTo(p2.m_iLevel));
		}
		return true;
	}

	/// <summary>
	/// Merges tutorial rows that share a tutorial index. The first row seen becomes the entry, and
	/// later rows append their start and end reward group keys to that row's own lists.
	/// </summary>
	private void _ProcessTutorialList()
	{
		foreach (fcDataInfoBase current in this.m_DataList[20].Values)
		{
			fcDataInfoTutorial tutorial = (fcDataInfoTutorial)((object)current);
			fcDataInfoTutorial existTutorial = null;
			if (this.m_DataTutorial.TryGetValue(tutorial.p_iTutorialIndex, out existTutorial))
			{
				if (tutorial.p_ListStartRewardGroupKey.Count != 0)
				{
					existTutorial.p_ListStartRewardGroupKey.AddRange(tutorial.p_ListStartRewardGroupKey);
				}
				if (tutorial.p_ListEndRewardGroupKey.Count != 0)
				{
					existTutorial.p_ListEndRewardGroupKey.AddRange(tutorial.p_ListEndRewardGroupKey);
				}
			}
			else
			{
				this.m_DataTutorial.Add(tutorial.p_iTutorialIndex, tutorial);
			}
		}
	}

	/// <summary>
	/// Only Normal-mode planets on continents 1 to 10 take part. For each (grade, continent) pair,
	/// the first planet in dictionary enumeration order is kept.
	/// </summary>
	private void _ProcessPlanetStepStageList()
	{
		foreach (fcDataInfoBase current in this.m_DataList[7].Values)
		{
			fcDataInfoPlanet planet = (fcDataInfoPlanet)((object)current);
			if (planet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal && planet.m_iContinentIndex > 0 && planet.m_iContinentIndex <= 10)
			{
				if (this.GetPlanetData(planet.m_iContinentIndex, (int)planet.m_eMissionGrade) == null)
				{
					this._AddPlanetData(planet);
				}
			}
		}
	}

	/// <summary>
	/// The repeated null check and ContainsKey make this a no-op when the pair is already mapped,
	/// so it never throws on duplicates.
	/// </summary>
	private void _AddPlanetData(fcDataInfoPlanet dataPlanet)
	{
		if (this.GetPlanetData(dataPlanet.m_iContinentIndex, (int)dataPlanet.m_eMissionGrade) != null)
		{
			return;
		}
		Dictionary<int, fcDataInfoPlanet> stepList = null;
		if (this.m_PlanetStepStageList.TryGetValue((int)dataPlanet.m_eMissionGrade, out stepList))
		{
			if (!stepList.ContainsKey(dataPlanet.m_iContinentIndex))
			{
				stepList.Add(dataPlanet.m_iContinentIndex, dataPlanet);
			}
		}
		else
		{
			stepList = new Dictionary<int, fcDataInfoPlanet>();
			stepList.Add(dataPlanet.m_iContinentIndex, dataPlanet);
			this.m_PlanetStepStageList.Add((int)dataPlanet.m_eMissionGrade, stepList);
		}
	}

	/// <summary>
	/// The arguments come as (step, grade), but the map is looked up by grade first and then by
	/// step.
	/// </summary>
	public fcDataInfoPlanet GetPlanetData(int stageStep, int stageGrade)
	{
		Dictionary<int, fcDataInfoPlanet> stepList = null;
		if (this.m_PlanetStepStageList.TryGetValue(stageGrade, out stepList))
		{
			fcDataInfoPlanet result = null;
			if (stepList.TryGetValue(stageStep, out result))
			{
				return result;
			}
		}
		return null;
	}

	/// <summary>
	/// Bounds are the base value times the down and up rates, truncated toward zero. An item value
	/// above the maximum overrides clamping. With base 100 and rates 0.5 and 2.0, the bounds are 50
	/// and 200: value 30 with item 150 gives 50, and value 300 with item 250 gives 250. A result of
	/// 0 or less becomes 1.
	/// </summary>
	public int GetLimitStatValue(int iValue, int iBaseValue, int iItemVaue)
	{
		int iMinValue = (int)((float)iBaseValue * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fStatDownRate);
		int iMaxValue = (int)((float)iBaseValue * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fStatUpRate);
		if (iItemVaue > iMaxValue)
		{
			iValue = iItemVaue;
		}
		else if (iValue < iMinValue)
		{
			iValue = iMinValue;
		}
		else if (iValue > iMaxValue)
		{
			iValue = iMaxValue;
		}
		if (iValue <= 0)
		{
			iValue = 1;
		}
		return iValue;
	}

	/// <summary>
	/// A buff is checked only against the upper bound, and a non-buff only against the lower bound.
	/// With base 100 and rates 0.5 and 2.0, a buff of 250 fails, a non-buff of 40 fails, and a buff
	/// of 10 passes.
	/// </summary>
	public bool CheckLimitStatValue(int iValue, int iBaseValue, bool bIsBuff)
	{
		int iMinValue = (int)((float)iBaseValue * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fStatDownRate);
		int iMaxValue = (int)((float)iBaseValue * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fStatUpRate);
		return (iValue >= iMinValue || bIsBuff) && (iValue <= iMaxValue || !bIsBuff);
	}

	/// <summary>
	/// Each text line holds a key, a tab and a value. The key splits on underscores into sheet
	/// name, column name and numeric row key, and the value replaces that cell. A line without a
	/// tab or with an unknown sheet is skipped. A found sheet needs at least three parts with a
	/// numeric third one, or the parse throws.
	/// </summary>
	private void _LoadGameDataText(fcDataLoader dataLoader)
	{
		foreach (string current in fcSingleton<fcGameText>.Instance.m_GameDataTextList)
		{
			int iTabIndex = current.IndexOf("\t");
			if (iTabIndex != -1)
			{
				string strKey = current.Substring(0, iTabIndex);
				string strValue = current.Substring(iTabIndex + 1);
				string[] keyParts = strKey.Split(new char[]
				{
					'_'
				});
				if (keyParts != null && keyParts.Length != 0)
				{
					fcDataSheet dataSheet = dataLoader.FindSheet(keyParts[0]);
					if (dataSheet != null)
					{
						int key = Convert.ToInt32(keyParts[2]);
						// Looks up the row whose "Key" column matches, for the given column. A
						// negative result means no row matched, and the line is ignored.
						int iRowIndex = dataSheet.GetColumIndexByKey("Key", keyParts[1], key);
						if (iRowIndex >= 0)
						{
							fcDataColum dataColum = null;
							if (dataSheet.m_ColumList.TryGetValue(keyParts[1], out dataColum))
							{
								dataColum.m_DataList[iRowIndex] = strValue;
							}
						}
					}
				}
			}
		}
		// The text list is emptied once applied, so each list filled into fcGameText is applied
		// only once.
		fcSingleton<fcGameText>.Instance.m_GameDataTextList.Clear();
	}

	/// <summary>
	/// Returns the key of the first start-player character with this name, or 0 when there is none.
	/// </summary>
	public int GetDataInfoCharacterKey(string strName)
	{
		foreach (fcDataInfoBase current in this.m_DataList[6].Values)
		{
			fcDataInfoCharacter character = (fcDataInfoCharacter)((object)current);
			if (character.m_bStartPlayer && character.m_strName == strName)
			{
				return character.m_iKey;
			}
		}
		return 0;
	}

	/// <summary>
	/// Goes through the step/grade map, so only planets chosen by _ProcessPlanetStepStageList can
	/// be found. A miss gives 0.
	/// </summary>
	public int GetDataInfoPlanetKey(int iPlanetStepKey, fcE_MISSION_GRADE_TYPE eMissionGrade = fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL)
	{
		fcDataInfoPlanet planetData = this.GetPlanetData(iPlanetStepKey, (int)eMissionGrade);
		if (planetData != null)
		{
			return planetData.m_iKey;
		}
		return 0;
	}

	public void SetNextCheckPlanet(fcDataInfoPlanet planet)
	{
		this._DataNextCheckPlanet.Add(planet.m_iSpaceIndex, planet);
	}

	public fcDataInfoPlanet GetNextCheckPlanet(int iCurSpace)
	{
		fcDataInfoPlanet result = null;
		this._DataNextCheckPlanet.TryGetValue(iCurSpace, out result);
		return result;
	}

	/// <summary>
	/// Grades of 12 or more are rejected with a log. A second planet for the same grade and
	/// continent replaces the first after an informational log.
	/// </summary>
	public void SetContinentPlanet(fcE_MISSION_GRADE_TYPE eMissionGrade, fcDataInfoPlanet planet)
	{
		if ((int)eMissionGrade >= 12)
		{
			fcDebug.LogError(string.Concat(new string[]
			{
				"[fcDataManager] SetContinentPlanet : invalid missioneGrade(",
				((int)eMissionGrade).ToString(),
				")"
			}), "None");
			return;
		}
		fcDataInfoPlanet existPlanet = null;
		if (this.m_DataPlanetGrade[(int)eMissionGrade].TryGetValue(planet.m_iContinentIndex, out existPlanet))
		{
			fcDebug.Log(string.Concat(new string[]
			{
				"[fcDataManager] SetContinentPlanet : overlap PlanetData - key(",
				planet.m_iKey.ToString(),
				")m_iContinentIndex(",
				planet.m_iContinentIndex.ToString(),
				")"
			}), "None");
			this.m_DataPlanetGrade[(int)eMissionGrade].Remove(planet.m_iContinentIndex);
			this.m_DataPlanetGrade[(int)eMissionGrade].Add(planet.m_iContinentIndex, planet);
		}
		else
		{
			this.m_DataPlanetGrade[(int)eMissionGrade].Add(planet.m_iContinentIndex, planet);
		}
	}

	/// <summary>
	/// The grade is not range-checked here and must be below 12.
	/// </summary>
	public fcDataInfoPlanet GetContinentPlanet(int iContinent, fcE_MISSION_GRADE_TYPE eMissionGrade)
	{
		fcDataInfoPlanet result = null;
		this.m_DataPlanetGrade[(int)eMissionGrade].TryGetValue(iContinent, out result);
		return result;
	}

	/// <summary>
	/// Same 1-based level rule as GetPlayerMaxExp, returning 0 outside 1 to the maximum level.
	/// </summary>
	public int GetMaxEnergy(int iLevel)
	{
		if (iLevel > this.GetPlayerMaxLevel())
		{
			return 0;
		}
		if (iLevel <= 0)
		{
			return 0;
		}
		return this._PlayerLevelInfo[iLevel - 1].m_iEnergy;
	}

	/// <summary>
	/// Gives the increase from the previous level. For example, energy 55 at level 4 and 60 at
	/// level 5 gives 5 for level 5. Level 1 or less gives 0.
	/// </summary>
	public int GetDiffMaxEnergy(int iLevel)
	{
		if (iLevel > this.GetPlayerMaxLevel())
		{
			return 0;
		}
		if (iLevel <= 1)
		{
			return 0;
		}
		return this._PlayerLevelInfo[iLevel - 1].m_iEnergy - this._PlayerLevelInfo[iLevel - 2].m_iEnergy;
	}

	/// <summary>
	/// Same 1-based level rule as GetMaxEnergy, reading stamina instead.
	/// </summary>
	public int GetMaxStamina(int iLevel)
	{
		if (iLevel > this.GetPlayerMaxLevel())
		{
			return 0;
		}
		if (iLevel <= 0)
		{
			return 0;
		}
		return this._PlayerLevelInfo[iLevel - 1].m_iStamina;
	}

	/// <summary>
	/// Stamina increase from the previous level, computed like GetDiffMaxEnergy.
	/// </summary>
	public int GetDiffMaxStamina(int iLevel)
	{
		if (iLevel > this.GetPlayerMaxLevel())
		{
			return 0;
		}
		if (iLevel <= 1)
		{
			return 0;
		}
		return this._PlayerLevelInfo[iLevel - 1].m_iStamina - this._PlayerLevelInfo[iLevel - 2].m_iStamina;
	}

	/// <summary>
	/// Same 1-based level rule, reading the item slot count.
	/// </summary>
	public int GetMaxItemSlot(int iLevel)
	{
		if (iLevel > this.GetPlayerMaxLevel())
		{
			return 0;
		}
		if (iLevel <= 0)
		{
			return 0;
		}
		return this._PlayerLevelInfo[iLevel - 1].m_iItemSlot;
	}

	/// <summary>
	/// Item slot increase from the previous level. Level 1 or less gives 0.
	/// </summary>
	public int GetDiffMaxItemSlot(int iLevel)
	{
		if (iLevel > this.GetPlayerMaxLevel())
		{
			return 0;
		}
		if (iLevel <= 1)
		{
			return 0;
		}
		return this._PlayerLevelInfo[iLevel - 1].m_iItemSlot - this._PlayerLevelInfo[iLevel - 2].m_iItemSlot;
	}

	/// <summary>
	/// Same 1-based level rule, reading the multi deck count.
	/// </summary>
	public int GetMaxMultiDeck(int iLevel)
	{
		if (iLevel > this.GetPlayerMaxLevel())
		{
			return 0;
		}
		if (iLevel <= 0)
		{
			return 0;
		}
		return this._PlayerLevelInfo[iLevel - 1].m_iMultiDeck;
	}

	/// <summary>
	/// Scans the levels above iLevel for a change in multi deck count and returns that level's
	/// number, or 0 if none is found. With decks by level 1 to 5 of 1,1,2,2,3 and iLevel 1, iNext 0
	/// gives 3, the first level that differs. iNext 1 gives 5, the first level whose count exceeds
	/// the current one by more than 1.
	/// </summary>
	public int GetNextMultiDeckLevel(int iLevel, int iNext = 0)
	{
		if (iLevel > this.GetPlayerMaxLevel())
		{
			return 0;
		}
		if (iLevel <= 0)
		{
			return 0;
		}
		int iMultiDeck = this._PlayerLevelInfo[iLevel - 1].m_iMultiDeck;
		for (int i = iLevel; i < this.GetPlayerMaxLevel(); i++)
		{
			if (this._PlayerLevelInfo[i].m_iMultiDeck != iMultiDeck)
			{
				if (iNext == 0)
				{
					return i + 1;
				}
				if (this._PlayerLevelInfo[i].m_iMultiDeck - iMultiDeck > iNext)
				{
					return i + 1;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Multi deck increase from the previous level. Level 1 or less gives 0.
	/// </summary>
	public int GetDiffMaxMultiDeck(int iLevel)
	{
		if (iLevel > this.GetPlayerMaxLevel())
		{
			return 0;
		}
		if (iLevel <= 1)
		{
			return 0;
		}
		return this._PlayerLevelInfo[iLevel - 1].m_iMultiDeck - this._PlayerLevelInfo[iLevel - 2].m_iMultiDeck;
	}

	/// <summary>
	/// Levels of 1 or less, and levels above the table, fall back to the level 1 entry. This needs
	/// at least one player level loaded.
	/// </summary>
	public fcDataInfoPlayerLevel GetPlayerLevelDataInfo(int iLevel)
	{
		if (iLevel <= 1 || this.GetPlayerMaxLevel() < iLevel)
		{
			return this._PlayerLevelInfo[0];
		}
		return this._PlayerLevelInfo[iLevel - 1];
	}

	/// <summary>
	/// Days outside 1 to 31 are ignored. Day d is stored at index d minus 1.
	/// </summary>
	public void AddDailyQuest(fcDataInfoDailyQuest quest)
	{
		if (quest.m_iDay < 1 || quest.m_iDay > 31)
		{
			return;
		}
		this._DailyQuestList[quest.m_iDay - 1].Add(quest);
	}

	/// <summary>
	/// Returns a fixed slot order for 1 to 5 members, for example count 3 gives 3, 2, 4. Any other
	/// count gives an empty list.
	/// </summary>
	public List<int> GetPositionInfo(int iCount)
	{
		List<int> list = new List<int>();
		switch (iCount)
		{
		case 1:
			list.Add(3);
			break;
		case 2:
			list.Add(0);
			list.Add(1);
			break;
		case 3:
			list.Add(3);
			list.Add(2);
			list.Add(4);
			break;
		case 4:
			list.Add(0);
			list.Add(1);
			list.Add(2);
			list.Add(4);
			break;
		case 5:
			list.Add(3);
			list.Add(0);
			list.Add(1);
			list.Add(2);
			list.Add(4);
			break;
		}
		return list;
	}

	public int GetGuildMaxLevel()
	{
		return this._GuildMaxExpTable.Count;
	}

	/// <summary>
	/// True when another start-player character has the same player index. The reference comparison
	/// skips ch itself.
	/// </summary>
	public bool FindCharacterPlayerIndex(fcDataInfoCharacter ch)
	{
		foreach (fcDataInfoBase current in this.m_DataList[6].Values)
		{
			if (current != ch)
			{
				fcDataInfoCharacter character = (fcDataInfoCharacter)((object)current);
				if (character.m_bStartPlayer && character.m_iPlayerIndex == ch.m_iPlayerIndex)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first resource row matching both hero grade and awakening step, or null.
	/// </summary>
	public fcDataInfoAwakeningResource GetAwakeningResource(fcE_GRADE_TYPE eHeroGrade, int iAwakeningStep)
	{
		foreach (fcDataInfoBase current in this.m_DataList[22].Values)
		{
			fcDataInfoAwakeningResource resource = (fcDataInfoAwakeningResource)((object)current);
			if (resource.m_eHeroGrade == eHeroGrade && resource.m_iAwakeningStep == iAwakeningStep)
			{
				return resource;
			}
		}
		return null;
	}

	public List<fcDataInfoEventBuff> GetDarkDungeonBuffList(fcE_DARK_DUNGEON_BUFF_TYPE type)
	{
		return this.m_DarkDungeonEventBuffListArray[(int)type];
	}

	/// <summary>
	/// grade is 1-based into the list sorted by m_Param2. Grade 0 or less gives 0, and a grade
	/// above the list's count throws.
	/// </summary>
	public int GetDarkDungeonBuffValue(fcE_DARK_DUNGEON_BUFF_TYPE type, int grade)
	{
		if (grade <= 0)
		{
			return 0;
		}
		return this.m_DarkDungeonEventBuffListArray[(int)type][grade - 1].m_Param1;
	}

	/// <summary>
	/// Linear search returning the first row for the floor, or null.
	/// </summary>
	public fcDataInfoDarkDungeon GetDarkDungeonDataInfo(int floor)
	{
		foreach (fcDataInfoBase current in this.m_DataList[24].Values)
		{
			fcDataInfoDarkDungeon darkDungeon = (fcDataInfoDarkDungeon)((object)current);
			if (darkDungeon.m_iFloor == floor)
			{
				return darkDungeon;
			}
		}
		return null;
	}

	/// <summary>
	/// A missing key logs an error and returns null.
	/// </summary>
	public fcDataInfoHeroCameraSetting GetHeroCameraSettingInfo(int iKey)
	{
		fcDataInfoHeroCameraSetting result;
		if (this.m_DataHeroCameraSetting.TryGetValue(iKey, out result))
		{
			return result;
		}
		fcDebug.LogError("Not Find data type( HeroCameraSettingInfo ) key(" + iKey.ToString() + ")", "None");
		return null;
	}

	/// <summary>
	/// nRewardKind 0 selects start rewards and 1 selects end rewards. The tutorial's own list is
	/// returned rather than a copy, and null is returned for an unknown tutorial, an empty list or
	/// any other kind.
	/// </summary>
	public List<int> GetTutorialRewardGroupKeyList(int nTutorialIndex, int nRewardKind = 0)
	{
		fcDataInfoTutorial tutorial = null;
		if (this.m_DataTutorial.TryGetValue(nTutorialIndex, out tutorial))
		{
			if (nRewardKind == 0)
			{
				if (tutorial.p_ListStartRewardGroupKey.Count > 0)
				{
					return tutorial.p_ListStartRewardGroupKey;
				}
			}
			else if (nRewardKind == 1 && tutorial.p_ListEndRewardGroupKey.Count > 0)
			{
				return tutorial.p_ListEndRewardGroupKey;
			}
		}
		return null;
	}

	public fcDataInfoPromotion GetHeroPromotionInfo(fcE_GRADE_TYPE eGradeType, fcE_HERO_PROMOTION_TYPE ePromotionType)
	{
		// The foreach casts every promotion row to fcDataInfoPromotion. The first match on grade
		// and promotion type wins, and a miss is logged and gives null.
		foreach (fcDataInfoPromotion current in this.m_DataList[27].Values)
		{
			if (current._eHeroGrade == eGradeType && current._iPromotionType == (int)ePromotionType)
			{
				return current;
			}
		}
		fcDebug.LogError(string.Concat(new string[]
		{
			"GetHeroPromotionInfo() : not found promotion data. Grade(",
			((int)eGradeType).ToString(),
			") PromotionType(",
			((int)ePromotionType).ToString(),
			")"
		}), "None");
		return null;
	}

	/// <summary>
	/// Only Wanted-mode planets with a grade from 0 to 11 are stored. A later planet of the same
	/// grade overwrites the earlier key.
	/// </summary>
	public void SetWantedMissionKey(fcDataInfoPlanet planet)
	{
		if (planet.m_eMissionModeType != fcE_MISSION_MODE_TYPE.Wanted || (int)planet.m_eMissionGrade < 0 || (int)planet.m_eMissionGrade >= 12)
		{
			return;
		}
		this.m_DataWantedMissionKeyArray[(int)planet.m_eMissionGrade] = planet.m_iKey;
	}

	public int GetWantedMissionKey(fcE_MISSION_GRADE_TYPE grade)
	{
		return this.m_DataWantedMissionKeyArray[(int)grade];
	}

	/// <summary>
	/// A stage is open when its mission grade is at or below the player's open stage grade. A
	/// missing planet is logged by GetDataInfo and counts as closed.
	/// </summary>
	public bool IsOpenStageNormalMission(int planetKey)
	{
		fcDataInfoPlanet dataInfo = this.GetDataInfo<fcDataInfoPlanet>(planetKey, fcE_DATAINFO_TYPE.Planet);
		return dataInfo != null && (int)dataInfo.m_eMissionGrade <= fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade;
	}

	/// <summary>
	/// Each of three material types is allowed only when its player content flag is on and the
	/// hero's grade is below a limit from m_OtherData. Material7 uses the transcend limit, the
	/// other two use the promotion limit, and any other material or a null hero gives false.
	/// </summary>
	public bool CheckEnablePromotionMaterial(fcE_AWAKENING_MATERAIL_TYPE eMaterialType, fcCharacterObject co)
	{
		return co != null && ((eMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Material5 && fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bPromotionHero && (int)co.p_eGrade < this.m_OtherData.m_iHeroPromotionLimitGrade) || (eMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Material6 && fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bRandomPromotionHero && (int)co.p_eGrade < this.m_OtherData.m_iHeroPromotionLimitGrade) || (eMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Material7 && fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTranscendenceHeroUseItem && (int)co.p_eGrade < this.m_OtherData.m_iHeroTranscendLimitGrade));
	}

	/// <summary>
	/// The stage file name is the continent index for basic grades, or a NIGHTMARE_, HELL_ or GOD_
	/// prefix plus the continent index otherwise, with m_strStageFile appended. For example, a Hell
	/// planet on continent 3 gives "HELL_3" followed by the stage file.
	/// </summary>
	public string GetPlanetLutTextureName(fcDataInfoPlanet dataPlanet)
	{
		string strFileName = string.Empty;
		if (dataPlanet.p_IsMissionGradeBasic)
		{
			strFileName = dataPlanet.m_iContinentIndex.ToString();
		}
		else
		{
			if (dataPlanet.p_IsMissionGradeNightmare)
			{
				strFileName = "NIGHTMARE_";
			}
			else if (dataPlanet.p_IsMissionGradeHell)
			{
				strFileName = "HELL_";
			}
			else if (dataPlanet.p_IsMissionGradeGod)
			{
				strFileName = "GOD_";
			}
			strFileName += dataPlanet.m_iContinentIndex.ToString();
		}
		strFileName += dataPlanet.m_strStageFile;
		fcXml xml = new fcXml();
		xml.Load(strFileName, true);
		fcXmlNode rootChild = xml.GetRootChild("StageInfo");
		// A missing StageInfo node, a missing LutTexture child or an empty TextureName attribute
		// each fall back to DEFAULT_LUT_TEXTURE_NAME.
		if (rootChild == null)
		{
			return this.DEFAULT_LUT_TEXTURE_NAME;
		}
		fcXmlNode child = rootChild.GetChild("LutTexture");
		if (child == null)
		{
			return this.DEFAULT_LUT_TEXTURE_NAME;
		}
		string strTextureName = string.Empty;
		child.GetAttr("TextureName", ref strTextureName);
		if (strTextureName == string.Empty)
		{
			return this.DEFAULT_LUT_TEXTURE_NAME;
		}
		return strTextureName;
	}
}
