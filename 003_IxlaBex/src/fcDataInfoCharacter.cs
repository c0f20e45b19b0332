/*
 * Reads one character row from a data sheet in two stages. Load copies plain columns into fields
 * and keeps the level stat key and the skill keys in private fields. DoAfterLoad then turns those
 * keys into fcDataInfoLevelStat and fcDataInfoSkill objects through the data manager. It also
 * checks start-player heroes for a duplicated player index, counts them by grade and registers the
 * character for hero-grade rewards. Load must run before DoAfterLoad, and each returns failure at
 * the first column or lookup that goes wrong.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One hero or monster row: grade, class, base stats, level growth, skills and resource names.
/// </summary>
public class fcDataInfoCharacter : fcDataInfoBase
{
	/// <summary>
	/// Sets both the size of _iSkillKey and the Skill1..SkillN columns Load requires, so raising it
	/// makes a Skill4 column mandatory.
	/// </summary>
	private const int				SKILL_COUNT				= 3;

	public string					m_strDesc				= string.Empty;
	public fcE_GRADE_TYPE			m_eGradeType			= fcE_GRADE_TYPE.Normal;
	public fcE_CLASS_TYPE			m_eClassType			= fcE_CLASS_TYPE.None;

	public int						m_iHP					= 0;
	public int						m_iAttack				= 0;
	public int						m_iDefense				= 0;
	public int						m_iAttackSpeed			= 0;

	/// <summary>
	/// Null until DoAfterLoad finds the row for the LevelStat key.
	/// </summary>
	public fcDataInfoLevelStat		m_LevelStat;
	/// <summary>
	/// Filled only by DoAfterLoad, in column order with zero keys left out, so positions shift:
	/// keys 101, 0, 205 give two entries, and index 1 holds the Skill3 skill.
	/// </summary>
	public List<fcDataInfoSkill>	m_DataSkillList			= new List<fcDataInfoSkill>();

	public float					m_fScale				= 1.0f;
	public float					m_fAttackPlayTime		= 0.0f;

	public string					m_strResName			= string.Empty;
	public string					m_strIconName			= string.Empty;
	public string					m_strXmlDataName		= string.Empty;
	public string					m_strCutSceneName		= string.Empty;

	public bool						m_bStartPlayer			= false;
	public bool						m_bNoPackage			= false;
	public bool						m_bNoAbnormal			= false;

	public int						m_iPlayerIndex			= 0;
	public int						m_iOrder				= 0;
	public int						m_iCollectionType		= 0;
	public int						m_iPromotionKey			= 0;
	public int						m_iPrevPromotionKey		= 0;
	public int						m_iAwakeningGroupKey	= 0;

	/// <summary>
	/// Raw keys kept between Load and DoAfterLoad, the only two methods that read them.
	/// </summary>
	private int						_iLevelStatKey			= 0;
	private int[]					_iSkillKey				= new int[SKILL_COUNT];

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;

		if(!dataSheet.GetData("Name", ref m_strName))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Desc", ref m_strDesc))
			return fcE_DATA_LOAD_RESULT.Fail;

		// One buffer serves both Grade and Class; the grade is converted before the Class read
		// overwrites it.
		string strTemp = string.Empty;
		if(!dataSheet.GetData("Grade", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eGradeType = fcDataType.GetGradeType(strTemp);

		if(!dataSheet.GetData("Class", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eClassType = fcDataType.GetClassType(strTemp);

		if(!dataSheet.GetData("HP", ref m_iHP))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Attack", ref m_iAttack))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Defense", ref m_iDefense))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("AttackSpeed", ref m_iAttackSpeed))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("LevelStat", ref _iLevelStatKey))
			return fcE_DATA_LOAD_RESULT.Fail;

		// 스킬은 Skill1 ~ Skill3, 0은 빈 칸
		for(int i = 0; i < SKILL_COUNT; ++i)
		{
			if(!dataSheet.GetData("Skill" + (i + 1).ToString(), ref _iSkillKey[i]))
				return fcE_DATA_LOAD_RESULT.Fail;
		}

		if(!dataSheet.GetData("Scale", ref m_fScale))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("AttackPlayTime", ref m_fAttackPlayTime))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("ResourceName", ref m_strResName))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Icon", ref m_strIconName))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("XmlDataName", ref m_strXmlDataName))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("CutSceneName", ref m_strCutSceneName))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("StartPlayer", ref m_bStartPlayer))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("NoPackage", ref m_bNoPackage))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("NoAbnormal", ref m_bNoAbnormal))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("PlayerIndex", ref m_iPlayerIndex))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Order", ref m_iOrder))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("CollectionType", ref m_iCollectionType))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("PromotionKey", ref m_iPromotionKey))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("PrevPromotionKey", ref m_iPrevPromotionKey))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("AwakeningGroupKey", ref m_iAwakeningGroupKey))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	/// <summary>
	/// Level stat and skills are other sheets' rows, so they are looked up once every sheet is
	/// loaded.
	/// </summary>
	public override bool DoAfterLoad()
	{
		// A missing level stat fails here before the skill list is touched, so m_DataSkillList
		// keeps whatever it held.
		m_LevelStat = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoLevelStat>(_iLevelStatKey, fcE_DATAINFO_TYPE.LevelStat);
		if(m_LevelStat == null)
		{
			PrintError("Error!!! ( Not found level stat : key " + _iLevelStatKey.ToString() + " )");
			return false;
		}

		// Cleared first, so a second DoAfterLoad rebuilds the list instead of appending to it.
		m_DataSkillList.Clear();
		for(int i = 0; i < SKILL_COUNT; ++i)
		{
			if(_iSkillKey[i] == 0)
				continue;

			fcDataInfoSkill dataSkill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_iSkillKey[i], fcE_DATAINFO_TYPE.Skill);
			if(dataSkill == null)
			{
				PrintError("Error!!! ( Not found skill : key " + _iSkillKey[i].ToString() + " )");
				// The first missing skill stops here with the list holding only the skills found
				// before it, and the start-player and reward steps are skipped.
				return false;
			}
			m_DataSkillList.Add(dataSkill);
		}

		if(m_bStartPlayer)
		{
			// 플레이어 영웅은 도감 번호가 겹치면 안된다.
			if(fcSingleton<fcDataManager>.Instance.FindCharacterPlayerIndex(this))
			{
				PrintError("Error!!! ( PlayerIndex is duplicated : " + m_iPlayerIndex.ToString() + " )");
				return false;
			}
			// Counts start players per grade, indexed by the grade enum's integer value. It is
			// reached only after the duplicate check, so a rejected hero is not counted.
			fcSingleton<fcDataManager>.Instance.m_DataHeroCount[(int)m_eGradeType]++;
		}

		// Every character that passed the lookups is registered here, whether it is a start player
		// or not.
		fcSingleton<fcDataManager>.Instance.AddRewardHeroGrade(this);
		return true;
	}
}
