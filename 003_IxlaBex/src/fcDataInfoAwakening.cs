/*
 * Reads one awakening row from a data sheet into four int fields, stopping with Fail at the first
 * column GetData can't read. Once every sheet is loaded, DoAfterLoad hands the row to the data
 * manager's m_OtherData through AddAwakening.
 */
using UnityEngine;

/// <summary>
/// One awakening step of an awakening group: the skill keys it can give.
/// </summary>
public class fcDataInfoAwakening : fcDataInfoBase
{
	public int						m_iGroupKey			= 0;
	public int						m_iAwakeningStep	= 0;
	public int						m_iSkillKey			= 0;
	public int						m_iSkillKeyEnd		= 0;

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		// A base result other than Ok is returned unchanged, before any column is read.
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;

		if(!dataSheet.GetData("GroupKey", ref m_iGroupKey))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("AwakeningStep", ref m_iAwakeningStep))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("SkillKey", ref m_iSkillKey))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("SkillKeyEnd", ref m_iSkillKeyEnd))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	public override bool DoAfterLoad()
	{
		fcSingleton<fcDataManager>.Instance.m_OtherData.AddAwakening(this);
		return true;
	}
}
