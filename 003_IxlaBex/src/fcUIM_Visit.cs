/*
 * Runs the screen shown while visiting another player. GoToVisit records the friend and sends a
 * visit request. SetVisitAck switches to ChangeScene(5, 0), turns on friend mode and shows the
 * visit panel, and CloseVisitUI reverses this, returning according to fcUIManager.m_iPrevUI.
 * _ChangeScene handles two parts: part 0 shows the navigation buttons with hero picking on, and
 * part 1 hides them, shows a processing box and requests the friend's hero list. AddHeroList only
 * closes that box, and Event_Click maps button object names to actions.
 */
using UnityEngine;

public class fcUIM_Visit : fcUIScene
{
	/// <summary>
	/// Each name string is passed to fcUIEventButtonClick.AddCompoent in _Awake and compared in
	/// Event_Click, so one value serves both.
	/// </summary>
	private string			_strBackMain							= "BackMain";
	private GameObject 		_goBtnBackMain							= null;
	
	private string			_strMainBtnHero							= "MainBtnHero";
	private GameObject 		_goBtnMainHero							= null;

	private string			_strMainBtnPost							= "MainBtnPost";
	private GameObject 		_goBtnPost								= null;
	
	private string			_strMainBtnFriend						= "MainBtnFriend";
	private GameObject 		_goBtnFriend							= null;
	
	private string			_strMainBtnOption						= "MainBtnOption";
	private GameObject 		_goBtnOption							= null;
	
	private bool		 	_bFriendMode							= false;
	private fcUIM_Friend_FriendInfoData _dataVisit					= null;
	
	private GameObject 		_HeroListDraggableUI					= null;
	private fcUIM_Hero_DragUIPanel_New	_scHeroListDragPanel			= null;
	private fcUIM_Vist_HeroPanel	_VistHeroPanel							= null;
	public fcUIM_Hero_DragUIPanel_New p_scHeroListDragPanel { get { return _scHeroListDragPanel; } }
	public fcUIM_Vist_HeroPanel p_VistHeroPanel { get { return _VistHeroPanel; } }

	public string 			m_strVisitFriendName					= string.Empty;
	public int[] 			m_iDeckInfo								= new int[5];

	public bool p_bFriendMode
	{
		get { return _bFriendMode; }
	}
	
	public fcUIM_Friend_FriendInfoData p_dataVisit
	{
		get { return _dataVisit; }
	}	

	/// <summary>
	/// Registers this instance as fcUIManager.m_VisitUI before any lookups, so other code reaches
	/// the visit screen through that static.
	/// </summary>
	protected override void _Awake ()
	{	
		fcUIManager.m_VisitUI = this;
		// The visited player's hero list and its page panel
		_HeroListDraggableUI = GameObject.Find("DragVistHeroList");
		// GameObject.Find returns null for inactive objects, so DragVistHeroList must be active
		// when this runs.
		fcUIManager.Instance.FindComponent<fcUIM_Hero_DragUIPanel_New>(_HeroListDraggableUI, "DragUIPanel", ref _scHeroListDragPanel);
		fcUIManager.Instance.FindComponent<fcUIM_Vist_HeroPanel>("VistHeroPanel", ref _VistHeroPanel, true);
		_goBtnBackMain	= fcUIEventButtonClick.AddCompoent(gameObject, _strBackMain, true);
		_goBtnMainHero	= fcUIEventButtonClick.AddCompoent(gameObject, _strMainBtnHero, true);
		_goBtnPost		= fcUIEventButtonClick.AddCompoent(gameObject, _strMainBtnPost, true);
		_goBtnFriend	= fcUIEventButtonClick.AddCompoent(gameObject, _strMainBtnFriend, true);
		_goBtnOption	= fcUIEventButtonClick.AddCompoent(gameObject, _strMainBtnOption, true);

		fcUIManager.Instance.SetUILabel(_goBtnBackMain,	fcGameText.Instance.GetText("UI_Label_Mission_Home"));	
		fcUIManager.Instance.SetUILabel(_goBtnMainHero,	fcGameText.Instance.GetText("UI_Label_Friend_Hero"));	
		fcUIManager.Instance.SetUILabel(_goBtnPost,		fcGameText.Instance.GetText("UI_Label_Friend_Guestbook"));	
		fcUIManager.Instance.SetUILabel(_goBtnFriend,	fcGameText.Instance.GetText("UI_Label_Main_Friend"));	
		fcUIManager.Instance.SetUILabel(_goBtnOption,	fcGameText.Instance.GetText("UI_Label_Main_Option"));	
	}

	/// <summary>
	/// Always hides the hero list and clears fcFriendManager's cached hero list first; iPart values
	/// other than 0 and 1 do only that.
	/// </summary>
	protected override void _ChangeScene( int iPart )
	{
		fcUIManager.Instance.SetActive(_HeroListDraggableUI, false);
		
		fcFriendManager.Instance.m_HaveHeroList.Clear();
		
		if(iPart == 0)
		{
			fcMainSceneManager.Instance.p_bPickHero = true;
			SetShowbuttons(true);
		}
		else if(iPart == 1)
		{		
			fcMainSceneManager.Instance.p_bPickHero = false;
			SetShowbuttons(false);
			
			// A processing box with no buttons (NONE) is shown while the buddy hero list is
			// requested.
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Processing"), fcE_MESSAGEBOX_TYPE.NONE, null, 5.0f, false);
	
			fcNetManager.Instance.m_PacketHandler_Friend.Packet_GetBuddyHeroListReq();		
		}
	}
	
	public void AddHeroList()
	{
		fcUIManager.Instance.CloseMessageBox();
	}
	
	/// <summary>
	/// Shows or hides the back, guestbook, friend and option buttons together.
	/// </summary>
	private void SetShowbuttons( bool bShow )
	{
		fcUIManager.Instance.SetActive(_goBtnBackMain, bShow);
		fcUIManager.Instance.SetActive(_goBtnPost, bShow);
		fcUIManager.Instance.SetActive(_goBtnFriend, bShow);
		fcUIManager.Instance.SetActive(_goBtnOption, bShow);
        // On the LORDATO service the hero button stays hidden whatever bShow is.
        if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.LORDATO)
            fcUIManager.Instance.SetActive(_goBtnMainHero, false);
        else
            fcUIManager.Instance.SetActive(_goBtnMainHero, bShow);
	}

	/// <summary>
	/// Names that match no button are ignored.
	/// </summary>
	private void Event_Click( string strObjectName )
	{
		if(_strBackMain == strObjectName)
		{
            // Closes the visit first, then restores the player's hero through AddInfoPlayerHero
            // and flags the main hero for reload.
            CloseVisitUI();
			fcMainSceneManager.Instance.AddInfoPlayerHero();
			fcMainSceneManager.Instance.p_bReloadMainHero = true;
		}
		else if(_strMainBtnHero == strObjectName)
		{
			fcUIManager.Instance.ChangeScene(5, 1);
		}
		else if(_strMainBtnPost == strObjectName)
		{
			// Opens ChangeScene(4, 0) after 0.3 seconds via Invoke; the string must match the
			// OpenHeroList method name.
			Invoke("OpenHeroList", 0.3f);
		}
		else if(_strMainBtnFriend == strObjectName)
		{
			fcUIManager.Instance.ChangeScene(3, 0);
		}
		else if(_strMainBtnOption == strObjectName)
		{
			fcUIManager.Instance.p_scOptionUI.SetShow(true);
		}
	}
	
	private void OpenHeroList()
	{
		fcUIManager.Instance.ChangeScene(4, 0);
	}
	
	/// <summary>
	/// A null friend is ignored. The guild name, ranking and number are stored on fcFriendManager,
	/// where fcUIM_VisitPanel.SetVisitInfo reads them back. No screen change happens here; that is
	/// done in SetVisitAck.
	/// </summary>
	public void GoToVisit( fcUIM_Friend_FriendInfoData dataFriend )
	{
		if(null == dataFriend)
		{
			return;
		}
		fcFriendManager.Instance.m_strCurVisitBuddyGuildName = dataFriend.m_strGuildName;
		fcFriendManager.Instance.m_iCurVisitBuddyGuildRanking = dataFriend.m_iGuildRanking;				
		fcFriendManager.Instance.m_lCurVisitBuddyGuildNo = dataFriend.m_lGuildNo;
		_dataVisit = dataFriend;
		m_strVisitFriendName = _dataVisit.m_strName;
		
		fcNetManager.Instance.m_PacketHandler_Friend.Packet_VisitReq(dataFriend.m_strName, dataFriend.m_eVisitType);
	}
	
	/// <summary>
	/// Friend mode is set before ChangeScene(5, 0), so it is already true during the switch. The
	/// info UI is then hidden and the panel registered as m_VisitPanelUI is shown.
	/// </summary>
	public void SetVisitAck()
	{
		_bFriendMode = true;
		fcUIManager.Instance.ChangeScene(5, 0);
		fcMainSceneManager.Instance.p_bPickHero = true;		
		fcUIManager.m_InfoUI.SetShow(false);
		fcUIManager.Instance.SetActive(fcUIManager.m_VisitPanelUI.gameObject, true);
		fcMainSceneManager.Instance.p_bReloadMainHero = true;
	}
	
	/// <summary>
	/// The return target depends on m_iPrevUI. A value of 2 goes back to scene 2 at the part saved
	/// in _dataVisit.m_PrevUI, which needs _dataVisit from GoToVisit. A value of 8 goes to part 3
	/// of scene 8 if the player has joined a guild, otherwise part 1. Anything else goes to
	/// ChangeScene(0, 0) and resets m_VisitGuildNo to 0.
	/// </summary>
	public void CloseVisitUI()
	{
		if(2 == fcUIManager.Instance.m_iPrevUI)
		{
			fcUIManager.Instance.ChangeScene(fcUIManager.Instance.m_iPrevUI, _dataVisit.m_PrevUI);
		}
		else if( 8 == fcUIManager.Instance.m_iPrevUI)
		{
			if(fcGuildManager.Instance._JoinGuild == true)
				fcUIManager.Instance.ChangeScene(8, 3);			
			else
				fcUIManager.Instance.ChangeScene(8, 1);					
		}
		else
		{
				fcUIManager.Instance.ChangeScene(0, 0);
				fcGuildManager.Instance.m_VisitGuildNo = 0;
		}			

		// The info UI returns, the visit panel hides and the friend mode and name are cleared, but
		// _dataVisit is kept.
		fcUIManager.m_InfoUI.SetShow(true);
		fcUIManager.Instance.SetActive(fcUIManager.m_VisitPanelUI.gameObject, false);
		_bFriendMode = false;
		m_strVisitFriendName = string.Empty;
	}

	protected override void _CloseScene()
	{
		
	}
}
