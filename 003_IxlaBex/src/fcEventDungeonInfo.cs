using UnityEngine;
using System;

/// <summary>
/// 
///  이벤트 던전 Info
/// </summary>
public class fcEventDungeonInfo
{
	public long		m_iSeasonNo;
	public int  	m_iMapKey;
	public int  	m_iCount;
	public DateTime m_FinishTime;
	/// <summary>
	/// Defaults to 255 until it is set.
	/// </summary>
	public int      m_iParam1 = 255;
}
