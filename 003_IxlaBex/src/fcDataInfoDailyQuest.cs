using UnityEngine;

/// <summary>
/// One daily quest row: the day it belongs to, its type and target count, and its present.
/// </summary>
public class fcDataInfoDailyQuest : fcDataInfoBase
{
	public fcE_DAILY_QUEST_TYPE		m_eQuestType		= fcE_DAILY_QUEST_TYPE.Count;
	public int						m_iDay				= 0;
	public int						m_iMaxCount			= 0;
	public fcE_PRESENT_TYPE			m_ePresentType		= fcE_PRESENT_TYPE.Count;
	public int						m_iPresentValue		= 0;

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;

		string strTemp = string.Empty;
		if(!dataSheet.GetData("QuestType", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eQuestType = fcDataType.GetDailyQuestType(strTemp);

		if(!dataSheet.GetData("Day", ref m_iDay))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("MaxCount", ref m_iMaxCount))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("PresentType", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_ePresentType = fcDataType.GetPresentType(strTemp);

		if(!dataSheet.GetData("PresentValue", ref m_iPresentValue))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	public override bool DoAfterLoad()
	{
		fcSingleton<fcDataManager>.Instance.AddDailyQuest(this);
		return true;
	}

	/// <summary>
	/// The "DailyQuestName_&lt;type&gt;" text with {Value} replaced by the target count.
	/// </summary>
	public string GetDesc()
	{
		string strDesc = fcSingleton<fcGameText>.Instance.GetText("DailyQuestName_" + m_eQuestType.ToString());
		return strDesc.Replace("{Value}", m_iMaxCount.ToString());
	}
}
