/*
 * Represents one row of the server list. SetData stores an fcServerInfo and shows its name;
 * OnClick clears every row's highlight through the panel, reports the server to the login UI and
 * highlights this row. fcServerInfo holds the name, state text, IP and port, with the port
 * defaulting to 10000.
 */
using UnityEngine;

public class fcUIL_ServerDragItem : MonoBehaviour
{	
	UILabel		_scName;
    GameObject	_goSelect;

	fcServerInfo _serverInfo;

	void Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Name", ref _scName);
        _goSelect = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Select");
        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, false);
	}

	public void SetData(fcServerInfo	info)
	{
		_serverInfo = info;
		_scName.text = info.m_strServerName;

		// A non-empty state is shown on a second line under the server name.
		if(info.m_strState.Length > 0)
		{
			_scName.text =  info.m_strServerName + "\n" +  info.m_strState;
		}
	}

    void	OnClick()
    {
		if(_serverInfo == null) return;

		fcUIManager.m_LoginUI.p_scServerDragPanel.OnReleaseSelect();
        fcUIManager.m_LoginUI.SelectedServer(_serverInfo);
        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, true);
    }

    public void OnReleaseSelect()
    {
        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, false);
    }
    
    public void SelectServer(string strServerName)
    {
        // Selecting by name reuses the click path, so it also clears the highlights on the other
        // rows.
        if(_serverInfo.m_strServerName != strServerName) return;

        OnClick();
    }
}

public class fcServerInfo
{
	public string							m_strServerName = string.Empty;
	public string							m_strState = string.Empty;
	public string							m_strIP = string.Empty;
	public int								m_iPort = 10000;
}
