/// <summary>
/// Two plain data holders: one keeps a server's name, IP address, port and state text, the other a
/// customer center's name and URL, each set through its constructor.
/// </summary>
public class fcServerIP_Info
{
	public string m_strServerName = string.Empty;
	public string m_strServerIP = string.Empty;
	public string m_strServerState = string.Empty;
	/// <summary>
	/// The only constructor always overwrites this default with its iPort argument.
	/// </summary>
	public int m_iPort = 10000;

	public fcServerIP_Info( string strName, string strIP, int iPort, string strState )
	{
		m_strServerName = strName;
		m_strServerIP = strIP;
		m_iPort = iPort;
		m_strServerState = strState;
	}
}

public class fcCustomerCenter_Info
{
	public string m_strName = string.Empty;
	public string m_strURL = string.Empty;

	public fcCustomerCenter_Info( string strName, string strURL )
	{
		m_strName = strName;
		m_strURL = strURL;
	}
}
