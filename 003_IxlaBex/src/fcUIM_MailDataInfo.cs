/*
 * Holds one mail entry's data: its UID, sender level, photo and name, post time, own-post and
 * secret flags, and starting status.
 */
using UnityEngine;
using System;

public class fcUIM_MailDataInfo : fcUIDragItem 
{
	public ulong			m_iUID				= 0;
	public int				m_iLevel			= 0;
	public string			m_strPhoto			  = string.Empty;
	public string			m_strName		    = string.Empty;
	public bool				m_bMyPost			= false;
	public DateTime			m_dt;
	public fcE_MAIL_ITEM_STATUS m_eStartStatus	= fcE_MAIL_ITEM_STATUS.Close;
	
	public bool 			m_bSecret			= false;
}
