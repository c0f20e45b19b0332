/*
 *  fcUIM_Faq.cs
 *  실행, 이벤트 팝업
 */

using UnityEngine;
using System.Collections;

/// <summary>
/// A popup with two halves: a notice text and a list of game events. Show picks which half is
/// visible. The notice text can be downloaded again from the web. The event half sorts event
/// descriptions into up to three toggle buttons, and a scrollable text panel shows the chosen
/// button's text.
/// </summary>
public class fcUIM_FAQ : MonoBehaviour {

	const string					_OKButton		= "OKButton";

	GameObject						_DragNotice;
	UILabel							_lbContent;
	/// <summary>
	/// Realtime at which the last notice download began. It starts at 0, so a Show in the first 60
	/// seconds of runtime starts no download, because realtimeSinceStartup minus 0 is not yet over
	/// 60.
	/// </summary>
	float							_fDownTime;

	//Event
	const int						BUTTON_COUNT	= 3;
	const string					MISSION_BUTTON	= "Btn_MissionEvent";
	const string					PLAY_BUTTON		= "Btn_PlayBonus";
	const string					PAYMENT_BUTTON	= "Btn_PurchaseBonus";
	
	/// <summary>
	/// SetEventContent indexes this array with the integer value of the event type, so entries must
	/// stay in the same order as those values.
	/// </summary>
	string[]						SPRITE_ICON_NAME  = { "UI_MissionBonus", "UI_PlayBonus", "UI_PurchaseBonus" };

	/// <summary>
	/// Slots are filled in order among the categories that have text, not by fixed category. If
	/// Mission has no text, slot 0 holds Play.
	/// </summary>
	UIToggle[]						_btEventButtonArray	= new UIToggle[BUTTON_COUNT];
	UITextList						_tlEventContent		= null;
	GameObject						_goEventPanel		= null;

	GameObject						_goEventCategoryBG  = null;
	GameObject						_goEvemtTextBG		= null;
	UIScrollBar						_scrollBar			= null;
	
	GameObject						_goDragFAQPanel;
	UILabel							_lblFAQPanelText;
	GameObject						_goDragFAQPanelStartPos;
	BoxCollider						_DragFAQTextBoxCollider;
	Camera							_DragFAQPanelCamera;
	
	/// <summary>
	/// Event_Count means no category is on screen. ShowEventByCatogory returns early when asked for
	/// the category already shown, so resetting to this value makes the next request redraw.
	/// </summary>
	fcE_EVENT_TYPE					_eEventType			= fcE_EVENT_TYPE.Event_Count;
	fcE_POPUPTYPE					_eType;
	
	string							_strEventDesc_MapMission			= string.Empty;
	string							_strEventDesc_MapRandomChance		= string.Empty;
	string							_strEventDesc_NoCondition			= string.Empty;
	string							_strEventDesc_HeroGradeLessEqual	= string.Empty;
	string							_strEventDesc_HeroGradeMap			= string.Empty;
	string							_strEventDesc_CashShopFirstBuy		= string.Empty;
	string							_strEventDesc_CashShopSetCountBuy	= string.Empty;
	string							_strEventDesc_CashShopKeepBuy		= string.Empty;

	/// <summary>
	/// One description per button slot, written by SetEventContent under the slot index.
	/// </summary>
	string[]						_strEventDesc						= new string[BUTTON_COUNT];
	
	/////////////////////////////////// 

	void Awake() {
		GameObject goOK = fcUIEventButtonClick.AddCompoent(this.gameObject, _OKButton);
		fcSingleton<fcUIManager>.Instance.SetUILabel( goOK, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Message_OK" ) );
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Name", fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Main_Notice" ) );

		// Sets this popup's panel sorting order to 1, so it orders above panels that keep a lower
		// value.
		UIPanel panel = this.gameObject.GetComponent<UIPanel>();

		if ( panel != null)
			panel.sortingOrder = 1;

		// Notice
		_DragNotice	= GameObject.Find( "DragNotice" );

		// Returning here leaves every later field unassigned. ShowNotice and ShowEvent use those
		// fields without checks, so DragNotice, EventPanel and DragFAQPanel must exist in the
		// scene.
		if ( _DragNotice == null ) {
			fcDebug.LogError( "Failed find DragNotice!" );
			return;
		}

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( _DragNotice, "Label", ref _lbContent );
		_DragNotice.SetActive( false );

		// Shows the cached notice text at once, passed through GetEmoticon, before any new
		// download.
		if( _lbContent != null)
			_lbContent.text	= fcSingleton<fcUIManager>.Instance.GetEmoticon( fcSingleton<fcResourceManager>.Instance.p_strNotice );

		// Event
		_goEventPanel	= fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "EventPanel" );

		if ( _goEventPanel == null ) {

			fcDebug.LogError( "Failed find EventPanel" );
			return;
		}

		_goDragFAQPanel	= GameObject.Find( "DragFAQPanel" );

		if ( _goDragFAQPanel == null )		{
			fcDebug.LogError( "Failed find DragFAQPanel" );
			return;
		}

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( _goDragFAQPanel, "Label", ref _lblFAQPanelText );
		_goDragFAQPanel.SetActive( false );

		if ( _lblFAQPanelText != null )
			_lblFAQPanelText.text	= string.Empty;

		_goDragFAQPanelStartPos			= fcSingleton<fcUIManager>.Instance.FindChild(_goDragFAQPanel, "CameraPos");
		fcSingleton<fcUIManager>.Instance.FindComponent<Camera>( _goDragFAQPanel, "DragCam", ref _DragFAQPanelCamera );
        // The drag camera starts at the panel's own position. ShowEventByCatogory later moves it
        // to CameraPos each time a category is chosen.
        _DragFAQPanelCamera.transform.position = _goDragFAQPanel.transform.position;

		fcSingleton<fcUIManager>.Instance.FindComponent<BoxCollider>( _goDragFAQPanel, "Text", ref _DragFAQTextBoxCollider );

		panel = _goEventPanel.GetComponent<UIPanel>();

		if ( panel != null )
			panel.sortingOrder = 1;

		// GameObject.Find only returns active objects, so both backgrounds must be active when the
		// scene starts. They are hidden here and turned on again by ShowEvent.
		_goEventCategoryBG	= GameObject.Find( "CategoryBG" );
		_goEventCategoryBG.SetActive( false );

		_goEvemtTextBG		= GameObject.Find( "EventTextBG" );
		_goEvemtTextBG.SetActive( false );

		// This order fixes which toggle is slot 0, 1 and 2. SetEventContent later relabels each
		// slot for whichever category lands in it.
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>( this.gameObject, MISSION_BUTTON, ref _btEventButtonArray[0] );
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>( this.gameObject, PLAY_BUTTON, ref _btEventButtonArray[1] );
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>( this.gameObject, PAYMENT_BUTTON, ref _btEventButtonArray[2] );
		
		fcUIEventButtonClick.AddCompoent(this.gameObject, MISSION_BUTTON);
		fcUIEventButtonClick.AddCompoent(this.gameObject, PLAY_BUTTON);
		fcUIEventButtonClick.AddCompoent(this.gameObject, PAYMENT_BUTTON);

		fcSingleton<fcUIManager>.Instance.FindComponent<UITextList>(this.gameObject, "EventText", ref _tlEventContent );
		
		if(_tlEventContent != null)
			fcSingleton<fcUIManager>.Instance.SetActive(_tlEventContent.gameObject, false);

		fcSingleton<fcUIManager>.Instance.FindComponent<UIScrollBar>(this.gameObject, "Scroll Bar", ref _scrollBar );

		if ( _scrollBar != null )
			fcSingleton<fcUIManager>.Instance.SetActive( _scrollBar.gameObject, false );
		
		// The event panel is hidden only after every lookup above has run.
		_goEventPanel.SetActive( false );

		// default
		_eType		= fcE_POPUPTYPE.Notice;	
	}
	
	/// <summary>
	/// The chat button is hidden while the popup is open. The half not asked for is always hidden
	/// first.
	/// </summary>
	public void Show( bool bShow, fcE_POPUPTYPE eType = fcE_POPUPTYPE.Notice ) {
		fcUIManager.m_ChatUI.ShowChattingButton(!bShow);

		fcSingleton<fcUIManager>.Instance.SetActive( this.gameObject, bShow );

		// Order matters for the title: both helpers set the "Name" label, and the second call
		// wins. With Notice, ShowNotice runs last and leaves the notice title. With any other
		// type, ShowEvent runs last and leaves the event title.
		if ( eType == fcE_POPUPTYPE.Notice ) {
			ShowEvent( false );
			ShowNotice( bShow );
		} else {
			ShowNotice( false );
			ShowEvent( bShow);
		}
	}
	
	/// <summary>
	/// Sets the event title even when hiding, and Show relies on call order to fix the title. When
	/// shown, it fetches every description, fills slots for the non-empty categories and hides the
	/// rest. When hidden, it clears all text and button state.
	/// </summary>
	void ShowEvent( bool bShow ) {
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Name", fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Main_Event" ) );
		
		_goEventCategoryBG.SetActive( bShow );
		_goEvemtTextBG.SetActive( bShow );

		if ( bShow ) {

			int iActiveButtonCount = 0;

			// 1. 우선 각 타입별 이벤트 설명을 모두 받아온다.
			_strEventDesc_MapMission			= fcSingleton<fcGameEventManager>.Instance.GetEventDescByEventCategory( fcE_GAME_EVENT_CATEGORY_TYPE.MAP_MISSION );
			_strEventDesc_MapRandomChance		= fcSingleton<fcGameEventManager>.Instance.GetEventDescByEventCategory( fcE_GAME_EVENT_CATEGORY_TYPE.MAP_RANDOM_CHANCE );
			_strEventDesc_NoCondition			= fcSingleton<fcGameEventManager>.Instance.GetEventDescByEventCategory( fcE_GAME_EVENT_CATEGORY_TYPE.NO_CONDITION );
			_strEventDesc_HeroGradeLessEqual	= fcSingleton<fcGameEventManager>.Instance.GetEventDescByEventCategory( fcE_GAME_EVENT_CATEGORY_TYPE.HERO_GRADE_LESS_EQUAL );
			_strEventDesc_HeroGradeMap			= fcSingleton<fcGameEventManager>.Instance.GetEventDescByEventCategory( fcE_GAME_EVENT_CATEGORY_TYPE.HERO_GRADE_MAP );
			_strEventDesc_CashShopFirstBuy		= fcSingleton<fcGameEventManager>.Instance.GetEventDescByCaratBuy( fcE_ShopEventSetType.SET_FIRST_BUY );
			_strEventDesc_CashShopSetCountBuy	= fcSingleton<fcGameEventManager>.Instance.GetEventDescByCaratBuy( fcE_ShopEventSetType.SET_COUNT );
			_strEventDesc_CashShopKeepBuy		=fcSingleton<fcGameEventManager>.Instance.GetEventDescByCaratBuy( fcE_ShopEventSetType.SET_KEEP );

			_goEventPanel.SetActive( true );

			// A summed length above zero means at least one part is non-empty. Mission covers map
			// mission and random chance. Play covers no condition and the two hero-grade texts.
			// Payment covers the three cash-shop buy texts. Example: if only the Play texts are
			// non-empty, Play takes slot 0 and the count becomes 1.
			if ( _strEventDesc_MapMission.Length + _strEventDesc_MapRandomChance.Length > 0 )
			{
				SetEventContent( iActiveButtonCount, fcE_EVENT_TYPE.Event_Mission );
				++iActiveButtonCount;
			}

			if ( _strEventDesc_NoCondition.Length + _strEventDesc_HeroGradeLessEqual.Length + _strEventDesc_HeroGradeMap.Length > 0 )
			{
				SetEventContent( iActiveButtonCount, fcE_EVENT_TYPE.Event_Play );
				++iActiveButtonCount;
			}

			if ( _strEventDesc_CashShopFirstBuy.Length + _strEventDesc_CashShopSetCountBuy.Length + _strEventDesc_CashShopKeepBuy.Length > 0 )
			{
				SetEventContent( iActiveButtonCount, fcE_EVENT_TYPE.Event_Payment );
				++iActiveButtonCount;
			}

			// Hides the unused slots and clears their text. With a count of 1, slots 1 and 2 are
			// hidden.
			for( int i = iActiveButtonCount; i < BUTTON_COUNT; ++i ){
				fcSingleton<fcUIManager>.Instance.SetActive( _btEventButtonArray[i].gameObject, false );
				_strEventDesc[i]	= string.Empty;
			}

			// Switches on the first slot's toggle and requests the Mission category.
			if ( iActiveButtonCount > 0 ){
				_btEventButtonArray[0].value	= true;
				ShowEventByCatogory( fcE_EVENT_TYPE.Event_Mission );
			}
		}
		else
		{
			_strEventDesc_MapMission				= string.Empty;
			_strEventDesc_MapRandomChance		= string.Empty;
			_strEventDesc_NoCondition			= string.Empty;
			_strEventDesc_HeroGradeLessEqual	= string.Empty;
			_strEventDesc_HeroGradeMap			= string.Empty;
			_strEventDesc_CashShopFirstBuy		= string.Empty;
			_strEventDesc_CashShopSetCountBuy	= string.Empty;
			_strEventDesc_CashShopKeepBuy		= string.Empty;
			
			// The if test uses Unity's object-to-bool conversion, which is false for a missing or
			// destroyed toggle.
			for ( int i = 0; i < BUTTON_COUNT; ++i ){
				_strEventDesc[i]	= string.Empty;
				if ( _btEventButtonArray[i] )
					fcSingleton<fcUIManager>.Instance.SetActive( _btEventButtonArray[i].gameObject, false );
			}

			// Resetting the shown category here makes the next ShowEvent(true) redraw instead of
			// hitting the same-category early return.
			_eEventType	= fcE_EVENT_TYPE.Event_Count;

			_goEventPanel.SetActive( false );
			_goDragFAQPanel.SetActive( false );
		}
	}

	/// <summary>
	/// Turns on the slot's button and looks up its label text with the key "UI_Label_" plus the
	/// enum name; Event_Play gives "UI_Label_Event_Play". It picks the icon by the enum's integer
	/// value and stores the combined description in the slot. A missing button, label or icon is
	/// only logged.
	/// </summary>
	void SetEventContent( int buttonIndex, fcE_EVENT_TYPE eEventType ) {
		
		UILabel		lbText	= null;
		UISprite	spIcon	= null;
		int iArrayIndex		= (int)eEventType;

		if ( _btEventButtonArray[buttonIndex] != null )
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _btEventButtonArray[buttonIndex].gameObject, true );
			
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( _btEventButtonArray[buttonIndex].gameObject, "Text", ref lbText );
			if( lbText ) {
				lbText.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Label_" + eEventType.ToString() );
			}
			else {
				fcDebug.Log( "[fcUIM_FAQ] SetEventContent event button lbText is null" + buttonIndex );
			}
			
			fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( _btEventButtonArray[buttonIndex].gameObject, "Icon", ref spIcon );
			if( spIcon ) {
				spIcon.spriteName = SPRITE_ICON_NAME[iArrayIndex];
			}
			else {
				fcDebug.Log( "[fcUIM_FAQ] SetEventContent event button spIcon is null" + buttonIndex );
			}
			
			_strEventDesc[buttonIndex] = GetEventDescByCategory( eEventType );
		}
		else
		{
			fcDebug.Log( "[fcUIM_FAQ] SetEventContent event button is null" + buttonIndex );
		}
	}

	/// <summary>
	/// Does nothing if this category is already shown. Otherwise it reveals the drag panel and puts
	/// the camera back at CameraPos, so the text view starts from its set position. It then fills
	/// the label and sizes the collider to the label.
	/// </summary>
	void ShowEventByCatogory( fcE_EVENT_TYPE eEventType ) {

		if ( _eEventType == eEventType ) return;
		_eEventType = eEventType;

		_goDragFAQPanel.SetActive( true );

		_DragFAQPanelCamera.transform.position	= _goDragFAQPanelStartPos.transform.position;

		_lblFAQPanelText.text					= _strEventDesc[(int)eEventType];
		_DragFAQTextBoxCollider.size			= new Vector3(_lblFAQPanelText.width, _lblFAQPanelText.height, 0);
		// Centring at minus half the height makes the box span local y 0 down to minus the height.
		// A label 400 high gives centre -200 and size 400, covering -400 to 0.
		_DragFAQTextBoxCollider.center			= new Vector3(_DragFAQTextBoxCollider.center.x, -_lblFAQPanelText.height/2f, 0);
	}

	/// <summary>
	/// Joins Mission and Play parts through MakeContent, with newlines. Payment parts are joined
	/// with no separator. Any other value returns an empty string.
	/// </summary>
	string GetEventDescByCategory( fcE_EVENT_TYPE eEventType ) {
		string strDesc = string.Empty;

		switch ( eEventType )
		{
			case fcE_EVENT_TYPE.Event_Mission:
				MakeContent( ref strDesc, _strEventDesc_MapMission );
				MakeContent( ref strDesc, _strEventDesc_MapRandomChance );
				break;
			case fcE_EVENT_TYPE.Event_Play:
				MakeContent( ref strDesc, _strEventDesc_NoCondition );
				MakeContent( ref strDesc, _strEventDesc_HeroGradeLessEqual );
				MakeContent( ref strDesc, _strEventDesc_HeroGradeMap );
				break;
			case fcE_EVENT_TYPE.Event_Payment:
				strDesc = _strEventDesc_CashShopFirstBuy 
						+ _strEventDesc_CashShopSetCountBuy 
						+ _strEventDesc_CashShopKeepBuy;
				break;
		}

		return strDesc;
	}

	/// <summary>
	/// Examples: "" plus "B" gives "B"; "A" plus "B" gives "A\nB"; "A" plus "" gives "A\n", because
	/// the newline depends only on the text already gathered.
	/// </summary>
	private void MakeContent( ref string originalDesc, string addDesc )
	{
		if ( originalDesc.Length > 0 ) {
			originalDesc += "\n";
			originalDesc += addDesc;
		}
		else
			originalDesc = addDesc;
	}

	void ShowNotice( bool bShow ) {
		// With no notice text the whole popup is closed when the notice is asked to show; hidden for
		// the events, the notice leaves the popup open.
		if ( fcSingleton<fcResourceManager>.Instance.p_strNotice.Length == 0 ) {
			if ( bShow )
				fcSingleton<fcUIManager>.Instance.SetActive( this.gameObject, false );
			_DragNotice.SetActive( false );
			return;
		}

		_DragNotice.SetActive( bShow );

		if ( bShow ) {
			// Downloads the notice at most once per 60 seconds of realtime. The timestamp is
			// stored before the coroutine starts, so repeated Show calls in that minute start no
			// second download. Shown at 100 s, a download starts; at 130 s, none; at 161 s,
			// another.
			if ( Time.realtimeSinceStartup - _fDownTime > 60 ) {
				_fDownTime = Time.realtimeSinceStartup;
				StartCoroutine( _DownNotice() );
			}
		}

		// Sets the notice title even when bShow is false. When Show opens the event half,
		// ShowEvent runs afterwards and replaces it.
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Name", fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Main_Notice" ) );
	}

	/// <summary>
	/// Requests WEB_URL plus the notice name and waits for the response. It stores the text in the
	/// resource manager, where ShowNotice's empty check and Awake read it, then refreshes the
	/// label.
	/// </summary>
	IEnumerator _DownNotice() {
		// 1. 접속		
		WWW wwwNotice   = new WWW( fcResourceManager.WEB_URL + fcSingleton<fcResourceManager>.Instance.p_strNoticeName );
		yield return wwwNotice;
		
		fcSingleton<fcResourceManager>.Instance.p_strNotice = wwwNotice.text;
		_lbContent.text = fcSingleton<fcUIManager>.Instance.GetEmoticon( fcSingleton<fcResourceManager>.Instance.p_strNotice ); 
	}

	/// <summary>
	/// Button names arrive from the click components added in Awake. OK calls Show(false, Notice),
	/// which hides both halves and shows the chat button again.
	/// </summary>
	void Event_Click( string strName ) {
		if ( strName ==  _OKButton )        { Show( false, fcE_POPUPTYPE.Notice );}
		/////////////////////////////////////////////////////////////////////
		else if( strName == MISSION_BUTTON ) { ShowEventByCatogory( fcE_EVENT_TYPE.Event_Mission ); }
		else if( strName == PLAY_BUTTON)     { ShowEventByCatogory( fcE_EVENT_TYPE.Event_Play ); }
		else if( strName == PAYMENT_BUTTON ) { ShowEventByCatogory( fcE_EVENT_TYPE.Event_Payment ); }
	}
}
