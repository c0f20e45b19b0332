/*
 * Runs a tabbed options panel built from NGUI controls. Awake finds every toggle, slider, label
 * and button by child name, fills in localized captions, builds the list of selectable languages,
 * and picks which account buttons exist for the current service type. SetShow(true) calls SetData,
 * which copies current values from fcUserConfig, fcSoundManager and fcPlayerInfo into the controls
 * and opens the Game tab through ChangePart. Event_Click receives the name of a clicked control,
 * matches it against the string constants below, and writes the change into the same singletons or
 * opens a prompt whose callback does the work. Awake must run before SetShow because SetShow and
 * SetData use the references Awake stores, and this class persists options only through the
 * SaveOption call made when the close button is pressed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;






public class fcUIC_OptionPanel : MonoBehaviour
{
    /// <summary>
    /// Language toggles are children named with this prefix plus a 1-based index, so Awake looks up
    /// LANGUAGE_1 through LANGUAGE_12. CHECK_LANGUAGE_MAX also sets the size of _scLenguage and
    /// caps how many languages can get a toggle.
    /// </summary>
    private const string CHECK_LANGUAGE = "LANGUAGE_";
    private const int CHECK_LANGUAGE_MAX = 12;

    /// <summary>
    /// Child names of the three frame-rate toggles. The names differ from the rates stored:
    /// Event_Click maps "30" to _iFrame1 (15), "45" to _iFrame2 (30) and "60" to _iFrame3 (60), and
    /// SetData reverses that mapping when it restores the toggles.
    /// </summary>
    private const string _Frame_30
                                                    = "30";
    private const string _Frame_45
                                                    = "45";
    private const string _Frame_60
                                                    = "60";

    /// <summary>
    /// Quality preset buttons. In Event_Click a click on one also sets the matching resolution
    /// toggle and frame rate, so choosing a preset overrides any earlier resolution or frame
    /// choice.
    /// </summary>
    private const string                _Quality_Low
                                                    = "Low";
    private const string
                _Quality_Middle
                                                    = "Middle";
    private const string
                _Quality_High
                                                    = "High";
    private const string
                _strScreenSaver
                                                    = "ScreenSaverCheck";
    private const string
                _WideMode
                                                    = "WideModeCheck";


    /// <summary>
    /// Resolution toggles. SetData selects SD, HD or FullHD when m_eGame_quality_resolution is Low,
    /// Normal or any other value.
    /// </summary>
    private const string
                _RESOLUTION_FULLHD
                                                    = "FullHD";
    private const string
                _RESOLUTION_HD
                                                    = "HD";
    private const string
                _RESOLUTION_SD
                                                    = "SD";
    /// <summary>
    /// Container of the resolution toggles. Awake hides it, and SetShow reactivates it on every
    /// call, whether it is showing or hiding the panel.
    /// </summary>
    private const string
                _RESOLUTIONPART
                                                    = "Resolution";


    /// <summary>
    /// Mute toggle. Event_Click reads its value, and OnSliderChange also reads it and ignores
    /// volume changes while it is on.
    /// </summary>
    private const string
                _MuteButton
                                                    = "MuteButton";

    /// <summary>
    /// Each alarm setting has an On toggle and an Off toggle. SetData sets On to the stored bool
    /// and Off to its negation, and a click on either writes a fixed true or false instead of
    /// reading the toggle.
    /// </summary>
    private const string
                _StaminaOn
                                                    = "Stamina_On";
    private const string
                _StaminaOff
                                                    = "Stamina_Off";

    private const string
                _WorldBossOn
                                                    = "WorldBoss_On";
    private const string
                _WorldBossOff
                                                    = "WorldBoss_Off";

    private const string
                _EventOn
                                                    = "Event_On";
    private const string
                _EventOff
                                                    = "Event_Off";

    private const string   _strAlarmExpeditionOn
                                                    = "Expedition_On";
    private const string   _strAlarmExpeditionOff
                                                    = "Expedition_Off";
    private const string   _strAlarmFreeNoviceHeroSummonOn
                                                    = "FreeHeroSummon_On";
    private const string   _strAlarmFreeNoviceHeroSummonOff
                                                    = "FreeHeroSummon_Off";

    /// <summary>
    /// Account buttons. Awake hides all of them and then shows a subset chosen by service type, and
    /// their click handlers open a message or input box whose callback performs the action.
    /// </summary>
    private const string
                _LogoutBtn
                                                    = "LogoutBtn";
    private const string
                _GameOutBtn
                                                    = "GameOutBtn";

    private const string
                _MsgEditBtn
                                                    = "MsgEditBtn";

    private const string
                _FacebookLogoutBtn
                                                    = "FacebookLogoutBtn";

    /// <summary>
    /// Customer-center buttons are this prefix plus 1 to _iCustomerCenterCount, so CustomerCenter1
    /// through CustomerCenter4. Entries of p_listCustomerCenter past the fourth get no button.
    /// </summary>
    private const string
                _CustomerCenter
                                                    = "CustomerCenter";
    private const int  _iCustomerCenterCount
                                                    = 4;

    /// <summary>
    /// Server-change button. Confirming the prompt runs ConfirmServerChange, which logs out.
    /// </summary>
    private const string
                _ServerChanage
                                                    = "ServerChangeBtn";

    /// <summary>
    /// Device-transfer button and its help label. Both are visible only for VALREVO, and confirming
    /// the prompt runs _FuncChangeDevice.
    /// </summary>
    private const string
                _ChangeDevice
                                                    = "ChangeDevice";
    private const string
                _ChangeDeviceHelp
                                                    = "ChangeDeviceHelp";
    private const string
                _CopyID
                                                    = "CopyID";

    /// <summary>
    /// Battle-tab option names. Each toggle is copied into fcUserConfig on click and restored from
    /// it in SetData.
    /// </summary>
    private const string    _strBattleEnd           = "BattleEnd";
    private const string    _TurnOnOff              = "CheckTurnOnOff";
    private const string    _strSelectedAccountNickName = "CharacterSetting";
    private const string    _strLimitCash           = "LimitCashOnOff";

    private const string	_strCameraViewTypeNormal                = "CameraView_0";
    private const string	_strCameraViewTypeQuarter               = "CameraView_1";
    private const string	_strCameraViewTypeFront                 = "CameraView_2";

    /// <summary>
    /// The RatingInfo child is hidden once in Awake. ButtonRatingInfo is the name Event_Click
    /// answers by showing _scGameRatingPopup.
    /// </summary>
    private const string    _strVisibleRationInfo = "RatingInfo"; 
    private const string    _strGameRatingPopUp = "ButtonRatingInfo";

    /// <summary>
    /// Recommend-player button. SetData decides whether it is visible from the player's recommend
    /// state.
    /// </summary>
    private const string    _strButtonRecommendPlayer = "InviteID";

    /// <summary>
    /// Tab buttons. Each one, when clicked, makes Event_Click call ChangePart with the matching
    /// fcE_UIOPTION_PART value.
    /// </summary>
    private const string    _GamePartButton = "GameButton";
    private const string    _BattlePartButton = "BattleButton";
    private const string    _SoundPartButton = "SoundButton";
    private const string    _AlarmPartButton = "AlarmButton";
    private const string    _ProfileButton = "ProfileButton";
    private const string    _LanguageButton = "LanguageButton";

    private const string    _Close = "CloseButton";


    /// <summary>
    /// Toggle references filled in Awake from the child names above. GetComponent is called on each
    /// looked-up object without a null check, so each named child is expected to exist under this
    /// panel.
    /// </summary>
    UIToggle                _scBattleEnd            = null;
    UIToggle                _scTurnOnOnff           = null;
    UIToggle                _scLimitCashOnOnff      = null;
    UIToggle                _scSelectedAccountNickName = null;

	/// <summary>
	/// SetData sets exactly one of these three frame toggles to true.
	/// </summary>
	UIToggle				_sc30					= null;
	UIToggle				_sc45					= null;
	UIToggle				_sc60					= null;

    UIToggle                _scLow                  = null;
    UIToggle                _scMiddle               = null;
    UIToggle                _scHigh                 = null;

    UIToggle                _scScreenSaver          = null;
    UIToggle                _scWideMode             = null;

    UIToggle                _scFullHD               = null;
    UIToggle                _scHD                   = null;
    UIToggle                _scSD                   = null;

    /// <summary>
    /// Volume sliders. SliderEnable disables them and tints them gray while mute is on.
    /// </summary>
    UISlider                _scBGMVolume            = null;
    UISlider                _scEffectVolume         = null;

    UIToggle                _scStaminaOn            = null;
    UIToggle                _scStaminaOff           = null;

    UIToggle                _scWorldBossOn          = null;
    UIToggle                _scWorldBossOff         = null;

    UIToggle                _scEventOn              = null;
    UIToggle                _scEventOff             = null;

    UIToggle                _scAlarmExpeditionOn              = null;
    UIToggle                _scAlarmExpeditionOff             = null;
    UIToggle                _scAlarmFreeNoviceHeroSummonOn              = null;
    UIToggle                _scAlarmFreeNoviceHeroSummonOff             = null;


    /// <summary>
    /// Shows m_strPublisherID after SetData. The CopyID button copies this label's text to the
    /// clipboard.
    /// </summary>
    UILabel                 _scKatalkID             = null;
    /// <summary>
    /// Today-message input, limited to 32 characters in Awake. An edit is sent only when MsgEditBtn
    /// is clicked.
    /// </summary>
    UIInput                 _scTodayMsg             = null;

    UILabel                 _scAppIDTitle           = null;
    /// <summary>
    /// Shows m_strServerName, refreshed on each SetData.
    /// </summary>
    UILabel                 _scServerName           = null;


    /// <summary>
    /// Tab toggles. ChangePart clears all six and then sets the one for the chosen part.
    /// </summary>
    UIToggle                _scGamePartBtn          = null;
    UIToggle                _scBattlePartBtn        = null;
    UIToggle                _scSoundPartBtn         = null;
    UIToggle                _scAlarmPartBtn         = null;
    UIToggle                _scProfilePartBtn       = null;
    UIToggle                _scLanguagePartBtn      = null;
    UIToggle                _scMuteBtn              = null;

    /// <summary>
    /// Tab containers. ChangePart keeps at most one of them active.
    /// </summary>
    GameObject              _goGamePart             = null;
    GameObject              _goBattlePart           = null;
    GameObject              _goSoundPart            = null;
    GameObject              _goAlarmPart            = null;
    GameObject              _goProfilePart          = null;
    GameObject              _goLanguagePart         = null;

    /// <summary>
    /// _goFacebookLogout also serves as the guest upgrade button. SetShow sets its caption from
    /// m_bGlobalGuestLogin.
    /// </summary>
    GameObject              _goFacebookLogout       = null;
    GameObject              _goGameOut              = null;

    /// <summary>
    /// Holds the Resolution child, which SetShow reactivates on every call.
    /// </summary>
    GameObject              _goResolution           = null;

    /// <summary>
    /// Recommend-player button object, shown or hidden only through ShowBtnRecommendPlayer.
    /// </summary>
    GameObject              _goBtnRecommendPlayer   = null;


    /// <summary>
    /// Rating popup. It stays null if Popup_RatingInfo is not found, and every use checks for null.
    /// </summary>
    fcUIC_GameRatingPopup   _scGameRatingPopup      = null;

    /// <summary>
    /// Frame rates actually stored in m_iFrameRate and passed to Application.targetFrameRate: 15,
    /// 30 and 60.
    /// </summary>
    private const int _iFrame1 = 15;
    private const int _iFrame2 = 30;
    private const int _iFrame3 = 60;

    /// <summary>
    /// Parallel tables linked by index iS: toggle _scLenguage[iS], child name _lstLanguageUI[iS]
    /// and, for iS below _elstLenguage.Count, language _elstLenguage[iS]. Toggles past that count
    /// stay hidden.
    /// </summary>
    UIToggle[]              _scLenguage = new UIToggle[CHECK_LANGUAGE_MAX];
    /// <summary>
    /// Languages offered for this service type, in enum order. Filled at the start of Awake.
    /// </summary>
    List<fcE_LANGUAGE_TYPE> _elstLenguage = new List<fcE_LANGUAGE_TYPE>();
    /// <summary>
    /// Child names LANGUAGE_1 onward. Event_Click compares clicked names against these entries.
    /// </summary>
    List<string>            _lstLanguageUI = new List<string>();
    /// <summary>
    /// True only while this object and all of its parents are active, because activeInHierarchy
    /// checks the whole parent chain.
    /// </summary>
    public bool             p_IsShow
    {
        get { return gameObject.activeInHierarchy; }
    }


    /// <summary>
    /// Builds the language list first, because the loop that labels and reveals language toggles
    /// further down uses its count. Then binds every control by name, sets fixed captions and
    /// chooses account buttons by service type.
    /// </summary>
    void Awake()
    {

        _elstLenguage.Clear();
        // GLOBAL offers every language that EnableLanguage allows for GLOBAL. For any other type
        // except DEV the list stays empty, so no language toggle is shown, and SetShow also hides
        // the Language tab button for those types.
        if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.GLOBAL)
        {
            System.Array arrValue = Enum.GetValues(typeof(fcE_LANGUAGE_TYPE));
            foreach (fcE_LANGUAGE_TYPE eLang in arrValue)
            {
                if (fcGameServiceInfo.EnableLanguage(fcE_SERVICE_TYPE.GLOBAL, eLang))
                    _elstLenguage.Add(eLang);
            }
        }
        else if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.DEV)
        {
            System.Array arrValue = Enum.GetValues(typeof(fcE_LANGUAGE_TYPE));
            foreach (fcE_LANGUAGE_TYPE eLang in arrValue)
            {
                if (fcGameServiceInfo.EnableLanguage(fcE_SERVICE_TYPE.DEV, eLang))
                {
                    // DEV requires a language to be enabled for DEV and, unless it is KOR, also
                    // enabled for GLOBAL. A language enabled for DEV but not for GLOBAL is left
                    // out, while KOR needs only the DEV check.
                    if (eLang == fcE_LANGUAGE_TYPE.KOR ||
                        fcGameServiceInfo.EnableLanguage(fcE_SERVICE_TYPE.GLOBAL, eLang))
                    {
                        _elstLenguage.Add(eLang);
                    }
                }
            }
        }

        GameObject go = null;

        // Each AddCompoent call returns the child with the given name, and its UIToggle is cached
        // for use in SetData and Event_Click.
        go = fcUIEventButtonClick.AddCompoent( this.gameObject, _Frame_30);
        _sc30 = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent( this.gameObject, _Frame_45);
        _sc45 = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent( this.gameObject, _Frame_60);
        _sc60 = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent( this.gameObject, _Quality_Low);
        _scLow = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent( this.gameObject, _Quality_Middle);
        _scMiddle = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent( this.gameObject, _Quality_High);
        _scHigh = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent( this.gameObject, _RESOLUTION_FULLHD);
        _scFullHD = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent( this.gameObject, _RESOLUTION_HD);
        _scHD = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent( this.gameObject, _RESOLUTION_SD);
        _scSD = go.GetComponent<UIToggle>();

        // This line also stores the Resolution object in _goGamePart, but _goGamePart is
        // reassigned to the GamePart child further down, so only _goResolution keeps it. Hiding it
        // here is undone by SetShow, which reactivates it on every call.
        _goResolution = _goGamePart = fcUIManager.Instance.FindChild(gameObject, _RESOLUTIONPART);
        _goResolution.SetActive( false);


        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _strScreenSaver);
        _scScreenSaver = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _WideMode);
        _scWideMode = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _strBattleEnd);
        _scBattleEnd = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _TurnOnOff);
        _scTurnOnOnff = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _strLimitCash);
        _scLimitCashOnOnff = go.GetComponent<UIToggle>(); 

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _strSelectedAccountNickName);
        _scSelectedAccountNickName = go.GetComponent<UIToggle>();

        // The null check allows the RatingInfo child to be absent.
        go = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _strVisibleRationInfo);
        if (go != null)
            go.SetActive(false);


        // FindComponent fills _scGameRatingPopup through the ref argument. The popup is hidden now
        // and again each time the panel is shown.
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIC_GameRatingPopup>(this.gameObject, "Popup_RatingInfo", ref _scGameRatingPopup);
        if (_scGameRatingPopup != null)
            _scGameRatingPopup.SetShow(false);



        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _MuteButton);
        _scMuteBtn = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _StaminaOn);
        _scStaminaOn = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _StaminaOff);
        _scStaminaOff = go.GetComponent<UIToggle>();


        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _WorldBossOn);
        _scWorldBossOn = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _WorldBossOff);
        _scWorldBossOff = go.GetComponent<UIToggle>();


        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _EventOn);
        _scEventOn = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _EventOff);
        _scEventOff = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _strAlarmExpeditionOn);
        _scAlarmExpeditionOn = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _strAlarmExpeditionOff);
        _scAlarmExpeditionOff = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _strAlarmFreeNoviceHeroSummonOn);
        _scAlarmFreeNoviceHeroSummonOn = go.GetComponent<UIToggle>();

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _strAlarmFreeNoviceHeroSummonOff);
        _scAlarmFreeNoviceHeroSummonOff = go.GetComponent<UIToggle>();

        // The publisher ID label and today-message input are filled through ref arguments. The
        // input is used on the next line without a null check.
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "KatalkID", ref _scKatalkID);
        fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>(this.gameObject, "TodayMessage", ref _scTodayMsg);

        // Sets the upper bound of 32 characters. Event_Click separately rejects messages shorter
        // than 2.
        _scTodayMsg.characterLimit = 32;
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "ID", ref _scAppIDTitle);

        // Creates LANGUAGE_1 through LANGUAGE_12. One name is added per pass, so
        // _lstLanguageUI.Count + 1 equals iS + 1: iS 0 gives LANGUAGE_1. All toggles start hidden,
        // and the labeling loop below reveals only as many as there are languages.
        for (int iS = 0; iS < CHECK_LANGUAGE_MAX; ++iS)
        {
            _lstLanguageUI.Add(CHECK_LANGUAGE + (_lstLanguageUI.Count + 1));
            go = fcUIEventButtonClick.AddCompoent(gameObject, _lstLanguageUI[iS]);
            _scLenguage[iS] = go.GetComponent<UIToggle>();
            _scLenguage[iS].gameObject.SetActive(false);
        }

        // Tab buttons are registered by name, and their toggles are kept for ChangePart and for
        // the captions set below.
        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _GamePartButton);
        _scGamePartBtn = go.GetComponent<UIToggle>();
        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _BattlePartButton);
        _scBattlePartBtn = go.GetComponent<UIToggle>();
        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _SoundPartButton);
        _scSoundPartBtn = go.GetComponent<UIToggle>();
        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _AlarmPartButton);
        _scAlarmPartBtn = go.GetComponent<UIToggle>();
        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _ProfileButton);
        _scProfilePartBtn = go.GetComponent<UIToggle>();
        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _LanguageButton);
        _scLanguagePartBtn = go.GetComponent<UIToggle>();



        // These buttons get a localized caption once here, and their objects are not stored.
        go = fcUIEventButtonClick.AddCompoent( gameObject, _MsgEditBtn);
        fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_TodayMessage_Edit"));

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _GameOutBtn);
        fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_GameOut"));

        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _ServerChanage);
        fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_ServerChange"));


        // Registers these buttons by name. Their objects are fetched again with FindChild further
        // down so their visibility can be set.
        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _FacebookLogoutBtn);
        go = fcUIEventButtonClick.AddCompoent(this.gameObject, _LogoutBtn);
        fcUIEventButtonClick.AddCompoent(this.gameObject, _Close);
        fcUIEventButtonClick.AddCompoent(this.gameObject, _ChangeDevice);

        // Part containers looked up by fixed child names. ChangePart shows one of them at a time.
        _goGamePart = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "GamePart");
        _goBattlePart = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "BattlePart");
        _goSoundPart = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "SoundPart");
        _goAlarmPart = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "AlarmPart");
        _goProfilePart = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "ProfilePart");
        _goLanguagePart = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "LanguagePart");

        // The sliders are found with FindChild rather than AddCompoent. OnSliderChange and the
        // mute branch of Event_Click read their values.
        go = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "BGMVolume");
        _scBGMVolume = go.GetComponent<UISlider>();
        go = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "EffectVolume");
        _scEffectVolume = go.GetComponent<UISlider>();

        // Label that SetData fills with the server name.
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "ServerName", ref _scServerName);

        // Starts hidden. SetData later decides visibility through ShowBtnRecommendPlayer.
        _goBtnRecommendPlayer = fcUIEventButtonClick.AddCompoent(this.gameObject, _strButtonRecommendPlayer);
        fcSingleton<fcUIManager>.Instance.SetActive(_goBtnRecommendPlayer, false);

        // Tab button captions, set once and not refreshed when the language is changed.
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scGamePartBtn.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Display"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scBattlePartBtn.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_GameButton"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scSoundPartBtn.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_SoundButton"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scAlarmPartBtn.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_AlarmButton"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scProfilePartBtn.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_ProfileButton"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scLanguagePartBtn.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_LanguageButton"));

        // The alarm part's EventLabel row uses the free-carat text, which matches the Event
        // toggles that write m_bAlarmFreeCarat.
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goAlarmPart, "EventLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_FreeCarat"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scStaminaOn.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_CheckOn"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scStaminaOff.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_CheckOff"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goAlarmPart, "StaminaLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Stamina_Energy"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scWorldBossOn.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_CheckOn"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scWorldBossOff.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_CheckOff"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goAlarmPart, "WorldBossLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_WorldBoss"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scEventOn.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_CheckOn"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scEventOff.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_CheckOff"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goAlarmPart, "ExpeditionLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Expedition"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scAlarmExpeditionOn.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_CheckOn"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scAlarmExpeditionOff.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_CheckOff"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goAlarmPart, "FreeHeroSummonLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_FreeNoviceHeroSummon"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scAlarmFreeNoviceHeroSummonOn.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_CheckOn"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scAlarmFreeNoviceHeroSummonOff.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_CheckOff"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(_goGamePart, "ScreenSaverLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_ScreenSaver"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goGamePart, "ScreenSaverLabelDesc", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_ScreenSaverDesc"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goGamePart, "WideModeLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_WideMode"));
        // Battle-tab captions are set by child name under _goBattlePart.
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBattlePart, "BattleEndAlarmLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_BattleEndAlarm"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBattlePart, "LabelTurnOnOff", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_TurnList"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBattlePart, "LimitCashOnOffLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_LimitCash"));

        // Camera-view captions are set only as labels here, and no click branch in this class
        // handles camera-view names.
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBattlePart, "Label_BattleCameraview", fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleCameraview"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBattlePart, "Label_CameraView_0", fcSingleton<fcGameText>.Instance.GetText("UI_Label_CameraView_0"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBattlePart, "Label_CameraView_1", fcSingleton<fcGameText>.Instance.GetText("UI_Label_CameraView_1"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBattlePart, "Label_CameraView_2", fcSingleton<fcGameText>.Instance.GetText("UI_Label_CameraView_2"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBattlePart, "CharacterSettingLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_SelectedAccount"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBattlePart, "CharacterSettingDescLabel", fcSingleton<fcGameText>.Instance.GetText("CharacterSettingDescLabel"));
		// Frame captions use the Low, Mid and High text keys, not the numbers in the toggle names.
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goGamePart, "FrameLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Frame"));
        fcSingleton<fcUIManager>.Instance.SetUILabel( _sc30.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Fram_Low"));
        fcSingleton<fcUIManager>.Instance.SetUILabel( _sc45.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Fram_Mid"));
        fcSingleton<fcUIManager>.Instance.SetUILabel( _sc60.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Fram_High"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goGamePart, "QualityLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Quality"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goGamePart, "QualityLabelDesc", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Quality_Desc"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scLow.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Quality_Low"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scMiddle.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Quality_Mid"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scHigh.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Quality_High"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goGamePart, "ResolutionLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Resolution"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scFullHD.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Resolution_FullHD"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scHD.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Resolution_HD"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scSD.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Resolution_SD"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goSoundPart, "BGMVolumeLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_BGMSound"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goSoundPart, "EffectVolumeLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_EffectSound"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goSoundPart, "MuteLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Mute"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goProfilePart, "ID", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_AppCenterID"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goProfilePart, "ServerTitle", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Server"));
        // _ChangeDeviceHelp is a labeled child under the profile part, and its visibility is set
        // by service type below.
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goProfilePart, _ChangeDeviceHelp, fcSingleton<fcGameText>.Instance.GetText("Transfer_Help"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnRecommendPlayer, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_RecommendPlayer"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(_goLanguagePart, "LanguageLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_SelectLanguage"));
        // Labels and reveals one toggle per allowed language. The text key is the enum name
        // appended to the prefix, so a value named KOR reads UI_Label_Option_KOR. Index iS ties
        // the toggle to _elstLenguage[iS], and SetData and Event_Click rely on that link.
        for (int iS = 0; iS < _elstLenguage.Count; ++iS)
        {
            string sz = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_" + _elstLenguage[iS]);
            fcSingleton<fcUIManager>.Instance.SetUILabel(_scLenguage[iS].gameObject, sz);
            _scLenguage[iS].gameObject.SetActive(true);
        }


        
        // Looks up the account buttons again so they can be hidden and then shown per service
        // type.
        _goGameOut = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, _GameOutBtn);
        GameObject goBtnLogout = fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, _LogoutBtn);
        GameObject goChangeDeviceBtn = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, _ChangeDevice);
        GameObject goChangeDeviceHelp = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, _ChangeDeviceHelp);
        _goFacebookLogout = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, _FacebookLogoutBtn);
        // The change-device button gets its caption here even when it will stay hidden.
        fcSingleton<fcUIManager>.Instance.SetUILabel(goChangeDeviceBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Transfer_ID_Apply"));

        // Account buttons all start hidden, and then each service type turns on its own set. KAKAO
        // gets logout and delete, VALREVO gets device transfer, its help text and copy ID, GLOBAL
        // gets the Facebook button, and LORDATO gets none.
        fcSingleton<fcUIManager>.Instance.SetActive(_goGameOut, false);
        fcSingleton<fcUIManager>.Instance.SetActive(goBtnLogout, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goFacebookLogout, false);
        fcSingleton<fcUIManager>.Instance.SetActive(goChangeDeviceBtn, false);
        fcSingleton<fcUIManager>.Instance.SetActive(goChangeDeviceHelp, false);

        // CopyID is registered, labeled and hidden here. Only VALREVO turns it on below.
        GameObject goCopyIDBtn = fcUIEventButtonClick.AddCompoent(this.gameObject, _CopyID);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goCopyIDBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_CopyID"));
        fcSingleton<fcUIManager>.Instance.SetActive(goCopyIDBtn, false);


        // Buttons CustomerCenter1 to 4 are shown and named from the resource list by index. With
        // two entries, for example, buttons 1 and 2 show and buttons 3 and 4 are hidden.
        List<fcCustomerCenter_Info> lstCusterCenter = fcSingleton<fcResourceManager>.Instance.p_listCustomerCenter;
        for (int iI = 0; iI < _iCustomerCenterCount; ++iI)
        {
            string sz = _CustomerCenter + (iI + 1);
            GameObject goBtnNotice = fcUIEventButtonClick.AddCompoent(this.gameObject, sz);
            if (iI < lstCusterCenter.Count)
            {
                fcSingleton<fcUIManager>.Instance.SetActive( goBtnNotice, true);
                fcSingleton<fcUIManager>.Instance.SetUILabel(goBtnNotice, lstCusterCenter[iI].m_strName);
            }
            else
                fcSingleton<fcUIManager>.Instance.SetActive(goBtnNotice, false);
        }

        // Every SetShow(true) hides the game-out button again, so once the panel opens on KAKAO
        // only the logout button from this pair stays visible.
        if ( fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.KAKAO)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(goBtnLogout, true);
            fcSingleton<fcUIManager>.Instance.SetActive(_goGameOut, true);
        }
        else if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.VALREVO)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(goChangeDeviceBtn, true);
            fcSingleton<fcUIManager>.Instance.SetActive(goChangeDeviceHelp, true);
            fcSingleton<fcUIManager>.Instance.SetActive( goCopyIDBtn, true);
        }
        else if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.GLOBAL)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goFacebookLogout, true);
        }
        else if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.LORDATO)
        { }
    }

    /// <summary>
    /// Shows or hides the panel together with the global full-screen layer. Showing refreshes every
    /// control from stored settings through SetData and then applies visibility that depends on the
    /// scene and service type.
    /// </summary>
    public void SetShow(bool bShow)
    {
        fcSingleton<fcUIManager>.Instance.SetActive(this.gameObject, bShow);
        fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanel(bShow, fcGAME_TYPE.Layer_UI_Global);
        // Runs whether bShow is true or false, so the resolution container is active after every
        // call.
        _goResolution.SetActive(true);

        if (bShow)
        {
            // Opening the panel always starts with the rating popup closed.
            if (_scGameRatingPopup != null)
                _scGameRatingPopup.SetShow(false);

            // SetData runs before the visibility changes below, and it also calls ChangePart, so
            // the panel always opens on the Game tab.
            SetData();

            UISprite scBtnObj = null;

            // The Profile tab can be clicked only when the loaded scene index is 2. In other
            // scenes its collider is off and its sprite gray, so it can't be selected.
            if (Application.loadedLevel == 2)
            {
                scBtnObj = _scProfilePartBtn.gameObject.GetComponentInChildren<UISprite>();
                scBtnObj.color = Color.white;
                _scProfilePartBtn.gameObject.GetComponent<Collider>().enabled = true;
            }
            else
            {
                scBtnObj = _scProfilePartBtn.gameObject.GetComponentInChildren<UISprite>();
                scBtnObj.color = Color.gray;
                _scProfilePartBtn.gameObject.GetComponent<Collider>().enabled = false;
            }

            // The Language tab button is removed for every service type except DEV and GLOBAL,
            // which are the only types for which Awake fills _elstLenguage.
            if (fcGameServiceInfo.SERVICE_TYPE != fcE_SERVICE_TYPE.DEV &&
                fcGameServiceInfo.SERVICE_TYPE != fcE_SERVICE_TYPE.GLOBAL)
            {
                fcSingleton<fcUIManager>.Instance.SetActive(_scLanguagePartBtn.gameObject, false);
            }

            // Hidden on every show, which overrides the KAKAO branch in Awake that turned this
            // button on.
            fcSingleton<fcUIManager>.Instance.SetActive(_goGameOut, false);

            // One button has two roles: guests see an upgrade caption and logged-in accounts see a
            // logout caption. Event_Click makes the same check to pick which prompt to show.
            if (fcSingleton<fcPlayerInfo>.Instance.m_bGlobalGuestLogin)
                fcSingleton<fcUIManager>.Instance.SetUILabel(_goFacebookLogout, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Facebook_Upgrade"));
            else
                fcSingleton<fcUIManager>.Instance.SetUILabel(_goFacebookLogout, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Facebook_Logout"));

            // The wide-mode row is hidden on each show, so SetData still restores _scWideMode but
            // the toggle is not visible.
            GameObject goWideMode = fcSingleton<fcUIManager>.Instance.FindChild(_goGamePart, "WideMode");
            fcSingleton<fcUIManager>.Instance.SetActive(goWideMode, false);
           

        }
    }

    /// <summary>
    /// Copies stored settings into every control without writing settings back. It also decides
    /// whether the recommend button is visible and switches to the Game tab.
    /// </summary>
    void SetData()
    {
		// Maps m_iFrameRate back to a toggle: 15 selects the "30" toggle, 30 selects the "45"
		// toggle, and any other value, such as 60 or 0, selects the "60" toggle.
		if( fcSingleton<fcUserConfig>.Instance.m_iFrameRate == _iFrame1){
			_sc30.value = true;
	        _sc45.value = false;
	        _sc60.value = false;
		}else if( fcSingleton<fcUserConfig>.Instance.m_iFrameRate == _iFrame2){
			_sc30.value = false;
        	_sc45.value = true;
	        _sc60.value = false;
		}else{
			_sc30.value = false;
			_sc45.value = false;
	        _sc60.value = true;
		}

        // Low selects Low, Normal selects Middle, and any other quality value selects High.
        if(fcSingleton<fcUserConfig>.Instance.m_eGraphicQuality == fcE_GRAPHIC_QUALITY.Low )
        {
            _scLow.value = true;
            _scMiddle.value = false;
            _scHigh.value = false;
        }
        else if( fcSingleton<fcUserConfig>.Instance.m_eGraphicQuality == fcE_GRAPHIC_QUALITY.Normal )
        {
            _scLow.value = false;
            _scMiddle.value = true;
            _scHigh.value = false;
        }
        else
        {
            _scLow.value = false;
            _scMiddle.value = false;
            _scHigh.value = true;
        }

        // Resolution uses the same enum: Low selects SD, Normal selects HD and any other value
        // selects FullHD.
        if (fcSingleton<fcUserConfig>.Instance.m_eGame_quality_resolution == fcE_GRAPHIC_QUALITY.Low)
        {
            _scSD.value = true;
            _scHD.value = false;
            _scFullHD.value = false;
        }
        else if (fcSingleton<fcUserConfig>.Instance.m_eGame_quality_resolution == fcE_GRAPHIC_QUALITY.Normal)
        {
            _scSD.value = false;
            _scHD.value = true;
            _scFullHD.value = false;
        }
        else
        {
            _scSD.value = false;
            _scHD.value = false;
            _scFullHD.value = true;
        }

        // Plain boolean options are copied straight from fcUserConfig into their toggles.
        _scScreenSaver.value = fcSingleton<fcUserConfig>.Instance.m_bScreenSaver;
        _scWideMode.value = fcSingleton<fcUserConfig>.Instance.m_bWideMode;
        _scBattleEnd.value = fcSingleton<fcUserConfig>.Instance.m_bBattleEndAlaram;
        _scTurnOnOnff.value = fcSingleton<fcUserConfig>.Instance.m_bTurnList;
        _scLimitCashOnOnff.value = fcSingleton<fcUserConfig>.Instance.m_bLimitCash;
        // The nickname checkbox reflects GetCheckedAccountLogin, which is the same flag
        // Event_Click stores through SetCheckedAccountLogin.
        _scSelectedAccountNickName.value = fcSingleton<fcUserConfig>.Instance.GetCheckedAccountLogin();

        // Slider values are set before the mute state, so SliderEnable below grays out sliders
        // that already show the restored volumes.
        float fBGMValue = fcSingleton<fcSoundManager>.Instance.p_fBGMVolume;
        float fEffectValue = fcSingleton<fcSoundManager>.Instance.p_fEffectVolume;

        _scBGMVolume.value = fBGMValue;
        _scEffectVolume.value = fEffectValue;

        _scMuteBtn.value = fcSingleton<fcSoundManager>.Instance.p_bMute;

        // While muted, both sliders are disabled and grayed.
        SliderEnable(_scBGMVolume.gameObject, !_scMuteBtn.value);
        SliderEnable( _scEffectVolume.gameObject, !_scMuteBtn.value);

        // Each On/Off pair gets the stored value and its negation, so exactly one toggle of each
        // pair is on.
        _scStaminaOn.value = fcSingleton<fcUserConfig>.Instance.m_bAlarmStamina;
        _scStaminaOff.value = !fcSingleton<fcUserConfig>.Instance.m_bAlarmStamina;
        _scWorldBossOn.value = fcSingleton<fcUserConfig>.Instance.m_bAlarmWorldboss;
        _scWorldBossOff.value = !fcSingleton<fcUserConfig>.Instance.m_bAlarmWorldboss;

        _scEventOn.value = fcSingleton<fcUserConfig>.Instance.m_bAlarmFreeCarat;
        _scEventOff.value = !fcSingleton<fcUserConfig>.Instance.m_bAlarmFreeCarat;

        _scAlarmExpeditionOn.value = fcSingleton<fcUserConfig>.Instance.m_bAlarmExpedition;

        _scAlarmExpeditionOff.value = !fcSingleton<fcUserConfig>.Instance.m_bAlarmExpedition;
        _scAlarmFreeNoviceHeroSummonOn.value = fcSingleton<fcUserConfig>.Instance.m_bAlarmFreeNoviceSummonHero;
        _scAlarmFreeNoviceHeroSummonOff.value = !fcSingleton<fcUserConfig>.Instance.m_bAlarmFreeNoviceSummonHero;

        // Profile labels and the message input are overwritten on each show, so an unsent edit to
        // the today message is discarded.
        _scKatalkID.text = fcSingleton<fcPlayerInfo>.Instance.m_strPublisherID;
        _scTodayMsg.value = fcSingleton<fcPlayerInfo>.Instance.m_strTodayMessage;


        // Refreshed on each show from fcPlayerInfo.
        _scServerName.text = fcSingleton<fcPlayerInfo>.Instance.m_strServerName; 

        // All language toggles are cleared first, then only the first entry equal to
        // SAVE_LANGUAGE_TYPE is checked. If the saved language is not in the list, none is
        // checked.
        foreach (UIToggle sc in _scLenguage)
            sc.value = false;

        for (int iS = 0; iS < _elstLenguage.Count; ++iS)
        {
            if (_elstLenguage[iS] == fcGameServiceInfo.SAVE_LANGUAGE_TYPE)
            {
                _scLenguage[iS].value = true;
                break;
            }
        }


        // The recommend button appears only when all four conditions hold: m_bRecommendPerson is
        // true, m_iRecommendPerson is 0, tutorial 14 is complete and the login is not a Kakao
        // guest.
        if (fcSingleton<fcPlayerInfo>.Instance.m_bRecommendPerson 
            && fcSingleton<fcPlayerInfo>.Instance.m_iRecommendPerson == 0 
            && fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(14)
            && fcSingleton<fcPlayerInfo>.Instance.p_bKakaoGuestLogin == false)
            ShowBtnRecommendPlayer(true);
        else
            ShowBtnRecommendPlayer(false);

        // Debug output only, and it has no effect on the controls.
        fcDebug.Log("[fcUIC_OptionPanel] SetData QualitySettings.anisotropicFiltering : " + QualitySettings.anisotropicFiltering);

        // Opens the Game tab each time the data is refreshed, whichever tab was open before.
        ChangePart(fcE_UIOPTION_PART.Game);
    }

    /// <summary>
    /// Clears every tab toggle and hides every part, then turns on only the requested pair. A value
    /// not handled by the switch leaves all parts hidden.
    /// </summary>
    private void ChangePart(fcE_UIOPTION_PART ePart)
    {
        _scGamePartBtn.value = false;
        _scBattlePartBtn.value = false;
        _scSoundPartBtn.value = false;
        _scAlarmPartBtn.value = false;
        _scProfilePartBtn.value = false;
        _scLanguagePartBtn.value = false;
        fcSingleton<fcUIManager>.Instance.SetActive(_goGamePart, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goBattlePart, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goSoundPart, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goAlarmPart, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goProfilePart, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goLanguagePart, false);

        // Each case sets its tab toggle and shows its container, keeping the toggle state and the
        // visible part in step.
        switch (ePart)
        {
            case fcE_UIOPTION_PART.Game:
                _scGamePartBtn.value = true;
                fcSingleton<fcUIManager>.Instance.SetActive(_goGamePart, true);
                break;
            case fcE_UIOPTION_PART.Battle:
                _scBattlePartBtn.value = true;
                fcSingleton<fcUIManager>.Instance.SetActive(_goBattlePart, true);
                // The character-setting row inside the battle part is shown only for multi-account
                // players and is checked again each time the tab opens. The null check allows the
                // row to be missing.
                GameObject goCharacterSettingOnOff = fcSingleton<fcUIManager>.Instance.FindChild(_goBattlePart, "CharacterSettingOnOff");
                if (goCharacterSettingOnOff != null)
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(goCharacterSettingOnOff, fcSingleton<fcPlayerInfo>.Instance.m_bMultiAccount);
                }
                break;
            case fcE_UIOPTION_PART.Sound:
                _scSoundPartBtn.value = true;
                fcSingleton<fcUIManager>.Instance.SetActive(_goSoundPart, true);
                break;
            case fcE_UIOPTION_PART.Alarm:
                _scAlarmPartBtn.value = true;
                fcSingleton<fcUIManager>.Instance.SetActive(_goAlarmPart, true);
                break;
            case fcE_UIOPTION_PART.Profile:
                _scProfilePartBtn.value = true;
                fcSingleton<fcUIManager>.Instance.SetActive(_goProfilePart, true);
                break;
            case fcE_UIOPTION_PART.Language:
                _scLanguagePartBtn.value = true;
                fcSingleton<fcUIManager>.Instance.SetActive(_goLanguagePart, true);
                break;
        }
    }

    /// <summary>
    /// Always stores the rate in fcUserConfig, but applies it to the engine only when the loaded
    /// scene index is 2 or 4. In other scenes the stored value is not applied by this method.
    /// </summary>
    void SetFrameRate( int iFrame)
    {
        fcSingleton<fcUserConfig>.Instance.m_iFrameRate = iFrame;
        // Scene indices 2 and 4 are also the ones that SetShow and the close branch of Event_Click
        // treat specially.
        if (Application.loadedLevel == 2 ||
            Application.loadedLevel == 4)
        {
			// vSyncCount must be 0 for Application.targetFrameRate to take effect in Unity,
			// because the target is ignored while vSync is on.
			QualitySettings.vSyncCount = 0;
	        Application.targetFrameRate = iFrame;
        }
    }

    //이벤트 콜백 함수
    void Event_Click( string strName)
    {
        // Dispatches on the name of the clicked control: named constants are checked first, then
        // language toggles, then customer-center buttons. A name that matches none of these has no
        // effect.
        if (strName == _Frame_30)
            SetFrameRate(_iFrame1);
        else if (strName == _Frame_45)
            SetFrameRate(_iFrame2);
        else if (strName == _Frame_60)
            SetFrameRate(_iFrame3);
        else if (strName == _Quality_Low)
        {
            // A preset sets the matching frame and resolution toggles, writes quality and
            // resolution as 2, 1 or 0 for Low, Middle or High, then applies the frame rate. Low,
            // for example, gives quality 2, resolution 2 and 15 fps.
            _sc30.value = true;
            _scSD.value = true;

            // The numbers run opposite to the toggle order: 2 goes with Low and SD, and 0 with
            // High and FullHD, as in the resolution branches below.
            fcSingleton<fcUserConfig>.Instance.SetGraphicQuality(2);
            fcSingleton<fcUserConfig>.Instance.SetGraphicResolution(2);

            SetFrameRate(_iFrame1);
        }
        else if (strName == _Quality_Middle)
        {
            _sc45.value = true;
            _scHD.value = true;

            fcSingleton<fcUserConfig>.Instance.SetGraphicQuality(1);
            fcSingleton<fcUserConfig>.Instance.SetGraphicResolution(1);

            SetFrameRate(_iFrame2);
        }
        else if (strName == _Quality_High)
        {
            _sc60.value = true;
            _scFullHD.value = true;

            fcSingleton<fcUserConfig>.Instance.SetGraphicQuality(0);
            fcSingleton<fcUserConfig>.Instance.SetGraphicResolution(0);

            SetFrameRate( _iFrame3);
        }
        else if (strName == _strScreenSaver)
        {
            // Toggle branches copy the toggle's value at the time of the click into fcUserConfig.
            fcSingleton<fcUserConfig>.Instance.m_bScreenSaver = _scScreenSaver.value;
        }
        else if (strName == _WideMode)
        {
            // Wide mode changes the layout, so the UI is resized immediately.
            fcSingleton<fcUserConfig>.Instance.m_bWideMode = _scWideMode.value;
            fcUIManager.Instance.ReSizeUI();
        }
        else if (strName == _RESOLUTION_SD)
        {
            // These branches change only the resolution and leave quality and frame rate
            // unchanged.
            fcSingleton<fcUserConfig>.Instance.SetGraphicResolution(2);
        }
        else if (strName == _RESOLUTION_HD)
        {
            fcSingleton<fcUserConfig>.Instance.SetGraphicResolution(1);
        }
        else if (strName == _RESOLUTION_FULLHD)
        {
            fcSingleton<fcUserConfig>.Instance.SetGraphicResolution(0);
        }
        else if (strName == _strBattleEnd)
        {
            // Battle options are written to fcUserConfig immediately but persisted only when
            // SaveOption runs on close.
            fcSingleton<fcUserConfig>.Instance.m_bBattleEndAlaram = _scBattleEnd.value;
        }
        else if (strName == _TurnOnOff)
        {
            fcSingleton<fcUserConfig>.Instance.m_bTurnList = _scTurnOnOnff.value;
        }
        else if (strName == _strLimitCash)
        {
            fcSingleton<fcUserConfig>.Instance.m_bLimitCash = _scLimitCashOnOnff.value;
        }
        else if (strName == _strSelectedAccountNickName)
        {
            // When the box is checked, the current nickname is saved before the flag. Unchecking
            // calls only SetCheckedAccountLogin(false).
            if (_scSelectedAccountNickName.value == true)
            {
                fcSingleton<fcUserConfig>.Instance.SetAccountNickName(fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
            }

            fcSingleton<fcUserConfig>.Instance.SetCheckedAccountLogin(_scSelectedAccountNickName.value);
        }
        else if (strName == _Close)
        {
            // Hides the panel, then saves. This is the only SaveOption call in this class, so
            // settings changed while the panel is open are persisted here.
            this.SetShow(false);

            // 옵션 파일 저장
            fcSingleton<fcUserConfig>.Instance.SaveOption();

			// In scene index 4, game speed is reinitialized on the battle menu. In scene index 1,
			// the login UI layout and server list are refreshed if that UI exists.
			if( Application.loadedLevel == 4 )
			{
                fcUIManager.m_BattleUI.p_scMenu.GameSpeedInit();
			}
            else if (Application.loadedLevel == 1 && fcUIManager.m_LoginUI != null)
            {
                fcUIManager.m_LoginUI.ResizeUI();
                fcUIManager.m_LoginUI.ShowServerList();
            }
        }
        else if (strName == _GamePartButton)
        {
            // Tab buttons only switch the visible part and change no settings.
            ChangePart(fcE_UIOPTION_PART.Game);
        }
        else if (strName == _BattlePartButton)
        {
            ChangePart(fcE_UIOPTION_PART.Battle);
        }
        else if (strName == _SoundPartButton)
        {
            ChangePart(fcE_UIOPTION_PART.Sound);
        }
        else if (strName == _AlarmPartButton)
        {
            ChangePart(fcE_UIOPTION_PART.Alarm);
        }
        else if (strName == _ProfileButton)
        {
            ChangePart(fcE_UIOPTION_PART.Profile);
        }
        else if (strName == _LanguageButton)
        {
            ChangePart(fcE_UIOPTION_PART.Language);
        }
        else if (strName == _MuteButton)
        {
            // Applies the mute toggle, reapplies the BGM slider volume, and enables or disables
            // both sliders to match.
            fcSingleton<fcSoundManager>.Instance.SetMute(_scMuteBtn.value);
            fcSingleton<fcSoundManager>.Instance.SetVolumeSound(_scBGMVolume.value);
            SliderEnable(_scBGMVolume.gameObject, !_scMuteBtn.value);
            SliderEnable( _scEffectVolume.gameObject, !_scMuteBtn.value);
        }
        else if (strName == _StaminaOn)
        {
            // Alarm branches write a fixed value instead of reading the toggle, so a repeated
            // click on On keeps the setting true.
            fcSingleton<fcUserConfig>.Instance.m_bAlarmStamina = true;
        }
        else if (strName == _StaminaOff)
        {
            fcSingleton<fcUserConfig>.Instance.m_bAlarmStamina = false;
        }
        else if (strName == _WorldBossOn)
        {
            fcSingleton<fcUserConfig>.Instance.m_bAlarmWorldboss = true;
        }
        else if (strName == _WorldBossOff)
        {
            fcSingleton<fcUserConfig>.Instance.m_bAlarmWorldboss = false;
        }
        else if (strName == _EventOn)
        {
            fcSingleton<fcUserConfig>.Instance.m_bAlarmFreeCarat = true;
        }
        else if (strName == _EventOff)
        {
            fcSingleton<fcUserConfig>.Instance.m_bAlarmFreeCarat = false;
        }
        else if (strName == _strAlarmExpeditionOn)
        {
            fcSingleton<fcUserConfig>.Instance.m_bAlarmExpedition = true;
        }
        else if (strName == _strAlarmExpeditionOff)
        {
            fcSingleton<fcUserConfig>.Instance.m_bAlarmExpedition = false;
        }
        else if (strName == _strAlarmFreeNoviceHeroSummonOn)
        {
            fcSingleton<fcUserConfig>.Instance.m_bAlarmFreeNoviceSummonHero = true;
        }
        else if (strName == _strAlarmFreeNoviceHeroSummonOff)
        {
            fcSingleton<fcUserConfig>.Instance.m_bAlarmFreeNoviceSummonHero = false;
        }
        else if (strName == _MsgEditBtn)
        {
            // Rejects a message of 0 or 1 characters with a message box. The upper limit comes
            // from the 32-character limit set in Awake.
            if (_scTodayMsg.value.Length < 2)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME_LIMIT"), fcE_MESSAGEBOX_TYPE.OK, null, 0.0f, false);
                return;
            }

            // Sends a request only when the text differs from the stored text, and updates
            // m_strTodayMessage right after sending.
            if (_scTodayMsg.value != fcSingleton<fcPlayerInfo>.Instance.m_strTodayMessage)
            {
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.SetPlayerMessageReq(_scTodayMsg.value);
				fcSingleton<fcPlayerInfo>.Instance.m_strTodayMessage = _scTodayMsg.value;
                _scTodayMsg.value = _scTodayMsg.value;
            }
        }
        else if (strName == _FacebookLogoutBtn)
        {
            // Guests are asked to upgrade, with the answer going to _UpgradeFbAccount. Other
            // accounts are asked to log out, with the answer going to _Logout.
            if (fcSingleton<fcPlayerInfo>.Instance.m_bGlobalGuestLogin)
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FB_Upgrade_Account"), fcE_MESSAGEBOX_TYPE.OKCANCEL, _UpgradeFbAccount, 0.0f, false);
            else
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Q_LOGOUT"), fcE_MESSAGEBOX_TYPE.OKCANCEL, _Logout, 0.0f, false);

            // The mission mode is reset as part of the click, whatever answer the callback later
            // receives.
            fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.None;
        }
        else if (strName == _LogoutBtn)
        {
            // Same logout prompt as the non-guest Facebook path, and it also resets the mission
            // mode regardless of the answer.
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Q_LOGOUT"), fcE_MESSAGEBOX_TYPE.OKCANCEL, _Logout, 0.0f, false);
            fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.None;
        }
        else if (strName == _GameOutBtn)
        {
            // Unregistering goes through an input box that shows a warning text and a keyword
            // text. _Unreginster ignores the entered string and just sends the unregister request.
            string szMent = fcSingleton<fcGameText>.Instance.GetText("Unregister_Warning");
            fcSingleton<fcUIManager>.Instance.ShowInputUI(szMent, _Unreginster, fcSingleton<fcGameText>.Instance.GetText("Keyward_Unregister"), null, 0);
            fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.None;
        }
        else if (strName == _ServerChanage)
        {
            // The server change happens only if the player confirms, inside ConfirmServerChange.
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ServerChanageMessage"), fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmServerChange, 0.0f, false);
        }
        else if (strName == _ChangeDevice)
        {
            // The device-transfer request is sent only on OK, inside _FuncChangeDevice.
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Transfer_Warning"), fcE_MESSAGEBOX_TYPE.OKCANCEL, _FuncChangeDevice, 0.0f, false);
        }
        else if (strName == _CopyID)
        {
            // Copies the text shown in _scKatalkID, which SetData sets to m_strPublisherID.
            fcGetPhoneStatus.SetClipboard(_scKatalkID.text);
        }
        else if (strName == _strGameRatingPopUp)
        {
            // Null-checked because the popup may not have been found in Awake.
            if (_scGameRatingPopup != null)
                _scGameRatingPopup.SetShow(true);
        }
        else if (strName == _strButtonRecommendPlayer)
        {
            // Queues an invitation message with the game message manager and does not hide this
            // panel.
            fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_InviationPlayer());
        }
        else
        {
            // Language names are searched only up to _elstLenguage.Count, which matches the
            // toggles Awake made visible.
            for (int iS = 0; iS < _elstLenguage.Count; ++iS)
            {
                if (strName == _lstLanguageUI[iS])
                {
                    // Choosing the language already saved does nothing. A different language is
                    // saved and a Change_Language notice is shown, and this code does not reload
                    // any text.
                    if (fcGameServiceInfo.SAVE_LANGUAGE_TYPE != _elstLenguage[iS])
                    {
                        fcGameServiceInfo.SaveLanguageKey(_elstLenguage[iS]);
                        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Change_Language"), fcE_MESSAGEBOX_TYPE.OK, null, 0.0f, false);
                    }

                    return;
                }
            }

            //고객센터 텍스트
            for(int iI=0; iI < fcSingleton<fcResourceManager>.Instance.p_listCustomerCenter.Count; ++iI)
            {
                // Button CustomerCenter(n) opens the URL of list entry n-1, so CustomerCenter2
                // opens entry 1. The loop covers the whole list, but only four buttons exist.
                if (strName == _CustomerCenter + (iI+1))
                {
                    WebViewObject.OpenURL(fcSingleton<fcResourceManager>.Instance.p_listCustomerCenter[iI].m_strURL);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Callback for the server-change prompt. Cancel does nothing, and OK sets flags, logs out and
    /// hides the panel.
    /// </summary>
    void ConfirmServerChange(fcE_MESSAGEBOX_CONFIRM_TYPE etype)
    {
        if (etype == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            // These flags are set before Logout is called, so they are already in place when the
            // logout runs.
            fcSingleton<fcUIManager>.Instance.isChangeServerList = true;

            // KaKao Login
            fcKakaoManager.Instance.p_bLoginComplete = true;
            fcKakaoManager.Instance.p_bLoginGetInfo = true;

            // Logout
            fcGameManager.Instance.Logout();
            SetShow(false);
        }
    }

    /// <summary>
    /// Enables or disables a slider's input by switching every BoxCollider on the object and its
    /// children, and tints its sprites white when enabled or gray when disabled.
    /// </summary>
    void SliderEnable( GameObject go, bool bEnable)
    {
        BoxCollider scBox = go.GetComponent< BoxCollider>();
        scBox.enabled = bEnable;

        // GetComponentsInChildren also returns the object's own component, so this loop covers the
        // root collider as well.
        BoxCollider[] arrBox = go.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider sc in arrBox)
            sc.enabled = bEnable;


        // The gray tint is the only visual sign of the disabled state, and SetData and the mute
        // branch both rely on it.
        UISprite[] arrSprite = go.GetComponentsInChildren<UISprite>();
        foreach (UISprite sc in arrSprite)
            sc.color = bEnable ? Color.white : Color.gray;
    }

    /// <summary>
    /// Volume handler. It is ignored while mute is on, so slider moves during mute are not applied.
    /// </summary>
    public void OnSliderChange()
    {
        if (_scMuteBtn.value)
            return;

        // Passes the BGM volume to SetVolumeSound and both slider values to SetVolume.
        fcSingleton<fcSoundManager>.Instance.SetVolumeSound(_scBGMVolume.value);
        fcSingleton<fcSoundManager>.Instance.SetVolume(_scBGMVolume.value, _scEffectVolume.value);
    }

    /// <summary>
    /// Callback for the guest upgrade prompt. It requests the Facebook account upgrade only on OK.
    /// </summary>
    private void _UpgradeFbAccount(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcFacebookManager.Instance.RequestUpgradeFbAccount();
        }
    }

    /// <summary>
    /// On OK, logs out through the service type's own path: KAKAO calls only the Kakao manager's
    /// Logout, GLOBAL logs out of Facebook and then the game, and any other type calls the game
    /// logout alone.
    /// </summary>
    private void _Logout(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            if(fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.KAKAO)
                fcKakaoManager.Instance.Logout();
            else if( fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.GLOBAL)
            {
                fcFacebookManager.Instance.LogoutFacebook();
                fcGameManager.Instance.Logout();
            }
            else
                fcGameManager.Instance.Logout();

            // After any logout path, the current mission grade is cleared and the panel hidden.
            fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade = fcE_MISSION_GRADE_TYPE.fcEMG_NONE;
            SetShow(false);
        }
    }

    /// <summary>
    /// Callback for the unregister input box. The entered string is not examined.
    /// </summary>
    private void _Unreginster(string str)
    {
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Auth.Packet_UnregisterAccountReq();
    }


    /// <summary>
    /// Sends the device-change request on OK. VALREVO is the only service type for which Awake
    /// shows this button.
    /// </summary>
    private void _FuncChangeDevice(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Auth.Packet_DeviceChangeReq();
        }
    }

    /// <summary>
    /// SetData calls this with the result of its four recommend checks, and it is also public.
    /// </summary>
    public void ShowBtnRecommendPlayer(bool bShow)
    {
        fcSingleton<fcUIManager>.Instance.SetActive(_goBtnRecommendPlayer, bShow);
    }
}
