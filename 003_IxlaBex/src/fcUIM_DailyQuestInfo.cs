/// <summary>
/// Data for one quest-list row: its type plus the index, key and value fields the row reads.
/// </summary>
public class fcUIM_DailyQuestInfo {
	public fcE_DAILYQUEST_TYPE		m_eType;
	public int						m_iIndex;
	public int						m_iKey;
	public int						m_iValue;
}
