/*
 * Holds one present: its UID, sender name, message, type, value, and creation and removal times.
 */
using UnityEngine;
using System;

public class fcUIM_PresentDataInfo 
{
	public ulong 			m_iUID				= 0;
	public string			m_strSenderName		= string.Empty;
	public string			m_strMessage		= string.Empty;
	public fcE_PRESENT_TYPE m_eType;
	public int				m_iValue			= 0;
	public DateTime			m_dtCreate;
	public DateTime			m_dtRemove;
}
