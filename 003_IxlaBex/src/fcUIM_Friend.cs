/*
 * Controls the friend screen. It registers itself as fcUIManager.m_FriendUI, finds the my-friends,
 * search and invite panels, and wires up the tab and invitation buttons. Each switch of part goes
 * through _ChangeScene, which first resets everything with SceneInit and then shows one part,
 * usually after asking the server for that list. Server requests for the friend list are limited
 * to one per five seconds, unless SetFlagRequestFriendList has marked the list as changed. Notify
 * shows or hides the badge on the receive tab from the player's notify bits.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Friend : fcUIScene {
	/// <summary>
	/// Seconds that must pass before opening the friend list asks the server again.
	/// </summary>
	const float			FRIENDLIST_UPDATE_TIME	= 5f;
	const string		_BtnList			= "BtnList";
	const string		_BtnTakeReq			= "BtnTakeReq";
	const string		_BtnGiveReq			= "BtnGiveReq";
	const string		_BtnListClose		= "ListPanelCloseButton";

	const string		_BtnFindFriend		= "BtnFindFriend";			//Çìµå¿¡¼­ ¹«¿¡ ¸®½ºÆ®·Î ¹Ù²ò°Å..

	const string		_BtnKatalkFriend	= "BtnKaTalkInvitation";
	const string		_BtnFacebookFriend	= "BtnFacebookInvitation";

	fcUIM_Friend_MyFriendPanel		_scMyFriendPanel;

	/// <summary>
	/// These getters pass straight through to the panels found in _Awake, so they depend on those
	/// lookups having succeeded.
	/// </summary>
	public fcUIM_Friend_MyFriendPanel p_scMyFriendPanel
	{
		get { return _scMyFriendPanel; }
	}

	public fcUIM_Friend_DragUIPanel p_scMyFriendList
	{
		get { return p_scMyFriendPanel.p_scFriendListPanel; }
	}
	
	public fcUIM_Friend_DragUIPanel p_scMyHonorFriendList
	{
		get { return p_scMyFriendPanel.p_scHonorFriendListPanel; }
	}

	fcUIM_Friend_SearchPanel		_scSearchPanel;
	public fcUIM_Friend_SearchPanel p_scSearchPanel
	{
		get { return _scSearchPanel; }
	}

	public fcUIM_Friend_Search_DragUIPanel p_scSearchList
	{
		get { return p_scSearchPanel.p_scSearchFriendListPanel; }
	}
	
	fcUIM_Friend_InviteUIPanel		_scInvitePanel;
	public fcUIM_Friend_InviteUIPanel p_scInvitePanel
	{
		get { return _scInvitePanel; }
	}

	public fcUIM_Friend_Invite_DragUIPanel p_scInviteList
	{
		get { return p_scInvitePanel.p_scInviteList; }
	}

	/// <summary>
	/// SearchFriendList is the starting value. _OnDisable sets Count so the next _ChangeScene call
	/// never matches the current part.
	/// </summary>
	fcE_FRIEND_PART					_eCurrentPart	= fcE_FRIEND_PART.SearchFriendList;
	GameObject						_goFacebookInvitation;
	GameObject						_goKatalkInvitation;

	UIToggle						_chkList;
	UIToggle						_chkReceive;
	UIToggle						_chkRequest;

	/// <summary>
	/// Realtime of the last friend-list request; 0 until the first one.
	/// </summary>
	float							_fTimeReqFriendList;
	/// <summary>
	/// Set by SetFlagRequestFriendList to force the next friend-list open to ask the server.
	/// </summary>
	bool 							_bRequestFriendList;

	override protected void _Awake() {
		fcUIManager.m_FriendUI = this;

		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Friend_MyFriendPanel>( this.gameObject, "UIM_FriendPanel", ref _scMyFriendPanel );

		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Friend_SearchPanel>( this.gameObject, "UIM_SearchFriendPanel", ref _scSearchPanel );

		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Friend_InviteUIPanel>( this.gameObject, "UIM_InviteFriendPanel", ref _scInvitePanel );

		// Each call returns the button object. The three list tabs keep their UIToggle so
		// _ChangeScene can highlight the active tab.
		GameObject goButton = fcUIEventButtonClick.AddCompoent(this.gameObject, _BtnList);
		_chkList = goButton.GetComponent<UIToggle>();
		fcSingleton<fcUIManager>.Instance.SetUILabel( goButton, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Friend_List" ) );

		goButton = fcUIEventButtonClick.AddCompoent(this.gameObject, _BtnTakeReq);
		_chkReceive = goButton.GetComponent<UIToggle>();
		fcSingleton<fcUIManager>.Instance.SetUILabel( goButton, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Friend_ReceiveList" ) );

		goButton = fcUIEventButtonClick.AddCompoent(this.gameObject, _BtnGiveReq);
		_chkRequest = goButton.GetComponent<UIToggle>();
		fcSingleton<fcUIManager>.Instance.SetUILabel( goButton, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Friend_RequestList" ) );

		goButton = fcUIEventButtonClick.AddCompoent(this.gameObject, _BtnFindFriend);
		fcSingleton<fcUIManager>.Instance.SetUILabel( goButton, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Friend_Search" ) );

		fcUIEventButtonClick.AddCompoent(this.gameObject, _BtnListClose);
		_goKatalkInvitation = fcUIEventButtonClick.AddCompoent(this.gameObject, _BtnKatalkFriend);
		_goFacebookInvitation = fcUIEventButtonClick.AddCompoent(this.gameObject, _BtnFacebookFriend);

		fcSingleton<fcUIManager>.Instance.SetUILabel( _goKatalkInvitation, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Friend_InviteList" ) );
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goFacebookInvitation, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Friend_InviteList" ) );
	}

	/// <summary>
	/// Hides all three panels and both invitation buttons and clears every tab toggle. _ChangeScene
	/// calls it before showing the new part.
	/// </summary>
	public void SceneInit() {
		p_scMyFriendPanel.Show(false, _eCurrentPart);
		p_scSearchPanel.Show(false);
		p_scInvitePanel.Show(false);

		fcSingleton<fcUIManager>.Instance.SetActive( _goKatalkInvitation, false );
		fcSingleton<fcUIManager>.Instance.SetActive( _goFacebookInvitation, false );

		_chkList.value			= false;
		_chkReceive.value		= false;
		_chkRequest.value		= false;
	}

	/// <summary>
	/// Count is set before SceneInit, so the friend panel is hidden with Count and the next
	/// _ChangeScene runs in full.
	/// </summary>
	override protected void _OnDisable() {
		_eCurrentPart	= fcE_FRIEND_PART.Count;
		SceneInit();
	}

	override protected void _ChangeScene(int iPart) {
		fcE_FRIEND_PART eFriendPart = (fcE_FRIEND_PART)iPart;
		
		// Asking for the part already shown does nothing, so no request is repeated.
		if ( _eCurrentPart == eFriendPart)
			return;
		
		SceneInit();
		
		InvitationButton();
		
		fcUIManager.m_ChatUI.ShowChattingButton(true);
		
		switch ( eFriendPart ) {
		case fcE_FRIEND_PART.FriendList:
			{
				p_scMyFriendPanel.Show(true, eFriendPart);
				
				float fCurTime	= Time.realtimeSinceStartup;
				float fDiffTime	= fCurTime - _fTimeReqFriendList;
				
				// fDiffTime equals fCurTime only while _fTimeReqFriendList is still 0, meaning no
				// request yet. Example: last request at 10.0 s, now 13.0 s gives a difference of
				// 3, so the cached list is redrawn. At 16.0 s the difference is 6, over 5, so a
				// new request is sent.
				if ( _bRequestFriendList || fDiffTime == fCurTime || fDiffTime > FRIENDLIST_UPDATE_TIME ) { 
					_bRequestFriendList 	= false;
					_fTimeReqFriendList		= fCurTime;
					fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_GetFriendListReq();
				}
				else
				{
					p_scMyFriendPanel.UpdateFriendList(fcE_FRIEND_PART.FriendList);
					p_scMyFriendPanel.UpdateHonorAllExchangeStatus();
				}
				
				_chkList.value	= true;
				
				break;
			}
		case fcE_FRIEND_PART.ReceiveList:
			{
				p_scMyFriendPanel.Show(true, eFriendPart);
				
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_GetBuddyReceiveListReq();
				
				_chkReceive.value	= true;
				
				// Opening the receive list clears the Friend notify bit, and Notify refreshes the
				// badge at once.
				fcSingleton<fcPlayerInfo>.Instance.SetNotify( fcE_NOTIFYUI.Friend, false );
				Notify();
				break;
			}
		case fcE_FRIEND_PART.RequestList:
			{
				p_scMyFriendPanel.Show(true, eFriendPart);
				
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_GetBuddyRequestListReq();
				
				_chkRequest.value	= true;
				break;
			}
		case fcE_FRIEND_PART.SearchFriendList:
			{
				p_scSearchPanel.Show( true );
				p_scSearchPanel.UpdateFriendList( fcE_FRIEND_PART.RecommendFriendList );

				// Ã¤ÆÃ Å¬¸¯ ´ÙÀÌ¾î·Î±× ¶§¹®¿¡ Ä£±¸ Ãß°¡ Ã¢¿¡¼­ Ã¤ÆÃ ¹öÆ° °¨Ãã
                fcUIManager.m_ChatUI.ShowChattingButton(false);
				break;
			}
		case fcE_FRIEND_PART.ExternFriendList:
			{
				// Only the Kakao service opens the invite panel and requests outside friends. The
				// GLOBAL service shows no panel here.
				switch ( fcGameServiceInfo.SERVICE_TYPE ) {
				case fcE_SERVICE_TYPE.KAKAO:
					p_scInvitePanel.Show( true );
					p_scInvitePanel.RequestExternFriend();
					break;
				case fcE_SERVICE_TYPE.GLOBAL: 
					break;
				}

				// Ã¤ÆÃ Å¬¸¯ ´ÙÀÌ¾î·Î±× ¶§¹®¿¡ Ä£±¸ Ãß°¡ Ã¢¿¡¼­ Ã¤ÆÃ ¹öÆ° °¨Ãã
				fcUIManager.m_ChatUI.ShowChattingButton(false);
				break;
			}
		default:
			break;
		}
		
		// The part is recorded only after the switch, so a same-part check during this call still
		// sees the old part.
		Notify();
		_eCurrentPart	= eFriendPart;
	}

	/// <summary>
	/// Kakao shows only the KakaoTalk button and GLOBAL shows only the Facebook button; any other
	/// service hides both.
	/// </summary>
	void InvitationButton() {
		fcSingleton<fcUIManager>.Instance.SetActive( _goKatalkInvitation, fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.KAKAO );
		fcSingleton<fcUIManager>.Instance.SetActive( _goFacebookInvitation, fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.GLOBAL );
	}

	/// <summary>
	/// Looks up the "Notify" sprite under the receive toggle on each call. It is enabled when the
	/// Friend bit is set in p_iUINotify; the AND result is non-zero only if that bit is on.
	/// </summary>
	void Notify() {
		UISprite	spNotify = null;

		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( _chkReceive.gameObject, "Notify", ref spNotify );
		spNotify.enabled		= ((fcSingleton<fcPlayerInfo>.Instance.p_iUINotify & (int)fcE_NOTIFYUI.Friend) > 0);
	}
	
	void Event_Click(string strName) {
		if ( strName == _BtnList ) { _ChangeScene((int)fcE_FRIEND_PART.FriendList); }
		else if ( strName == _BtnTakeReq ) { _ChangeScene((int)fcE_FRIEND_PART.ReceiveList); }
		else if ( strName == _BtnGiveReq ) { _ChangeScene((int)fcE_FRIEND_PART.RequestList); }
		else if ( strName == _BtnFindFriend ) { _ChangeScene((int)fcE_FRIEND_PART.SearchFriendList); }
		else if ( strName == _BtnListClose ) {
			// The close button returns to the Visit main screen when the visit UI is in friend
			// mode, and to the Shop hero category otherwise.
			if ( fcUIManager.m_VisitUI.p_bFriendMode == true )
				fcSingleton<fcUIManager>.Instance.ChangeScene( (int)fcE_UI_TYPE.Visit, (int)fcE_VIST_PART.Main );
			else
				fcSingleton<fcUIManager>.Instance.ChangeScene( (int)fcE_UI_TYPE.Shop, (int)fcE_SHOPITEM_CATEGORY.Hero );
		}
		else if ( strName == _BtnKatalkFriend || strName == _BtnFacebookFriend ) {
			// A guest login gets an OK/Cancel box asking to upgrade the account, and the answer
			// goes to _UpgradeFbAccount. Other logins open the outside-friend part.
			if ( fcSingleton<fcPlayerInfo>.Instance.m_bGlobalGuestLogin ) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("FB_Upgrade_Account"), fcE_MESSAGEBOX_TYPE.OKCANCEL, _UpgradeFbAccount );
			}
			else {
				_ChangeScene( (int)fcE_FRIEND_PART.ExternFriendList );
			}
		}
	}
	
	/// <summary>
	/// Hides the my-friends and search panels with the part last shown.
	/// </summary>
	override protected void _CloseScene() {
		p_scMyFriendPanel.Show(false, _eCurrentPart);
		p_scSearchPanel.Show( false );
	}

	//
	// Methods
	//
	void _UpgradeFbAccount(fcE_MESSAGEBOX_CONFIRM_TYPE eType) {
		// Only OK starts the account upgrade; any other answer does nothing.
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
			fcFacebookManager.Instance.RequestUpgradeFbAccount();
		}
	}

	/// <summary>
	///	@Friend List 갱신
	/// 친구가 추가/삭제/상태변경/닉네임변경 시 리스트 갱신.
	/// </summary>
	/// <param name="ePart"></param>
	public void UpdateFriendList( fcE_FRIEND_PART ePart ) {
		// Both panels get the update. The honor exchange status is refreshed only for FriendList.
		p_scMyFriendPanel.UpdateFriendList( ePart );
		p_scSearchPanel.UpdateFriendList( ePart );

		if ( ePart == fcE_FRIEND_PART.FriendList ) {
			p_scMyFriendPanel.UpdateHonorAllExchangeStatus();
		}
	}

	/// <summary>
	///	@Set Flag Request FriendList
	///	친구 명예 포인트 받기/보내기 상황으로 친구 명예포인트 리스트가 변경될 경우,
	///	명예 상태에 따른 친구 목록 리스트가 정렬되기 때문에, 변경이 된 상태를 Flag로 변경.
	///  - 이벤트 명 : Receive, NonReceive, WaitSend, NonSend...
	/// </summary>
	public void SetFlagRequestFriendList() {
		// The next FriendList open clears this flag and asks the server even inside the
		// five-second window.
		_bRequestFriendList = true;
	}
}
