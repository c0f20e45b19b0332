/*
 * Runs the login scene. On awake it finds its child widgets, registers them by name in a
 * container, and builds one login handler per service type, keeping the handler that matches
 * fcGameServiceInfo.SERVICE_TYPE in _curLogin. _ChangeScene switches between the login, nickname,
 * device-change, account-character and rename parts: it first resets the shared widgets, then
 * turns on what each part needs. The chosen server is held in _serverInfo, which can come from
 * ShowServerList, SelectedServer or a fallback. SendLogin requires a server before it copies the
 * credentials and address into fcPlayerInfo and queues the connect message. Clicks are handled
 * locally first and then passed on to _curLogin.
 */
using UnityEngine;

public class fcUIL_Login : fcUIScene {
	private const string _Common_OptinBtn = "OptionBtn";
	private const string _Common_LoginPanel = "Panel_Login";
	private const string _Common_NickPanel = "Panel_NickName";
	private const string _Common_Copyright = "Copyright";
	private const string _Common_Version = "Version";
	private const string _Common_ClauseUI = "ClauseUI";
	private const string _Common_ServerSelectPanel = "ServerSelectPanel";
	private const string _Common_DragSelectServer = "DragSelectServer";
	private const string _Common_ChangeDeviceStart = "ChangeDeviceStart";
	private const string _Common_InputNickName = "Input_NickName";
	private const string _Common_InputNickNameLabel = "InputNickNameLabel";
	private const string _Common_NickOkButton = "OkButton";
	private const string _Common_CheckOffline = "Checkbox_Offline";
	private const string _Common_CheckLocal = "Checkbox_Local";
	private const string _Common_InputLocalIP = "Input_LocalIP";
	private const string _Common_AccountCharacter = "CharacterSelect";
	
	private const string _Common_LastSelectPanel = "LastServerPanel";
	private const string _Common_MoreServerBtn = "MoreServerBtn";

	private fcServerInfo _serverInfo;
	private fcUIL_Server_DragUIPanel _scServerDragPanel;
	private Login_Info _LoginInfo = new Login_Info();
	private fcE_LOGIN_PART _eCurrentPart;
	private fcUIL_Login_Base _curLogin;
	private GameObject _goLoginBG;
	private fcUIL_Login_Container _container = new fcUIL_Login_Container();
	private fcUIL_AccountCharacter _scAccountCharacter;
	
	// 마지막 서버
	private fcServerInfo _lastSelectedServerInfo = new fcServerInfo();
	private System.DateTime _dtEventClick;
	private fcUIL_ServerDragItem _lastSelectedServerDragItem = null;

	public fcUIL_Server_DragUIPanel		p_scServerDragPanel { get { return _scServerDragPanel; } }
	public fcE_LOGIN_PART				p_eCurrentPart		{ get { return _eCurrentPart; } }
	public fcUIL_Login_Base				p_curLogin			{ get { return _curLogin; } }
	public fcUIL_AccountCharacter		p_scAccountCharacter { get { return _scAccountCharacter; } }

	protected override void _Awake() {
		// Registers this instance as the shared login UI. The rename branch of _ChangeScene reads
		// it back through fcUIManager.m_LoginUI.
		fcUIManager.m_LoginUI = this;
		
		// The clause UI is created as a separate root object and stays hidden until ShowClause.
		// Its name is reset to the prefab name because Unity adds "(Clone)" to instantiated
		// objects, and ShowClause finds it again with GameObject.Find under that name.
		GameObject prefabClause = fcResourceManager.Instance.LoadPrefab(_Common_ClauseUI);
		GameObject goClause = (GameObject)GameObject.Instantiate(prefabClause);
		goClause.name = prefabClause.name;
		fcUIManager.Instance.SetActive(goClause, false);
		
		GameObject goServerSelectPanel = fcUIManager.Instance.FindChild(this.gameObject, _Common_ServerSelectPanel);
		UILabel lbTitle = null;
		fcUIManager.Instance.FindComponent<UILabel>(goServerSelectPanel, "Title", ref lbTitle);
		lbTitle.text = fcGameText.Instance.GetText("Server_Window");
		
		// This is a scene-wide search, not a child search. If the object is missing, Awake returns
		// here and nothing below runs: the container stays empty, _InitUI never creates _curLogin,
		// and _dtEventClick keeps its default value.
		GameObject goDragSelectServer = GameObject.Find(_Common_DragSelectServer);
		if (goDragSelectServer == null) {
			fcDebug.LogError("Failed find DragSelectServer");
			return;
		}

		GameObject goLastSelectPanel = fcUIManager.Instance.FindChild(this.gameObject, _Common_LastSelectPanel);
		fcUIManager.Instance.SetUILabel(goLastSelectPanel, "Title", fcGameText.Instance.GetText("LastServer_Window"));

		GameObject goMoreServer = fcUIEventButtonClick.AddCompoent(goLastSelectPanel, _Common_MoreServerBtn, true, gameObject);
		fcUIManager.Instance.SetUILabel(goMoreServer, "Label", fcGameText.Instance.GetText("LastServer_Change"));
		// The single server item in the last-server panel. The compact branch of ShowServerList
		// fills it through SetData and SelectServer.
		fcUIManager.Instance.FindComponent<fcUIL_ServerDragItem>(goLastSelectPanel, "ServerItem", ref _lastSelectedServerDragItem, true);

		fcUIManager.Instance.FindComponent<fcUIL_Server_DragUIPanel>(goDragSelectServer, "DragUIPanel", ref _scServerDragPanel, false);
		_scServerDragPanel.m_DragUI = goDragSelectServer;

		fcUIManager.Instance.FindComponent<fcUIL_AccountCharacter>(gameObject, _Common_AccountCharacter, ref _scAccountCharacter, false);
		
		// Every later SetActive, SetUILabel, EnableObject and GetUIScript call looks a widget up
		// by these same constant keys. A widget that is not added here is untouched by
		// _CommonUIActive's reset.
		_container.Add(_Common_NickPanel, fcUIManager.Instance.FindChild(gameObject, _Common_NickPanel));
		_container.Add(_Common_LoginPanel, fcUIManager.Instance.FindChild(gameObject, _Common_LoginPanel));
		_container.Add(_Common_Copyright, fcUIManager.Instance.FindChild(gameObject, _Common_Copyright));
		_container.Add(_Common_Version, fcUIManager.Instance.FindChild(gameObject, _Common_Version));
		_container.Add(_Common_OptinBtn, fcUIEventButtonClick.AddCompoent(this.gameObject, _Common_OptinBtn, true));
		_container.Add(_Common_ClauseUI, goClause);
		_container.Add(_Common_ServerSelectPanel, goServerSelectPanel);
		_container.Add(_Common_DragSelectServer, goDragSelectServer);
		_container.Add(_Common_ChangeDeviceStart, fcUIEventButtonClick.AddCompoent(gameObject, _Common_ChangeDeviceStart, true));
		_container.Add(_Common_InputNickName, fcUIManager.Instance.FindChild(this.gameObject, _Common_InputNickName));
		_container.Add(_Common_InputNickNameLabel, fcUIManager.Instance.FindChild(this.gameObject, _Common_InputNickNameLabel));
		_container.Add(_Common_NickOkButton, fcUIManager.Instance.FindChild(this.gameObject, _Common_NickOkButton));
		_container.Add(_Common_LastSelectPanel, goLastSelectPanel);

		UIInput uiLocalIP = null;
		UIToggle uiOffline = null;
		UIToggle uiLocal = null;
		// This overload takes no parent object. Each result's gameObject is read directly below,
		// so each of these three widgets must exist.
		fcUIManager.Instance.FindComponent<UIToggle>(_Common_CheckOffline, ref uiOffline);
		fcUIManager.Instance.FindComponent<UIToggle>(_Common_CheckLocal, ref uiLocal);
		fcUIManager.Instance.FindComponent<UIInput>(_Common_InputLocalIP, ref uiLocalIP);
		_container.Add(_Common_CheckOffline, uiOffline.gameObject);
		_container.Add(_Common_CheckLocal, uiLocal.gameObject);
		_container.Add(_Common_InputLocalIP, uiLocalIP.gameObject);

		// [일본어 저작권 표시 길이 늘리기]
		GameObject goCopyRight = fcUIManager.Instance.FindChild(this.gameObject, _Common_Copyright);
		if (goCopyRight != null) {
			UILabel lbCopyRight = goCopyRight.GetComponentInChildren<UILabel>();
			if (lbCopyRight != null) {
				lbCopyRight.overflowMethod = UILabel.Overflow.ResizeFreely;
			}
		}

		// TEXT 설정
		_container.SetUILabel(_Common_Copyright, fcGameText.Instance.GetText("UI_Label_Copyright"));
		_container.SetUILabel(_Common_OptinBtn, fcGameText.Instance.GetText("UI_Label_Main_Option"));
		_container.SetUILabel(_Common_ChangeDeviceStart, fcGameText.Instance.GetText("UI_Label_Transfer_ID"));

		// This runs after the container is filled. _Start then relies on the _curLogin that
		// _InitUI sets.
		_InitUI();

		// '버튼 연타 뚫림' 방지
		_dtEventClick = System.DateTime.Now;
	}

	/// <summary>
	/// Rebuilds the background texture under "LoginBG", then creates and initialises a handler for
	/// every service type.
	/// </summary>
	private void _InitUI() {
		GameObject loginBG = fcUIManager.Instance.FindChild(gameObject, "LoginBG");
		if (loginBG != null) {
			Texture2D loadingTex = fcResourceManager.Instance.Load("LoadingTexture.png", typeof(Texture2D)) as Texture2D;
			if(loadingTex == null){
				// A missing texture returns before the handler loop below, so in that case no
				// handler is created and _curLogin is not set.
				return;
			}
			
			// The earlier background object is destroyed first so that a second call does not
			// leave two textures behind.
			if(_goLoginBG != null)
			{
				GameObject.Destroy(_goLoginBG);
				_goLoginBG = null;
			}

			_goLoginBG = fcUIManager.Instance.CreateTexture(loginBG, loadingTex, true);
			Vector3 scale = _goLoginBG.transform.localPosition;
			_goLoginBG.transform.localPosition = new Vector3(scale.x, scale.y, scale.z);

			UIWidget widget = _goLoginBG.GetComponent<UIWidget>();
			
			// 스크린 사이즈로 와이드 셋팅
			if (widget != null) {
				// The widget is sized to the full screen size, truncated to int. The scale is
				// reset to 1 so that the pixel size is not multiplied by a leftover scale.
				widget.width = (int)fcUIManager.Instance.GetFullScreenSize().x;
				widget.height = (int)fcUIManager.Instance.GetFullScreenSize().y;
				_goLoginBG.transform.localScale = new Vector3(1f, 1f, 1f);
			}

			
			UITexture textur = _goLoginBG.GetComponent<UITexture>();
			if(textur != null){
				// Color.gray is 0.5 on each colour channel, so the texture shows at about half
				// brightness.
				textur.color = Color.gray;
			}
		}
		
		fcUIL_Login_Base defaultLogin = null;
		// Walks the integers 0 to count-1 and casts each to the enum, which matches its members
		// only if their values run from 0 without gaps. Every handler is created and has InitUI
		// called, not only the active one.
		int iMaxCount = System.Enum.GetValues(typeof(fcE_SERVICE_TYPE)).Length;
		for(int i = 0; i < iMaxCount; ++i) {
			fcUIL_Login_Base login = null;

			fcE_SERVICE_TYPE eType = (fcE_SERVICE_TYPE)i;
			switch(eType) {
			case fcE_SERVICE_TYPE.DEV: 	
				login = new fcUIL_Login_Dev();
				defaultLogin = login;
				break;

			case fcE_SERVICE_TYPE.KAKAO: 
				login = new fcUIL_Login_Kakao();
				break;

			case fcE_SERVICE_TYPE.VALREVO: 
				login = new fcUIL_Login_ValreVo();
				break;

			case fcE_SERVICE_TYPE.GLOBAL: 	
				login = new fcUIL_Login_Global();
				break;
				
			case fcE_SERVICE_TYPE.SELTENOR: 
				login = new fcUIL_Login_SELTENOR();
				break;

			case fcE_SERVICE_TYPE.LORDATO: 	
				login = new fcUIL_Login_Lordato();
				break;


			// Values without a case fall back to ValreVo. If SERVICE_TYPE matches none of the
			// cast values, _curLogin stays null and later calls on it throw.
			default:
				login = new fcUIL_Login_ValreVo();
				break;
			}
			
			// UI 초기화
			if (login != null) {
				// Each handler registers its own widgets under this scene object. The Lordato
				// handler also hides its widgets here, so handlers that are not in use stay
				// hidden.
				login.InitUI(this.gameObject);
			}
			
			// Only the handler whose type equals the configured service is kept. The others stay
			// initialised but are never shown by this class.
			if (fcGameServiceInfo.SERVICE_TYPE == eType) {
				_curLogin = login;
			}
		}
	}
	
	protected override void _Start() {		
		// 기본 출력
		_ChangeScene((int)fcE_LOGIN_PART.Login);
	}	
	public override void ChangeResolution() 
	{
		
	}
	private void _CommonUIActive() {
		_container.SetActiveAll(false);
		
		_container.SetActive(_Common_LoginPanel, true);
		_container.SetActive(_Common_OptinBtn, true);
		_container.SetActive(_Common_Copyright, true);
		_container.SetActive(_Common_Version, true);
		_container.SetUILabel(_Common_Version, "Ver " + fcResourceManager.Instance.p_BundleVersion);
		
		// The device-change button is shown only when the active handler supports it. The Lordato
		// handler returns false here.
		if (_curLogin.UseChangeDevice()) {
			_container.SetActive(_Common_ChangeDeviceStart, true);
			_container.SetUILabel(_Common_ChangeDeviceStart, fcGameText.Instance.GetText("UI_Label_Transfer_ID"));
		}
		
		if(_scAccountCharacter != null) {
			_scAccountCharacter.Show(false);
		}
	}
	
	protected override void _ChangeScene(int iPart) {
		_CommonUIActive();
		// The part is stored before the switch. Checks made later in Event_Click and _SendLogin,
		// such as the ChangeDevice test, therefore see the new part.
		_eCurrentPart = (fcE_LOGIN_PART)iPart;
		switch(_eCurrentPart) {
		case fcE_LOGIN_PART.Login:
			{
				_curLogin.ActiveUI(true);
				_container.SetActive(_Common_OptinBtn, true);
				// The server panels are toggled right away, and the list itself is rebuilt 0.1
				// seconds later.
				ShowServerListDelay();
			}
			break;

		case fcE_LOGIN_PART.NickName:
			{
				_curLogin.ActiveUI(false);
				_container.SetActive(_Common_ChangeDeviceStart, false);
				_container.SetActive(_Common_Version, false);

				UIInput uiInputNickName = _container.GetUIScript<UIInput>(_Common_InputNickName);
				uiInputNickName.characterLimit = fcGameManager.Instance.p_MaxNickNameSize;

				_container.SetActive(_Common_OptinBtn, false);
				HideServerList();

				// 닉네임 자동 생성
				fcPlayerInfo.Instance.m_strNickName = "Tutorial";
				// 메시지 박스 추가
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("CREATE_PLAYER"), fcE_MESSAGEBOX_TYPE.NONE);
				
				fcNetManager.Instance.m_PacketHandler_System.Packet_CreatePlayerReq(fcPlayerInfo.Instance.m_strNickName);
			}
			break;
			
		// 기기변경
		case fcE_LOGIN_PART.ChangeDevice:
			{
				_curLogin.ActiveUI(false);
				// Turns the nickname panel on recursively, because _CommonUIActive hid every
				// container entry. The panel is reused here to enter an account ID.
				_container.SetActiveRecursive(_Common_NickPanel, true);
				
				_container.SetUILabel(_Common_InputNickNameLabel, fcGameText.Instance.GetText("UI_Label_Login_AccountID"));
				_container.SetUILabel(_Common_NickOkButton, fcGameText.Instance.GetText("UI_Label_Login_ChangeDevice"));
				_container.SetUILabel(_Common_InputNickName, string.Empty);
				// The device-change button now reads as cancel. Event_Click returns to the Login
				// part when it is pressed while in ChangeDevice.
				_container.SetUILabel(_Common_ChangeDeviceStart, fcGameText.Instance.GetText("UI_Label_Message_Cancel"));
				
				UIInput uiInputNickName = _container.GetUIScript<UIInput>(_Common_InputNickName);
				// The limit here applies to entering an account ID, unlike the nickname parts,
				// which use p_MaxNickNameSize.
				uiInputNickName.characterLimit = 17;
				
				_container.SetActive(_Common_OptinBtn, false);
				_container.SetActive(_Common_Version, false);
				HideServerList();
				break;
			}
			
			
		// 계정별 캐릭터 선택 
		case fcE_LOGIN_PART.AccountCharacter:
			{
				// The login background is hidden while account characters are shown.
				fcUIManager.Instance.SetActive(_goLoginBG, false);
				
				_curLogin.ActiveUI(false);				
				_scAccountCharacter.Show(true);
				
				_container.SetActive(_Common_OptinBtn, false);
				_container.SetActive(_Common_Version, false);
				HideServerList();			
				break;
			}
		
		// 계정별 캐릭터 - 이름 변경
		case fcE_LOGIN_PART.AccountCharacterNickName:
			{
				
				_curLogin.ActiveUI(false);
				_container.SetActiveRecursive(_Common_NickPanel, true);
				
				_container.SetUILabel(_Common_InputNickNameLabel, fcGameText.Instance.GetText("UI_Label_Login_InputNickName"));
				_container.SetUILabel(_Common_NickOkButton, fcGameText.Instance.GetText("NoticeCornfirm"));
				// This default text stays only if no entry in the character data matches the
				// player's account number in the loop below.
				_container.SetUILabel(_Common_InputNickName, "New NickName");
				
				_container.SetActive(_Common_ChangeDeviceStart, false);
				_container.SetActive(_Common_Version, false);

				UIInput uiInputNickName = _container.GetUIScript<UIInput>(_Common_InputNickName);
				uiInputNickName.characterLimit = fcGameManager.Instance.p_MaxNickNameSize;

				_container.SetActive(_Common_OptinBtn, false);
				HideServerList();
				

				if(fcUIManager.m_LoginUI.p_eCurrentPart == fcE_LOGIN_PART.AccountCharacterNickName)
				{
					// Scans all character entries. If several match the account number, the last
					// one's name ends up in the field.
					for (int i=0; fcUIManager.m_LoginUI.p_scAccountCharacter.p_Data.Count > i; i++)
						{
							if (fcPlayerInfo.Instance.p_iUserAccountNumber == fcUIManager.m_LoginUI.p_scAccountCharacter.p_Data[i]._accountNo)
							{
							uiInputNickName.value = fcUIManager.m_LoginUI.p_scAccountCharacter.p_Data[i]._charName;
							}
						}
				}

			}
			break;			
		}
	}

	/// <summary>
	/// Stores the request in _LoginInfo first, so that _IsLogin can replay it after the update
	/// prompt is answered with Cancel.
	/// </summary>
	public void SendLogin(string strID, string strPass, bool bConfigSave = true, bool bRegist = false) {
		_LoginInfo.m_strLoginID = strID;
		_LoginInfo.m_strLoginPW = strPass;
		_LoginInfo.m_bConfigSave = bConfigSave;
		_LoginInfo.m_bRegister = bRegist;

		if(fcResourceManager.Instance.p_bIsUpdateClient) {
			// Asks about a client update. OK opens the store and quits, while Cancel goes on to
			// log in with the stored values.
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Please_Client_Update"), fcE_MESSAGEBOX_TYPE.OKCANCEL, _IsLogin);
			return;
		}

		if(!IsSelectServer()){
			return;
		}
		
		// IsSelectServer has just confirmed that _serverInfo is not null.
		_SendLogin(strID, strPass, _serverInfo.m_strIP, _serverInfo.m_iPort, bConfigSave, bRegist);
	}
	
	public void SelectedServer(fcServerInfo info) {
		// Replaces any default that ShowServerList picked. A later ShowServerList call can
		// overwrite it again.
		_serverInfo = info;
	}
	
	private void _SendLogin(string strID, string strPass, string strIPAddress, int iPort, bool bConfigSave, bool bRegist = false) {
		// Empty ID and password are rejected only for handlers without device change. Those that
		// support it skip both checks.
		if (!_curLogin.UseChangeDevice()) {
			if (strID.Length <= 0) {
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("INPUT_ID"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			if (strPass.Length <= 0) {
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("INPUT_PASS"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
		}
		
		// 아이디 저장
		fcUserConfig.Instance.SaveUserDevID(bConfigSave ? strID : string.Empty);
		
		// Cleared on every call so that an ID from an earlier device change does not carry into a
		// normal login.
		fcPlayerInfo.Instance.m_strChangeID = string.Empty;
		
		if (_eCurrentPart == fcE_LOGIN_PART.ChangeDevice) {
			// In the ChangeDevice part the entered text is the account to move, so m_strID keeps
			// its earlier value.
			fcPlayerInfo.Instance.m_strChangeID = strID;	
		} else {
			fcPlayerInfo.Instance.m_strID = strID;
		}
			
		fcPlayerInfo.Instance.m_strPass = strPass;
		fcPlayerInfo.Instance.m_strServerIP = strIPAddress;
		fcPlayerInfo.Instance.m_iServerPort = iPort;
		fcPlayerInfo.Instance.m_bRegist = bRegist;
		
		// 셀렉된 서버명 저장
		if (_serverInfo != null) {
			fcPlayerInfo.Instance.m_strServerName = _serverInfo.m_strServerName;
		}		
		
		// The connection is queued through the game message manager rather than opened directly
		// here.
		fcGameMessageManager.Instance.AddMessage(new fcGM_ConnectServer(fcPlayerInfo.Instance.m_strServerIP, fcPlayerInfo.Instance.m_iServerPort, 0.1f));
		
		// 메시지 박스 추가
		fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("CONNECTTING"), fcE_MESSAGEBOX_TYPE.NONE);
		
		_goLoginBG.SetActive(false);

		// [디스크에 저장된 해상도 설정을 읽어온다.]
		fcUserConfig.Instance.LoadResolutionOption();

		// Marks the handler as logging in. The Lordato handler then ignores further start clicks
		// while the flag is set.
		_curLogin.SetLogin(true);
	}
	
	private void Event_Click(string strName)
	{
		// Throttle: a click at 0 s is handled, a click at 0.6 s is dropped without resetting the
		// time, and a click at 1.1 s is handled.
		if ((System.DateTime.Now - _dtEventClick).TotalSeconds < 1d) {
			return;
		}
		_dtEventClick = System.DateTime.Now;
		
		if(strName == _Common_OptinBtn) {
			fcUIManager.Instance.p_scOptionUI.SetShow(true);
			HideServerList();
		} else if (strName == _Common_ChangeDeviceStart) {
			// The same button toggles between the two parts. Leaving ChangeDevice goes back to
			// Login, and entering it first requires a selected server.
			if (_eCurrentPart == fcE_LOGIN_PART.ChangeDevice) {
				_curLogin.ActiveUI(true);
				_ChangeScene((int)fcE_LOGIN_PART.Login);
			} else {
				if (!IsSelectServer()) {
					return;
				}
				
				HideServerList();
				fcUIManager.Instance.CloseMessageBox();
				_ChangeScene((int)fcE_LOGIN_PART.ChangeDevice);
			}
		} else if(strName == _Common_MoreServerBtn) {
			// Sets a flag on fcUIManager so that ShowServerList builds the full list instead of
			// the single last-server item.
			fcUIManager.Instance.isChangeServerList = true;
			ShowServerList();
		}
		
		// Every click that gets past the throttle reaches the handler, including the names handled
		// above. The Lordato handler reacts only to its own start button name.
		_curLogin.EventClick(strName);
	}
	
	public void Hide() {
		fcUIManager.Instance.SetActive(gameObject, false);
		HideServerList();
	}
	
	/// <summary>
	/// Turns back on the buttons that ShowClause disabled, then lets the handler turn its own UI
	/// back on.
	/// </summary>
	public void EnableUI() {
		if (_curLogin.UseChangeDevice()) {
			_container.EnableObject(_Common_ChangeDeviceStart, true);
		}
		_container.EnableObject(_Common_OptinBtn, true);

		_curLogin.EnableUI(true);
	}
	
	public void ShowWaitCount(string strCount) {
		// Shows the given count text in a cancel-only box. Pressing cancel goes to CancelConnect.
		fcUIManager.Instance.ShowMessageBox(strCount, fcE_MESSAGEBOX_TYPE.CANCEL, CancelConnect);
	}
	
	private void CancelConnect(fcE_MESSAGEBOX_CONFIRM_TYPE eType) {
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL) {
			fcNetManager.Instance.Close();
			
			// After closing the connection, Logout(false) runs when the loaded level index is not
			// 1, or when the UI manager's part equals NickName.
			if (Application.loadedLevel != 1 || fcUIManager.Instance.p_iPart == (int)fcE_LOGIN_PART.NickName) {
				fcGameManager.Instance.Logout(false);
			}
		}
	}
	
	// 클라이언트(클라이언트는 제출함.) 업데이트 해야할 경우 처리.
	private void _IsLogin(fcE_MESSAGEBOX_CONFIRM_TYPE eType) {
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
			// The app quits right after opening the store link, so the login is not retried.
			WebViewObject.OpenURL(fcResourceManager.Instance.p_strAppStoreLink);
			Application.Quit();
		}
		else {
			if(!IsSelectServer()){
				return;
			}
			
			_SendLogin(_LoginInfo.m_strLoginID, _LoginInfo.m_strLoginPW, _serverInfo.m_strIP, _serverInfo.m_iPort, _LoginInfo.m_bConfigSave, _LoginInfo.m_bRegister);
		}
	}
	
	// 체인지 서버뷰어를 호출 했는지 
	private void ShowServerListDelay()
	{
		// Sets which panels are visible right away. The heavier rebuild runs later in
		// ShowServerList.
		if(fcUIManager.Instance.isChangeServerList == true){
			_container.SetActive(_Common_DragSelectServer, true);
			_container.SetActive(_Common_ServerSelectPanel, true);

			_container.SetActive(_Common_LastSelectPanel, false);
		} else {
			_container.SetActive(_Common_LastSelectPanel, true);
			
			_container.SetActive(_Common_DragSelectServer, false);
			_container.SetActive(_Common_ServerSelectPanel, false);
		}
		// 한번에 수행시 에러발생
		if (IsInvoking("ShowServerList"))
		{
			// Any pending rebuild is cancelled first, so that quick repeated calls lead to a
			// single ShowServerList run 0.1 seconds after the last call.
			CancelInvoke("ShowServerList");	
		}
		
		Invoke("ShowServerList", 0.1f);
	}
	
	public void ShowServerList()
	{
		// [마지막 서버 설정]
		if(fcUIManager.Instance.isChangeServerList == true)
		{
			_container.SetActive(_Common_DragSelectServer, true);
			_container.SetActive(_Common_ServerSelectPanel, true);
			
			_container.SetActive(_Common_LastSelectPanel, false);
			
			// Full mode rebuilds the list from nothing. With servers A, B and C and B saved as the
			// last server, the first loop adds B and selects it, and the second adds A and C,
			// giving the order B, A, C.
			_scServerDragPanel.AllDeleteItem(true);
			
			
			string last_serverName = fcUserConfig.Instance.LoadLastServerName();
			
			// 마지막 서버 리스트 업데이트.
			foreach(fcServerIP_Info info in fcResourceManager.Instance.p_listServerInfo)
			{
				if (info.m_strServerName == last_serverName)
				{
					fcServerInfo serverInfo = new fcServerInfo();
					serverInfo.m_strServerName = info.m_strServerName;
					serverInfo.m_strState = info.m_strServerState;
					serverInfo.m_strIP = info.m_strServerIP;
					serverInfo.m_iPort = info.m_iPort;
					_scServerDragPanel.AddDragItem(serverInfo);
					_serverInfo = serverInfo;
					break;
				}
			}

			// 서버 리스트 모두 추가
			foreach(fcServerIP_Info info in fcResourceManager.Instance.p_listServerInfo)
			{
				// 마지막으로 선택했던 서버는 무시.
				if (info.m_strServerName == last_serverName)
				{
					continue;
				}
				
				fcServerInfo serverInfo = new fcServerInfo();
				serverInfo.m_strServerName = info.m_strServerName;
				serverInfo.m_strState = info.m_strServerState;
				serverInfo.m_strIP = info.m_strServerIP;
				serverInfo.m_iPort = info.m_iPort;
				
				// A server is picked automatically only when the list has exactly one entry and
				// nothing is selected yet.
				if (_serverInfo == null && fcResourceManager.Instance.p_listServerInfo.Count == 1) {
					_serverInfo = serverInfo;
				}
				
				_scServerDragPanel.AddDragItem(serverInfo);
			}
			
			_scServerDragPanel.UpdateScrollDelay(0.1f, true);
			
			// 마지막 선택 서버 표시
			if (_serverInfo != null) {
				// Marks whichever server is current, whether it came from the saved name, an
				// earlier choice or the single-server default.
				_scServerDragPanel.OnSelectServer(_serverInfo.m_strServerName);
			}

			// 서버 패널 한 스크롤 길이 늘리기
			if( fcResourceManager.Instance.p_listServerInfo.Count > 2)
			{
				UIDraggableCamera dragScript = _scServerDragPanel.m_goDragCam.GetComponent<UIDraggableCamera>();
				if (dragScript != null)
				{
					dragScript.scale.y = 1.0f;
				}

			}
			
		}
		else{
			_container.SetActive(_Common_DragSelectServer, false);
			_container.SetActive(_Common_ServerSelectPanel, false);
			
			_container.SetActive(_Common_LastSelectPanel, true);
			_scServerDragPanel.AllDeleteItem(true);
			
			string strLastServerName = fcUserConfig.Instance.LoadLastServerName();
			if (strLastServerName.Length > 0) {
				fcServerIP_Info listServerInfo = fcResourceManager.Instance.p_listServerInfo.Find(delegate(fcServerIP_Info child) { return child.m_strServerName == strLastServerName; });
				
				if (listServerInfo != null) {
					// The fields are copied into the one reused _lastSelectedServerInfo object.
					// _serverInfo then refers to that same object, so later compact rebuilds
					// overwrite it in place.
					_lastSelectedServerInfo.m_strServerName = listServerInfo.m_strServerName;
					_lastSelectedServerInfo.m_strState = listServerInfo.m_strServerState;
					_lastSelectedServerInfo.m_strIP = listServerInfo.m_strServerIP;
					_lastSelectedServerInfo.m_iPort = listServerInfo.m_iPort;

					_serverInfo = _lastSelectedServerInfo;
				}
			}

			// Falls back to the first server only if nothing is selected. With an empty list and
			// no match, _serverInfo stays null, and IsSelectServer then asks the user to pick a
			// server.
			if (_serverInfo == null && fcResourceManager.Instance.p_listServerInfo.Count > 0) {
				fcServerIP_Info listServerInfo = fcResourceManager.Instance.p_listServerInfo[0];
				
				_lastSelectedServerInfo.m_strServerName = listServerInfo.m_strServerName;
				_lastSelectedServerInfo.m_strState = listServerInfo.m_strServerState;
				_lastSelectedServerInfo.m_strIP = listServerInfo.m_strServerIP;
				_lastSelectedServerInfo.m_iPort = listServerInfo.m_iPort;

				_serverInfo = _lastSelectedServerInfo;
			}

			// SetData runs even when nothing was found. In that case the item shows whatever
			// _lastSelectedServerInfo already held.
			_lastSelectedServerDragItem.SetData(_lastSelectedServerInfo);

			// 마지막 선택 서버 표시
			if (_serverInfo != null) {
				_lastSelectedServerDragItem.SelectServer(_serverInfo.m_strServerName);
			}
		}
	}
	
	/// <summary>
	/// Hides both list modes together, the full drag list and the single last-server panel.
	/// </summary>
	public void HideServerList() {
		_container.SetActive(_Common_DragSelectServer, false);
		_container.SetActive(_Common_ServerSelectPanel, false);
		
		_container.SetActive(_Common_LastSelectPanel, false);
	}
	
	protected override void _CloseScene() {
		_scServerDragPanel.OnCloseUI();
	}

	/// <summary>
	/// Used as a guard before a login or device change. When no server is chosen, it shows a prompt
	/// and returns false.
	/// </summary>
	public bool IsSelectServer() {
		if(_serverInfo == null) {
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Please_Select_Server"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
			
		return true;
	}
	
	/// <summary>
	/// Shows the terms panel and disables the option and device-change buttons while it is open.
	/// EnableUI turns them back on.
	/// </summary>
	public void ShowClause(fcE_MESSAGEBOX_TYPE eType, Callback cb) {
		_container.SetActive(_Common_ClauseUI, true);

		if (_curLogin.UseChangeDevice()) {
			_container.EnableObject(_Common_ChangeDeviceStart, false);
		}
		_container.EnableObject(_Common_OptinBtn, false);
		
		fcUIL_Clause scClause = _container.GetUIScript<fcUIL_Clause>(_Common_ClauseUI);
		if (scClause != null) {
			scClause.SetButtonType(eType, cb);
		}
		
		// [뉴 약관] 사이즈 변경에 대응
		GameObject goClause = GameObject.Find(_Common_ClauseUI);
		if(goClause != null) {
			// Each size script is run again so that the panel fits the current screen before the
			// camera rect is set.
			fcScreenRateSize[] fcScreenScript = goClause.GetComponentsInChildren<fcScreenRateSize>();
			foreach(fcScreenRateSize fcScript in fcScreenScript) {
				fcScript.Resize();
			}
			
			fcUIManager.Instance.SetCameraRect(goClause);
		}
	}
	
	public void ShowAccountCharacter(fcUIL_AccountCharacterData[] accountCharacterData) {
		// An empty array leaves the scene unchanged. Otherwise the data is stored before
		// switching, so that Show(true) has it to display.
		if(accountCharacterData.Length > 0) {
			_scAccountCharacter.setData(accountCharacterData);
			_ChangeScene((int)fcE_LOGIN_PART.AccountCharacter);
		}
	}
	
	/// <summary>
	/// Applies the full-screen size and gray tint again after a resolution change. It reuses the
	/// existing _goLoginBG rather than creating a new one.
	/// </summary>
	public void ResizeUI() {
		GameObject loginBG = fcUIManager.Instance.FindChild(gameObject, "LoginBG");
		if (loginBG != null) {
	
			UIWidget widget = _goLoginBG.GetComponent<UIWidget>();			
			// 스크린 사이즈로 와이드 셋팅
			if (widget != null) {
				widget.width = (int)fcUIManager.Instance.GetFullScreenSize().x;
				widget.height = (int)fcUIManager.Instance.GetFullScreenSize().y;
				_goLoginBG.transform.localScale = new Vector3(1f, 1f, 1f);
			}

			
			UITexture textur = _goLoginBG.GetComponent<UITexture>();
			if(textur != null){
				textur.color = Color.gray;
			}
		}
	}
}
