/*
 * Holds one quest row and builds its display text. Load reads the quest type, level, target count
 * and three reward amounts. A type text of "Tutorial" sets the tutorial flag instead of the quest
 * type, which then stays Count. GetDesc fills a localized template; for planet-clearing quests it
 * gets a continent number from GetContinent, which splits m_iMaxCount using the continent count
 * from the game manager.
 */
using UnityEngine;
using System;

public class fcDataInfoQuest : fcDataInfoBase
{
	/// <summary>
	/// For tutorial rows this stays Count, since Load never assigns it there.
	/// </summary>
	public fcE_QUEST_TYPE	m_eQuestType		= fcE_QUEST_TYPE.Count;
	public bool				m_bTutorial			= false;
	public bool				m_bNew				= false;
	public bool				m_bReward			= false;

	public int				m_iMaxCount			= 0;

	public int				m_iLevel			= 1;

	public int				m_iRewardGold		= 0;
	public int				m_iRewardHonor		= 0;
	public int				m_iRewardCarat		= 0;

	public fcDataInfoQuest()
	{

	}

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;
		
		string strTemp = string.Empty;
		if(!dataSheet.GetData("QuestType", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(strTemp == "Tutorial")
		{
			m_bTutorial = true;
		}
		else
		{
			m_eQuestType = fcDataType.GetQuestType(strTemp);
		}

		if(!dataSheet.GetData("Level", ref m_iLevel))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("MaxCount", ref m_iMaxCount))
			return fcE_DATA_LOAD_RESULT.Fail;
		
		if(!dataSheet.GetData("RewardGold",	ref m_iRewardGold))
			return fcE_DATA_LOAD_RESULT.Fail;
		
		if(!dataSheet.GetData("RewardHonor",	ref m_iRewardHonor))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("RewardCarat", ref m_iRewardCarat))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	public string GetDesc()
	{
		// The text key is built from the enum name, e.g. "QuestName_ClearPlanet".
		string strDesc = fcSingleton<fcGameText>.Instance.GetText("QuestName_" + m_eQuestType.ToString());

		if(fcE_QUEST_TYPE.ClearPlanet == m_eQuestType)
		{
			int iContinent = GetContinent();
			// Every ten counts share a grade: m_iMaxCount 10 gives grade 0, and 11 gives grade 1.
			int iGrade = (m_iMaxCount - 1) / 10;
			string strGrade = fcSingleton<fcGameText>.Instance.GetText("UI_LABEL_MISSONGRADE_" + iGrade.ToString());
			strDesc = strDesc.Replace("{Grade}", strGrade);
			strDesc = strDesc.Replace("{Value}", iContinent.ToString());
		}
		else
		{
			strDesc = strDesc.Replace("{Value}", m_iMaxCount.ToString());
		}
		
		return strDesc;
	}

	/// <summary>
	/// Splits m_iMaxCount into rounds of GetMaxContinent. With 5 continents, 10 gives 10/5 = 2, and
	/// the zero remainder lowers it to 1; 11 gives 2. A count of 0 gives -1.
	/// </summary>
	public int GetGrade()
	{
		int iGrade = m_iMaxCount / fcSingleton<fcGameManager>.Instance.GetMaxContinent();
		if(m_iMaxCount % fcSingleton<fcGameManager>.Instance.GetMaxContinent() == 0)
		{
			iGrade--;
		}

		return iGrade;
	}

	/// <summary>
	/// Returns a 1-based position within a round. With 5 continents, 7 gives 2, and 10 gives 5
	/// instead of 0.
	/// </summary>
	public int GetContinent()
	{
		int iContinent = m_iMaxCount % fcSingleton<fcGameManager>.Instance.GetMaxContinent();
		if(iContinent == 0)
		{
			iContinent = fcSingleton<fcGameManager>.Instance.GetMaxContinent();
		}
		return iContinent;
	}

}
