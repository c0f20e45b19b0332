/*
 * A queued message that shows a connecting box and asks the net manager to connect to the stored
 * IP and port. If that call returns false, it shows an error box and resets the login UI.
 */
using UnityEngine;

/// <summary>
/// 서버 연결 (LoginUI에서 Touch 후 체인으로 연결됨)
/// </summary>
public class fcGM_ConnectServer : fcGameMessage
{
	string _strServerIP;
	int _iPort;	

	public fcGM_ConnectServer(string strServerIP, int iPort, float fDelayTime = 0.1f)
	{
		_strServerIP = strServerIP;
		_iPort = iPort;
		_fDelayTime = fDelayTime;		
	}

	public override bool Update()
	{
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CONNECTTING"), fcE_MESSAGEBOX_TYPE.NONE);
		
		fcDebug.Log("Server Connect - ip(" + _strServerIP + ") port(" + _iPort.ToString() + ")");
		if (!fcSingleton<fcNetManager>.Instance.Connect(_strServerIP, _iPort))
		{
			fcSingleton<fcNetManager>.Instance.ShowConnectMessageBox("ERROR_CONNECT", fcE_MESSAGEBOX_TYPE.OK);
			fcUIManager.m_LoginUI.p_curLogin.SetLogin(false);
		}

		// Returning false ends this message after one run, whether or not the connect call
		// succeeded.
		return false;
	}
}
