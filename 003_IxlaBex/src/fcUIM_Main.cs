/*
 * Runs the main menu scene. _Awake registers the scene with fcUIManager, finds each menu button,
 * localizes and scales its label, and hides buttons whose feature or URL is unavailable. Clicks
 * arrive in Event_Click by object name, which accepts at most one click per second and then
 * changes scene, opens a web view or popup, or sends a network request. Badges come from the
 * bitmask returned by fcPlayerInfo.UpdateNotify; NotifyUI redraws them on scene entry and again
 * each time Update has accumulated more than five seconds. _ChangeScene refreshes the notify
 * flags, the carat mine button and its effect, and closes the sub-panels on each entry, and
 * _CloseScene takes the invite button away again.
 */
using UnityEngine;
using System;
public class fcUIM_Main :  fcUIScene
{
    private const string _strMainBtnFriend          =   "MainBtnFriend";
    private const string _strMainBtnOption          =   "MainBtnOption";
    private const string _strMainBtnPost            =   "MainBtnPost";
    private const string _strMainBtnShop            =   "MainBtnShop";
    private const string _strMainBtnStart           =   "MainBtnStart";
    private const string _strMainBtnCollection      =   "MainBtnHeroCollection";
    private const string _strMainBtnAchievement     =   "MainBtnAchievement";
    private const string _strMainBtnProvideCarat    =   "MainBtnProvideCarat";
    private const string _strMainBtnDailyQuest      =   "MainBtnDailyQuest";
    private const string _strMainBtnFAQ             =   "MainBtnFAQ";
    private const string _strMainBtnGuild           =   "MainBtnGuild";
    private const string _strMainBtnHero            =   "MainBtnHero";
    private const string _strNotice                 =   "BTN_Notice";
    private const string _strWebBanner              =   "BTN_WebBanner";
    
    /// <summary>
    /// Button objects kept so NotifyUI can toggle their badge sprites and UpdateUI can change their
    /// state after _Awake.
    /// </summary>
    private GameObject              _goBtnFriend;
    private GameObject              _goBtnPost;
    private GameObject              _goBtnShop;
    private GameObject              _goBtnCollectHero;
    private GameObject              _goBtnAchievement;
    private GameObject              _goBtnHero;
    private GameObject              _goBtnProvideCarat;
    private GameObject              _goBtnDailyQuest;

    /// <summary>
    /// The battle start button has a numeric badge: _goStartBattleNotify is its "Notify" child, and
    /// _lbStartBattleNotifyCount shows how many battle modes have something new.
    /// </summary>
    private GameObject              _goBtnStartBattle;
    private GameObject              _goStartBattleNotify;
    private UILabel                 _lbStartBattleNotifyCount;

    private GameObject              _goBtnGuildUI;
    /// <summary>
    /// Only read and written through p_bShowGuildUI; nothing in this class uses it.
    /// </summary>
    private bool                    _bShowGuildUI               =       false;

    fcEffectObject                  _scEffect;                                  // 광석 캘 수 있을때 나오는 이펙트
    fcUIM_DailyQuestPanel           _scDailyPanel;
    public bool                     p_bShowGuildUI              {   get{return _bShowGuildUI;}              set{_bShowGuildUI                   =   value;}}
    public fcUIM_DailyQuestPanel    p_scDailyPanel              {   get{return _scDailyPanel;}                                                                         }

    /// <summary>
    /// Static one-shot request. _Start shows the event web view when it is set and clears it before
    /// doing anything else, so it fires once per request.
    /// </summary>
    public static bool              s_bEventShowWebview         =       false;

    fcUIM_FAQ                       _scNoticePanel;
    public fcUIM_FAQ                p_scNoticePanel             { get { return _scNoticePanel; } }

    fcUIM_Package_Shop              _scPackageShopPanel;
    public fcUIM_Package_Shop       p_scPackageShopPanel        { get { return _scPackageShopPanel; } }

    fcUIM_Shop30CaratProduct        _scShop30CaratProduct;
    public fcUIM_Shop30CaratProduct p_scShop30CaratProduct      { get { return _scShop30CaratProduct; } }

    /// <summary>
    /// Set by the ProvideCarat click after the mine info request is sent. The panel itself is not
    /// opened here; the flag is exposed through p_bShowMine.
    /// </summary>
    bool                            _bShowMine                  =       false;
    fcUIM_Main_Mine                 _scMainMine;
    public bool                     p_bShowMine                 {   get{ return _bShowMine; }       set{ _bShowMine = value; }  }
    public fcUIM_Main_Mine          p_scMainMine                {   get{ return _scMainMine;}}

    GameObject                      _goBattleStartFocus;
    public GameObject               p_goBattleStartFocus        {   get{ return _goBattleStartFocus; }  }

    /// <summary>
    /// Time of the last accepted click. Event_Click uses it to ignore clicks that come less than
    /// one second after it.
    /// </summary>
    public DateTime m_dtEventClick;

    protected override void _Awake()
    {
        // Registers this instance as the static main UI and hands the parent object (the UI
        // camera) to fcUIManager before any lookups run.
        fcUIManager.m_MainUI = this;

        fcSingleton<fcUIManager>.Instance.p_MainUICamera = transform.parent.gameObject;

        // Each button is looked up by the name constant it was given. Event_Click later compares
        // the clicked name against these same constants.
        _goBtnFriend            =   fcUIEventButtonClick.AddCompoent(gameObject,_strMainBtnFriend);
        _goBtnPost              =   fcUIEventButtonClick.AddCompoent(gameObject,_strMainBtnPost);
        _goBtnShop              =   fcUIEventButtonClick.AddCompoent(gameObject,_strMainBtnShop);
        _goBtnCollectHero       =   fcUIEventButtonClick.AddCompoent(gameObject,_strMainBtnCollection);
        _goBtnAchievement       =   fcUIEventButtonClick.AddCompoent(gameObject,_strMainBtnAchievement);
        // The hero button is only found, not given a click component, and Event_Click has no
        // branch for its name. Here it is used for its label and its "Notify" badge.
        _goBtnHero              =   fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _strMainBtnHero);
        _goBtnDailyQuest        =   fcUIEventButtonClick.AddCompoent(gameObject,_strMainBtnDailyQuest);
        _goBtnProvideCarat      =   fcUIEventButtonClick.AddCompoent(gameObject,_strMainBtnProvideCarat);


        GameObject tmp          =   fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnFriend, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_Friend"));
		if (tmp != null) // UILocalize가 없는 케이스가 있으면 무시한다. 적용되지 않는 Font Size라 Log를 찍는 다른 케이스가 더 문제다.
            tmp.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_MAIN_BUTTON, tmp.transform.localScale);

        tmp                     =   fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnPost, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_Guestbook"));
        if (tmp != null)
            tmp.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_MAIN_BUTTON, tmp.transform.localScale);

        tmp                     =   fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnShop, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_Shop"));
        if (tmp != null)
            tmp.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_MAIN_BUTTON, tmp.transform.localScale);

        tmp                     =   fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnCollectHero, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_Collection"));
        if (tmp != null)
            tmp.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_MAIN_BUTTON, tmp.transform.localScale);

        tmp                     =   fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnAchievement, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_Achievement"));
        if (tmp != null)
            tmp.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_MAIN_BUTTON, tmp.transform.localScale);

        tmp                     =   fcSingleton<fcUIManager>.Instance.SetUILabel( _goBtnHero, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Main_Hero" ) );
        if ( tmp != null )
            tmp.transform.localScale    =   fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_MAIN_BUTTON, tmp.transform.localScale );
        
        tmp                     =   fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnDailyQuest, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_DailyQuest"));
        if (tmp != null)
            tmp.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_MAIN_BUTTON, tmp.transform.localScale);
        
        _goBtnStartBattle       =   fcUIEventButtonClick.AddCompoent(gameObject,_strMainBtnStart);
        tmp                     =   fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnStartBattle, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_BattleStart"));
        if (tmp != null)
            tmp.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_MAIN_BUTTON, tmp.transform.localScale);

        // Builds the highlight effect on the battle start button, offset by (6, 23, 0) and scaled
        // 1.3. Update then shows or hides it every frame.
        fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goBattleStartFocus, _goBtnStartBattle, new Vector3(6f, 23f, 0f), new Vector3(1.3f, 1.3f, 1.3f), string.Empty, 1, 0);

        // The badge object and its number label sit under the battle start button. NotifyUI writes
        // the count into this label.
        _goStartBattleNotify    =   fcSingleton<fcUIManager>.Instance.FindRealChild(_goBtnStartBattle, "Notify");
        fcSingleton<fcUIManager>.Instance.FindComponent(_goStartBattleNotify, "NumberLabel", ref _lbStartBattleNotifyCount, false);
        

        GameObject goBtnOption  =   fcUIEventButtonClick.AddCompoent(gameObject,_strMainBtnOption);
        tmp                     =   fcSingleton<fcUIManager>.Instance.SetUILabel(goBtnOption, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_Option"));
        if (tmp != null)
            tmp.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_MAIN_BUTTON, tmp.transform.localScale);

        GameObject goBtnFAQ     =   fcUIEventButtonClick.AddCompoent(gameObject,_strMainBtnFAQ);
        tmp                     =   fcSingleton<fcUIManager>.Instance.SetUILabel(goBtnFAQ, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_FAQ"));
        if (tmp != null)
            tmp.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_MAIN_BUTTON, tmp.transform.localScale);



        //                      AssetMassage.cs에서 DisableMessage.bDisableGuild 을 체크하는데 OFF & ON 타이밍이 안맞아 여기서 해준다.
        _goBtnGuildUI           =   fcUIEventButtonClick.AddCompoent( gameObject, _strMainBtnGuild );
        tmp                     =   fcSingleton<fcUIManager>.Instance.SetUILabel( _goBtnGuildUI, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Main_Guild" ) );
        if ( tmp != null )
            tmp.transform.localScale   =   fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_MAIN_BUTTON, tmp.transform.localScale );

        // The guild button's visibility follows the content-level flag m_bGuild. The existing note
        // explains why this is done here and not elsewhere.
        fcSingleton<fcUIManager>.Instance.SetActive( _goBtnGuildUI, fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bGuild );


        // The FAQ, event banner and notice buttons are each hidden when their URL or notice string
        // from fcResourceManager has length 0.
        if (fcSingleton<fcResourceManager>.Instance.p_strFaqURL.Length == 0)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(goBtnFAQ, false);
        }

        // Sub-panels are found by child name under this scene. _ChangeScene later hides each of
        // them, and Event_Click opens the notice and daily quest panels.
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "DailyQuest", ref _scDailyPanel, false);

        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "UIM_FAQPanel", ref _scNoticePanel, false);

        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "UIM_PackageShop", ref _scPackageShopPanel, true);

        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "UIM_30caratShop", ref _scShop30CaratProduct, true);

        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "CaratsPanel", ref _scMainMine, true);


        GameObject goBtGlobalEvent = fcUIEventButtonClick.AddCompoent(gameObject, _strWebBanner);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goBtGlobalEvent, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Event"));

        if (fcSingleton<fcResourceManager>.Instance.p_strEventURL.Length == 0)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(goBtGlobalEvent, false);
        }


        GameObject goBtnNotice = fcUIEventButtonClick.AddCompoent(gameObject, _strNotice);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goBtnNotice, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_Notice"));

        if (fcSingleton<fcResourceManager>.Instance.p_strNotice.Length == 0)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(goBtnNotice, false);
        }

        // Setting the click time here means any click within the first second after _Awake is
        // ignored by Event_Click.
        m_dtEventClick = System.DateTime.Now;
    }

    /// <summary>
    /// Time accumulated toward the next periodic NotifyUI call.
    /// </summary>
    float       _fNotifyUpdateTime  =   0.0f;

    /// <summary>
    /// Adds Time.fixedDeltaTime each frame. Once the total passes 5, it resets to 0 and redraws the
    /// badges. The battle start focus effect is shown only when no tutorial is running and the
    /// BATTLE_START tutorial is completed, and this is checked every frame.
    /// </summary>
    void Update()
    {
        _fNotifyUpdateTime      +=  Time.fixedDeltaTime;
        if ( 5.0f < _fNotifyUpdateTime )
        {
            _fNotifyUpdateTime  =   0.0f;
            NotifyUI();
        }

        //{   BATTLE_START_FOCUS
        fcSingleton<fcUIManager>.Instance.SetActive(_goBattleStartFocus, !fcSingleton<fcTutorialManager>.Instance.IsRun() && fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(TUTORIAL_NUMBER.BATTLE_START));
        //}
    }

    protected override void _Start()
    {
        // The flag is cleared first, so a failure further down cannot make the web view show again
        // on the next entry.
        if(s_bEventShowWebview == true)
        {
            s_bEventShowWebview = false;

            bool oneDay = false;

            string hiddenStr = "";

            // The "OneDayHidden" config value is parsed as a number and compared with
            // DateTime.Now.Ticks. While the current tick count is below the stored value, oneDay
            // is true and the web view is not shown. If the key is absent, the web view is shown.
            if (fcGameConfig.Get("OneDayHidden", ref hiddenStr) == true)
            {
                double hiddenNum = double.Parse(hiddenStr);

                oneDay = DateTime.Now.Ticks < hiddenNum ? true : false;
            }

            if (oneDay == false)
            {
                _ShowEventWebView(true);
            }
        }
    }

    /// <summary>
    /// Opens the event page in the shared web view. It returns at once when there is no event URL.
    /// _bOneDay is passed unchanged as ShowView's second argument: true from _Start, false from the
    /// banner button.
    /// </summary>
    private void _ShowEventWebView(bool _bOneDay)
    {
        if (fcSingleton<fcResourceManager>.Instance.p_strEventURL.Length == 0)
        {
            return;
        }

        string moduleAddress = "";

        moduleAddress = "?";

        moduleAddress += "platform=A";

        moduleAddress += "&appid=YOUR_APP_ID";


        moduleAddress += "&uid=" + fcSingleton<fcPlayerInfo>.Instance.m_strPublisherID;
        moduleAddress += "&world=" + WWW.EscapeURL(fcSingleton<fcPlayerInfo>.Instance.m_strServerName);


        // The web view is created lazily with a zero rectangle the first time any caller needs it.
        // The FAQ branch of Event_Click does the same.
        if (fcSingleton<fcWebViewManager>.Instance.IsCreate() == false)
        {
            fcSingleton<fcWebViewManager>.Instance.CreateWebView(0, 0, 0, 0);
        }

        // The query string is appended directly to p_strEventURL, so that URL is expected to carry
        // no query part of its own.
        fcSingleton<fcWebViewManager>.Instance.LoadURL(fcSingleton<fcResourceManager>.Instance.p_strEventURL + moduleAddress, true);

        fcSingleton<fcWebViewManager>.Instance.ShowView(true, _bOneDay);
    }

    protected override void _ChangeScene(int iPart)
    {
        // Shop notify flags are recomputed from the current events on each scene entry. Hero shop
        // is flagged for a hero shop event or an honor discount; equipment and resource are
        // flagged for the honor discount alone.
        bool    isCaratEvent    =   fcSingleton<fcGameEventManager>.Instance.IsCaratShopEvent();
        fcSingleton<fcPlayerInfo>.Instance.SetNotify( fcE_NOTIFYUI.Shop_Carat, isCaratEvent );

        bool    isHeroEvent     =   fcSingleton<fcGameEventManager>.Instance.IsHeroShopEvent() || fcSingleton<fcGameEventManager>.Instance.IsDiscountHonor();
        fcSingleton<fcPlayerInfo>.Instance.SetNotify( fcE_NOTIFYUI.Shop_Hero, isHeroEvent );

        bool    isEquipEvent    =   fcSingleton<fcGameEventManager>.Instance.IsDiscountHonor();
        fcSingleton<fcPlayerInfo>.Instance.SetNotify( fcE_NOTIFYUI.Shop_Equipment, isEquipEvent );

        bool    isResourceEvent =   fcSingleton<fcGameEventManager>.Instance.IsDiscountHonor();
        fcSingleton<fcPlayerInfo>.Instance.SetNotify( fcE_NOTIFYUI.Shop_Resource, isResourceEvent );

        fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Shop_New, fcSingleton<fcGameEventManager>.Instance.IsSpecialNewShopItem());

        fcUIManager.m_InfoUI.SetInviteBtn(true);

        // The daily quest flag is updated only when a quest key is set (greater than 0); otherwise
        // it keeps its previous value. With m_iMaxCount 5, a value of 3 sets the flag, while 5 or
        // -1 clears it.
        if(fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestKey > 0)
        {
            fcDataInfoDailyQuest dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoDailyQuest>(fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestKey, fcE_DATAINFO_TYPE.DailyQuest);
            
            if( dataInfo != null &&
                fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue < dataInfo.m_iMaxCount && 
                fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue != -1)
            {
                fcSingleton<fcPlayerInfo>.Instance.SetNotify( fcE_NOTIFYUI.DailyQuest, true );
            }
            else
            {
                fcSingleton<fcPlayerInfo>.Instance.SetNotify( fcE_NOTIFYUI.DailyQuest, false);
            }
        }

        // Called after all SetNotify calls above, so the badges are drawn after the flags are set.
        NotifyUI();

        if ( fcSingleton<fcPlayerInfo>.Instance.GetReaderHeroIcon() != null )
        {
            fcUIManager.m_InfoUI.SetPhotoName( fcSingleton<fcPlayerInfo>.Instance.GetReaderHeroIcon() ); 
        }

        UpdateUI();

        UpdateUsableButtonStatus();

        // Each entry starts with the daily quest, notice, package shop and mine panels closed.
        fcSingleton<fcUIManager>.Instance.SetActive(_scDailyPanel.gameObject, false);

        _scNoticePanel.Show(false, fcE_POPUPTYPE.Notice);

        _scPackageShopPanel.Show(false);

        _scMainMine.Show(false);
    }

    public override void ChangeResolution()
    {

    }

    /// <summary>
    /// The reference is not nulled after Destroy. Unity's overloaded equality makes a destroyed
    /// component compare equal to null, so UpdateUI's null check creates a new effect when needed.
    /// </summary>
    void OnDisable()
    {
        // 씬 변경 전 이펙트 제거
        if(_scEffect != null)
        {
            Destroy(_scEffect.gameObject);
        }
    }
    void Event_Click( string strObjectName )
    {
        // Debounce: a click 0.4 s after the last accepted one gives TotalSeconds 0.4 < 1 and is
        // dropped. Rejected clicks do not move m_dtEventClick, so the one-second window counts
        // from the last accepted click.
        if((System.DateTime.Now - m_dtEventClick).TotalSeconds < 1)
        {
            return;
        }
        m_dtEventClick = System.DateTime.Now;

        if ( strObjectName == _strMainBtnFriend )
        {
            // Friend, post and shop are closed to players whose m_iKakaoGuestLogin is 1. They see
            // the "Msg_GuestPlayer" text instead.
            if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_GuestPlayer"));
                return;
            }
            else
            {
                if (fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu == false)
                {
                    // When the community menu is locked, the "{Level}" placeholder is replaced
                    // with the required level from m_OtherData and shown. The scene does not
                    // change.
                    var msg = fcSingleton<fcGameText>.Instance.GetText("USE_COMMUNITY").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iUsingCommunityLevel.ToString());
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(msg);
                    return;
                }
                fcSingleton<fcUIManager>.Instance.ChangeScene( (int)fcE_SCENE_TYPE.FRIEND, 0 );
            }
        }
        else if ( strObjectName == _strMainBtnOption )
        {
            fcSingleton<fcUIManager>.Instance.p_scOptionUI.SetShow(true);
            fcUIManager.m_EffectNotifyMessage.CheckWorldRaid();
        }
        else if ( strObjectName == _strMainBtnPost )
        {
            if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_GuestPlayer"));
                return;
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.ChangeScene( (int)fcE_SCENE_TYPE.POST, (int)fcE_MAIL_PART.Mail );
            }
        }
        else if ( strObjectName == _strMainBtnShop )
        {
            if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_GuestPlayer"));
                return;
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.ChangeScene( (int)fcE_SCENE_TYPE.SHOP, 0 );				

                // The shop banner opens automatically only once. The flag is cleared before Show,
                // and the check is skipped when the recommendation UI does not exist.
                if(fcSingleton<fcPlayerInfo>.Instance.p_isAutoOpenShopBannerUIOnce &&  fcSingleton<fcUIManager>.Instance.p_ShopRecommendationUI != null)
                {
                    fcSingleton<fcPlayerInfo>.Instance.p_isAutoOpenShopBannerUIOnce = false;
                    fcSingleton<fcUIManager>.Instance.p_ShopRecommendationUI.Show(true);
                }
            }
        }
        else if ( strObjectName == _strMainBtnStart )
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene( (int)fcE_SCENE_TYPE.FIELD, 0 );
        }
        else if ( strObjectName == _strMainBtnCollection )
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene( (int)fcE_SCENE_TYPE.COLLECTIONS, (int)fcE_COLLECTION_PART.HeroCollection );
        }
        else if ( strObjectName == _strMainBtnAchievement )
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene( (int)fcE_SCENE_TYPE.COLLECTIONS, 0 );
        }
        else if(strObjectName == _strMainBtnProvideCarat)
        {
            // Only sends the mine info request and sets _bShowMine. Nothing is opened at click
            // time.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.RecommendMineInfoReq();
            fcUIManager.m_EffectNotifyMessage.CheckWorldRaid();
            _bShowMine = true;
        }
        else if(strObjectName == _strMainBtnDailyQuest)
        {
            fcUIManager.m_EffectNotifyMessage.CheckWorldRaid();
            // The request flag is set before the weekly request is sent, so the panel knows to
            // open when the data arrives.
            p_scDailyPanel.m_bReqShowUI = true;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.GetWeeklyReq();
        }
        else if (strObjectName == _strMainBtnFAQ)
        {
            if (fcSingleton<fcWebViewManager>.Instance.IsCreate() == false)
            {
                fcSingleton<fcWebViewManager>.Instance.CreateWebView(0, 0, 0, 0);
            }

            fcSingleton<fcWebViewManager>.Instance.LoadURL(fcSingleton<fcResourceManager>.Instance.p_strFaqURL, false);

            fcSingleton<fcWebViewManager>.Instance.ShowView(true, false);
        }
        else if(strObjectName == _strMainBtnGuild )
        {
            if ( fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu == false )
            {
                var msg = fcSingleton<fcGameText>.Instance.GetText("USE_COMMUNITY").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iUsingCommunityLevel.ToString());
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(msg);
                return;
            }

            // A nonzero guild number opens the guild info part. Zero means no guild, and the
            // search part opens instead.
            if (fcSingleton<fcGuildManager>.Instance._ulGuildNo != 0)
            {
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE_TYPE.GUILD, (int)fcE_GUILD_PART.Info);
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE_TYPE.GUILD, (int)fcE_GUILD_PART.Search);
            }
        }
        else if (strObjectName == _strWebBanner)
        {
            // A banner click passes false, while the automatic show from _Start passes true.
            _ShowEventWebView(false);
        }
        else if (strObjectName == _strNotice)
        {
            fcUIManager.m_EffectNotifyMessage.CheckWorldRaid();
            p_scNoticePanel.Show(true, fcE_POPUPTYPE.Notice);
        }
    }

    // NEW 표시는 상점만 별도로 처리하자. 잘 안써는 기능이다.
    public void NotifyUI()
    {
        // iNotify is a bitmask of fcE_NOTIFYUI values. Each button's badge is shown when any of
        // its bits is set. For example, with the Message bit set, the post button's (Message |
        // Gift) test is nonzero.
        int iNotify = fcSingleton<fcPlayerInfo>.Instance.UpdateNotify();

        // Notify
        //      친구 FRIEND, INVITE
        //      게시판 BOARD, JOURNAL
        //      퀘스트 QUEST
        //      업적 ACHIEVEMENT
        //      보기 FILTER
        //      길드 GUILD_APPLY
        _NotifyShow( _goBtnFriend,          ( iNotify & (int)(fcE_NOTIFYUI.Friend)) > 0, "Notify" );
        _NotifyShow( _goBtnPost,            ( iNotify & (int)(fcE_NOTIFYUI.Message | fcE_NOTIFYUI.Gift)) > 0, "Notify" );

        // The shop's "NotifyNew" and "Notify" sprites are never shown together. Shop_New takes
        // priority; otherwise "Notify" follows the hero or equipment shop bits. For example,
        // Shop_New plus Shop_Hero shows only "NotifyNew".
        if (( iNotify & (int)(fcE_NOTIFYUI.Shop_New) ) > 0)
        {
            _NotifyShow(_goBtnShop, true, "NotifyNew");
            _NotifyShow(_goBtnShop, false, "Notify");
        }
        else
        {
            _NotifyShow(_goBtnShop, false, "NotifyNew");
            _NotifyShow(_goBtnShop, (iNotify & (int)(fcE_NOTIFYUI.Shop_Hero | fcE_NOTIFYUI.Shop_Equipment)) > 0, "Notify");
        }

        _NotifyShow( _goBtnCollectHero,     ( iNotify & (int)(fcE_NOTIFYUI.CollectHero)) > 0, "Notify" );
        _NotifyShow( _goBtnAchievement,     ( iNotify & (int)(fcE_NOTIFYUI.Achievement)) > 0, "Notify" );
        _NotifyShow( _goBtnHero,            ( iNotify & ((int)fcE_NOTIFYUI.Hero | (int)fcE_NOTIFYUI.Item )) > 0, "Notify" );
        _NotifyShow( _goBtnDailyQuest,      ( iNotify & (int)(fcE_NOTIFYUI.DailyQuest)) > 0, "Notify");
        _NotifyShow( _goBtnGuildUI,         (iNotify & (int) (fcE_NOTIFYUI.Guild | fcE_NOTIFYUI.GuildRequest)) > 0, "Notify");

        {   // 싸움 시작
            // Counts battle modes that have a new-content bit set and that the player may enter.
            // For example, with the Raid and PVP bits set and both entry flags true, the count is
            // 2, and "2" is shown.
            int     iNotifyCount        =   0;
            if ( 0 < ( iNotify & (int)(fcE_NOTIFYUI.Battle_DarkRaid_New) ) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterWorldBoss == true )
            {
                ++iNotifyCount;
            }
            if ( 0 < ( iNotify & (int)(fcE_NOTIFYUI.Battle_Raid_New) ) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterWorldBoss == true )
            {
                ++iNotifyCount;
            }
            if ( 0 < ( iNotify & (int)(fcE_NOTIFYUI.Battle_Dungeon_New) ) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterDungeon == true )
            {
                ++iNotifyCount;
            }
            if ( 0 < ( iNotify & (int)(fcE_NOTIFYUI.Battle_DarkDungeon_New) ) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterDungeon == true )
            {
                ++iNotifyCount;
            }
            if ( 0 < ( iNotify & (int)(fcE_NOTIFYUI.Battle_PVP_New) ) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterPVP == true )
            {
                ++iNotifyCount;
            }
            if ( 0 < ( iNotify & (int)(fcE_NOTIFYUI.Battle_EventDungeon_New) ) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterEventDungeon == true )
            {
                ++iNotifyCount;
            }
            if ( 0 < ( iNotify & (int)(fcE_NOTIFYUI.Battle_Expedition_New) ) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterExpedition == true )
            {
                ++iNotifyCount;
            }
            
            // With a count of 0, the badge is hidden and the label keeps its old text.
            if ( 0 < iNotifyCount )
            {
                fcSingleton<fcUIManager>.Instance.SetActive( _goStartBattleNotify, true );
                _lbStartBattleNotifyCount.text  =   iNotifyCount.ToString();
            }
            else
            {
                fcSingleton<fcUIManager>.Instance.SetActive( _goStartBattleNotify, false );
            }
        }
    }

    /// <summary>
    /// Shows or hides the named sprite under the button. strSprite chooses between the "Notify" and
    /// "NotifyNew" badges.
    /// </summary>
    void _NotifyShow( GameObject go, bool bShow, string strSprite = "Notify" )
    {
        fcSingleton<fcUIManager>.Instance.ShowSpriteUI(go, strSprite, bShow );
    }

    public void UpdateTime()
    {
    }

    /// <summary>
    /// Refreshes the carat mine button and the daily quest button. For a guest (m_iKakaoGuestLogin
    /// 1), the mine button is hidden and the method returns early, so the daily quest visibility
    /// line at the end is skipped.
    /// </summary>
    public void UpdateUI()
    {
        if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goBtnProvideCarat, false);
            return;
        }
        else
        {
            // The mine is ready when the next provide time has passed or mined carats are waiting.
            // Either condition gives the "up" sprite and the effect.
            if (fcSingleton<fcPlayerInfo>.Instance.m_dtNextProvideCarat <= DateTime.Now || fcSingleton<fcPlayerInfo>.Instance.m_iMineCarat > 0)
            {
                SpriteChange(_goBtnProvideCarat, "UI_CaratMine_BTUp");

                if(_scEffect == null)
                {
                    // The effect is created only when none exists, so repeated calls do not stack
                    // effects. It is placed at z -3 on the button.
                    _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIProvideCarat, _goBtnProvideCarat);
                    _scEffect.gameObject.transform.localPosition = new Vector3(0, 0, -3);
                }
            }
            else
            {
                SpriteChange(_goBtnProvideCarat, "UI_CaratMine_BTDown");

                if(_scEffect != null)
                {
                    // The reference is cleared so that the next ready state creates a fresh
                    // effect.
                    Destroy(_scEffect.gameObject);
                    _scEffect = null;
                }
            }
        }

        fcSingleton<fcUIManager>.Instance.SetActive(_goBtnDailyQuest, fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bDailyQuest);
    }

    /// <summary>
    /// Swaps the first UISprite found under the button. If there is none, the method does nothing,
    /// including on the UIButton.
    /// </summary>
    private void SpriteChange(GameObject goBtn, string strSprite)
    {
        UISprite sprite = goBtn.GetComponentInChildren<UISprite>();
        if (sprite == null) return;

        sprite.spriteName = strSprite;

        UIButton uiBtn = goBtn.GetComponent<UIButton>();

        if (uiBtn != null)
        {
            // Also sets the UIButton's normal-state sprite, so the button shows the new sprite
            // again when it returns to its normal state.
            uiBtn.normalSprite = strSprite;
        }
    }

    /// <summary>
    /// Fills "{Value}" in the "Carat_Obtain" text with iCaratCount and shows it in an OK box. The
    /// follow-up runs in InvitePlayerNextProcess.
    /// </summary>
    public void ResultInvitePlayer( int iCaratCount )
    {
        // "20개의 캐럿을 받으셨습니다."
        var msg = fcSingleton<fcGameText>.Instance.GetText("Carat_Obtain");
        msg     =   msg.Replace("{Value}", iCaratCount.ToString());


        fcSingleton<fcUIManager>.Instance.ShowMessageBox( msg, fcE_MESSAGEBOX_TYPE.OK, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>( InvitePlayerNextProcess ) );
    }
    
    public void InvitePlayerNextProcess( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
    {
        // The main scene activation request is sent only when the box is confirmed with OK.
        if ( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_ActiveMainSceneReq();
        }
    }

    /// <summary>
    /// Undoes the SetInviteBtn(true) from _ChangeScene and hides the bonus hero UI when the scene
    /// closes.
    /// </summary>
    protected override void _CloseScene()
    {
        fcUIManager.m_InfoUI.SetInviteBtn(false);
        fcUIManager.m_BonusHeroUI.Show(false, false);
    }

    public void UpdateUsableButtonStatus()
    {
        // 친구 버튼은 다를 때의 비활성화 처리는 별도로 적용하지 않는다.
        fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goBtnFriend, fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu);
        // The guild button is tinted from the same community flag as the friend button.
        // Event_Click shows the level message for both.
        fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goBtnGuildUI, fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu);
    }
}
