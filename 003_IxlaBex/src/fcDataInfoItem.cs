/*
 * Reads one item row, turning its grade, item type, special type and three stat type texts into
 * enums through fcDataType. After loading it registers the item for grade-based rewards, and
 * GetToolTip builds text from its stat slots. Before Load every stat type is Count, so the tooltip
 * then has no stat lines.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// One item row: grade, slot type, special flag and up to three stat bonuses.
/// </summary>
public class fcDataInfoItem : fcDataInfoBase
{
	public fcE_GRADE_TYPE			m_eGradeType		= fcE_GRADE_TYPE.Normal;
	/// <summary>
	/// Stays Max until Load sets it from the ItemType column.
	/// </summary>
	public fcE_ITEM_TYPE			m_eItemType			= fcE_ITEM_TYPE.Max;
	public fcE_ITEM_SPECIAL_TYPE	m_eSpecialType		= fcE_ITEM_SPECIAL_TYPE.Normal;

	/// <summary>
	/// Count marks an unused stat slot.
	/// </summary>
	public fcE_STAT_TYPE			m_eStatType1		= fcE_STAT_TYPE.Count;
	public fcE_STAT_TYPE			m_eStatType2		= fcE_STAT_TYPE.Count;
	public fcE_STAT_TYPE			m_eStatType3		= fcE_STAT_TYPE.Count;
	public int						m_iStatValue1		= 0;
	public int						m_iStatValue2		= 0;
	public int						m_iStatValue3		= 0;

	public int						m_iPromotionKey		= 0;
	public string					m_strIconName		= string.Empty;

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;

		if(!dataSheet.GetData("Name", ref m_strName))
			return fcE_DATA_LOAD_RESULT.Fail;

		// One buffer is reused for all six enum columns; each text is converted before the next
		// read overwrites it.
		string strTemp = string.Empty;
		if(!dataSheet.GetData("Grade", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eGradeType = fcDataType.GetGradeType(strTemp);

		if(!dataSheet.GetData("ItemType", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eItemType = fcDataType.GetItemType(strTemp);

		if(!dataSheet.GetData("SpecialType", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eSpecialType = fcDataType.GetItemSpecialType(strTemp);

		// An empty stat type gives Count, an unused slot.
		if(!dataSheet.GetData("StatType1", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eStatType1 = fcDataType.GetStatType(strTemp);

		if(!dataSheet.GetData("StatValue1", ref m_iStatValue1))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("StatType2", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eStatType2 = fcDataType.GetStatType(strTemp);

		if(!dataSheet.GetData("StatValue2", ref m_iStatValue2))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("StatType3", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eStatType3 = fcDataType.GetStatType(strTemp);

		if(!dataSheet.GetData("StatValue3", ref m_iStatValue3))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("PromotionKey", ref m_iPromotionKey))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Icon", ref m_strIconName))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	public override bool DoAfterLoad()
	{
		fcSingleton<fcDataManager>.Instance.AddRewardItemGrade(this);
		return true;
	}

	/// <summary>
	/// One line per used stat slot, from the "ToolTip_Stat_&lt;stat&gt;" text with {Value}
	/// filled in; the name goes first when asked for.
	/// </summary>
	public string GetToolTip(bool bShowName = false)
	{
		// With bShowName the name comes first, inside [ffff00] and [-] tags on its own line.
		StringBuilder sb = new StringBuilder();

		if(bShowName)
		{
			sb.Append("[ffff00]");
			sb.Append(m_strName);
			sb.Append("[-]\n");
		}

		_AppendStat(sb, m_eStatType1, m_iStatValue1);
		_AppendStat(sb, m_eStatType2, m_iStatValue2);
		_AppendStat(sb, m_eStatType3, m_iStatValue3);

		// Only the trailing newline is cut. A name plus one stat gives "[ffff00]name[-]\nstat
		// line", a name with no stats gives the tagged name alone, and no name and no stats give
		// an empty string.
		return sb.ToString().TrimEnd('\n');
	}

	private void _AppendStat(StringBuilder sb, fcE_STAT_TYPE eStatType, int iValue)
	{
		// A slot is skipped when its type is Count or its value is 0, so a set stat type with
		// value 0 shows nothing.
		if(eStatType == fcE_STAT_TYPE.Count || iValue == 0)
			return;

		// The text key is built from the enum member's name, so stat type X looks up
		// "ToolTip_Stat_X". Every {Value} in that text becomes the number, with a minus sign when
		// it is negative.
		sb.Append(fcGameText.Instance.GetText("ToolTip_Stat_" + eStatType.ToString()).Replace("{Value}", iValue.ToString()));
		sb.Append("\n");
	}
}
