/*
 * Runs the guild screen: it wires the buttons and sub-panels, shows the part of the screen the
 * player asked for, and sends the guild server requests that part needs. _Awake registers the
 * screen in fcUIManager.m_GuildUI, finds every child object, fills labels with localized text and
 * ends in SetCreateInfo, so every other method relies on those fields being set. _ChangeScene
 * receives a part number, hides and clears every sub-panel, shows the one requested, and syncs the
 * tab toggles. Event_Click turns button names into fcUIManager.ChangeScene calls, and those calls
 * come back to this screen as _ChangeScene. Three fields carry state between calls: _ePart is the
 * part on screen, _iPrevUI is where closing returns to, and _dtUpdateTime throttles guild info
 * requests to one per 60 seconds.
 */
using UnityEngine;
using System;


/// <summary>
/// _ChangeScene receives these as an int and casts it back, so the code relies on the explicit
/// numbers, not the order of declaration. Resetting _ePart to none makes the next request for any
/// real part take the full rebuild path instead of the early return.
/// </summary>
public enum fcE_GUILD_PART
{
	Info = 3,
	Create = 1,
	Search = 2,
	Managment = 4,
	Option = 5,
	Request = 6,
	Shop = 9,
	History = 7,
	Ranking = 8,
	none = 0
}

public class fcUIM_Guild : fcUIScene
{
	#region Variable

	//---------------------------------------------------
	private const string _strGuildBtnClose = "BTN_Close";
	//---------------------------------------------------
	private const string _strGuildBtnInfo = "BTN_GuildInfo";
	/// <summary>
	/// Each name is used twice: once to register the click handler in _Awake and once to identify
	/// the button in Event_Click. Both uses must stay equal to the child object's name.
	/// </summary>
	private const string _strGuildBtnSearch = "BTN_GuildSearch";
	private const string _strGuildBtnRequestCancel = "BTN_RequestCancel";
	private const string _strGuildBtnCreate = "BTN_CreateGuild";
	private const string _strGuildBtnManagment = "BTN_GuildManagement";
	private const string _strGuildBtnOption = "BTN_GuildOption";
	private const string _strGuildBtnHistory = "BTN_GuildHistory";
	private const string _strGuildBtnRanking = "BTN_GuildRanking";
	private const string _strGuildBtnShop = "BTN_GuildShop";

	private UILabel _scMembershipStatus;
	private UILabel _scJoinCondition;
	private UILabel _scTitle;
	private UILabel _scJoinDesc;
	private UILabel _scGuildName;
	private UILabel _scGuildMemberLabel;
	private UILabel _scGuildMemberCount;

	private UISprite _spBG_RequestListTitle;

	private GameObject _goBG_Request;
	private GameObject _goBTN_RequestCancel;

	private GameObject _goGuildMember;

	private GameObject _goGuildCreate;

	private GameObject _goGuildInfoBtn;
	private GameObject _goGuildSearchBtn;
	private GameObject _goRequestManagement;
	private GameObject _goMasterBtn;
	private GameObject _goGuildManagementBtn;
	private GameObject _goGuildOptionBtn;
	private GameObject _goGuildHistoryBtn;
	private GameObject _goGuildRankingBtn;
	private GameObject _goGuildShopBtn;

	/// <summary>
	/// Assigning .value on these toggles selects a tab; only these four tabs are ever driven from
	/// code.
	/// </summary>
	private UIToggle _chkGuildInfo;
	private UIToggle _chkGuildManagement;
	private UIToggle _chkGuildShop;
	private UIToggle _chkGuildRanking;

	private fcUIM_Guild_Create	_scGuildCreate;
	private fcUIM_Guild_Info	_scGuildInfo;
	private fcUIM_Guild_Search	_scGuildSearch;
	private fcUIM_Guild_Option	_scGuildOption;
	private fcUIM_Guild_Shop	_scGuildShop;
	private fcUIM_Guild_Ranking	_scGuildRanking;

	/// <summary>
	/// This is the part now on screen. _ChangeScene compares it with the incoming part to skip a
	/// rebuild when the part is unchanged.
	/// </summary>
	private fcE_GUILD_PART  _ePart = fcE_GUILD_PART.none;
	/// <summary>
	/// This is only updated when fcUIManager.m_iPrevUI is 0 or 2, so the close button goes back to
	/// the last of those rather than to any screen.
	/// </summary>
	private int				_iPrevUI;
	/// <summary>
	/// This is the time of the last GetGuildInfoReq; _ChangeScene sends a new request only after
	/// more than 60 seconds have passed.
	/// </summary>
	private DateTime		_dtUpdateTime;
	#endregion


	#region Property

	public fcUIM_Guild_Create p_scGuildCreate
	{
		get { return _scGuildCreate; }
	}

	public fcUIM_Guild_Info p_scGuildInfo
	{
		get { return _scGuildInfo; }
	}

	public fcUIM_Guild_Search p_scGuildSearch
	{
		get { return _scGuildSearch; }
	}

	public fcUIM_Guild_Option p_scGuildOption
	{
		get { return _scGuildOption; }
	}

	public fcUIM_Guild_Shop p_scGuildShop
	{
		get { return _scGuildShop; }
	}

	public fcUIM_Guild_Ranking p_scGuildRanking
	{
		get { return _scGuildRanking; }
	}

	public fcE_GUILD_PART p_ePart
	{
		get { return _ePart; }
		set { _ePart = value; }
	}
	#endregion


	#region Base_Method

	//---------------------------------------------------
	// 초기화
	//---------------------------------------------------
	protected override void _Awake()
	{
		// The static reference is set first so other code can reach this screen once its setup is
		// done.
		fcUIManager.m_GuildUI = this;

		fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnClose);

		fcUIManager.Instance.FindComponent<fcUIM_Guild_Create>(gameObject, "Create", ref _scGuildCreate);
		fcUIManager.Instance.FindComponent<fcUIM_Guild_Info>(gameObject, "Info", ref _scGuildInfo);
		fcUIManager.Instance.FindComponent<fcUIM_Guild_Search>(gameObject, "Search", ref _scGuildSearch);
		fcUIManager.Instance.FindComponent<fcUIM_Guild_Option>(gameObject, "Option", ref _scGuildOption);
		fcUIManager.Instance.FindComponent<fcUIM_Guild_Shop>(gameObject, "GuildShop", ref _scGuildShop);
		fcUIManager.Instance.FindComponent<fcUIM_Guild_Ranking>(gameObject, "GuildRanking", ref _scGuildRanking);

		// AddCompoent returns the button object, and the toggle for the Info tab is read from that
		// same object.
		_goGuildInfoBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnInfo);

		_chkGuildInfo = _goGuildInfoBtn.GetComponent<UIToggle>();
		fcUIManager.Instance.SetUILabel(_goGuildInfoBtn, fcGameText.Instance.GetText("UI_Label_Guild_Info"));
		
		_goGuildSearchBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnSearch);
		fcUIManager.Instance.SetUILabel(_goGuildSearchBtn, fcGameText.Instance.GetText("UI_Label_Guild_Search"));

		fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Label_MembershipStatus", ref _scMembershipStatus, false);
		_scMembershipStatus.text = fcGameText.Instance.GetText("UI_Label_Guild_MembershipStatus");

		fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Label_JoinCondition", ref _scJoinCondition, false);
		string strCondition = fcGameText.Instance.GetText("UI_Label_Guild_JoinCondition");
		// Both placeholders are filled from the same data the create checks use. For example, a
		// level of 10 and gold of 5000 turn "{Level}/{Gold}" into "10/5000".
		strCondition = strCondition.Replace("{Level}", fcDataManager.Instance.m_OtherData.m_iCreateGuildLevel.ToString());
		strCondition = strCondition.Replace("{Gold}", fcDataManager.Instance.m_OtherData.m_iCreateGuildGold.ToString());
		_scJoinCondition.text = strCondition;

		fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Label_Title", ref _scTitle, false);
		_scTitle.text = fcGameText.Instance.GetText("UI_Label_Guild_Title");

		fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Label_JoinDesc", ref _scJoinDesc, false);
		_scJoinDesc.text = fcGameText.Instance.GetText("UI_Label_Guild_JoinDesc");

		_goBG_Request = fcUIManager.Instance.FindChild(gameObject, "BG_Request");
		
		_goBTN_RequestCancel = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnRequestCancel);
		fcUIManager.Instance.SetUILabel(_goBTN_RequestCancel, fcGameText.Instance.GetText("UI_Label_Guild_RequestCancel"));

		_goGuildHistoryBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnHistory);
		fcUIManager.Instance.SetUILabel(_goGuildHistoryBtn, fcGameText.Instance.GetText("UI_Label_Guild_History"));

		_goGuildRankingBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnRanking);
		fcUIManager.Instance.SetUILabel(_goGuildRankingBtn, fcGameText.Instance.GetText("UI_Label_Guild_Ranking"));
		_chkGuildRanking = _goGuildRankingBtn.GetComponent<UIToggle>();

		fcUIManager.Instance.FindComponent<UISprite>(gameObject, "BG_RequestListTitle", ref _spBG_RequestListTitle, false);

		_goGuildMember = fcUIManager.Instance.FindChild(gameObject, "Label_GuildMember");

		// The member count label is searched under Label_GuildMember, not under the screen root.
		fcUIManager.Instance.FindComponent<UILabel>(_goGuildMember, "Member", ref _scGuildMemberCount, false);

		fcUIManager.Instance.FindComponent<UILabel>(gameObject, "GuildMemberLabel", ref _scGuildMemberLabel, false);
		_scGuildMemberLabel.text = fcGameText.Instance.GetText("UI_Label_Guild_MemberCount");

		fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Label_GuildName", ref _scGuildName, false);

		_goGuildCreate = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnCreate);
		fcUIManager.Instance.SetUILabel(_goGuildCreate, fcGameText.Instance.GetText("UI_Label_Guild_Create"));

		_goRequestManagement = fcUIManager.Instance.FindChild(gameObject, "Request&Management");
		// Hidden at start; _ChangeScene shows it only for the Managment and Request parts.
		fcUIManager.Instance.SetActive(_goRequestManagement, false);

		_goMasterBtn = fcUIManager.Instance.FindChild(gameObject, "Master");
		// Hidden at start; InfoSceneInit shows it again for grades 1 and 2.
		fcUIManager.Instance.SetActive(_goMasterBtn, false);

		_goGuildManagementBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnManagment);
		_chkGuildManagement = _goGuildManagementBtn.GetComponent<UIToggle>();
		fcUIManager.Instance.SetUILabel(_goGuildManagementBtn, fcGameText.Instance.GetText("UI_Label_Guild_Management"));

		_goGuildOptionBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnOption);

		_goGuildShopBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnShop);
		_chkGuildShop = _goGuildShopBtn.GetComponent<UIToggle>();
		fcUIManager.Instance.SetUILabel(_goGuildShopBtn, fcGameText.Instance.GetText("UI_Label_Guild_Shop"));
		// Starting 60 seconds in the past means the first Info or Managment visit sends the guild
		// info request at once.
		_dtUpdateTime = DateTime.Now.AddSeconds(-60);

		// Must come last, because it uses the labels and buttons found above.
		SetCreateInfo();
	}

	/// <summary>
	/// Picks one of three layouts. With no guild and no pending request, the join conditions show
	/// and the request block is hidden. With a pending request, the request block shows, even if a
	/// guild number is also set. Otherwise only the Info button comes back.
	/// </summary>
	public void SetCreateInfo()
	{
		// The four tab buttons are hidden first, and only the final branch turns the Info button
		// back on.
		fcUIManager.Instance.SetActive(_goGuildInfoBtn, false);
		fcUIManager.Instance.SetActive(_goGuildHistoryBtn, false);
		fcUIManager.Instance.SetActive(_goGuildRankingBtn, false);
		fcUIManager.Instance.SetActive(_goGuildShopBtn, false);

		if (fcGuildManager.Instance._ulGuildNo == 0 && fcGuildManager.Instance.m_cRequestGuildInfo._ulNo == 0)
		{
			// Join conditions are switched on only here, never off in this method.
			fcUIManager.Instance.SetActive(_scJoinCondition.gameObject, true);
			ShowRequestInfo(false);		
		}
		else if (fcGuildManager.Instance.m_cRequestGuildInfo._ulNo != 0)
		{
			ShowRequestInfo(true);
		}
		else
		{
			fcUIManager.Instance.SetActive(_goGuildInfoBtn, true);
		}
		
		// Runs in all three cases, so the name and count labels always show whatever the request
		// info holds, even when its number is 0.
		SetRequestGuild();

	}

	/// <summary>
	/// Shows or hides the pending-request block as a whole; the join description is shown exactly
	/// when the block is hidden.
	/// </summary>
	void ShowRequestInfo(bool bShow)
	{
		fcUIManager.Instance.SetActive(_scGuildName.gameObject, bShow);
		fcUIManager.Instance.SetActive(_goGuildMember, bShow);
		fcUIManager.Instance.SetActive(_spBG_RequestListTitle.gameObject, bShow);
		fcUIManager.Instance.SetActive(_scTitle.gameObject, bShow);
		fcUIManager.Instance.SetActive(_goBTN_RequestCancel, bShow);
		fcUIManager.Instance.SetActive(_goBG_Request, bShow);
		fcUIManager.Instance.SetActive(_scJoinDesc.gameObject, !bShow);
	}

	//---------------------------------------------------
	// 시작
	//---------------------------------------------------
	protected override void _Start()
	{
		//해당 길드에 가입했다면 최신내용으로 갱신
		if (fcGuildManager.Instance._JoinGuild)
		{
			// Selecting the Info tab makes a joined player start on the guild's own info.
			_chkGuildInfo.value = true;
		}
	}

	//---------------------------------------------------
	// 씬 변경 되었을때
	//---------------------------------------------------
	protected override void _ChangeScene(int iPart)
	{
		// Entering this screen clears the Guild notification flag.
		fcPlayerInfo.Instance.SetNotify(fcE_NOTIFYUI.Guild, false);

		int iNotify = fcPlayerInfo.Instance.p_iUINotify;
		// The Notify badge on the management button is shown only when this one bit of the notify
		// mask is set.
		fcUIManager.Instance.ShowSpriteUI(_goGuildManagementBtn, "Notify", (iNotify & 262144) > 0);

		// Only previous screens 0 and 2 are remembered, so returning from any other screen keeps
		// the value stored earlier.
		if (fcUIManager.Instance.m_iPrevUI == 0 || fcUIManager.Instance.m_iPrevUI == 2)
		{
			_iPrevUI = fcUIManager.Instance.m_iPrevUI;
		}

		// This runs before the early return below, so the drag panel is updated even when the part
		// is unchanged.
		_scGuildInfo.ShowDragPanel((fcE_GUILD_PART)iPart);

		if (fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid != null)
		{
			fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid.Show(false);
		}

		// Create refreshes its layout on every call, including when it is already the current
		// part.
		if (iPart == (int)fcE_GUILD_PART.Create)
		{
			SetCreateInfo();
		}

		// Same part as shown: nothing is rebuilt. The one exception is Info while visiting another
		// guild. A player who still has a guild drops the visit and reloads their own info. A
		// player with no guild is sent to Create.
		if (_ePart == (fcE_GUILD_PART)iPart)
		{
			if (_ePart == fcE_GUILD_PART.Info && fcGuildManager.Instance.m_VisitGuildNo != 0)
			{
				if (fcGuildManager.Instance._ulGuildNo != 0)
				{
					fcGuildManager.Instance.m_VisitGuildNo = 0;

					p_scGuildInfo.SetGuildInfo();
					p_scGuildInfo.UpdateGuildMember();

					InfoSceneInit();
				}
				//길드에서 탈퇴함
				else
				{
					fcUIManager.Instance.ChangeScene(8, (int)fcE_GUILD_PART.Create);
				}
			}
			return;			
		}

		

		// From here on the screen is rebuilt: every panel is hidden and its list emptied, then
		// only the chosen part is shown.
		_ePart = (fcE_GUILD_PART)iPart;

		fcUIManager.Instance.SetActive(_goMasterBtn, false);
		fcUIManager.Instance.SetActive(_goGuildSearchBtn, true);


		fcUIManager.Instance.SetActive(p_scGuildCreate.gameObject, false);
		fcUIManager.Instance.SetActive(p_scGuildSearch.gameObject, false);
		fcUIManager.Instance.SetActive(p_scGuildInfo.gameObject, false);
		p_scGuildOption.Show(false);
		p_scGuildShop.Show(false);
		p_scGuildRanking.Show(false);

		p_scGuildSearch.p_scSearchGuildPanel.AllDeleteItem(true);
		p_scGuildInfo.p_scGuildMemberPanel.AllDeleteItem(true);
		p_scGuildInfo.p_scGuildRequestPanel.AllDeleteItem(true);
		p_scGuildShop.p_scGuildShopPanel.AllDeleteItem(true);
		p_scGuildRanking.p_scDragRankingPanel.AllDeleteItem(true);

		fcUIManager.Instance.SetActive(p_scGuildSearch.p_goDragSearchGuildList.gameObject, false);
		fcUIManager.Instance.SetActive(p_scGuildShop.p_goDragGuildShop.gameObject, false);
		fcUIManager.Instance.SetActive(p_scGuildRanking.p_DraggablelUI.gameObject, false);

		// The Request&Management container belongs only to these two parts.
		if (_ePart == fcE_GUILD_PART.Managment ||
			_ePart == fcE_GUILD_PART.Request)
		{
			fcUIManager.Instance.SetActive(_goRequestManagement, true);
		}
		else
		{
			fcUIManager.Instance.SetActive(_goRequestManagement, false);
		}

		switch (_ePart)
		{
			case fcE_GUILD_PART.Create:
				fcUIManager.Instance.SetActive(p_scGuildCreate.gameObject, true);
				break;

			case fcE_GUILD_PART.Search:
				// Search hides the tab buttons and resets the guild list before the search panel
				// loads it.
				fcUIManager.Instance.SetActive(_goGuildInfoBtn, false);
				fcUIManager.Instance.SetActive(_goGuildSearchBtn, false);
				fcUIManager.Instance.SetActive(_goGuildRankingBtn, false);
				fcUIManager.Instance.SetActive(_goGuildShopBtn, false);

				fcGuildManager.Instance.GuildListRest();
				fcUIManager.Instance.SetActive(p_scGuildSearch.gameObject, true);
				p_scGuildSearch.SceneInit();
				p_scGuildSearch.UpdateGuildList();
				break;

			case fcE_GUILD_PART.Info:
			case fcE_GUILD_PART.Managment:

				// The request is sent only for the player's own guild, not while visiting. For
				// example, a visit 45 seconds after the last request sends nothing, but one after
				// 61 seconds sends it and resets the timer. The panel below is filled either way.
				if (fcGuildManager.Instance.m_VisitGuildNo == 0 && fcGuildManager.Instance._ulGuildNo != 0)
				{
					if ((DateTime.Now - _dtUpdateTime).TotalSeconds > 60)
					{
						fcNetManager.Instance.m_PacketHandler_Guild.GetGuildInfoReq((long)fcGuildManager.Instance._ulGuildNo);
						_dtUpdateTime = DateTime.Now;
					}
				}
				fcUIManager.Instance.SetActive(_goGuildInfoBtn, true);
				fcUIManager.Instance.SetActive(p_scGuildInfo.gameObject, true);
				p_scGuildInfo.SetGuildInfo();
				p_scGuildInfo.UpdateGuildMember();
				
				InfoSceneInit();

				// Must come after InfoSceneInit, which turns the Ranking button on for every case.
				if (fcGuildManager.Instance.m_VisitGuildNo != 0)
				{
					fcUIManager.Instance.SetActive(_goGuildRankingBtn, false);
				}
				break;

			case fcE_GUILD_PART.Request:
				// Request selects the Managment tab because it shares that button with Managment.
				_chkGuildManagement.value = true;
				fcPlayerInfo.Instance.SetNotify(fcE_NOTIFYUI.GuildRequest, false);
				fcUIManager.Instance.SetActive(_goGuildInfoBtn, true);
				InfoSceneInit();

				// Only grades 2 and 1 ask the server for the join request list.
				if (fcGuildManager.Instance.m_iMyGrade == 2 || fcGuildManager.Instance.m_iMyGrade == 1)
				{
					fcNetManager.Instance.m_PacketHandler_Guild.Packet_GetRequestsToJoinGuildReq(0);
				}
				fcUIManager.Instance.SetActive(p_scGuildInfo.gameObject, true);
				p_scGuildInfo.SetGuildInfo();
				break;

			case fcE_GUILD_PART.Option:
				fcUIManager.Instance.SetActive(_goGuildInfoBtn, true);
				InfoSceneInit();
				p_scGuildOption.Show(true);
				break;
			case fcE_GUILD_PART.Shop :
				fcUIManager.Instance.SetActive(_goGuildInfoBtn, true);
				InfoSceneInit();
				p_scGuildShop.Show(true);
				fcNetManager.Instance.m_PacketHandler_Guild.Packet_GetGuildBuffListReq();
				break;

			case fcE_GUILD_PART.Ranking :
				fcUIManager.Instance.SetActive(_goGuildInfoBtn, true);
				InfoSceneInit();
				p_scGuildRanking.Show(true);
				break;
		}

		// Syncs the tabs with the part just shown. Info and Ranking clear each other with both
		// value and Set(false). History has no case in the switch above, so it only gets the
		// hidden panels and the Ranking tab.
		switch (_ePart)
		{
			case fcE_GUILD_PART.Info:
				_chkGuildInfo.value = true;
				_chkGuildRanking.value = false;
				_chkGuildRanking.Set(false);
				break;
			case fcE_GUILD_PART.Option:
				_chkGuildManagement.value = true;
				break;
			case fcE_GUILD_PART.Managment:
				_chkGuildManagement.value = true;
				break;

			case fcE_GUILD_PART.Shop:
				_chkGuildShop.value = true;
				break;
			case fcE_GUILD_PART.History:
			case fcE_GUILD_PART.Ranking:
				_chkGuildRanking.value = true;
				_chkGuildInfo.value = false;
				_chkGuildInfo.Set(false);
				break;
		}

		// The chat button is hidden at the end of every rebuild, but not on the early return
		// above.
		fcUIManager.m_ChatUI.ShowChattingButton(false);
	}

	//---------------------------------------------------
	// 버튼 클릭
	//---------------------------------------------------
	void Event_Click(string strObjectName)
	{
		if (strObjectName == _strGuildBtnClose)
		{
			// From Search, close returns to the part noted before Search. The exception is Info
			// for a player who has no guild, who is sent to Create instead.
			if (_ePart == fcE_GUILD_PART.Search)
			{
				if (fcUIManager.Instance.m_iPrevPart == (int)fcE_GUILD_PART.Info)
				{
					if (fcGuildManager.Instance._ulGuildNo == 0)
					{
						fcUIManager.Instance.ChangeScene(8, (int)fcE_GUILD_PART.Create);
					}
					else
					{
						fcUIManager.Instance.ChangeScene(8, fcUIManager.Instance.m_iPrevPart);
					}
				}
				else
				{
					fcUIManager.Instance.ChangeScene(8, fcUIManager.Instance.m_iPrevPart);
				}
			}
			else if (fcGuildManager.Instance.m_VisitGuildNo != 0)
			{
				// Closing while visiting ends the visit first, then picks a return target from
				// fcGuildManager.m_PrevUI.
				fcGuildManager.Instance.m_VisitGuildNo = 0;
                if (fcUIManager.Instance.m_iPrevUI == 2)
                {
                    if (fcGuildManager.Instance.m_PrevUI == 1
                    || fcGuildManager.Instance.m_PrevUI == 2
                    || fcGuildManager.Instance.m_PrevUI == 0)
                    {
                        // Resetting _ePart means that coming back to this screen later always
                        // rebuilds it.
                        _ePart = fcE_GUILD_PART.none;
                        fcUIManager.Instance.ChangeScene(fcUIManager.Instance.m_iPrevUI, fcGuildManager.Instance.m_PrevUI);
                        fcGuildManager.Instance.m_PrevUI = -1;
                        return;
                    }
                }
				// m_PrevUI is reset to -1 in this branch and the one above, but not when falling
				// back to Search.
				if (fcGuildManager.Instance.m_PrevUI == 8)
				{
					fcUIManager.Instance.ChangeScene(8, 8);
					fcGuildManager.Instance.m_PrevUI = -1;
				}
				else
				{
					fcUIManager.Instance.ChangeScene(8, (int)fcE_GUILD_PART.Search);
				}
			}
			else
			{
				// A plain close hides all drag panels, returns to _iPrevUI and clears both the
				// part and the visit.
				SetActivePanel(false);

				fcUIManager.Instance.ChangeScene(_iPrevUI, 0);
				
				_ePart = fcE_GUILD_PART.none;
				fcGuildManager.Instance.m_VisitGuildNo = 0;
			}
		}
		else if (strObjectName == _strGuildBtnInfo)
		{
			fcUIManager.Instance.ChangeScene(8, (int)fcE_GUILD_PART.Info);
		}
		else if (strObjectName == _strGuildBtnSearch)
		{
			fcUIManager.Instance.ChangeScene(8, (int)fcE_GUILD_PART.Search);
		}
		else if (strObjectName == _strGuildBtnCreate)
		{
			// Creation needs, in order, the required level, the required gold and no pending join
			// request. The first check that fails shows its message and stops.
			if (!CheckLevel())
			{
				return;
			}

			if (!CheckGold())
			{
				return;
			}

			if (fcGuildManager.Instance.m_cRequestGuildInfo._ulNo != 0)
			{				
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Guild_Create_Request"), fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}

			// The scene is switched before InitInputUI, so the create panel is already active when
			// its inputs are reset.
			fcUIManager.Instance.ChangeScene(8, (int)fcE_GUILD_PART.Create);
			p_scGuildCreate.InitInputUI();			
		}
		else if (strObjectName == _strGuildBtnManagment)
		{
			// The same button opens Managment for grade 2 and Request for grade 1; any other grade
			// does nothing.
			if (fcGuildManager.Instance.m_iMyGrade == 2)
			{
				fcUIManager.Instance.ChangeScene(8, (int)fcE_GUILD_PART.Managment);
			}
			else if (fcGuildManager.Instance.m_iMyGrade == 1)
			{
				fcUIManager.Instance.ChangeScene(8, (int)fcE_GUILD_PART.Request);
			}
		}
		else if (strObjectName == _strGuildBtnOption)
		{
			fcUIManager.Instance.ChangeScene(8, (int)fcE_GUILD_PART.Option);
		}
		else if (strObjectName == _strGuildBtnRequestCancel)
		{
			// This only sends the cancel packet; the screen is not changed here.
			fcNetManager.Instance.m_PacketHandler_Guild.Packet_CancelRequestToJoinGuildReq();
		}
		else if (strObjectName == _strGuildBtnShop)
		{
			fcUIManager.Instance.ChangeScene(8, (int)fcE_GUILD_PART.Shop);
		}
		else if (strObjectName == _strGuildBtnRanking)
		{
			fcUIManager.Instance.ChangeScene(8, (int)fcE_GUILD_PART.Ranking);
		}
	}

	/// <summary>
	/// Fails only when the level is strictly below the requirement, so a player exactly at the
	/// required level passes. For example, level 9 against 10 shows the message and returns false.
	/// </summary>
	bool CheckLevel()
	{
		if (fcPlayerInfo.Instance.m_BaseData.m_iLevel < fcDataManager.Instance.m_OtherData.m_iCreateGuildLevel)
		{
			string strLevel = fcGameText.Instance.GetText("Guild_Create_Level");
			strLevel = strLevel.Replace("{Level}", fcDataManager.Instance.m_OtherData.m_iCreateGuildLevel.ToString());
			fcUIManager.Instance.ShowMessageBox(strLevel, fcE_MESSAGEBOX_TYPE.OK, null);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Same rule as CheckLevel but for gold: exactly the required amount passes.
	/// </summary>
	bool CheckGold()
	{
		if (fcPlayerInfo.Instance.m_BaseData.m_iGold < fcDataManager.Instance.m_OtherData.m_iCreateGuildGold)
		{
			string strGold = fcGameText.Instance.GetText("Guild_Create_Gold");
			strGold = strGold.Replace("{Gold}", fcDataManager.Instance.m_OtherData.m_iCreateGuildGold.ToString());
			fcUIManager.Instance.ShowMessageBox(strGold, fcE_MESSAGEBOX_TYPE.OK, null);			
			return false;
		}
		return true;
	}

	/// <summary>
	/// Sets the buttons shared by the info-style parts. The master button and the shop show only
	/// for the player's own guild, and the master button also needs grade 2 or 1. Ranking is always
	/// shown.
	/// </summary>
	public void InfoSceneInit()
	{
		fcUIManager.Instance.SetActive(_goMasterBtn, false);
		// Called before the visibility checks, so the management label always matches the current
		// grade.
		SetManagement();

		if (fcGuildManager.Instance.m_VisitGuildNo == 0)
		{
			if (fcGuildManager.Instance.m_iMyGrade == 2 || fcGuildManager.Instance.m_iMyGrade == 1)
			{
				fcUIManager.Instance.SetActive(_goMasterBtn, true);
			}
			fcUIManager.Instance.SetActive(_goGuildShopBtn, true);
		}
		else
		{
			fcUIManager.Instance.SetActive(_goMasterBtn, false);
			fcUIManager.Instance.SetActive(_goGuildShopBtn, false);
		}
		fcUIManager.Instance.SetActive(_goGuildRankingBtn, true);
	}

	/// <summary>
	/// Copies the pending request's name and member count into the request block labels.
	/// </summary>
	public void SetRequestGuild()
	{
		_scGuildName.text = fcGuildManager.Instance.m_cRequestGuildInfo._strName;
		_scGuildMemberCount.text = fcGuildManager.Instance.m_cRequestGuildInfo._iMemberCount.ToString();
	}

	/// <summary>
	/// Shows or hides all draggable lists together; both close paths call it with false.
	/// </summary>
	public void SetActivePanel(bool bSet)
	{
		fcUIManager.Instance.SetActive(p_scGuildSearch.p_goDragSearchGuildList.gameObject, bSet);
		fcUIManager.Instance.SetActive(p_scGuildInfo.p_goDragGuildMember.gameObject, bSet);
		fcUIManager.Instance.SetActive(p_scGuildInfo.p_goDragGuildManagement.gameObject, bSet);
		fcUIManager.Instance.SetActive(p_scGuildInfo.p_goDragGuildRequest.gameObject, bSet);
		fcUIManager.Instance.SetActive(p_scGuildShop.p_goDragGuildShop.gameObject, bSet);
		fcUIManager.Instance.SetActive(p_scGuildRanking.p_DraggablelUI.gameObject, bSet);
	}

	protected override void _CloseScene()
	{
		SetActivePanel(false);
	}
	/// <summary>
	/// Grade 2 gets the Management label and grade 1 the Request label, matching where Event_Click
	/// sends each grade. Any other grade keeps the label it had.
	/// </summary>
	public void SetManagement()
	{
		if (fcGuildManager.Instance.m_iMyGrade == 2)
		{
			fcUIManager.Instance.SetUILabel(_goGuildManagementBtn, fcGameText.Instance.GetText("UI_Label_Guild_Management"));
		}
		else if (fcGuildManager.Instance.m_iMyGrade == 1)
		{
			fcUIManager.Instance.SetUILabel(_goGuildManagementBtn, fcGameText.Instance.GetText("UI_Label_Guild_Request"));
		}
	}
	#endregion

	
}
