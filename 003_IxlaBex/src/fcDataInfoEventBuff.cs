using UnityEngine;

/// <summary>
/// One event or guild buff row: its type, two parameters and, for guild buffs, the guild level and
/// point cost.
/// </summary>
public class fcDataInfoEventBuff : fcDataInfoBase
{
	public fcE_EVENTBUFF_TYPE		m_eBuffType			= fcE_EVENTBUFF_TYPE.Count;
	public int						m_Param1			= 0;
	public int						m_Param2			= 0;
	public int						m_iGuildLevel		= 0;
	public int						m_iGuildpoint		= 0;

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;

		if(!dataSheet.GetData("Name", ref m_strName))
			return fcE_DATA_LOAD_RESULT.Fail;

		string strTemp = string.Empty;
		if(!dataSheet.GetData("BuffType", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eBuffType = fcDataType.GetEventBuffType(strTemp);

		if(!dataSheet.GetData("Param1", ref m_Param1))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Param2", ref m_Param2))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("GuildLevel", ref m_iGuildLevel))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("GuildPoint", ref m_iGuildpoint))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	/// <summary>
	/// Rows with a guild level are the guild shop's buffs.
	/// </summary>
	public override bool DoAfterLoad()
	{
		fcSingleton<fcDataManager>.Instance.m_OtherData.AddGuildBuff(this);
		return true;
	}

	public string GetName()
	{
		return m_strName;
	}
}
