/*
 * Plain holder for login settings: an ID and password string that start empty, plus two flags.
 */
using UnityEngine;

public class Login_Info
{
	public	bool		m_bConfigSave;
	public  bool		m_bRegister;
	public  string		m_strLoginID = string.Empty;
	public  string		m_strLoginPW = string.Empty;
}
