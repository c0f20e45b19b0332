/*
 * Owns the single fcNetClient and drives it from Update each frame. Each pass sends keep-alives,
 * times out a pending connect, dispatches one received packet and turns the client's error flags
 * into prompts. Packet handlers register in a static list, and FindPaketMessage asks them in order
 * for the message that matches a packet type. _CheckNetError counts failed connections, switches
 * the server type after repeated failures, and shows reconnect or error boxes. The callbacks of
 * those boxes (_NetReconnect, _NetReconnectToNewGateWay, _ConnectFailed) post a fresh connect
 * message or log out, with many branches depending on Application.loadedLevel and the battle
 * status.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using IxlaBex;
using System.Net.Sockets;
using System.Text;

public class fcNetManager : fcSingleton<fcNetManager>
{
	//----------------------------- Network Variable -----------------------------//
	public fcNetClient _NetClient = new fcNetClient();
	//----------------------------- Packet Handler -----------------------------//
	public static List<fcPacketHandler> m_HandlerList = new List<fcPacketHandler>();
	public fcPacketHandler_Admin m_PacketHandler_Admin = new fcPacketHandler_Admin();
	public fcPacketHandler_Battle m_PacketHandler_Battle = new fcPacketHandler_Battle();
	public fcPacketHandler_BattlePlayerSkill m_PacketHandler_BattlePlayerSkill = new fcPacketHandler_BattlePlayerSkill();
	public fcPacketHandler_Community m_PacketHandler_Community = new fcPacketHandler_Community();
	public fcPacketHandler_Chat m_PacketHandler_Chat = new fcPacketHandler_Chat();
	public fcPacketHandler_Hero m_PacketHandler_Hero = new fcPacketHandler_Hero();
	public fcPacketHandler_Auth m_PacketHandler_Auth = new fcPacketHandler_Auth();
	public fcPacketHandler_System m_PacketHandler_System = new fcPacketHandler_System();
	public fcPacketHandler_Item m_PacketHandler_Item = new fcPacketHandler_Item();
	public fcPacketHandler_Friend m_PacketHandler_Friend = new fcPacketHandler_Friend();
	public fcPacketHandler_Purchase m_PacketHandler_Purchase = new fcPacketHandler_Purchase();
	public fcPacketHandler_WorldRaid m_PacketHandler_WorldRaid = new fcPacketHandler_WorldRaid();
	public fcPacketHandler_GameEvent m_PacketHandler_GameEvent = new fcPacketHandler_GameEvent();
	public fcPacketHandler_Arena m_PacketHandler_Arena = new fcPacketHandler_Arena();
	public fcPacketHandler_Guild m_PacketHandler_Guild = new fcPacketHandler_Guild();
	public fcPacketHandler_Wanted m_PacketHandler_Wanted = new fcPacketHandler_Wanted();
	public fcPacketHandler_Expedition m_PacketHandler_Expedition = new fcPacketHandler_Expedition();
	public fcPacketHandler_DarkDungeon m_PacketHandler_DarkDungeon = new fcPacketHandler_DarkDungeon();
	public fcPacketHandler_DarkRaid m_PacketHandler_DarkRaid = new fcPacketHandler_DarkRaid();
	public fcPacketHandler_ShopEvent m_PacketHandler_ShopEvent = new fcPacketHandler_ShopEvent();

	//----------------------------- member Variable -----------------------------//
	public bool m_bAutonReconnect = false;
	public int p_iErrorStep
	{
		get { return _NetClient.m_iErrorStep; }
	}

	private bool _bConnecting = false;
	public bool p_bConnecting
	{
		get { return _bConnecting; }
	}

	/// <summary>
	/// Counts failures seen by _CheckNetError. It resets when it reaches the limit outside battle,
	/// in ResetConnectInfo, and in _NetReconnectToNewGateWay.
	/// </summary>
	private int _ConnectFailedCount = 0;
	private float _fConnectTime = 0.0f;
	public long m_FriendPVPPublisher_no = 0;

	public fcE_CONNECT_SERVER_TYPE m_eConnectServerType;
	//--------------------------------------------------------------------------//
	public static void AddHandler(fcPacketHandler handler)
	{
		m_HandlerList.Add(handler);
	}
	protected float _fSendKeepAliveTime = 0.0f;
	
	/// <summary>
	/// 접속(게이트웨이접속할때 호출하는 함수.)
	/// </summary>
	public bool Connect(string strIP, int iPort)
	{
		if (!_NetClient.Open(strIP, iPort))
		{
			// A failed Open, including one caused by an empty address list, is reported as step 9,
			// replacing any step that Open recorded.
			_NetClient.m_iErrorStep = 9;
			return false;
		}
		
		m_bAutonReconnect = false;
		_bConnecting = true;
		// Update counts this down and disconnects with step 8 if it reaches zero while
		// _bConnecting is still set.
		_fConnectTime = 10.0f;
		Debug.Log("Connecting .....");
		
		return true;
	}


	private const int _iLimitConnectCount = 2;
	private const int _iLimitConnectCountBattle = 5;

	public void ResetConnectInfo( bool bResetFriendPVP = true ) {
		
		// Skipped while connecting through the gateway, so the failure count keeps growing toward
		// the battle limit.
		if( m_eConnectServerType == fcE_CONNECT_SERVER_TYPE.Gateway_Connecting )
			return;

		_bConnecting = false;
		_ConnectFailedCount = 0;
		if( bResetFriendPVP ) 
			m_FriendPVPPublisher_no = 0;
	}

	/// <summary>
	/// 주기적으로 불려진다.
	/// </summary>
	public void Update()
	{
		//Client에 처리하는 부분은 즉시 처리
		if (_NetClient.p_IsConnected || (!fcUIManager.Instance.p_bShowMessageBox && !_bConnecting && (Application.loadedLevel == 2 || Application.loadedLevel == 4)))
		{
			// A keep-alive is sent every 10 seconds of accumulated frame time; at 0.02 s per frame
			// that is every 500 frames. It also runs while disconnected if no message box is up,
			// no connect is pending, and level 2 or 4 is loaded.
			_fSendKeepAliveTime += fcGlobalObject.p_GlobalObject.p_fDeltaTime;
			if (_fSendKeepAliveTime >= 10.0f)
			{
				_fSendKeepAliveTime = 0.0f;
				fcNetManager.Instance.m_PacketHandler_Auth.Packet_KeepAliveReq();
			}
		}

		if (_bConnecting == true)
		{
			_fConnectTime -= fcGlobalObject.p_GlobalObject.p_fDeltaTime;
			if (_fConnectTime <= 0.0f)
			{
				_NetClient.Disconnect(8, true);
			}
		}
		
		_NetClient.Dispatch();
		
		_CheckNetError();
	}
	
	/// <summary>
	/// 연결끊기. 강제끊기
	/// </summary>
	public void Close()
	{
		_bConnecting = false;
		Debug.Log("Connecting .....Close");
		_NetClient.Close();
	}
	
	public void Disconnect(int iErrorStep, bool bReconnect)
	{
		_NetClient.Disconnect(iErrorStep, bReconnect);
	}
	
	public bool IsConnected()
	{
		return _NetClient.p_IsConnected;
	}
	
	/// <summary>
	/// NetClient의 복잡한 패킷 보내기 프로세스를 감춤.
	/// </summary>
	public void Send(byte[] packet_data, bool bShowBox = false)
	{				
		if (bShowBox == true)
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Processing"), fcE_MESSAGEBOX_TYPE.NONE, null, 10.0f, true, false);
		}
		
		_NetClient.Send(packet_data);
	}

	//-------------------------------------------------------------------------------------------//
	/// <summary>
	/// 프로토콜이 들어오면 해당 프로토콜에 맞는 메시지 타입을 넘겨줌.
	/// </summary>
	/// <param name="eType">프로토콜 타입</param>
	public static fcGameMessage FindPaketMessage(PacketType eType)
	{
		// Every lookup clears the battle manager's receive timer, even when no handler matches.
		fcBattleManager.Instance.m_fRecvPacketTime = 0.0f;

		fcGameMessage FoundMsg = null;
		// Handlers are asked in registration order, and the first non-null message wins. If none
		// matches, the lookup is logged and null is returned.
		foreach (fcPacketHandler handler in m_HandlerList)
		{
			FoundMsg = handler.FindPaketMessage(eType);
			if (FoundMsg != null) return FoundMsg;
		}
		Debug.LogError("Not Found packettype Error - type(" + eType.ToString() + ")");
		return FoundMsg;
	}
	
	private void _CheckNetError()
	{
		if (Application.loadedLevel == 3 || Application.loadedLevel == 5
		    || Application.loadedLevel == 7) // 전투중엔 끊김 체크 안함.
			return;
		
		if (_NetClient.m_bReConnect == true)
		{
			Debug.LogError("Net Error - " + _NetClient.m_strErrorMessage + " ( Step : " + _NetClient.m_iErrorStep.ToString() + ")");

			// The limit is 2 failures normally and 5 while connecting through the gateway or while
			// a battle is running, meaning any status other than NONE, GameOver or GameClear.
			// Failures during auto-reconnect are not counted.
			bool bBattle = false;
			int iLimitCount = _iLimitConnectCount;
			if( false == m_bAutonReconnect ) {

				_ConnectFailedCount++;

				if( m_eConnectServerType == fcE_CONNECT_SERVER_TYPE.Gateway_Connecting )
				{
					bBattle = true;
					iLimitCount = _iLimitConnectCountBattle;
				}
				else if( fcBattleManager.Instance.p_eBattleStatus != fcE_BATTLE_STATUS.NONE && 
				    fcBattleManager.Instance.p_eBattleStatus != fcE_BATTLE_STATUS.GameOver &&
				    fcBattleManager.Instance.p_eBattleStatus != fcE_BATTLE_STATUS.GameClear ) 
				{
					bBattle = true;
					iLimitCount = _iLimitConnectCountBattle;
				}
				
				// Outside battle, reaching the limit switches to LoadBalancer_Other and restarts
				// the count. The first failure gives a count of 1; the second reaches 2, switches
				// the server type and resets to 0. Both still show the normal reconnect prompt.
				if( _ConnectFailedCount >= iLimitCount && bBattle == false ) {
					
					fcSingleton<fcNetManager>.Instance.m_eConnectServerType = fcE_CONNECT_SERVER_TYPE.LoadBalancer_Other;
					_ConnectFailedCount = 0;
				}
			}

			// Clearing the flag makes this branch run once per recorded error.
			_bConnecting = false;
			_NetClient.m_bReConnect = false;
			
			// Only levels 2 and 4, or level 1 while connecting through the gateway, offer
			// reconnection. Any other level falls through to the connect-failed box below.
			if (Application.loadedLevel == 2 || (Application.loadedLevel == 4) ||
				( Application.loadedLevel == 1 && m_eConnectServerType == fcE_CONNECT_SERVER_TYPE.Gateway_Connecting ) )
			{
				if (Application.loadedLevel == 4)
				{
					// Game time is paused in level 4 while the prompt is up.
					Time.timeScale = 0.0f;
				}

				if( m_bAutonReconnect ) {
					m_bAutonReconnect = false;
					_NetReconnect( fcE_MESSAGEBOX_CONFIRM_TYPE.OK );
				}
				else if( _ConnectFailedCount >= iLimitCount && bBattle == true ) {
				  	// In battle, reaching the fifth failure offers a new gateway instead, and the
				  	// count is reset in that callback.
				  	ShowConnectMessageBox( "RECONNECT_NEWSERVER", fcE_MESSAGEBOX_TYPE.OKCANCEL, _NetReconnectToNewGateWay );
				}
				else {
					ShowConnectMessageBox( "RECONNECT_SERVER", fcE_MESSAGEBOX_TYPE.OKCANCEL, _NetReconnect );
				}
				return;
			} 
			else
			{
				_NetClient.m_bConnectFailed = true;
			}
		}
		
		if (_NetClient.m_bConnectFailed == true)
		{
			_bConnecting = false;
			_NetClient.m_bConnectFailed = false;
			ShowConnectMessageBox("ERROR_CONNECT", fcE_MESSAGEBOX_TYPE.OK, _ConnectFailed);			
			// Also returns the login screen to its logged-out state.
			fcUIManager.m_LoginUI.p_curLogin.SetLogin(false);
		}
	}

	private void _NetError(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if ((int)eType == (int)fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			if (Application.loadedLevel == 4 || Application.loadedLevel == 2)
			{
				// Passes true only from level 4.
				fcGameManager.Instance.Logout(Application.loadedLevel == 4 ? true : false);
			}
		}
	}
	
	private void _NetReconnect(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if ((int)eType == (int)fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			// OK posts a new connect message with the stored server address. CANCEL logs out only
			// in levels 2 or 4, and any other answer does nothing.
			fcGameMessageManager.Instance.AddMessage(new fcGM_ConnectServer(fcPlayerInfo.Instance.m_strServerIP, fcPlayerInfo.Instance.m_iServerPort, 0.0f), false);
		}
		else if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL)
		{
			if (Application.loadedLevel == 2 || Application.loadedLevel == 4)
			{
				fcGameManager.Instance.Logout(true);
			}
		}
	}

	private void _NetReconnectToNewGateWay(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{	
		// The count resets on any answer and a reconnect is posted either way; only OK switches
		// the server type first.
		_ConnectFailedCount = 0;
		if ((int)eType == (int)fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcSingleton<fcNetManager>.Instance.m_eConnectServerType = fcE_CONNECT_SERVER_TYPE.LoadBalancer_Other;
		}	
		fcGameMessageManager.Instance.AddMessage(new fcGM_ConnectServer(fcPlayerInfo.Instance.m_strServerIP, fcPlayerInfo.Instance.m_iServerPort, 0.0f), false);
						
	}	

	private void _ConnectFailed(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if ((int)eType == (int)fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			// Outside level 1, any OK logs out. In level 1, only the nickname and
			// account-character stages log out.
			if( Application.loadedLevel != 1  ||
			   (fcUIManager.m_LoginUI.p_eCurrentPart == fcE_LOGIN_PART.NickName || fcUIManager.m_LoginUI.p_eCurrentPart == fcE_LOGIN_PART.AccountCharacter ||
			   fcUIManager.m_LoginUI.p_eCurrentPart == fcE_LOGIN_PART.AccountCharacterNickName ) ) 
			{
				fcGameManager.Instance.Logout(false);
			}
		}
	}

	public void EncodeString(ref char[] strText, int iLenth)
	{
		// XORs the first iLenth chars with 31 in place, so running it twice restores the text. An
		// iLenth beyond the array length throws.
		for (int i = 0; i < iLenth; i++)
		{
			strText[i] = (char)(strText[i] ^ 31);
		}
	}

	public static string ConvertString(char[] strString)
	{
		string strConvert = new string(strString);
		// The array must hold a '\0'. Without one, IndexOf gives -1 and Substring throws
		// ArgumentOutOfRangeException.
		return strConvert.Substring(0, strConvert.IndexOf('\0'));
	}

	public void ShowConnectMessageBox(string strTextName, fcE_MESSAGEBOX_TYPE eType, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> Handler = null)
	{
		// Any visible battle-start message is closed before the box is shown.
		if( null != fcUIManager.Instance.p_BattleStartMessage && fcUIManager.Instance.p_BattleStartMessage.gameObject.activeInHierarchy == true )
			fcUIManager.Instance.p_BattleStartMessage.Close();

		StringBuilder strContent = new StringBuilder();
		strContent.Append(fcGameText.Instance.GetText(strTextName));
		// {Step} in the looked-up text is replaced by the client's last error step.
		strContent.Replace("{Step}", fcNetManager.Instance.p_iErrorStep.ToString());

		if (_NetClient.m_strErrorMessage.Length > 0)
		{
			strContent.Append("\n(");
			strContent.Append(_NetClient.m_strErrorMessage);
			strContent.Append(")");
			// Cleared after use so the same error text is not appended to a later box.
			_NetClient.m_strErrorMessage = string.Empty;
		}
		fcUIManager.Instance.ShowMessageBox(strContent.ToString(), eType, Handler, 0.0f, false, false);
	}

}
