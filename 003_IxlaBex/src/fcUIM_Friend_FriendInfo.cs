/*
 * Drives one card in a friend list: fcUIM_Friend_FriendInfoData carries one friend's values, and
 * fcUIM_Friend_FriendInfo binds such a record to the card's named child objects. Awake looks the
 * children up and hooks their click and press events. SetData stores the record, loads the photo,
 * sets the login marker, guild icon and icon frame, then calls UpdateState. UpdateState maps the
 * record's list type and help/honor flags to a state, and ChangeState turns that state into button
 * visibility and label text. Event_Click reads the same state to choose an action, usually a
 * confirmation box whose OK callback sends a friend packet for the record's account number.
 * SetData has to run before Start, because Start reads m_scData without a null check.
 */
using UnityEngine;

/// <summary>
/// Per-friend record handed to SetData as an object; its public fields are read directly by the
/// card and by fcUIM_Friend_HonorExchangePanel.
/// </summary>
public class fcUIM_Friend_FriendInfoData : fcUIDragItem
{
	public int		m_iLevel = 0;
	public string	m_strName = string.Empty;
	public ulong	m_ulAccountNo = 0;
	/// <summary>
	/// In a FriendList record, m_bCanHelp selects a give-honor state, m_bCanHonor selects
	/// TakeHonor, and both together select GiveAndTake.
	/// </summary>
	public bool		m_bCanHelp = false;
    public bool     m_bCanHonor = false;
    public bool     m_bLogin = false;
    public string   m_strPhotoName = string.Empty;
    /// <summary>
    /// Chooses the UpdateState branch; a value with no case there leaves the card's state
    /// unchanged.
    /// </summary>
    public fcE_FRIEND_PART m_eDataType;
    public bool m_bSupportDevice = true;
    public string m_strUserID = string.Empty;

    public int    m_PrevUI = -1;
    public bool     m_bMessageBlocked = false;
    /// <summary>
    /// SetData compares this with DateTime.Now; more than 7 whole days since then shows the "out"
    /// login sprite.
    /// </summary>
    public System.DateTime m_dtLastTime;

    /// <summary>
    /// A non-empty name is what shows the guild icon and its tooltip; the constructor resets it to
    /// empty, so it has to be assigned afterwards.
    /// </summary>
    public string m_strGuildName = string.Empty;
    public int m_iGuildRanking = 0;
    public long m_lGuildNo = 0;
    /// <summary>
    /// The icon frame is shown when this grade, cast to int, is above 1 and dark raid content is
    /// enabled.
    /// </summary>
    public fcE_GRADE_TYPE m_eDarkRaidRewardGrade;
    public int m_iLeaderHeroKey = 0;

    public fce_FRIEND_VISIT_TYPE m_eVisitType = fce_FRIEND_VISIT_TYPE.Default;

	public fcUIM_Friend_FriendInfoData()
	{
	}

	/// <summary>
	/// bhelpTime fills m_bCanHelp and strSprName fills m_strPhotoName; m_iGuildRanking keeps its
	/// default of 0.
	/// </summary>
	public fcUIM_Friend_FriendInfoData(int iLevel, string strName, ulong ulAccountNo, bool bhelpTime, bool bCanHonor, string strSprName, int iLeaderHeroKey,
										bool bLogin, long lGuildNo, fcE_FRIEND_PART eType, string strUserID, System.DateTime dtLastTime, fcE_GRADE_TYPE eDarkRaidRewardGrade,
                                        bool bSupportDevice = true, bool bMessageBlocked = false, fce_FRIEND_VISIT_TYPE eVistTpye = fce_FRIEND_VISIT_TYPE.Default)
	{
		m_iLevel = iLevel;
		m_strName = strName;
		m_ulAccountNo = ulAccountNo;
		m_bCanHelp = bhelpTime;
        m_bCanHonor = bCanHonor;
        m_strPhotoName = strSprName;
        m_bLogin = bLogin;
        m_eDataType = eType;
        m_bSupportDevice = bSupportDevice;
        m_bMessageBlocked = bMessageBlocked;

        m_strUserID = strUserID;
        m_dtLastTime = dtLastTime;
        m_eDarkRaidRewardGrade = eDarkRaidRewardGrade;

        m_strGuildName = string.Empty;

        m_eVisitType = eVistTpye;
        m_lGuildNo = lGuildNo;
        m_iLeaderHeroKey = iLeaderHeroKey;
    }
}

public class fcUIM_Friend_FriendInfo : MonoBehaviour 
{
	/// <summary>
	/// Names of child objects under the card. Event_Click compares the clicked name with these same
	/// constants, so renaming a child means changing its constant too.
	/// </summary>
	private const string _strButtonDelete		= "Delete";
	private const string _strButtonTakeHonor	= "ButtonHonor";
	private const string _strButtonGiveHonor    = "ButtonSpr";
	private const string _strPhoto				= "Photo";
    private const string _strButtonCaratPresent = "GifttButton";
    private const string _GuildIcon = "GuildIcon";

	/// <summary>
	/// Last state given to ChangeState; Event_Click branches on it.
	/// </summary>
	private fcE_FRIEND_INFO_STATE m_eState = fcE_FRIEND_INFO_STATE.Normal;
	private GameObject m_oHonorSpr = null;			
	private GameObject m_oButtonSpr = null;
	private GameObject m_oButtonHonor = null;
	private GameObject m_oDeleteButton = null;
    private GameObject m_oButtonCaratPresent = null;

    private fcUIM_Friend_FriendInfoData m_scData = null;
	private GameObject m_oIcon = null;
	private UISprite  m_scLogin = null;
    private UISprite  m_GuildIcon = null;
    private UILabel m_scButtonLabel = null;

    private GameObject _goIconFrame;
    private GameObject _goHonor;

	/// <summary>
	/// One above the BG sprite's depth, so the photo texture created in SetData draws over the
	/// background.
	/// </summary>
	private int m_iBGDepth = 1;
	
	/// <summary>
	/// Click debounce flag: Event_Click clears it, and OnEnableButton sets it again 0.3 s later.
	/// </summary>
	private bool m_bEnableButton = true;

    public fcUIM_Friend_FriendInfoData p_Data
    {
        get { return m_scData; }
        set { m_scData = value; }
    }
	
	void Awake()
	{
		// honor sprite
		m_oHonorSpr = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "HonorSpr");

		// login Sprite
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "UserOn", 
				ref m_scLogin);

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "ButtonLabel",
					ref m_scButtonLabel);

		// Zeroes only the z of the collider centre and leaves the collider disabled until Start,
		// so the card takes no collider hits between Awake and Start.
		BoxCollider boxcollider = this.gameObject.GetComponent<BoxCollider>();
		if (boxcollider != null)
		{
			boxcollider.center = new Vector3(boxcollider.center.x, boxcollider.center.y, 0f);
			boxcollider.enabled = false;
		}

		m_oDeleteButton = fcUIEventButtonClick.AddCompoent(this.gameObject, _strButtonDelete);
		m_oButtonHonor	= fcUIEventButtonClick.AddCompoent(this.gameObject, _strButtonTakeHonor);
		m_oButtonSpr	= fcUIEventButtonClick.AddCompoent(this.gameObject, _strButtonGiveHonor);
		m_oIcon			= fcUIEventButtonClick.AddCompoent(this.gameObject, _strPhoto);

        _goHonor = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Honor");

        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, _GuildIcon, ref m_GuildIcon);
        fcUIEventButtonPressUP.AddCompoent(this.gameObject, _GuildIcon);
        // m_GuildIcon is used without a null check, so the GuildIcon child must exist; SetData
        // decides visibility again for each record.
        fcSingleton<fcUIManager>.Instance.SetActive(m_GuildIcon.gameObject, fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bGuild);

        m_oButtonCaratPresent = fcUIEventButtonClick.AddCompoent(this.gameObject, _strButtonCaratPresent);
        // The present button starts with an empty label; only the CaratPresent state in
        // ChangeState fills it.
        fcSingleton<fcUIManager>.Instance.SetUILabel(m_oButtonCaratPresent, string.Empty);

        GameObject goBG = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "BG");
        m_iBGDepth = goBG.GetComponent<UISprite>().depth + 1;

        _goIconFrame = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "IconFrame");
        // Hidden until SetData decides from the record's dark raid grade.
        _goIconFrame.SetActive(false);
    }

	void Start()
	{
		UILabel scText = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "LVID", 
					ref scText);
		// For m_iLevel 12 this gives "Lv.12", a line break, then the name.
		scText.text = "Lv." + m_scData.m_iLevel + "\n" + m_scData.m_strName;

		// new UI; old UI에서 테스트할 수 있도록 여기서 활성화, 삭제하시면 아니됨!!
		BoxCollider boxcollider = this.gameObject.GetComponent<BoxCollider>();
		if (boxcollider != null)
		{
			boxcollider.enabled = true;
		}
	}
	
	/// <summary>
	/// A non-matching type throws InvalidCastException. A null argument passes the cast but fails
	/// on m_strPhotoName. The photo texture is only created when the photo name is non-empty, with
	/// ".png" appended.
	/// </summary>
	public void SetData(object data)
	{
		m_scData = (fcUIM_Friend_FriendInfoData)data;

		if( m_scData.m_strPhotoName.Length > 0 )
		{
			GameObject goIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(m_oIcon, m_scData.m_strPhotoName + ".png",
					 true, false, false);
			goIcon.GetComponent<UITexture>().depth = m_iBGDepth;
		}

		// Logged in shows the marker. Otherwise TimeSpan.Days counts whole days: 7 days 23 hours
		// gives 7 and hides it, while 8 days shows it with the "out" sprite.
		m_scLogin.color = Color.white;
		if (m_scData.m_bLogin)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(m_scLogin.gameObject, true);
		}
		else if ((System.DateTime.Now - m_scData.m_dtLastTime).Days > 7)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(m_scLogin.gameObject, true);
            m_scLogin.spriteName = "UI_Friend_CardUserOut";
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive(m_scLogin.gameObject, false);
		}

        // Hides any "+honor" popup left from a previous ShowReceiveHonor.
        fcSingleton<fcUIManager>.Instance.SetActive(_goHonor, false);

        UpdateState();

        if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bGuild)
        {
            fcSingleton<fcUIManager>.Instance.SetGuildIcon(m_GuildIcon, m_scData.m_iGuildRanking, m_scData.m_lGuildNo);
            fcSingleton<fcUIManager>.Instance.SetActive(m_GuildIcon.gameObject, m_scData.m_strGuildName.Length > 0);
        }
        else
            fcSingleton<fcUIManager>.Instance.SetActive(m_GuildIcon.gameObject, false);

        _goIconFrame.SetActive(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bDarkRaid &&
                                (int)m_scData.m_eDarkRaidRewardGrade > 1);
    }

	/// <summary>
	/// Does nothing until a record is set. For FriendList the order is help and honor, then help
	/// alone, then honor alone, then Normal.
	/// </summary>
	public void UpdateState()
	{
		if( m_scData == null )
			return;

		switch( m_scData.m_eDataType )
		{
		case fcE_FRIEND_PART.FriendList:
			if( m_scData.m_bCanHelp && m_scData.m_bCanHonor )
				ChangeState(fcE_FRIEND_INFO_STATE.GiveAndTake);
			else if( m_scData.m_bCanHelp )
				ChangeState(fcE_FRIEND_INFO_STATE.EnableGiveHonor);
			else if( m_scData.m_bCanHonor )
				ChangeState(fcE_FRIEND_INFO_STATE.TakeHonor);
			else
				ChangeState(fcE_FRIEND_INFO_STATE.Normal);
			break;
		case fcE_FRIEND_PART.ReceiveList:
			ChangeState(fcE_FRIEND_INFO_STATE.Receive);
			break;
		case fcE_FRIEND_PART.RequestList:
			ChangeState(fcE_FRIEND_INFO_STATE.RequestCancel);
			break;
        case fcE_FRIEND_PART.CaratPresentFriendList:
            ChangeState(fcE_FRIEND_INFO_STATE.CaratPresent);
            break;
		}
	}

	/// <summary>
	/// Every call first restores a baseline: honor sprite hidden, give button shown, take button
	/// hidden, present button hidden, delete button shown. Each case then only overrides what
	/// differs, so switching states leaves no button from the previous state. UpdateState never
	/// selects Delete or ReceiveRefuse.
	/// </summary>
	public void ChangeState(fcE_FRIEND_INFO_STATE eState)
	{
		m_eState = eState;

		fcSingleton<fcUIManager>.Instance.SetActive(m_oHonorSpr, false);
		fcSingleton<fcUIManager>.Instance.SetActive(m_oButtonSpr, true);
		fcSingleton<fcUIManager>.Instance.SetActive(m_oButtonHonor, false);
        fcSingleton<fcUIManager>.Instance.SetActive(m_oButtonCaratPresent, false);
        fcSingleton<fcUIManager>.Instance.SetActive(m_oDeleteButton, true);

		switch(eState)
		{
		case fcE_FRIEND_INFO_STATE.Normal:
			m_scButtonLabel.text = fcSingleton<fcGameText>.Instance.GetText("UIBtn_Friend_State_Normal");
			break;
		// Swaps the give button for the take button and shows the honor sprite, while keeping the
		// give-honor label text.
		case fcE_FRIEND_INFO_STATE.GiveAndTake:
			m_scButtonLabel.text = fcSingleton<fcGameText>.Instance.GetText("UIBtn_Friend_State_GiveHonor");
			fcSingleton<fcUIManager>.Instance.SetActive(m_oButtonSpr, false);
			fcSingleton<fcUIManager>.Instance.SetActive(m_oButtonHonor, true);
			fcSingleton<fcUIManager>.Instance.SetActive(m_oHonorSpr, true);
			break;
		case fcE_FRIEND_INFO_STATE.EnableGiveHonor:
			m_scButtonLabel.text = fcSingleton<fcGameText>.Instance.GetText("UIBtn_Friend_State_GiveHonor");
			fcSingleton<fcUIManager>.Instance.SetActive(m_oHonorSpr, true);
			break;
		case fcE_FRIEND_INFO_STATE.TakeHonor:
			m_scButtonLabel.text = fcSingleton<fcGameText>.Instance.GetText("UIBtn_Friend_State_TakeHonor");
			fcSingleton<fcUIManager>.Instance.SetActive(m_oButtonSpr, false);
			fcSingleton<fcUIManager>.Instance.SetActive(m_oButtonHonor, true);
			fcSingleton<fcUIManager>.Instance.SetActive(m_oHonorSpr, true);
			break;
		case fcE_FRIEND_INFO_STATE.Delete:
			m_scButtonLabel.text = fcSingleton<fcGameText>.Instance.GetText("UIBtn_Friend_State_Delete");
			break;
		case fcE_FRIEND_INFO_STATE.Receive:
			m_scButtonLabel.text = fcSingleton<fcGameText>.Instance.GetText("UIBtn_Friend_State_Receive");
			break;
		case fcE_FRIEND_INFO_STATE.ReceiveRefuse:
			m_scButtonLabel.text = fcSingleton<fcGameText>.Instance.GetText("UIBtn_Friend_State_Refuse");
			break;
		// The delete button is hidden, so a pending request can only be cancelled through the main
		// button.
		case fcE_FRIEND_INFO_STATE.RequestCancel:
			m_scButtonLabel.text = fcSingleton<fcGameText>.Instance.GetText("UIBtn_Friend_State_RequestCancel");
			fcSingleton<fcUIManager>.Instance.SetActive(m_oDeleteButton, false);
			break;
        // Hides everything except the present button and gives it the gift label instead of the
        // main button label.
        case fcE_FRIEND_INFO_STATE.CaratPresent:
            m_scButtonLabel.text = string.Empty;
            fcSingleton<fcUIManager>.Instance.SetActive(m_oHonorSpr, false);
            fcSingleton<fcUIManager>.Instance.SetActive(m_oButtonSpr, false);
            fcSingleton<fcUIManager>.Instance.SetActive(m_oButtonHonor, false);
            fcSingleton<fcUIManager>.Instance.SetActive(m_oButtonCaratPresent, true);
            fcSingleton<fcUIManager>.Instance.SetActive(m_oDeleteButton, false);
            fcSingleton<fcUIManager>.Instance.SetUILabel(m_oButtonCaratPresent, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Gift_GiveGift"));
            break;
		}
	}

	private void OnClick()
	{
	}

    /// <summary>
    /// These message-box callbacks act only on OK, sending a friend packet keyed by
    /// m_scData.m_ulAccountNo; any other result does nothing.
    /// </summary>
    void _DeleteFriend(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_RemoveFriendReq(m_scData.m_ulAccountNo);
		}
	}

	void _AcceptFirend(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_AcceptBuddyReq(m_scData.m_ulAccountNo);
            // Marks the friend list for a refresh after an accepted request.
            fcUIManager.m_FriendUI.p_scMyFriendList.m_bUpdateFriendList = true;
        }
	}

	void _RefuseFriend(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_RefuseBuddyReq(m_scData.m_ulAccountNo);
		}
	}

	void _CancelFriend(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_CancelBuddyRequestReq(m_scData.m_ulAccountNo);
		}
	}

	/// <summary>
	/// Used as the OK callback of the over-cap warning in Event_Click, so taking honor past the
	/// maximum needs confirmation.
	/// </summary>
	void _TakeHonor(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_ReceiveBuddyHelpReq(m_scData.m_ulAccountNo);
		}
	}

    /// <summary>
    /// Receives the clicked child's name. While the 0.3 s debounce runs, every click on this card
    /// is ignored, on any of its buttons.
    /// </summary>
    private void Event_Click(string strName)
    {
        if (!m_bEnableButton)
            return;

        m_bEnableButton = false;
        Invoke("OnEnableButton", 0.3f);

        if (strName == _strPhoto)
        {
            // The photo opens the friend's visit view in every state except CaratPresent.
            if (m_eState != fcE_FRIEND_INFO_STATE.CaratPresent)
            {
                fcUIManager.m_VisitUI.GoToVisit(m_scData);
                fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
            }
		}
		else if (strName == _strButtonDelete)

        {
            // In the Receive state the delete button refuses the request; in any other state it
            // asks to delete the friend.
            switch (m_eState)
            {
                case fcE_FRIEND_INFO_STATE.Receive:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Friend_RefuseRequest"),
                        fcE_MESSAGEBOX_TYPE.OKCANCEL, _RefuseFriend, 0.0f, false);
                    break;

                default:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("DELETE_ITEM"),
                                                fcE_MESSAGEBOX_TYPE.OKCANCEL, _DeleteFriend, 0.0f, false);
                    break;
            }


		}
		else if (strName == _strButtonGiveHonor || strName == _strButtonTakeHonor)
		{
			// The give and take buttons share one handler, and the current state decides the
			// action; in Normal they open the visit view.
			switch( m_eState )
			{
			case fcE_FRIEND_INFO_STATE.Normal:
				fcUIManager.m_VisitUI.GoToVisit(m_scData);
				break;
			case fcE_FRIEND_INFO_STATE.EnableGiveHonor:
			case fcE_FRIEND_INFO_STATE.GiveAndTake:
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_HelpBuddyReq(m_scData.m_ulAccountNo);
				break;
			case fcE_FRIEND_INFO_STATE.TakeHonor:
                // Full honor only shows a notice. A projected total above the maximum asks for
                // confirmation. Otherwise the request is sent at once.
                if (fcSingleton<fcPlayerInfo>.Instance.p_IsFullHonor)
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(
						fcSingleton<fcGameText>.Instance.GetText("Friend_TakeHonorMax"),
						fcE_MESSAGEBOX_TYPE.OK);
				}
                else if (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor + fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHelpBuddyHonorPoint >
                                fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor)
				{
					// The overflow shown includes the event bonus. With honor 90, help point 20,
					// bonus 5 and maximum 100: 90+20=110 exceeds 100, and iValue = 90+20+5-100 =
					// 15.
					int iValue = fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor + 
                                    fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHelpBuddyHonorPoint +
                                    fcSingleton<fcGameEventManager>.Instance.GetEventExchangeHonorBonus() -
                                    fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor;
					string strMsg = fcSingleton<fcGameText>.Instance.GetText("Friend_TakeHonorOver");
					strMsg = strMsg.Replace("{Value}", iValue.ToString());
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, 
						fcE_MESSAGEBOX_TYPE.OKCANCEL, _TakeHonor);
				}
				else
				{
					fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_ReceiveBuddyHelpReq(m_scData.m_ulAccountNo);
				}
				break;
			case fcE_FRIEND_INFO_STATE.Receive:
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Friend_RequestAccept"),
					fcE_MESSAGEBOX_TYPE.OKCANCEL, _AcceptFirend, 0.0f, false);
				break;
			case fcE_FRIEND_INFO_STATE.ReceiveRefuse:
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Friend_RefuseRequest"),
				                                                 fcE_MESSAGEBOX_TYPE.OKCANCEL, _RefuseFriend, 0.0f, false);
				break;
			case fcE_FRIEND_INFO_STATE.RequestCancel:
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Friend_CancelRequest"),
				                                                 fcE_MESSAGEBOX_TYPE.OKCANCEL, _CancelFriend, 0.0f, false);
				break;
			case fcE_FRIEND_INFO_STATE.Delete:
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("DELETE_ITEM"),
				                                                 fcE_MESSAGEBOX_TYPE.OKCANCEL, _DeleteFriend, 0.0f, false);
				break;
			}
        }
        else if (strName == _strButtonCaratPresent)
        {
            // Fills {name} with the friend's name and {caratCount} with the present panel's
            // m_iValue; OK leads to _MessageBoxHandler_CaratPresent.
            string strMessage = fcSingleton<fcGameText>.Instance.GetText("CaratPresent_Confirm");
            strMessage = strMessage.Replace("{name}", m_scData.m_strName);

            fcUIM_PresentDataInfo uiPresentData = fcUIManager.m_MailUI.p_scCaratPresentPanel.p_scPresentDataInfo;
            strMessage = strMessage.Replace("{caratCount}", uiPresentData.m_iValue.ToString());
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OKCANCEL, _MessageBoxHandler_CaratPresent);
		}
	}

    private void OnEnableButton()
    {
        m_bEnableButton = true;
    }

    /// <summary>
    /// Shows "+iAmount" sliding from y -60 to 0 over 0.5 s, then hides it 0.7 s after the start.
    /// The tween is built on the first call and reused, restarted by ResetToBeginning. A second
    /// call within that window does not cancel the hide already scheduled.
    /// </summary>
    public void ShowReceiveHonor(int iAmount)
    {
        fcSingleton<fcUIManager>.Instance.SetActive(_goHonor, true);

        TweenPosition tp = _goHonor.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = _goHonor.AddComponent<TweenPosition>();
            tp.method = UITweener.Method.EaseInOut;
            tp.duration = 0.5f;
            tp.from = new Vector3(-38f, -60.0f, -25.0f);
            tp.to = new Vector3(-38f, 0.0f, -25.0f);
        }

        tp.ResetToBeginning();
        tp.Play(true);

        Invoke("OnHideHonor", tp.duration + 0.2f);

        fcSingleton<fcUIManager>.Instance.SetUILabel(_goHonor, "+" + iAmount);
    }

    private void OnHideHonor()
    {
        fcSingleton<fcUIManager>.Instance.SetActive(_goHonor, false);
    }

    /// <summary>
    /// Opens the guild tooltip only when the pressed child is the guild icon and the friend has a
    /// guild name.
    /// </summary>
    private void Event_MouseButtonPress( string strName )
    {
        if( strName == _GuildIcon && m_scData.m_strGuildName.Length > 0 )
        {
            string strMessage = fcSingleton<fcGameText>.Instance.GetText("Guild_ToolTip");
            strMessage = strMessage.Replace( "{name}", m_scData.m_strGuildName );
            fcSingleton<fcUIManager>.Instance.ShowTooltip( strMessage, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None );
        }
    }

    /// <summary>
    /// Closes the tooltip on any release on this card, whenever the friend has a guild name,
    /// whatever the child name.
    /// </summary>
    private void Event_MouseButtonUp( string strName )
    {
        if( m_scData.m_strGuildName.Length > 0 )
            fcSingleton<fcUIManager>.Instance.CloseTooltip();
    }

    /// <summary>
    /// Reads the present panel again at OK time and sends its m_iUID together with the friend's
    /// account number.
    /// </summary>
    private void _MessageBoxHandler_CaratPresent(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcUIM_PresentDataInfo uiPresentData = fcUIManager.m_MailUI.p_scCaratPresentPanel.p_scPresentDataInfo;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Community.Packet_SendCaratPresentReq(m_scData.m_ulAccountNo, uiPresentData.m_iUID);
        }
    }
}
