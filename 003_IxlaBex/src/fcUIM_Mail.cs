/*
 * Drives a three-tab mailbox scene (guestbook mail, gifts and trade items) for the player or, in
 * friend mode, for the visited friend. _ChangeScene resets the panels and picks the tab from
 * iPart. It then either sends a list request or redraws from cached arrays when the last request
 * was recent. The Add methods store incoming arrays, and the Update methods merge them with the
 * rows already on screen. Mail has its own drag panel, while gift and trade share one panel whose
 * prefab is swapped per tab; ShowMoreItems pages using cursors taken from the last drawn row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_Mail : fcUIScene
{
	public string _CloseButton = "CloseButton";
	private const string _strWriteMainButton = "WriteButton";
	private const string _strMailButton = "MailButton";
	private const string _strGiftButton = "GiftButton";
	private const string _strTradeButton = "TradeButton";
	/// <summary>
	/// Text of the last guestbook entry sent with the write button, exposed through p_strMyMessage.
	/// </summary>
	private string _strMyMessage = string.Empty;
	private fcUIM_Mail_DragUIPanel _scDragPanel = null;
	public fcUIM_Mail_DragUIPanel p_scDragPanel { get { return _scDragPanel; } }
	/// <summary>
	/// Root of the mail drag list. It is found by name in _Awake and made visible only on the Mail
	/// tab.
	/// </summary>
	private GameObject _DraggablelUI = null;

	// present panel
	private fcUIM_Mail_DragUIGiftPanel _scDragGiftPanel = null;
	public fcUIM_Mail_DragUIGiftPanel p_scDragGiftPanel { get { return _scDragGiftPanel; } }
	/// <summary>
	/// Root of the second drag list, shared by the Gift and Trade tabs.
	/// </summary>
	private GameObject _DraggablelGiftUI = null;
    public GameObject p_goDraggableGiftUI { get { return _DraggablelGiftUI; } }

    private GameObject _goMailPanel = null;
	public GameObject p_goMailPanel { get { return _goMailPanel; } }
	private GameObject _goGiftPanel = null;
	public GameObject p_goGiftPanel { get { return _goGiftPanel; } }

	private fcUIM_Mail_CaratPresentPanel _scCaratPresentPanel = null;
	public fcUIM_Mail_CaratPresentPanel p_scCaratPresentPanel { get { return _scCaratPresentPanel; } }

	private GameObject _goMailButton = null;
	private UIToggle _scMailButton = null;
	private UIToggle _scGiftButton = null;
	private UIToggle _scTradeButton = null;

	/// <summary>
	/// Current tab, cast from iPart. Event_Click maps 0 to Mail, 1 to Gift and 2 to Trade.
	/// </summary>
	private fcE_MAIL_PART _ePart = fcE_MAIL_PART.Mail;
	/// <summary>
	/// Last array passed to AddGuestBook, redrawn when the Mail tab reopens inside the throttle
	/// window. Null slots are skipped, so the initial ten empty slots draw nothing.
	/// </summary>
	private fcUIM_MailDataInfo[] _guestbook_data = new fcUIM_MailDataInfo[10];
	/// <summary>
	/// This class only resets the page to 0; ShowMoreItems requests the next page as page + 1. The
	/// public setter lets other code change it.
	/// </summary>
	private int _iMailCurPage = 0;
	public string p_strMyMessage { get { return _strMyMessage; } }
	public int p_iMailCurPage { get { return _iMailCurPage; } set { _iMailCurPage = value; } }
	/// <summary>
	/// UID of the last mail row drawn; because mail is sorted newest first, this is the oldest row.
	/// It is sent as the paging cursor.
	/// </summary>
	private ulong _ulLastMailNo = 0;

	private fcUIM_PresentDataInfo[] _GiftDataList = new fcUIM_PresentDataInfo[10];
	/// <summary>
	/// One cursor shared by Gift and Trade. It holds either the last gift UID or the last trade
	/// number, depending on which list was drawn last.
	/// </summary>
	private ulong _ulLastPresentNo = 0;
    /// <summary>
    /// Request timestamps used for throttling. They start at DateTime's default, so the first
    /// opening of each tab always sends a request.
    /// </summary>
    private DateTime _dtMailSendTime;
    private DateTime _dtGiftSendTime;
    private DateTime _dtTradeSendTime;
    /// <summary>
    /// A single label shared by all tabs. It shows the tab's empty-list text or is cleared when
    /// rows exist.
    /// </summary>
    private UILabel _scEmptyMsg = null;

	/// <summary>
	/// Holds up to eleven entries, but UpdateTradeItemList reads only indices 0 to 9.
	/// </summary>
	private fcUIM_TradeItemDataInfo[] _tradeDataList = new fcUIM_TradeItemDataInfo[11];
	public ulong m_ulTradeNO = 0;

    /// <summary>
    /// Focus effect on the close button, created hidden in _Awake. Clicking close hides it again.
    /// </summary>
    private GameObject _goCloseFocus = null;
    public GameObject p_goCloseFocus { get { return _goCloseFocus; } }
   
    protected override void _Awake()
    {
        // Registers this scene in fcUIManager.m_MailUI. If either drag list is missing, setup
        // stops early and the later fields stay unset.
        fcUIManager.m_MailUI = this;

        _DraggablelUI = GameObject.Find("DragMailList");
        if (_DraggablelUI == null)
        {
            fcDebug.LogError("Faild find DragMailList!", "None");
            return;
        }
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Mail_DragUIPanel>(_DraggablelUI, "DragUIPanel", ref _scDragPanel, false);
        _scDragPanel.m_DragUI = _DraggablelUI;

        // Hidden until a tab enables it.
        fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, false);

		// 선물화면
		{
			_DraggablelGiftUI = GameObject.Find("DragGiftList");
			if (_DraggablelGiftUI == null)
			{
				fcDebug.LogError("Faild find DragGiftList!", "None");
				return;
			}
			fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Mail_DragUIGiftPanel>(_DraggablelGiftUI, "DragUIPanel", ref _scDragGiftPanel, false);
			_scDragGiftPanel.m_DragUI = _DraggablelGiftUI;

			fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelGiftUI, false);
		}

        
		_goMailPanel = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "UIM_MailPanel");
		_goGiftPanel = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "UIM_GiftPanel");
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Mail_CaratPresentPanel>(gameObject, "UIM_Mail_GiveGift_Panel", ref _scCaratPresentPanel, false);

		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _strMailButton, ref _scMailButton, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _strGiftButton, ref _scGiftButton, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _strTradeButton, ref _scTradeButton, false);

		GameObject write_button = fcUIEventButtonClick.AddCompoent(gameObject, _strWriteMainButton);
		fcSingleton<fcUIManager>.Instance.SetUILabel(write_button, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mail_Write"));

		_goMailButton = fcUIEventButtonClick.AddCompoent(gameObject, _strMailButton);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goMailButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mail_Mail"));

		GameObject gift_button = fcUIEventButtonClick.AddCompoent(gameObject, _strGiftButton);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gift_button, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mail_Present"));

		GameObject trade_button = fcUIEventButtonClick.AddCompoent(gameObject, _strTradeButton);
		fcSingleton<fcUIManager>.Instance.SetUILabel(trade_button, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mail_Trade"));

		GameObject close_button = fcUIEventButtonClick.AddCompoent(gameObject, _CloseButton);
        // Creates the focus effect at an offset of (-2, 2) and a scale of 0.8, then keeps it
        // hidden.
        fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goCloseFocus, close_button, new Vector3(-2f, 2f, 0), new Vector3(0.8f, 0.8f, 0.8f), string.Empty, 2);
        fcSingleton<fcUIManager>.Instance.SetActive(_goCloseFocus, false);

		UIInput scInput = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>(gameObject, "ChatInput", ref scInput, false);
        // Limits the guestbook input to 64 characters; the write button sends whatever it holds.
        scInput.characterLimit = 64;
        
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_Desc", ref _scEmptyMsg, false);

        // Hides the "Scroll Bar" child of each panel when one exists.
        GameObject goScroll = fcSingleton<fcUIManager>.Instance.FindChild(_goMailPanel, "Scroll Bar");
        if (goScroll != null)
        {
            goScroll.SetActive(false);
        }
        goScroll = fcSingleton<fcUIManager>.Instance.FindChild(_goGiftPanel, "Scroll Bar");
        if (goScroll != null)
        {
            goScroll.SetActive(false);
        }
    }

    protected override void _ChangeScene(int iPart)
    {
        // Runs _CloseScene first, so both drag panels are closed and the empty label cleared
        // before the new tab is drawn.
        _CloseScene();
        // The toggles reset to Mail here, and the chosen tab's toggle is set again after Notify.
        _scMailButton.value = true;
        _scGiftButton.value = false;
        _scTradeButton.value = false;


		_ePart = (fcE_MAIL_PART)iPart;

		// In friend mode all three tab buttons are hidden. Otherwise the Trade button shows only
		// when m_bTradeItem is set.
		if( fcUIManager.m_VisitUI.p_bFriendMode )
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scMailButton.gameObject, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_scGiftButton.gameObject, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_scTradeButton.gameObject, false);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scMailButton.gameObject, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_scGiftButton.gameObject, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_scTradeButton.gameObject, fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTradeItem);
		}

		// Every panel is hidden first, and the switch below re-enables only the chosen tab's panel
		// and list.
		fcSingleton<fcUIManager>.Instance.SetActive(_goMailPanel, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goGiftPanel, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scCaratPresentPanel.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelGiftUI, false);

		// The Mail button's colour, checkmark and toggle follow the community flag. Clicks still
		// reach Event_Click, which explains the level requirement.
		fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goMailButton, fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu);
		fcSingleton<fcUIManager>.Instance.FindChild(_goMailButton, "Checkmark").active = fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu;
		_goMailButton.GetComponent<UIToggle>().enabled = fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu;

		switch (_ePart)
		{
			case fcE_MAIL_PART.Mail:
				{
					fcSingleton<fcUIManager>.Instance.SetActive(_goMailPanel, true);
					fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, true);
					_iMailCurPage = 0;
                    string owner_name = GetOwnerName();
                    // A new request is sent if the owner is not the player, or if more than 3
                    // seconds have passed. Otherwise the cached _guestbook_data is redrawn.
                    TimeSpan time = (DateTime.Now - _dtMailSendTime);
                    if (owner_name != fcSingleton<fcPlayerInfo>.Instance.m_strNickName || time.TotalSeconds > 3.0f)
                    {
                        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Community.Packet_GetGuestBookReq(owner_name, _iMailCurPage);
                        _dtMailSendTime = DateTime.Now;
                        if (owner_name != fcSingleton<fcPlayerInfo>.Instance.m_strNickName)
                        {
                            // After a friend's request, the timestamp is set 100 seconds back. For
                            // example, reopening the player's own mail 1 second later then
                            // measures about 101 seconds, so it refetches instead of showing the
                            // friend's cached entries.
                            _dtMailSendTime = _dtMailSendTime.AddSeconds(-100);
                        }
                    }
                    else
                    {
                        AddGuestBook();
                    }
				}
				break;
			case fcE_MAIL_PART.Gift:
				{
					fcSingleton<fcUIManager>.Instance.SetActive(_goGiftPanel, true);
					fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelGiftUI, true);	
					// true selects the gift row prefab; the Trade tab passes false.
					_scDragGiftPanel.ChangePrefab(true);
					_iMailCurPage = 0;
                    // Gift requests are throttled to one per second. Within that second the cached
                    // _GiftDataList is redrawn.
                    if ((DateTime.Now - _dtGiftSendTime).TotalSeconds > 1.0f)
                    {
                        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Community.Packet_GetPresentListReq(_iMailCurPage);
                        _dtGiftSendTime = DateTime.Now;
                    }
                    else
                    {
                        AddGiftItem();
                    }
                }
				break;
			case fcE_MAIL_PART.Trade:
				{
					fcSingleton<fcUIManager>.Instance.SetActive(_goGiftPanel, true);
					fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelGiftUI, true);
					_scDragGiftPanel.ChangePrefab(false);
                    // Trade does not reset _iMailCurPage. Its first request passes 0 as the
                    // starting cursor.
                    if ((DateTime.Now - _dtTradeSendTime).TotalSeconds > 1.0f)
                    {
					    fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_RegisterItemListReq(0);
                        _dtTradeSendTime = DateTime.Now;
                    }
                    else
                    {
                        UpdateTradeItemList();
                    }
				}
				break;
		}

		// Notify only sets the badge sprites; the chosen tab's toggle is set after it.
		Notify();

		if( _ePart == fcE_MAIL_PART.Mail )
		{
			_scMailButton.value = true;
		}
		else if(_ePart ==fcE_MAIL_PART.Gift)
		{
			_scGiftButton.value = true;
		}
		else
		{
			_scTradeButton.value = true;
		}
	}

    protected override void _OnDisable()
    {
        fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelGiftUI, false);
    }

    /// <summary>
    /// Each tab badge shows when its bit is set in p_iUINotify. For example, a value with only the
    /// Gift bit set shows only the gift badge, and 0 hides all three.
    /// </summary>
    private void Notify()
    {
        int notifyUI = fcSingleton<fcPlayerInfo>.Instance.p_iUINotify;

        UISprite sc = null;
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_scGiftButton.gameObject, "Notify", ref sc, false);
        sc.enabled = ((notifyUI & (int)fcE_NOTIFYUI.Gift) > 0) ? true : false;

        // sc is reset before each lookup because FindComponent fills it by reference.
        sc = null;
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_scMailButton.gameObject, "Notify", ref sc, false);
        sc.enabled = ((notifyUI & (int)fcE_NOTIFYUI.Message) > 0) ? true : false;

        sc = null;
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_scTradeButton.gameObject, "Notify", ref sc, false);
        sc.enabled = ((notifyUI & (int)fcE_NOTIFYUI.Trade) > 0) ? true : false;
    }

	void Event_Click(string strObjectName)
	{
		if (strObjectName == _strWriteMainButton)
		{
			UIInput scInput = null;
			fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>(gameObject, "ChatInput", ref scInput, false);
			// Empty input shows a message and sends nothing.
			if (scInput.text.Length == 0)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Mail_Not_Input"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			// The text is kept and sent to GetOwnerName, so in friend mode the entry goes to the
			// friend's guestbook. The input is cleared right after the request is issued.
			_strMyMessage = scInput.text;
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Community.Packet_SignGuestBookReq(GetOwnerName(), scInput.text);
			scInput.text = string.Empty;
		}
		else if (strObjectName == _strMailButton)
		{
			if (fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu == false)
			{
				string result = fcSingleton<fcGameText>.Instance.GetText("USE_COMMUNITY");
				// The {Level} token gets the required community level from the data manager.
				result = result.Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iUsingCommunityLevel.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(result, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			// Clicking the tab that is already open does nothing; the same check guards the Gift
			// and Trade buttons.
			if ((int)_ePart != 0)
			{
				_ChangeScene(0);
			}
		}
		else if (strObjectName == _strGiftButton)
		{
			if (_ePart != fcE_MAIL_PART.Gift)
				_ChangeScene(1);
		}
		else if (strObjectName == _strTradeButton)
		{
			if (_ePart != fcE_MAIL_PART.Trade)
				_ChangeScene(2);
		}
		else if (strObjectName == _CloseButton)
		{
            fcSingleton<fcUIManager>.Instance.SetActive(_goCloseFocus, false);
            
			// Friend mode returns to scene 5 and leaves the notify flags alone. Otherwise all
			// three flags are cleared and scene 0 opens.
			if (fcUIManager.m_VisitUI.p_bFriendMode)
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene(5);
			}
			else
			{
				fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Message, false);
				fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Gift, false);
				fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Trade, false);
				fcSingleton<fcUIManager>.Instance.ChangeScene(0);
			}
		}
	}

	public void AddGiftItem()
	{
		AddGiftItem(_GiftDataList);
	}

	// 선물, 거래, 간단선물 리스트 추가
	public void AddGiftItem(fcUIM_PresentDataInfo[] AddList)
	{
		_GiftDataList = AddList;
        UpdateGiftList();
    }
    /// <summary>
    /// Merges rows: the data of gift rows already in the panel is read from its children, the panel
    /// is emptied, and new non-null entries are appended after them. Everything is then re-added in
    /// that order, with no sorting, so a newly fetched page lands below the rows already shown.
    /// </summary>
    public  void UpdateGiftList()
    {
        Transform tr = p_scDragGiftPanel.transform;
        List<fcUIM_PresentDataInfo> list = new List<fcUIM_PresentDataInfo>();

        for (int i = 0; i < tr.childCount; i++)
        {
            Transform child = tr.GetChild(i);
            fcUIM_Mail_GiftDragItemInfo info = child.gameObject.GetComponent<fcUIM_Mail_GiftDragItemInfo>();
            if (info != null)
            {
                list.Add(info.p_info);
            }
        }

        // Existing rows must be read before AllDeleteItem, or the rows already shown would be lost
        // from the rebuilt list.
        p_scDragGiftPanel.AllDeleteItem(false);

        for (int i = 0; i < _GiftDataList.Length; i++)
        {
            if (_GiftDataList[i] != null)
            {
                list.Add(_GiftDataList[i]);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            p_scDragGiftPanel.AddDragItem(list[i], false);
        }

        if (list.Count > 0)
        {
            // The last row's UID becomes the cursor that ShowMoreItems sends for the next gift
            // page.
            _ulLastPresentNo = list[list.Count - 1].m_iUID;
            _scEmptyMsg.text = string.Empty;
        }
        else
        {
            _scEmptyMsg.text = fcSingleton<fcGameText>.Instance.GetText("Empty_Gift");
        }

        p_scDragGiftPanel.UpdateScrollDelay(0.2f, false);
    }

	public void AddTradeItem(fcUIM_TradeItemDataInfo[] AddList)
	{
		_tradeDataList = AddList;
        UpdateTradeItemList();
    }
    /// <summary>
    /// Works the same way as UpdateGiftList, but for trade rows. It writes the last trade number
    /// into the shared _ulLastPresentNo.
    /// </summary>
    private void UpdateTradeItemList()
    {
        Transform tr = p_scDragGiftPanel.transform;
        List<fcUIM_TradeItemDataInfo> list = new List<fcUIM_TradeItemDataInfo>();

        for (int i = 0; i < tr.childCount; i++)
        {
            Transform child = tr.GetChild(i);
            fcUIM_TradeItemInfo info = child.gameObject.GetComponent<fcUIM_TradeItemInfo>();
            if (info != null)
            {
                list.Add(info.p_info);
            }
        }

        p_scDragGiftPanel.AllDeleteItem(false);

        // Reads a fixed ten slots, so any array given to AddTradeItem must hold at least ten
        // entries.
        for (int i = 0; i < 10; i++)
        {
            if (_tradeDataList[i] != null)
            {
                list.Add(_tradeDataList[i]);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            p_scDragGiftPanel.AddDragItem(list[i], false);
        }

        if (list.Count > 0)
        {
            _ulLastPresentNo = list[list.Count - 1].m_iTradeNO;
            _scEmptyMsg.text = string.Empty;
        }
        else
        {
            _scEmptyMsg.text = fcSingleton<fcGameText>.Instance.GetText("Empty_Trade");
        }

        p_scDragGiftPanel.UpdateScrollDelay(0.2f, false);
    }

	/// <summary>
	/// Wraps one entry into a one-element array. This also replaces the cache, so a later
	/// AddGuestBook() redraw uses only this entry.
	/// </summary>
	public void AddGuestBook(fcUIM_MailDataInfo info)
	{
		fcUIM_MailDataInfo[] data = new fcUIM_MailDataInfo[1];
		data[0] = info;
		AddGuestBook(data);
	}

	public void AddGuestBook()
	{
		AddGuestBook(_guestbook_data);
	}

	// 우편 리스트 추가
	public void AddGuestBook(fcUIM_MailDataInfo[] AddList)
	{
		_guestbook_data = AddList;
        UpdateGuestBook();
    }

    private void UpdateGuestBook()
    {
        Transform tr = p_scDragPanel.transform;
        List<fcUIM_MailDataInfo> list = new List<fcUIM_MailDataInfo>();
        
        for( int i = 0; i < tr.childCount; i++ )
        {
			Transform child = tr.GetChild (i);
			fcUIM_Mail_DragItemInfo info = child.gameObject.GetComponent<fcUIM_Mail_DragItemInfo>();
			if( info != null )
			{
                list.Add(info.p_mailInfo);
            }
        }

        p_scDragPanel.AllDeleteItem(false);

        for (int i = 0; i < _guestbook_data.Length; i++)
        {
            if (_guestbook_data[i] != null)
            {
                list.Add(_guestbook_data[i]);
            }
        }

        //dt에 따라 정렬
        list.Sort(delegate(fcUIM_MailDataInfo x, fcUIM_MailDataInfo y)
        {
            return x.m_dt > y.m_dt ? -1 : 1;
        });
        
        for (int i = 0; i < list.Count; i++)
        {
            p_scDragPanel.AddDragItem(list[i], false);
        }

        if (list.Count > 0)
        {
            // After the sort, the last row is the oldest, and its UID is the cursor for the next
            // mail page.
            _ulLastMailNo = list[list.Count - 1].m_iUID;
            _scEmptyMsg.text = string.Empty;
        }
        else
        {
            _scEmptyMsg.text = fcSingleton<fcGameText>.Instance.GetText("Empty_Mail");
        }
        
        p_scDragPanel.UpdateScrollDelay(0.2f, false);
    }

    /// <summary>
    /// By default this targets the gift and trade panel; pass bMail true for the mail panel. The
    /// scroll view is refreshed after 0.1 seconds.
    /// </summary>
    public void DeleteItem(ulong iDeleteNo, bool bMail = false)
    {
        fcUIDragUIPanel panel = null;
        if (bMail)
        {
            panel = p_scDragPanel;
        }
        else
        {
            panel = p_scDragGiftPanel;
        }

        panel.DeleteItem(iDeleteNo);
        panel.UpdateScrollDelay(0.1f, false);
    }

    /// <summary>
    /// Looks the row up only in the gift and trade panel.
    /// </summary>
    public fcUIM_Mail_GiftDragItemInfo GetGiftItemInfo(ulong iID)
    {
        return p_scDragGiftPanel.GetItemInfo(iID);
    }

	/// <summary>
	/// Mail sends the owner, the next page and _ulLastMailNo. Gift sends the next page and
	/// _ulLastPresentNo. Trade sends only _ulLastPresentNo, which then holds the last trade number.
	/// </summary>
	public void ShowMoreItems()
	{
		if( _ePart == fcE_MAIL_PART.Mail )
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Community.Packet_GetGuestBookReq(GetOwnerName(), _iMailCurPage + 1, _ulLastMailNo);
		}
		else if( _ePart == fcE_MAIL_PART.Gift )
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Community.Packet_GetPresentListReq(_iMailCurPage + 1, _ulLastPresentNo);
		}
		else
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_RegisterItemListReq(_ulLastPresentNo);
		}
	}

	/// <summary>
	/// Returns the player's nickname normally, or the visited friend's name in friend mode. It
	/// decides both whose guestbook is fetched and where new entries are written.
	/// </summary>
	public string GetOwnerName()
	{
		string name = string.Empty;
		if( fcUIManager.m_VisitUI.p_bFriendMode == false )
		{
			name = fcSingleton<fcPlayerInfo>.Instance.m_strNickName;
		}
		else
		{
			name = fcUIManager.m_VisitUI.m_strVisitFriendName;
		}
		return name;
	}

    /// <summary>
    /// Also called at the start of _ChangeScene, so both drag panels are closed and the empty-list
    /// label cleared on every tab switch.
    /// </summary>
    protected override void _CloseScene()
    {
        _scDragPanel.OnCloseUI();
        _scDragGiftPanel.OnCloseUI();
        _scEmptyMsg.text = string.Empty;
    }
}
