/*
 * Holds one reward table row: a group key, a reward type, group and rate numbers, a reward key and
 * two parameters. After Load reads all columns, DoAfterLoad hands the row to two lists in the data
 * manager's other-data store. GetRewardType resolves a group reward to the first reward type of
 * the group named by m_iRewardKey.
 */
using UnityEngine;

public class fcDataInfoReward : fcDataInfoBase
{
	public int					m_iGroupKey				= 0;
	/// <summary>
	/// This has no initializer, so until Load runs it holds the enum's zero value.
	/// </summary>
	public fcE_REWARD_TYPE		m_eRewardType;
	
	public int					m_iGroup				= 0;
	public int					m_iGroupRate			= 0;
	
	public int					m_iRewardKey			= 0;
	public int					m_iRate					= 0;
	public int					m_iParam1				= 0;
	public int					m_iParam2				= 0;

	public fcDataInfoReward()
	{

	}

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;
		
		if(!dataSheet.GetData("GroupKey", ref m_iGroupKey))
			return fcE_DATA_LOAD_RESULT.Fail;

		string strTemp = string.Empty;
		if(!dataSheet.GetData("RewardType", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eRewardType = fcDataType.GetRewardType(strTemp);

		if(!dataSheet.GetData("Group", ref m_iGroup))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("GroupRate", ref m_iGroupRate))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("RewardKey", ref m_iRewardKey))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Rate", ref m_iRate))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Param1", ref m_iParam1))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Param2", ref m_iParam2))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	public override bool DoAfterLoad()
	{
		// The same row is passed to both list calls. Returning true reports the step as done.
		fcSingleton<fcDataManager>.Instance.m_OtherData.AddWantedList(this);
		fcSingleton<fcDataManager>.Instance.m_OtherData.AddGuildBossList(this);
		return true;
	}
	
	public fcE_REWARD_TYPE GetRewardType()
	{
		// For a RewardGroup row, m_iRewardKey names a reward group rather than a single reward. A
		// group that cannot be found yields None, not RewardGroup.
		if(m_eRewardType == fcE_REWARD_TYPE.RewardGroup)
		{
			fcDataRewardGroup dataRewardGroup = fcSingleton<fcDataManager>.Instance.GetDataRewardGroup(m_iRewardKey);
			if(dataRewardGroup == null)
				return fcE_REWARD_TYPE.None;

			return dataRewardGroup.p_eFirstRewardType;
		}

		return m_eRewardType;
	}
}
