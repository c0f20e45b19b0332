/*
 * Drives the end-of-battle popup, which shows a result title effect, a reward line and a row of
 * follow-up buttons. Awake finds every widget once and gathers the action buttons under one table.
 * Start and each Run reset the view through Init. Run picks a title, button set and reward display
 * from the result and reward types; a Run call made while a popup is already open is queued and
 * replayed when the player presses Close. Event_Click receives every button press and turns it
 * into a restart, next mission, revival, buff purchase, hero-menu jump or battle finish request.
 * Update runs the delayed auto-restart and the next-mission hint that EnableMissionControl arms.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One instance holds all popup state. _bActive, _eActiveResultType and the queued results in
/// _scListRewardInfo tie Run, Close and Event_Click together, so they must be changed as a set.
/// </summary>
public class fcUIB_Battle_Result : MonoBehaviour
{
    /// <summary>
    /// Button object names double as click identifiers: Awake finds the child by this name, and
    /// Event_Click compares the name it receives against these constants, so renaming a prefab
    /// child means changing the matching constant.
    /// </summary>
    public const string         _AgainMission       = "1BTN_TryAgain";
    public const string         _NextMission        = "2BTN_NextMission";
    const string                _PrideButton        = "3BTN_PrideButton";
    public const string         _CloseButton        = "4BTN_CloseButton";
    /// <summary>
    /// Not a prefab child. Awake gives this name to the copy it makes of the again button, so the
    /// copy's clicks arrive in Event_Click under this string.
    /// </summary>
    const string                _AgainGuildRaid_BuffBuy = "1BTN_TryAgainGuildRaidBuffBuy";
    
    /// <summary>
    /// Names inside the revival panel (_goTryAgain). Awake wires only the OK and Cancel names to
    /// click handlers.
    /// </summary>
    const string                _TryAgainButton             = "TryAgainButton";
    const string                _TryAgainOKButton           = "OKButton";
    const string                _TryAgainCancelButton       = "CancelButton";

    /// <summary>
    /// Children of BattleFailedButtons, which only the Mission_GameOver result shows. They send the
    /// player to a hero menu after the battle finishes.
    /// </summary>
    const string                _HeroUpgradeButton          = "Btn_Upgrade";
    const string                _HeroLevelUpButton          = "Btn_LevelUp";
    const string                _HeroSummonButton           = "Btn_HeroInvite";
    
    GameObject                  _goCloseButton;
    GameObject                  _goPrideButton;
    GameObject                  _goPosCenter;
    GameObject                  _goTryAgain;
    /// <summary>
    /// Four anchor objects named Buttons_Position_1 to _4. UpdatePosButton moves the button row to
    /// the anchor whose number equals the count of active buttons.
    /// </summary>
    GameObject[]                _goBtnPos = new GameObject[4];
    GameObject                  _goAgainButton;
    /// <summary>
    /// Runtime copy of the again button that restarts a guild boss raid after buying a buff. Its
    /// label is filled in EnableMissionControl.
    /// </summary>
    GameObject                  _goAgainButtonGuildRaidBuffBuy;
    GameObject                  _goNextButton;
    GameObject                  _goButtons;

    GameObject                  _goBattleFailedButtons;
    GameObject                  _goButtonHeroUpgrade;
    GameObject                  _goButtonHeroLevelUp;
    GameObject                  _goButtonHeroSummon;

    /// <summary>
    /// Parent for reward textures. CreateTexture puts the spawned icon (_rewardIconInst) under it,
    /// and Run destroys the last icon before it builds the next one.
    /// </summary>
    GameObject                  _rewardIcon;
    GameObject                  _rewardIconInst;
    UISprite                    _scGoldIcon;
    UISprite                    _scBuffIcon;
    UISprite                    _scIconBG;
    UILabel                     _scDesc;
    UISprite                    _scDescBG;

    GameObject                  _goWanted;
    GameObject                  _goWantedIcon;
    UISprite                    _scWantedComplete;
    UILabel                     _scWantedDesc;

    GameObject                  _goTopRight;
    GameObject                  _goEnergy;
    UILabel                     _Stamina;
    UILabel                     _StaminaMax;
    UILabel                     _Energy;
    UILabel                     _EnergyMax;
    UILabel                     _Gold;
    UILabel                     _Carat;
    UILabel                     _Honor;

    /// <summary>
    /// Effect instances made by CreateUIEffect in Run. RemoveEffect destroys them on Close, and the
    /// Hero reward path destroys the title early so it can replace it.
    /// </summary>
    fcEffectObject              _scEffectTitle;
    fcEffectObject              _scEffectReward;
    /// <summary>
    /// True while a result is on screen. Run sets it and Close clears it; while it is set, further
    /// Run calls are queued and not shown.
    /// </summary>
    bool                        _bActive;
    fcE_RESULT_TYPE             _eActiveResultType;

    /// <summary>
    /// FIFO of results that arrived while a popup was open. Each entry keeps only the result type,
    /// reward type and param, so a replayed entry gets no auto-close time and no bonus value.
    /// </summary>
    List<fcUI_RewardInfo>       _scListRewardInfo = new List<fcUI_RewardInfo>();
    /// <summary>
    /// Original colors of the Energy group's child widgets, keyed by child object name, so
    /// _SetEnableColorEnergy can restore them after greying.
    /// </summary>
    Dictionary<string, Color>   _orgEnergyUIColors = new Dictionary<string, Color>();

    /// <summary>
    /// Set from outside before Run. The Gold and Honor reward paths append it to the description
    /// once and then reset it to 0, so each score is shown a single time.
    /// </summary>
    public int                  m_iPVPScore;
    /// <summary>
    /// Revival costs worked out when a dungeon or dark dungeon failure shows the try-again panel.
    /// The OK handler checks each one against the player's balance and clears all four after it
    /// sends the request. A value of 0 means no check.
    /// </summary>
    int                         _iRetryEnergy;
    int                         _iRetryGold;
    int                         _iRetryCarat;
    int                         _iRetryCount;

    /// <summary>
    /// _bEnableInduceNextMission is decided once in Start. EnableMissionControl then sets
    /// _bShowInduceNextMission, and Update uses _bFocusInduceAnchor to split the hint into an
    /// anchor step and a focus step on separate frames.
    /// </summary>
    bool                        _bEnableInduceNextMission;
    bool                        _bShowInduceNextMission;
    bool                        _bFocusInduceAnchor;

    bool                        _bRewardExit;
    /// <summary>
    /// Ending and animation flags set from outside through the p_Enable properties. Event_Click
    /// reads them to choose a story ending over a plain finish, and EnableMissionControl reads them
    /// to hold back auto-restart.
    /// </summary>
    bool                        _bEnableNormalEnding;
    bool                        _bEnableFrozenEnding;
    bool                        _bEnableScenarioScene;
    bool                        _bEnableStageClearAnimation;
    bool                        _bEnableAgainGuildRaid_BuffBuy;

    /// <summary>
    /// Auto-restart state. EnableMissionControl arms it with a 3-unit delay, Update counts the
    /// delay down and restarts once, and any button click clears _bCheckAutoAgainBattle, which
    /// cancels a pending restart.
    /// </summary>
    bool                        _bCheckAutoAgainBattle;
    bool                        _bRequestAutoAgainBattle;
    float                       _fRequestAutoAgainBattleDelay;
    fcUIB_Battle_TimeAttackBuff _SelectTimeAttackBuff;

    public GameObject           p_goNextButton                  { get { return _goNextButton; } }
    public fcE_RESULT_TYPE      p_eActiveResultType             { get { return _eActiveResultType; } }
    public bool                 p_bRewardExit                   { get { return _bRewardExit; } set { _bRewardExit = value; } }
    public bool                 p_EnableNormalEnding            { set { _bEnableNormalEnding = value; } }
    public bool                 p_EnableFrozenEnding            { set { _bEnableFrozenEnding = value; } }
    public bool                 p_EnableScenarioScene           { set { _bEnableScenarioScene = value; } }
    public bool                 p_EnableStageClearAnimation     { set { _bEnableStageClearAnimation = value; } }
    /// <summary>
    /// Set to true by the buff-purchase confirm callback. Outside code can read it through this
    /// property and clear it.
    /// </summary>
    public bool                 p_EnableAgaingGuildRaid_BuffBuy { get { return _bEnableAgainGuildRaid_BuffBuy; } set { _bEnableAgainGuildRaid_BuffBuy = value; } }

    /// <summary>
    /// Runs once. It resolves every widget and wires clicks so that Init, Run and Event_Click can
    /// use the cached references without looking them up again.
    /// </summary>
    void Awake()
    {
        // Add Components
        _rewardIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "HeroIcon");
        // FindComponent writes into the ref field, so these fields stay unset until Awake has run.
        // Init dereferences them without null checks.
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "GoldIcon", ref _scGoldIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BuffIcon", ref _scBuffIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "IconBG", ref _scIconBG);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Desc", ref _scDesc);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "DescBG", ref _scDescBG);

        // AddCompoent is called with the constant as the child name, so each button's clicks reach
        // Event_Click carrying that same string.
        _goCloseButton              = fcUIEventButtonClick.AddCompoent(gameObject, _CloseButton, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goCloseButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_ReturnMain"));
       
        _goPrideButton              = fcUIEventButtonClick.AddCompoent(gameObject, _PrideButton, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goPrideButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_Pride"));

        _goAgainButton              = fcUIEventButtonClick.AddCompoent(gameObject, _AgainMission, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goAgainButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_Again"));

        // guildraid-buffbuy again button
        _goAgainButtonGuildRaidBuffBuy = (GameObject)Instantiate(_goAgainButton);
        // The clone keeps the again button's parent and is shifted 140 units left of it at unit
        // scale. Its label is cleared here because EnableMissionControl writes the price text only
        // when the guild raid offer applies.
        fcSingleton<fcUIManager>.Instance.ChangeParent(_goAgainButtonGuildRaidBuffBuy, _goAgainButton.transform.parent.gameObject);
        _goAgainButtonGuildRaidBuffBuy.name = _AgainGuildRaid_BuffBuy;
        _goAgainButtonGuildRaidBuffBuy.transform.localPosition = new Vector3(_goAgainButton.transform.localPosition.x - 140, _goAgainButton.transform.localPosition.y, 0);
        _goAgainButtonGuildRaidBuffBuy.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goAgainButtonGuildRaidBuffBuy, string.Empty);
        // The clone has its own click component with this object as receiver. Without it the copy
        // would have no handler, because Instantiate does not go through the name-based wiring
        // above.
        fcUIEventButtonClick.AddCompoent(_goAgainButtonGuildRaidBuffBuy).SetEventReceiver(gameObject);

        _goNextButton               = fcUIEventButtonClick.AddCompoent(gameObject, _NextMission, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goNextButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_Next"));

        _goPosCenter = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "CloseButtonPos_Center");
        _goButtons = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Buttons");

        _goBattleFailedButtons = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "BattleFailedButtons");

        // These three buttons live under BattleFailedButtons, and this overload passes this object
        // as the receiver, so their clicks still reach Event_Click.
        _goButtonHeroUpgrade = fcUIEventButtonClick.AddCompoent(_goBattleFailedButtons, _HeroUpgradeButton, true, gameObject);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goButtonHeroUpgrade, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_Shortcut_HeroUpgrade"));

        _goButtonHeroLevelUp = fcUIEventButtonClick.AddCompoent(_goBattleFailedButtons, _HeroLevelUpButton, true, gameObject);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goButtonHeroLevelUp, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_Shortcut_HeroLevelUp"));

        _goButtonHeroSummon = fcUIEventButtonClick.AddCompoent(_goBattleFailedButtons, _HeroSummonButton, true, gameObject);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goButtonHeroSummon, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_Shortcut_HeroSummon"));

        // Hidden by default. Only the Mission_GameOver branch of Run shows this group, and no path
        // in this class hides it again.
        fcSingleton<fcUIManager>.Instance.SetActive(_goBattleFailedButtons, false);

        // Each action button is first detached and then placed under the Buttons container. After
        // this the table on _goButtons lays them out together, and UpdatePosButton can count them
        // as its direct children.
        _goAgainButton.transform.SetParent(null);
        _goNextButton.transform.SetParent(null);
        _goPrideButton.transform.SetParent(null);
        _goCloseButton.transform.SetParent(null);
        _goAgainButtonGuildRaidBuffBuy.transform.SetParent(null);
        
        fcSingleton<fcUIManager>.Instance.ChangeParent(_goAgainButtonGuildRaidBuffBuy, _goButtons);
        fcSingleton<fcUIManager>.Instance.ChangeParent(_goAgainButton, _goButtons);
        fcSingleton<fcUIManager>.Instance.ChangeParent(_goNextButton, _goButtons);
        fcSingleton<fcUIManager>.Instance.ChangeParent(_goPrideButton, _goButtons);
        fcSingleton<fcUIManager>.Instance.ChangeParent(_goCloseButton, _goButtons);

        // Builds the lookup used by UpdatePosButton. Index i holds anchor Buttons_Position_(i+1);
        // for example index 0 holds Buttons_Position_1.
        for ( int i = 0 ; i < 4 ; i++ )
        {
            _goBtnPos[i] = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "Buttons_Position_" + (i+1) );
        }

        _goTryAgain = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "TryAgain");

        // The yes and no buttons of the revival panel. Only their click wiring is needed, so the
        // references are not kept.
        GameObject goButton = fcUIEventButtonClick.AddCompoent(gameObject, _TryAgainOKButton, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_Yes"));

        goButton = fcUIEventButtonClick.AddCompoent(gameObject, _TryAgainCancelButton, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_No"));

        // The energy colors are captured before _SetEnableColorEnergy runs, because greying
        // overwrites the colors that _InitEnergyUIColors has to record.
        _goTopRight = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "TopRight");
        _goEnergy   = fcSingleton<fcUIManager>.Instance.FindRealChild(_goTopRight, "Energy");
        _InitEnergyUIColors();
        _SetEnableColorEnergy();

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "StaminaMount", ref _Stamina);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "StaminaMax", ref _StaminaMax);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "EnergyMount", ref _Energy);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "EnergyMax", ref _EnergyMax);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "GoldMount", ref _Gold);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "CaratMount", ref _Carat);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "HonorMount", ref _Honor);

        // Time-attack buff selector. Init and Close both call its Close, and the EventBuff reward
        // path opens it when a buff key is already held.
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_TimeAttackBuff>(gameObject, "TimeAttackBuffSelect", ref _SelectTimeAttackBuff);

        _goWanted       = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Wanted");
        _goWantedIcon   = fcSingleton<fcUIManager>.Instance.FindChild(_goWanted, "IconPosition");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goWanted, "WantedDesc", ref _scWantedDesc);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_goWanted, "Mark", ref _scWantedComplete);
    }

    /// <summary>
    /// Shared reset used by Start and at the top of every shown Run. It hides reward widgets,
    /// close, pride, revival, wanted and top-right groups, and clears the mission buttons, so each
    /// result begins from a blank layout.
    /// </summary>
    void Init()
    {
        // UI
        fcSingleton<fcUIManager>.Instance.CloseTutorialFocus();

        // Any of these cached references being null would throw here, so Awake has to find every
        // named child.
        fcSingleton<fcUIManager>.Instance.SetActive(_scGoldIcon.gameObject, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_scBuffIcon.gameObject, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_scIconBG.gameObject, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_scDescBG.gameObject, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goPrideButton, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goTryAgain, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goWanted, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goTopRight, false);
        // Hides Again, Next and the buff-buy copy. This also passes through EnableMissionControl's
        // hint step, so _bShowInduceNextMission becomes true whenever the hint was enabled in
        // Start.
        EnableMissionControl(fcE_Mission_Control.None);

        _SelectTimeAttackBuff.Close();
    }

    /// <summary>
    /// Runs once after Awake. Besides resetting the view it decides whether the next-mission hint
    /// may be shown in this scene.
    /// </summary>
    void Start()
    {
        Init();

        // The hint is enabled only when all four player-progress checks pass: the prologue
        // tutorial is done, the normal grade stage step at index 0 equals 2, and both the clear
        // planet grade and the clear planet count are at most 0.
        if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial((int)fcE_GAME_TUTORIAL_TYPE.PROLOGUE_BATTLE) &&
            fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.GetClearedStageStep(fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL, 0) == 2 &&
            fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade <= 0 &&
            fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanetCount <= 0)
        {
            _bEnableInduceNextMission = true;
        }
        _bRewardExit = false;
    }

    /// <summary>
    /// Called from Close. It destroys the title and reward effects if they exist; the references
    /// are not set to null, so later checks depend on Unity's destroyed-object null test.
    /// </summary>
    void RemoveEffect()
    {
        if (_scEffectTitle != null)
        {
            Destroy( _scEffectTitle.gameObject );
        }
        if ( _scEffectReward != null )
        {
            Destroy( _scEffectReward.gameObject );
        }
    }

    /// <summary>
    /// Shows one result popup. iParam is the reward id or amount depending on eReWardType,
    /// iParamBonus adds a green bonus to Gold and Honor, and a positive fShowTime closes the popup
    /// automatically after that many seconds. If a popup is already active, the call is queued
    /// instead of shown.
    /// </summary>
    public void Run(fcE_RESULT_TYPE eType, fcE_REWARD_TYPE eReWardType = fcE_REWARD_TYPE.None, int iParam = 0, float fShowTime = 0.0f, int iParamBonus = 0)
    {
        // Chat is hidden for every result except Mission_Win, and it is hidden even when this call
        // is about to be queued.
        if ( fcUIManager.m_ChatUI.IsActive() && eType != fcE_RESULT_TYPE.Mission_Win )
        {
            fcUIManager.m_ChatUI.SetShow(false);
        }

        // Queue path. Only type, reward type and param are kept; Event_Click's Close handler later
        // dequeues index 0 and calls Run again with these values.
        if ( _bActive == true )
        {
            fcUI_RewardInfo rewardInfo = new fcUI_RewardInfo();
            rewardInfo.m_eType = eType;
            rewardInfo.m_eReWardType = eReWardType;
            rewardInfo.m_iParam = iParam;

            _scListRewardInfo.Add( rewardInfo );
           
            return;
        }
        // The flag is set before the switch on purpose. The nested Run for the wanted popup in
        // Mission_Victory then hits the queue path and is shown only after this popup closes.
        _bActive = true;

        _eActiveResultType = eType;

        // Init comes after ShowPopupUI and then turns the description, its background and the icon
        // background back on. Reward cases that show no description switch them off again.
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, true);

        // Init
        Init();
        fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_scDescBG.gameObject, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_scIconBG.gameObject, true);

        // Destroys the reward texture left by the previous Run, so two reward icons never stack
        // under _rewardIcon.
        if (_rewardIconInst != null)
        {
            Destroy( _rewardIconInst );
        }

        // Cleared by failure and neutral results. The reward switch below checks it before playing
        // a reward sound, so a loss with a reward attached stays silent.
        bool bPlayRewardSound = true;

        // First switch: picks the title effect, whether Close is shown, and which mission controls
        // apply. Start-type results only create the title.
        switch ( eType )
        {
            case fcE_RESULT_TYPE.Mission_Start:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIMissionStart, gameObject ) ;
                break;

            case fcE_RESULT_TYPE.Mission_Win:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIMissionWin, gameObject ) ;
                break;

            // Mission victory. It hides chat, shows Close, optionally queues the wanted popup, and
            // chooses the retry controls from the wanted and event-dungeon limits.
            case fcE_RESULT_TYPE.Mission_Victory: 
                {
                    _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIMissionVictory, gameObject ) ;

                    // 챗창 끄기.
                    if (fcUIManager.m_ChatUI.IsActive())
                        fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_ChatUI.gameObject, false);

                    fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);

                    // WantedInfo처리.
                    bool bWanted = false;
                    fcWantedInfo wantedInfo = fcBattleManager.Instance.GetCurrentWantedInfo();
                    // A wanted target is offered only if it is available and tied to the mission
                    // number just played. Run is then called again, and that call queues because
                    // _bActive is already true.
                    if (wantedInfo != null && wantedInfo.Available() && wantedInfo.m_iMissionIndex == fcBattleManager.Instance.p_iMissionCount)
                    {
                        Run(fcE_RESULT_TYPE.Wanted_Show, fcE_REWARD_TYPE.Wanted, wantedInfo.p_iWantedMobKey);
                        bWanted = true;
                    }
                    
                    // 재도전 불가능 조건((Event_Dungeon인 경우 + Cleard_Count >= MaxClear_Count)이면 불가능하도록 처리)
                    fcEventDungeonInfo eventDungeonInfo = fcSingleton<fcGameEventManager>.Instance.m_EventDungeonInfoList.Find(
                        delegate(fcEventDungeonInfo item)
                        {
                            return item.m_iMapKey == fcBattleManager.Instance.p_iPlanetKey;
                        });

                    // The event dungeon entry is matched by planet key. If either it or the planet
                    // data is missing, the limit check below fails and full controls are shown.
                    fcDataInfoPlanet dataPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(fcBattleManager.Instance.p_iPlanetKey, fcE_DATAINFO_TYPE.Planet);

                    // After a wanted appears, only Again is offered, and only while the player has
                    // remaining 4x speed uses (m_iRemainSpeed4X greater than 0).
                    if (bWanted)
                    {
                        // 원티드 발생전투 승리시에만 재시작/재도전 활성. 원티드 보상을 받으면 재시작 Disable로 강제 처리
                        if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0)
                            EnableMissionControl(fcE_Mission_Control.Again);
                        else
                            EnableMissionControl(fcE_Mission_Control.None);
                    }
                    else
                    {
                        // 던전만 재시작 불가능. 던전 이벤트 횟수는 1회이므로.
                        if (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Event &&
                           (dataPlanet != null && eventDungeonInfo != null && eventDungeonInfo.m_iCount >= dataPlanet.m_iMaxClearCount))
                        {
                            // Event mode with a clear count at or above the planet's max, for
                            // example 1 of 1, removes both Again and Next.
                            EnableMissionControl(fcE_Mission_Control.None);
                        }
                        else
                        {
                            EnableMissionControl(fcE_Mission_Control.All);
                        }
                    }
                }                
                break;

            case fcE_RESULT_TYPE.Mission_GameOver:
                {
                    // Defeat. It shows Close and the hero shortcut buttons and updates their
                    // enabled colors. The mission controls stay as Init left them (none).
                    _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIMissionGameOver, gameObject ) ;

                    fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                    fcSingleton<fcUIManager>.Instance.SetActive(_goBattleFailedButtons, true);
                    _UpdateEnableHeroMenu();

                    bPlayRewardSound = false;

                    // A fixed case: Normal mode, normal grade, continent index 8, mission 10. A
                    // loss there sets a tutorial flag on the player data for other code to read.
                    if (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal &&
                        fcBattleManager.Instance.p_DataPlanet.m_eMissionGrade == fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL &&
                        fcBattleManager.Instance.p_DataPlanet.m_iContinentIndex == 8 &&
                        fcBattleManager.Instance.p_iMissionCount == 10)
                    {
                        // 8대륙 10스테 클리어 실패
                        fcSingleton<fcPlayerInfo>.Instance.m_TutorialStatusTempData.m_bStage10Fail = true;
                    }
                }
                break;

            case fcE_RESULT_TYPE.PVP_Start:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIPVPStart, gameObject);
                break;

            // All PVP results show Close. Ordinary results offer Again, which still depends on
            // EnableRestartMission; season-end results offer nothing.
            case fcE_RESULT_TYPE.PVP_Win:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIPVPWin, gameObject);
                fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                EnableMissionControl( fcE_Mission_Control.Again );
                break;

            case fcE_RESULT_TYPE.PVP_Lose:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIPVPLose, gameObject);
                fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                bPlayRewardSound = false;
                EnableMissionControl( fcE_Mission_Control.Again );
                break;

            case fcE_RESULT_TYPE.PVP_Draw:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIPVPDraw, gameObject);
                fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                bPlayRewardSound = false;
                EnableMissionControl( fcE_Mission_Control.Again );
                break;

            case fcE_RESULT_TYPE.PVP_SeasonEnd_Win:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIPVPWin, gameObject);
                fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                EnableMissionControl(fcE_Mission_Control.None);
                break;

            case fcE_RESULT_TYPE.PVP_SeasonEnd_Lose:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIPVPLose, gameObject);
                fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                bPlayRewardSound = false;
                EnableMissionControl(fcE_Mission_Control.None);
                break;

            // Start results for raid and guild raid share one title effect, and both end results
            // share the end effect and the Again control.
            case fcE_RESULT_TYPE.Raid_Start:
            case fcE_RESULT_TYPE.GuildRaid_Start:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIRaidStart, gameObject);
                break;

            case fcE_RESULT_TYPE.Raid_End:
            case fcE_RESULT_TYPE.GuildRaid_End:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIRaidEnd, gameObject);
                fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                bPlayRewardSound = false;
                
                EnableMissionControl(fcE_Mission_Control.Again);
                break;

            // Guild raid victory reuses the mission victory title and the chat hiding, but offers
            // no retry.
            case fcE_RESULT_TYPE.GuildRaid_Victory:
                {
                    _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIMissionVictory, gameObject);

                    // 챗창 끄기.
                    if (fcUIManager.m_ChatUI.IsActive())
                        fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_ChatUI.gameObject, false);

                    fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                    EnableMissionControl(fcE_Mission_Control.None);
                }
                break;

            case fcE_RESULT_TYPE.TimeAttack_Start:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UITimeAttackStart, gameObject);
                break;

            case fcE_RESULT_TYPE.TimeAttack_End:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UITimeAttackEnd, gameObject);
                fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                break;


            case fcE_RESULT_TYPE.Dungeon_Start:
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIDungeonStart, gameObject ) ;
                break;

            // Next is shown straight from EnableNextMission instead of through
            // EnableMissionControl, so this case skips button placement and does not arm the hint
            // or auto-restart.
            case fcE_RESULT_TYPE.Dungeon_Success: 
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIDungeonSuccess, gameObject ) ;
                fcSingleton<fcUIManager>.Instance.SetActive(_goNextButton, fcBattleManager.Instance.EnableNextMission());
                fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                break;

            // Dungeon failure either shows only Close or opens the paid revival panel, depending
            // on the configured restriction floor.
            case fcE_RESULT_TYPE.Dungeon_Failed: 
                {
                    bPlayRewardSound = false;

                    _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIDungeonFailed, gameObject ) ;

                    int iDungeonRevivalRestrictionFloor = (int)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDungeonRevivalRestrictionFloor;
                    // Revival is refused once the floor being played (cleared count + 1) reaches
                    // the restriction. For example, a restriction of 50 with 49 cleared gives 50
                    // <= 50, so only Close is shown; with 10 cleared the revival panel opens.
                    if (iDungeonRevivalRestrictionFloor <= fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDungeon + 1)
                    {
                        fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                    }
                    else
                    {
                        fcSingleton<fcUIManager>.Instance.SetActive(_goTryAgain, true);

                        // The energy price is read from the data of fixed planet key 9 with the
                        // current time-attack buff and mission number; the gold price comes from
                        // the dungeon revival table for that mission number.
                        fcDataInfoPlanet dataPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(9, fcE_DATAINFO_TYPE.Planet);
                        _iRetryEnergy = dataPlanet.GetUseValue( fcSingleton<fcPlayerInfo>.Instance.GetTimeAttackBuff(), fcBattleManager.Instance.p_iMissionCount );
                        _iRetryGold   = fcSingleton<fcDataManager>.Instance.m_OtherData.GetRevivalGoldInDungeon( fcBattleManager.Instance.p_iMissionCount );

                        // The {e} and {g} placeholders in the localized text are filled with the
                        // energy and the formatted gold price.
                        string sFormat = fcSingleton<fcGameText>.Instance.GetText( "BattleRevivalMessage" );
                        sFormat = sFormat.Replace( "{e}", _iRetryEnergy.ToString() );
                        sFormat = sFormat.Replace( "{g}", fcGAME_TYPE.ConvertNumberToString( _iRetryGold ) );
                        fcSingleton<fcUIManager>.Instance.SetUILabel ( _goTryAgain, "TryAgainDesc", sFormat );
                    }
                }
                break;

            // Wanted_Show shows no title effect of its own; it adds Close and removes the mission
            // controls so the wanted reward text stands alone.
            case fcE_RESULT_TYPE.Wanted_Show:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);

                    bPlayRewardSound = false;
                    
                    EnableMissionControl(fcE_Mission_Control.None);
                }
                break;

            case fcE_RESULT_TYPE.Wanted_GameOver:
                {
                    _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect( fcE_BATTLE_EFFECT.UIMissionGameOver, gameObject ) ;
                    fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);

                    bPlayRewardSound = false;

                    fcWantedInfo wantedInfo = fcBattleManager.Instance.GetCurrentWantedInfo();
                    // Again is offered only while the wanted target has time left; a null info or
                    // an expired m_dtRemainTime removes the controls.
                    if(wantedInfo == null || (wantedInfo.m_dtRemainTime <= DateTime.Now))
                        EnableMissionControl(fcE_Mission_Control.None);
                    else
                        EnableMissionControl(fcE_Mission_Control.Again);
                }
                break;

            case fcE_RESULT_TYPE.Wanted_Victory:
                {
                     _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIMissionVictory, gameObject ) ;
                     fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                     EnableMissionControl(fcE_Mission_Control.None);

                     bPlayRewardSound = true;
                }
                break;

            case fcE_RESULT_TYPE.DarkDungeon_Start:         // 다크 던전 시작
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIDungeonStart, gameObject ) ;
                break;

            case fcE_RESULT_TYPE.DarkDungeon_Success:       // 다크 던전 성공
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIDungeonSuccess, gameObject ) ;
                fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                break;

            // Dark dungeon failure allows a fixed 3 retries. Each retry is paid in energy and
            // carat, and Close stays hidden while retries remain, so the player must answer the
            // revival panel.
            case fcE_RESULT_TYPE.DarkDungeon_Failed:        // 다크 던전 실패
                {
                    bPlayRewardSound = false;

                    _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIDungeonFailed, gameObject ) ;

                    fcSingleton<fcUIManager>.Instance.SetActive(_goAgainButton, false);
                    fcSingleton<fcUIManager>.Instance.SetActive(_goNextButton, false);

                    // Example: m_iDarkDungeonRetryCount 1 gives 3 - 1 = 2 retries left; count 3
                    // gives 0, so the else branch shows Close.
                    int iRemainCount = 3 - fcBattleManager.Instance.m_iDarkDungeonRetryCount;
                    if (0 < iRemainCount)
                    {
                        // 재도전 횟수가 남음

                        fcSingleton<fcUIManager>.Instance.SetActive(_goTryAgain, true);
                        fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, false);

                        // The planet comes from the dark dungeon entry for the next floor (clear
                        // count + 1). Energy is priced as mission 1 of that planet.
                        fcDataInfoDarkDungeon dataDarkDungeon = fcSingleton<fcDataManager>.Instance.GetDarkDungeonDataInfo(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDarkDungeon + 1);
                        fcDataInfoPlanet dataPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(dataDarkDungeon.m_iPlanetKey, fcE_DATAINFO_TYPE.Planet);
                        _iRetryEnergy = dataPlanet.GetUseValue( fcSingleton<fcPlayerInfo>.Instance.GetTimeAttackBuff(), 1 );
                        // The carat price index is capped at 2, so retry counts of 2 and above all
                        // use m_iDarkDungeonRetryCarat[2].
                        _iRetryCarat  = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkDungeonRetryCarat[Math.Min(fcBattleManager.Instance.m_iDarkDungeonRetryCount, 2)];
                        // _iRetryCount holds the used count, and the OK handler refuses when it is
                        // 3 or more. The message shows the remaining count instead.
                        _iRetryCount  = fcBattleManager.Instance.m_iDarkDungeonRetryCount;

                        string sFormat = fcSingleton<fcGameText>.Instance.GetText("DarkDungeonRetryMessage");
                        sFormat = sFormat.Replace("{Carat}", fcGAME_TYPE.ConvertNumberToString(_iRetryCarat));
                        sFormat = sFormat.Replace("{Energy}", _iRetryEnergy.ToString());
                        sFormat = sFormat.Replace("{RetryRemainCount}", iRemainCount.ToString());
                        fcSingleton<fcUIManager>.Instance.SetUILabel( _goTryAgain, "TryAgainDesc", sFormat );
                    }
                    else
                    {
                        // 재도전 횟수 없음

                        fcSingleton<fcUIManager>.Instance.SetActive(_goTryAgain, false);
                        fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                    }
                }
                break;
            // Season end cuts the dark dungeon short. Every retry path is closed, and only the
            // return button stays.
            case fcE_RESULT_TYPE.DarkDungeon_SeasonEnd:     // 시즌변경으로 인한 다크던전 종료
                {
                    bPlayRewardSound = false;

                    _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIDungeonFailed, gameObject);

                    fcSingleton<fcUIManager>.Instance.SetActive(_goAgainButton, false);     // 다시 도전하기
                    fcSingleton<fcUIManager>.Instance.SetActive(_goNextButton, false);      // 다음 던전으로 도전하기
                    fcSingleton<fcUIManager>.Instance.SetActive(_goTryAgain, false);        // 재도전 메시지
                    fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);      // 귀환
                }
                break;
            case fcE_RESULT_TYPE.DarkRaid_Start:            // 다크 레이드 시작
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIRaidStart, gameObject);
                break;
            case fcE_RESULT_TYPE.DarkRaid_End:              // 다크 레이드 끝
                _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIRaidEnd, gameObject);
                fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, true);
                bPlayRewardSound = false;
                EnableMissionControl( fcE_Mission_Control.None );
                break;
        }

        // Default atlas for the gold-icon sprite. Material rewards set sAtlasBarName to another
        // atlas, and the block after the switches swaps atlases only when the current one differs.
        string sAtlasName = "BattleAtlasNew";
        string sAtlasBarName = string.Empty;

        // Second switch: fills the icon and description for the reward. Most cases also spawn a
        // reward effect and, unless bPlayRewardSound was cleared, play a sound.
        switch ( eReWardType )
        {
            case fcE_REWARD_TYPE.Gold:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_scGoldIcon.gameObject, true);
                    _scGoldIcon.spriteName = "UI_Gold_Step5";
                    string sFormat = fcSingleton<fcGameText>.Instance.GetText( "Gold") + " +" + iParam.ToString();
                    // The green bonus text is added only when the battle UI exists and the bonus
                    // is positive, for example "Gold +100 ( + 20 )".
                    if(fcUIManager.m_BattleUI && iParamBonus > 0)
                        sFormat += " [00ff00]( + " + iParamBonus.ToString() + " )[-]";  // (+n)
                    if ( m_iPVPScore != 0 )
                    {
                        // For gold rewards the PVP score line is shown only in raid mode, but the
                        // score is reset to 0 in any mode whenever it is non-zero.
                        if (fcBattleManager.Instance.p_MissionModeTypeIsRaid == true)
                        {
                            string sPVPFormat = fcSingleton<fcGameText>.Instance.GetText("PVPScore");
                            sPVPFormat = sPVPFormat.Replace("{n}", m_iPVPScore.ToString());
                            sFormat += "\n" + sPVPFormat;    
                        }
                        m_iPVPScore = 0;
                    }
                    _scDesc.text = sFormat;
                    _scDesc.color = new Color( 1.0f, 0.8f, 0.0f, 1.0f );
                    
                    if (bPlayRewardSound)
                        fcSingleton<fcSoundManager>.Instance.PlaySound( "AwardGold" );
                }
                break;

            case fcE_REWARD_TYPE.Item:
                {
                    // Item and hero lookups use iParam as a data key. The result is dereferenced
                    // without a null check, so the key must exist in the data tables.
                    fcDataInfoItem dataItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(iParam, fcE_DATAINFO_TYPE.Item);
                    _rewardIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture ( _rewardIcon, dataItem.m_strIconName + ".png",true,false );
                    fcSingleton<fcUIManager>.Instance.CreateUIEffectItemGrade ( dataItem.m_eGradeType, _rewardIconInst ) ;
                    _scDesc.text = fcGAME_TYPE.GetGradeName ( dataItem.m_eGradeType ) + " " + dataItem.m_strName;
                    _scDesc.color = fcGAME_TYPE.GetColor ( dataItem.m_eGradeType );

                    if (bPlayRewardSound)
                        fcSingleton<fcSoundManager>.Instance.PlaySound( "AwardItem" );

                    _scEffectReward = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIRewardItem, gameObject ) ;
                }
                break;

            // Hero rewards replace the title effect with the hero greeting effect, which is why
            // the existing title is destroyed first.
            case fcE_REWARD_TYPE.Hero:
            case fcE_REWARD_TYPE.HeroContinent:
                {
                    if ( _scEffectTitle != null)
                    {
                        Destroy( _scEffectTitle.gameObject );
                    }
                    _scEffectTitle = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIHelloHero, gameObject ) ;
                    fcDataInfoCharacter dataHero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iParam, fcE_DATAINFO_TYPE.Character);
                    _rewardIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture ( _rewardIcon, dataHero.m_strIconName + ".png",true,false );
                    _scDesc.text = fcGAME_TYPE.GetGradeName ( dataHero.m_eGradeType ) + " " +  dataHero.m_strName;
                    _scDesc.color = fcGAME_TYPE.GetColor ( dataHero.m_eGradeType );
                    
                    if (bPlayRewardSound)
                        fcSingleton<fcSoundManager>.Instance.PlaySound( "AwardHero"  );

                    _scEffectReward = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIRewardHero, gameObject ) ;
                }
                break;

            case fcE_REWARD_TYPE.Carat:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_scGoldIcon.gameObject, true);
                    _scGoldIcon.spriteName = "UI_Carat";
                    _scGoldIcon.MakePixelPerfect();
                    _scDesc.text = fcSingleton<fcGameText>.Instance.GetText( "Carat") + " +" + iParam.ToString();
                    _scDesc.color = new Color(0.2f, 1.0f, 0.9f, 1.0f);

                    if (bPlayRewardSound)
                        fcSingleton<fcSoundManager>.Instance.PlaySound( "AwardItem" );
                    
                    _scEffectReward = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIRewardItem, gameObject );
                }
                break;

            case fcE_REWARD_TYPE.Honor:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_scGoldIcon.gameObject, true);
                    _scGoldIcon.spriteName = "UI_Honor";
                    _scGoldIcon.MakePixelPerfect();
                    string sFormat = fcSingleton<fcGameText>.Instance.GetText( "Honor") + " +" + iParam.ToString();
                    // Unlike Gold, Honor adds the bonus and the PVP score without checking the
                    // battle UI or raid mode.
                    if (iParamBonus > 0)
                        sFormat += " [00ff00]( + " + iParamBonus.ToString() + " )[-]";  // (+n)
                    if ( m_iPVPScore != 0 )
                    {
                        string sPVPFormat = fcSingleton<fcGameText>.Instance.GetText("PVPScore");
                        sPVPFormat = sPVPFormat.Replace("{n}", m_iPVPScore.ToString());
                        sFormat += "\n" + sPVPFormat;
                        m_iPVPScore = 0;
                    }
                    _scDesc.text = sFormat;
                    _scDesc.color = new Color( 1.0f, 0.8f, 0.0f, 1.0f );
                    
                    if (bPlayRewardSound)
                        fcSingleton<fcSoundManager>.Instance.PlaySound( "AwardGold" );
                }
                break;

            // Event buff reward. The branch depends on whether the buff selection screen has
            // already been shown to the player, and a missing data entry shows nothing for this
            // reward.
            case fcE_REWARD_TYPE.EventBuff:
                {
                    fcDataInfoEventBuff dataEventBuff = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEventBuff>(iParam, fcE_DATAINFO_TYPE.EventBuff);
                    if ( dataEventBuff != null )
                    {
                        // 이미 선택한 인스턴던전 스킬이 없으면 보상 UI 활성화.
                        if ( fcSingleton<fcPlayerInfo>.Instance.m_bShowTimeAttackBuffSelectUI == false )
                        {
                            // First time: the buff is displayed, the mission controls are hidden,
                            // and a server request is sent. The existing note says the controls
                            // come back after saving.
                            fcSingleton<fcUIManager>.Instance.SetActive(_scBuffIcon.gameObject, true);
                            _scBuffIcon.spriteName = fcGAME_TYPE.GetTimeAttackBuffIcon( dataEventBuff.m_eBuffType );
                            _scBuffIcon.MakePixelPerfect();
                            _scDesc.text = dataEventBuff.GetName();
                            _scDesc.color = new Color( 1.0f, 0.8f, 0.0f, 1.0f );
                            
                            if (bPlayRewardSound)
                                fcSingleton<fcSoundManager>.Instance.PlaySound( "AwardGold" );

                            EnableMissionControl( fcE_Mission_Control.None ); // 저장후 다시 켜서 보상받게 함.

                            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.TimeAttackRewardSelectReq( true );
                        }
                        else // 선택한 것이 있으면 보상표시 없이 그대로 저장.
                        {
                            // Already chosen: a held buff key opens the selector with the result
                            // text hidden, and no buff key finishes the battle at once.
                            if ( 0 < fcSingleton<fcPlayerInfo>.Instance.p_iTimeAttackBuffKey )
                            {
                                fcSingleton<fcUIManager>.Instance.SetActive(_goCloseButton, false);
                                fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, false);
                                fcSingleton<fcUIManager>.Instance.SetActive(_scDescBG.gameObject, false);
                                fcSingleton<fcUIManager>.Instance.SetActive(_scIconBG.gameObject, false);

                                _SelectTimeAttackBuff.show();
                            }
                            else
                            {
                                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq( false, fcE_BATTLE_FINISH_TYPE.Normal );
                            }
                        }

                    }
                }
                break;

            case fcE_REWARD_TYPE.UniqueItemPiece:
                {
                    _rewardIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture ( _rewardIcon, "UniqueItemPiece.png",true,false );
                    _scDesc.text = fcSingleton<fcGameText>.Instance.GetText( "UniqueItemPiece" );
                    _scDesc.text = _scDesc.text.Replace("{n}", iParam.ToString() );
                    _scDesc.color = fcGAME_TYPE.GetColor( fcE_GRADE_TYPE.Unique );

                    if (bPlayRewardSound)
                        fcSingleton<fcSoundManager>.Instance.PlaySound( "AwardItem" );
                    
                    _scEffectReward = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIRewardItem, gameObject ) ;
                }
                break;

            case fcE_REWARD_TYPE.LegendItemPiece:
                {
                    _rewardIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture ( _rewardIcon, "LegendItemPiece.png",true,false );
                    _scDesc.text = fcSingleton<fcGameText>.Instance.GetText( "LegendItemPiece" );
                    _scDesc.text = _scDesc.text.Replace("{n}", iParam.ToString() );
                    _scDesc.color = fcGAME_TYPE.GetColor( fcE_GRADE_TYPE.Legend );

                    if (bPlayRewardSound)
                        fcSingleton<fcSoundManager>.Instance.PlaySound( "AwardItem" );
                    
                    _scEffectReward = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIRewardItem, gameObject ) ;
                }
                break;

            case fcE_REWARD_TYPE.RandomBox:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_scGoldIcon.gameObject, true);
                    _scGoldIcon.spriteName = "RandomBox";
                    _scDesc.text = fcSingleton<fcGameText>.Instance.GetText( "RandomBox" );
                    _scDesc.color = new Color( 1.0f, 0.8f, 0.0f, 1.0f );

                    if (bPlayRewardSound)
                        fcSingleton<fcSoundManager>.Instance.PlaySound( "AwardItem" );
                    
                    _scEffectReward = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIRewardItem, gameObject ) ;
                }
                break;

            // Wanted reward. A null current wanted info returns from Run here, which also skips
            // the atlas, sizing, pride, top-right, button-position and last-grade steps further
            // down.
            case fcE_REWARD_TYPE.Wanted:
                {
                    fcWantedInfo wantedInfo = fcBattleManager.Instance.GetCurrentWantedInfo();
                    if (wantedInfo == null) return;

                    // In Wanted mode the target's icon and grade color are used; victory shows the
                    // completion panel, and other results show the remaining hunt time.
                    if (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Wanted)
                    {
                        _rewardIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture(_goWantedIcon, wantedInfo.p_WantedDC.m_strIconName + ".png", true, false);
                        _scDesc.color = fcGAME_TYPE.GetColor(wantedInfo.p_WantedDC.m_eGradeType);

                        if (eType == fcE_RESULT_TYPE.Wanted_Victory)
                        {
                            fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, false);
                            fcSingleton<fcUIManager>.Instance.SetActive(_scDescBG.gameObject, false);
                            fcSingleton<fcUIManager>.Instance.SetActive(_goWanted, true);
                            fcSingleton<fcUIManager>.Instance.SetActive(_scWantedComplete.gameObject, true);

                            // The spin component is optional, and its Init runs only if it is
                            // attached to the wanted panel.
                            fcWantedSpin cComponent = _goWanted.GetComponent<fcWantedSpin>();
                            if (cComponent != null)
                                cComponent.Init();

                            _scWantedDesc.text = fcSingleton<fcGameText>.Instance.GetText("Msg_Success_Wanted");
                            _scWantedDesc.text = _scWantedDesc.text.Replace("{name}", wantedInfo.p_WantedDC.m_strName);
                        }
                        else
                        {
                            // This second CreateTexture overwrites _rewardIconInst, so only this
                            // icon is destroyed by the next Run; the icon under _goWantedIcon from
                            // above is no longer referenced.
                            _rewardIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture(_rewardIcon, wantedInfo.p_WantedDC.m_strIconName + ".png", true, false);

                            TimeSpan remainTime = wantedInfo.m_dtRemainTime - DateTime.Now;
                            // An expired timer shows 00:00 in the Day slot and blanks the others.
                            // Otherwise Days, Hours, Minutes and Seconds of the remaining span go
                            // to GetTimeString, for example 1d 2h 3m 4s.
                            if (wantedInfo.m_dtRemainTime <= DateTime.Now)
                            {
                                // 시간 초과!
                                _scDesc.text = fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time");
                                _scDesc.text = _scDesc.text.Replace("{Day}", "00:00");
                                _scDesc.text = _scDesc.text.Replace("{Hours}", string.Empty);
                                _scDesc.text = _scDesc.text.Replace("{Minutes}", string.Empty);
                                _scDesc.text = _scDesc.text.Replace("{Seconds}", string.Empty);
                            }
                            else
                            {
                                _scDesc.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"), remainTime.Days, remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
                            }
                        }
                    }
                    else
                    {
                        // Outside Wanted mode the target has just appeared, so the wanted panel
                        // shows the appearance message without the completion mark.
                        _rewardIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture(_goWantedIcon, wantedInfo.p_WantedDC.m_strIconName + ".png", true, false);
                        _scWantedDesc.text = fcSingleton<fcGameText>.Instance.GetText("Msg_Show_Wanted");
                        _scWantedDesc.text = _scWantedDesc.text.Replace("{name}", wantedInfo.p_WantedDC.m_strName);

                        fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, false);
                        fcSingleton<fcUIManager>.Instance.SetActive(_scDescBG.gameObject, false);
                        fcSingleton<fcUIManager>.Instance.SetActive(_goWanted, true);
                        fcSingleton<fcUIManager>.Instance.SetActive(_scWantedComplete.gameObject, false);
                    }
                    // Raises the spawned icon's draw depth by one. This expects CreateTexture to
                    // have added a UITexture to the instance.
                    _rewardIconInst.GetComponent<UITexture>().depth += 1;
                    fcSingleton<fcUIManager>.Instance.SetActive(_scIconBG.gameObject, false);
                }
                break;

            case fcE_REWARD_TYPE.HardniumDark:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_scGoldIcon.gameObject, true);
                    _scGoldIcon.spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon((int)fcE_AWAKENING_RESOURCE_GRADE_TYPE.Grade_3);
                    _scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HardniumDark") + " + " + iParam.ToString();
                    _scDesc.color = new Color( 1.0f, 0.8f, 0.0f, 1.0f );

                    if (bPlayRewardSound)
                        fcSingleton<fcSoundManager>.Instance.PlaySound( "AwardItem" );

                    _scEffectReward = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIRewardItem, gameObject ) ;
                }
                break;

            case fcE_REWARD_TYPE.HardniumGreen:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_scGoldIcon.gameObject, true);
                    _scGoldIcon.spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon((int)fcE_AWAKENING_RESOURCE_GRADE_TYPE.Grade_4);
                    _scDesc.text = fcSingleton<fcGameText>.Instance.GetText("HardniumGreen") + " + " + iParam.ToString();
                    _scDesc.color = new Color( 1.0f, 0.8f, 0.0f, 1.0f );

                    if (bPlayRewardSound)
                        fcSingleton<fcSoundManager>.Instance.PlaySound( "AwardItem" );

                    _scEffectReward = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIRewardItem, gameObject ) ;
                }
                break;

            // The three material rewards share one block. Each picks a resource grade icon (6, 7
            // or 8) and a text key, and all of them draw from the HeroAtlas.
            case fcE_REWARD_TYPE.Material5:
            case fcE_REWARD_TYPE.Material6:
            case fcE_REWARD_TYPE.Material7:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_scGoldIcon.gameObject, true);
                    sAtlasBarName = "HeroAtlas";

                    if(eReWardType == fcE_REWARD_TYPE.Material5)
                    {
                        _scGoldIcon.spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon((int)fcE_AWAKENING_RESOURCE_GRADE_TYPE.Grade_6);
                        _scDesc.text = fcSingleton<fcGameText>.Instance.GetText("StrongPromotionStone") + " + " + iParam.ToString();
                    }
                    else if(eReWardType == fcE_REWARD_TYPE.Material6)
                    {
                        _scGoldIcon.spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon((int)fcE_AWAKENING_RESOURCE_GRADE_TYPE.Grade_7);
                        _scDesc.text = fcSingleton<fcGameText>.Instance.GetText("UnknownPrmotionStone") + " + " + iParam.ToString();
                    }
                    else if(eReWardType == fcE_REWARD_TYPE.Material7)
                    {
                        _scGoldIcon.spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon((int)fcE_AWAKENING_RESOURCE_GRADE_TYPE.Grade_8);
                        _scDesc.text = fcSingleton<fcGameText>.Instance.GetText("TranscendStone") + " + " + iParam.ToString();
                    }
                    
                    if (bPlayRewardSound)
                        fcSingleton<fcSoundManager>.Instance.PlaySound( "AwardItem" );

                    _scEffectReward = fcSingleton<fcUIManager>.Instance.CreateUIEffect ( fcE_BATTLE_EFFECT.UIRewardItem, gameObject ) ;
                }
                break;

            case fcE_REWARD_TYPE.DarkCoin:
                {
                    _rewardIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture(_rewardIcon, "UI_Reward_DarkCoin.png", true, false);
                    _scDesc.text = fcSingleton<fcGameText>.Instance.GetText("DarkCoin") + " + " + iParam;

                    if (bPlayRewardSound)
                        fcSingleton<fcSoundManager>.Instance.PlaySound("AwardItem");

                    _scEffectReward = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIRewardItem, gameObject);
                }
                break;

            // With no reward, only a game-over result keeps the description and shows the
            // game-over text; every other result hides the description and its background.
            case fcE_REWARD_TYPE.None:
                {
                    if(eType == fcE_RESULT_TYPE.Mission_GameOver)
                    {
                        _scDesc.text = fcSingleton<fcGameText>.Instance.GetText( "MissionGameOver" );
                        fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
                        fcSingleton<fcUIManager>.Instance.SetActive(_scDescBG.gameObject, true);

                        // Y 위치 변경.
                        _scDesc.gameObject.transform.position = _goPosCenter.transform.position + new Vector3( 0, _goPosCenter.transform.position.y, 0);
                        // The new position adds the center anchor's y a second time. For example,
                        // a center at y 0.1 places the description at y 0.2.
                        _scDescBG.gameObject.transform.position = _goPosCenter.transform.position + new Vector3( 0, _goPosCenter.transform.position.y, 0);
                    }
                    else
                    {
                        fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, false);
                        fcSingleton<fcUIManager>.Instance.SetActive(_scDescBG.gameObject, false);
                    }

                    fcSingleton<fcUIManager>.Instance.SetActive(_scIconBG.gameObject, false);
                }
                break;
        }

        // Third switch: appends extra lines to the description for finishing results and writes
        // the failure-only messages.
        switch ( eType )
        {
            case fcE_RESULT_TYPE.Mission_Victory:
            case fcE_RESULT_TYPE.Mission_GameOver:
            case fcE_RESULT_TYPE.Wanted_Show:
            case fcE_RESULT_TYPE.Wanted_Victory:
            case fcE_RESULT_TYPE.Wanted_GameOver:
            case fcE_RESULT_TYPE.PVP_Win:
            case fcE_RESULT_TYPE.PVP_SeasonEnd_Win:
            case fcE_RESULT_TYPE.PVP_SeasonEnd_Lose:
            case fcE_RESULT_TYPE.Raid_End:
            case fcE_RESULT_TYPE.GuildRaid_Victory:
            case fcE_RESULT_TYPE.GuildRaid_End:
            case fcE_RESULT_TYPE.DarkDungeon_Success:
            case fcE_RESULT_TYPE.DarkRaid_End:

                // Season-end text is appended after the reward text. The first assignment to
                // _scDesc.text is replaced at once by the combined string.
                if (eType == fcE_RESULT_TYPE.PVP_SeasonEnd_Win || eType == fcE_RESULT_TYPE.PVP_SeasonEnd_Lose)
                {
                    _scDesc.gameObject.SetActive(true);
                    string sOrgText = _scDesc.text;
                    string sAdd = fcSingleton<fcGameText>.Instance.GetText("ArenaSeasonEndMessage");
                    _scDesc.text = sAdd;
                    _scDesc.text = sOrgText + sAdd;
                }

                // Guild points and dark coins are stored on shared managers and cleared once
                // shown, so each amount appears on a single result popup.
                if(fcSingleton<fcGuildManager>.Instance.m_ResultGuildPoint != 0)
                {
                     _scDesc.text    += "\n" +   // "군단점수"
                    "[66ff66]" + fcSingleton<fcGameText>.Instance.GetText ( "UI_Label_Guild_Point" )  + " + "+ fcSingleton<fcGuildManager>.Instance.m_ResultGuildPoint.ToString ()  + "[-]";
                    fcSingleton<fcGuildManager>.Instance.m_ResultGuildPoint = 0;
                }

                // 다크 던전 : 다크 코인 획득
                if(fcSingleton<fcPlayerInfo>.Instance.m_iDarkDungeonRewardDarkCoin != 0)
                {
                    _scDesc.text += "\n" + "[6666ff]" + fcSingleton<fcGameText>.Instance.GetText("RewardType_DarkCoin") + " + " + fcSingleton<fcPlayerInfo>.Instance.m_iDarkDungeonRewardDarkCoin + "[-]";

                    if(0 < fcSingleton<fcPlayerInfo>.Instance.m_iDarkDungeonRewardDarkCoinBonus)
                        _scDesc.text += " [00ff00]( + " + fcSingleton<fcPlayerInfo>.Instance.m_iDarkDungeonRewardDarkCoinBonus + " )[-]";

                    fcSingleton<fcPlayerInfo>.Instance.m_iDarkDungeonRewardDarkCoin         = 0;
                    fcSingleton<fcPlayerInfo>.Instance.m_iDarkDungeonRewardDarkCoinBonus    = 0;
                }
                break;

            case fcE_RESULT_TYPE.Dungeon_Failed:
                {
                    // Same restriction test as in the first switch. When revival is refused, the
                    // description shows the floor limit.
                    int iDungeonRevivalRestrictionFloor = (int)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDungeonRevivalRestrictionFloor;
                    if ( iDungeonRevivalRestrictionFloor <= fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDungeon + 1 )
                    {
                        _scDesc.gameObject.SetActive(true);
                        _scDesc.text = fcSingleton<fcGameText>.Instance.GetText("BattleRevivalMessage_Restriction").Replace("{Floor}", iDungeonRevivalRestrictionFloor.ToString());
                    }
                }
                break;

            case fcE_RESULT_TYPE.DarkDungeon_Failed:
                {
                    // When no retry is left (3 - count <= 0), the description explains that retry
                    // is unavailable; the first switch already showed Close.
                    int iRemainCount = 3 - fcBattleManager.Instance.m_iDarkDungeonRetryCount;
                    if(iRemainCount <= 0)
                    {
                        _scDesc.gameObject.SetActive(true);
                        _scDesc.text = fcSingleton<fcGameText>.Instance.GetText("DarkDungeonCantRetryMessage");
                    }
                }
                break;

            case fcE_RESULT_TYPE.DarkDungeon_SeasonEnd:     // 시즌변경으로 인한 다크던전 종료
                _scDesc.gameObject.SetActive(true);
                _scDesc.text = fcSingleton<fcGameText>.Instance.GetText("DarkDungeonSeasonEndMessage");
                break;
        }
        
        // 보상 아이콘 다른 아틀라스 사용시 변경
        if(_scGoldIcon.gameObject.activeInHierarchy)
        {
            GameObject igoBarAtlas = null;
            // A material reward loads HeroAtlas; other rewards load BattleAtlasNew back if a
            // previous material reward left the icon on HeroAtlas. A load happens only when the
            // names differ.
            if (sAtlasBarName != string.Empty && sAtlasBarName != _scGoldIcon.atlas.name)
            {
                igoBarAtlas = fcSingleton<fcResourceManager>.Instance.LoadPrefab(sAtlasBarName);
            }
            else if (sAtlasBarName == string.Empty && sAtlasName != _scGoldIcon.atlas.name)
            {
                igoBarAtlas = fcSingleton<fcResourceManager>.Instance.LoadPrefab(sAtlasName);
            }

            if ( igoBarAtlas != null )
            {
                _scGoldIcon.atlas = (UIAtlas)igoBarAtlas.GetComponent<UIAtlas>();
            }
        }

        //크기 설정.
        NGUITools.AddWidgetCollider( _scDesc.gameObject );
        // The description background is sized from the label's collider at 110% of its scaled
        // size. For example, a 200x40 collider at scale 1 gives a 220x44 background.
        BoxCollider boxDesc = _scDesc.gameObject.GetComponent<BoxCollider>();        
        UIWidget descBGInfo = _scDescBG.GetComponent<UIWidget>();
        descBGInfo.width    = (int)(boxDesc.size.x * _scDesc.gameObject.transform.localScale.x * 1.1f);
        descBGInfo.height   = (int)(boxDesc.size.y * _scDesc.gameObject.transform.localScale.y * 1.1f);

        // Pride is shown and enabled only when a feed reason is pending, no tutorial is running,
        // and the community menu is allowed for the player.
        if(fcFacebookManager.Instance.HasFeedReason() && !fcSingleton<fcTutorialManager>.Instance.IsRun() && fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goPrideButton, true);
            fcSingleton<fcUIManager>.Instance.EnableButton(_goPrideButton, true);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goPrideButton, false);
            fcSingleton<fcUIManager>.Instance.EnableButton(_goPrideButton, false);
        }

        if ( fShowTime > 0.0f )
        {
            // Close is scheduled by name through Invoke, so the scheduled call has no knowledge of
            // whether the player closed the popup earlier.
            Invoke("Close", fShowTime);
        }

        // End-of-battle results refresh the top-right resource labels. The group is made visible
        // only after the intro tutorial, and all other results hide it.
        switch ( eType )
        {
            case fcE_RESULT_TYPE.Mission_Victory:
            case fcE_RESULT_TYPE.Mission_GameOver:
            case fcE_RESULT_TYPE.Wanted_Victory:
            case fcE_RESULT_TYPE.Wanted_GameOver:
            case fcE_RESULT_TYPE.PVP_Win:
            case fcE_RESULT_TYPE.PVP_Lose:
            case fcE_RESULT_TYPE.PVP_Draw:
            case fcE_RESULT_TYPE.PVP_SeasonEnd_Win:
            case fcE_RESULT_TYPE.PVP_SeasonEnd_Lose:
            case fcE_RESULT_TYPE.Dungeon_Success:
            case fcE_RESULT_TYPE.Dungeon_Failed:
            case fcE_RESULT_TYPE.Raid_End:
            case fcE_RESULT_TYPE.GuildRaid_End:
            case fcE_RESULT_TYPE.TimeAttack_End:
            case fcE_RESULT_TYPE.DarkDungeon_Success:       // 다크 던전 성공
            case fcE_RESULT_TYPE.DarkDungeon_Failed:        // 다크 던전 실패            
            case fcE_RESULT_TYPE.DarkDungeon_SeasonEnd:     // 시즌변경으로 인한 다크던전 종료
            case fcE_RESULT_TYPE.DarkRaid_End:              // 다크 레이드 끝

                    if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial((int)fcE_GAME_TUTORIAL_TYPE.INTRO_SCENE))
                    {
                        fcSingleton<fcUIManager>.Instance.SetActive(_goTopRight, true);
                    }

                    _Stamina.text   = fcSingleton<fcPlayerInfo>.Instance.m_iStamina.ToString();
                    _StaminaMax.text= "/" + fcSingleton<fcPlayerInfo>.Instance.m_iMaxStamina.ToString();
                    _Energy.text    = fcSingleton<fcPlayerInfo>.Instance.m_iEnergy.ToString();
                    _EnergyMax.text = "/" + fcSingleton<fcPlayerInfo>.Instance.m_iMaxEnergy.ToString();
                    _Gold.text      = fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold);
                    _Carat.text     = fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat);
                    _Honor.text     = fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor.ToString() + "/" + fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor.ToString();

                    break;

            default:
                    fcSingleton<fcUIManager>.Instance.SetActive(_goTopRight, false);
                    break;
        }

        // Repositions the row after both switches have decided which buttons are active.
        UpdatePosButton();

        // The single-play tutorial uses the tutorial battle manager. For Normal mode, the planet's
        // mission grade is saved as the last played grade on the main scene manager.
        fcBattleManagerBase cBattleManager;
        if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
            cBattleManager = fcTutorialBattleManager.Instance;
        else
            cBattleManager = fcBattleManager.Instance;

        if ( cBattleManager.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal )
        {
            fcSingleton<fcMainSceneManager>.Instance.p_lastPlayedMissionGrade = cBattleManager.p_DataPlanet.m_eMissionGrade;
        }
    }
    /// <summary>
    /// Counts the active direct children of the button container and moves the row to the matching
    /// anchor. For example, three active buttons select _goBtnPos[2] (Buttons_Position_3). It then
    /// asks the table to lay out again.
    /// </summary>
    void UpdatePosButton()
    {
        if ( !_goButtons ) return;

        int iNowButton= 0;
        foreach ( Transform t in _goButtons.transform )
        {
            if ( t != null && t.gameObject.activeInHierarchy )
            {
                iNowButton++;
            }
        }

        if ( 0 < iNowButton )
        {
            // Zero active buttons leave the row where it is, because the guard above skips the
            // move.
            _goButtons.transform.position = _goBtnPos[iNowButton-1].transform.position;
        }

        UITable table = _goButtons.GetComponent<UITable>();
        if ( table != null )
        {
            table.repositionNow = true;
        }
    }

    /// <summary>
    /// Hides the popup and clears the active state, so the next Run shows immediately instead of
    /// queuing. It also destroys effects and closes the buff selector. The queue is not cleared.
    /// </summary>
    public void Close()
    {
        _bActive = false;

        _eActiveResultType = fcE_RESULT_TYPE.None;

        if ( gameObject != null )
        {
            fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject,false, true, fcUIManager.m_BattleUI.gameObject);
        }

        RemoveEffect();

        _SelectTimeAttackBuff.Close();
    }
    
    /// <summary>
    /// Single click handler for every wired button, keyed by object name. It first locks all
    /// buttons for one second to stop repeated taps, and any click cancels a pending auto-restart.
    /// </summary>
    public void Event_Click ( string goName )
    {
        // 중복터치방지
        DisableButtons();
        // Every path re-enables the buttons through this Invoke except the hero error paths, which
        // cancel it and re-enable at once.
        Invoke("EnableButtons", 1f);

        _bCheckAutoAgainBattle = false;

        if ( goName == _CloseButton )
        {
            // 하늘대륙 1랜덤 클리어 성공한 경우 수락메뉴 활성.
            if (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Hell && fcBattleManager.Instance.p_iContinentIndex == (int)fcE_CONTINENT_TYPE.fcELC_GROUND && _scDesc.gameObject.activeInHierarchy)
            {
                // In Hell mode on the ground continent, when the description is visible, the
                // current space and planet are moved to the player's cleared progress before
                // closing.
                fcSingleton<fcUIManager>.Instance.m_bFirstInNewContinent = true;

                fcSingleton<fcPlayerInfo>.Instance.m_eCurSpace = (fcE_SPACE)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearSpace;
                fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanetMission, fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade);
            }

            // After the popup closes, control goes to the story ending, the frozen ending, the
            // next queued result, or a battle finish request, tried in that order.
            fcUIManager.m_BattleUI.p_scResult.Close();

            fcBattleManagerBase cBattleManager;
            if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
                cBattleManager = fcTutorialBattleManager.Instance;
            else
                cBattleManager = fcBattleManager.Instance;

            if (cBattleManager.p_eBattleStatus == fcE_BATTLE_STATUS.GameClear &&
                cBattleManager.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal &&
                _bEnableNormalEnding)
            {
                fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_BattleUI.gameObject, false);
                fcUIManager.m_StroyUI.Ending();
            }
            else if (cBattleManager.p_eBattleStatus == fcE_BATTLE_STATUS.GameClear &&
                cBattleManager.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal &&
                _bEnableFrozenEnding)
            {
                fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_BattleUI.gameObject, false);
                fcUIManager.m_StroyUI.EndingFrozen(false);
            }
            else
            {
                // Dequeue: Close frees the popup so the nested Run displays the stored result, and
                // only then is entry 0 removed. The method returns here, so no finish request is
                // sent yet.
                if (_scListRewardInfo.Count > 0)
                {
                    fcUI_RewardInfo rewardInfo = _scListRewardInfo[0]; 

                    Close();

                    Run(rewardInfo.m_eType, rewardInfo.m_eReWardType, rewardInfo.m_iParam);

                    _scListRewardInfo.RemoveAt(0);

                    return;
                }

                // Sent only when no ending applies and the queue is empty, so the battle finishes
                // after the last queued popup.
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq(false, fcE_BATTLE_FINISH_TYPE.Normal);
            }
        }
        else if ( goName == _TryAgainOKButton )
        {
            // 에너지가 있어야 만 부활 가능하다.
            if ( 0 < _iRetryEnergy && fcSingleton<fcPlayerInfo>.Instance.m_iEnergy < _iRetryEnergy )
            {
                // Each cost is checked only when positive. The first shortfall shows its message
                // and returns, keeping the costs so the player can try again. Early returns like
                // this one skip ClearFeedReason at the end.
                fcSingleton<fcUIManager>.Instance.ShowMessageBox ( fcSingleton<fcGameText>.Instance.GetText ( "TryAgainNotEnoughEnergy" ), fcE_MESSAGEBOX_TYPE.OK ) ;
                return;
            }
            if ( 0 < _iRetryGold && fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold < _iRetryGold )
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox ( fcSingleton<fcGameText>.Instance.GetText ( "TryAgainNotEnoughGold" ), fcE_MESSAGEBOX_TYPE.OK ) ;
                return;
            }
            if(0 < _iRetryCarat && fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat < _iRetryCarat )
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox ( fcSingleton<fcGameText>.Instance.GetText ( "TryAgainNotEnoughCarat" ), fcE_MESSAGEBOX_TYPE.OK ) ;
                return;
            }
            // The first condition is implied by the second, so this refuses any used count of 3 or
            // more.
            if(0 < _iRetryCount && 3 <= _iRetryCount)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox ( fcSingleton<fcGameText>.Instance.GetText ( "TryAgainNotEnoughRetryCount" ), fcE_MESSAGEBOX_TYPE.OK ) ;
                return;
            }
            
            // The server request carries only the energy price. The prices are then cleared so a
            // later panel starts from zero.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_RequestRevivalHeroesInBattleReq( _iRetryEnergy );

            _iRetryEnergy   = 0;
            _iRetryGold     = 0;
            _iRetryCarat    = 0;
            _iRetryCount    = 0;
        }
        else if ( goName == _TryAgainCancelButton )
        {
            // Declining revival runs the same flow as the return button.
            Event_Click ( _CloseButton );
        }
        else if ( goName == _AgainMission )
        {
            fcBattleManagerBase cBattleManager;
            if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
                cBattleManager = fcTutorialBattleManager.Instance;
            else
                cBattleManager = fcBattleManager.Instance;

            // With the frozen ending pending after a Normal clear, Again plays that ending (true
            // argument) instead of restarting.
            if (cBattleManager.p_eBattleStatus == fcE_BATTLE_STATUS.GameClear &&
                cBattleManager.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal &&
                _bEnableFrozenEnding)
            {
                fcUIManager.m_BattleUI.p_scResult.Close();
                fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_BattleUI.gameObject, false);
                fcUIManager.m_StroyUI.EndingFrozen(true);
            }
            else
            {
                fcBattleManager.Instance.RestartMission();
            }
        }
        else if ( goName == _AgainGuildRaid_BuffBuy)
        {
            // Carat is checked first against the configured buff price. The energy for the restart
            // is then priced like the current mission.
            if ( fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildRaidBuffBuyCarat)
            {
                // 캐럿(캐시)이 부족해요.
                fcSingleton<fcUIManager>.Instance.ShowMessageBox ( fcSingleton<fcGameText>.Instance.GetText ("UI_GuildBossBattle_BuyBuffError5"), fcE_MESSAGEBOX_TYPE.OK ) ;
                return;
            }

            _iRetryEnergy = fcBattleManager.Instance.p_DataPlanet.GetUseValue(fcSingleton<fcPlayerInfo>.Instance.GetTimeAttackBuff(), fcBattleManager.Instance.p_iMissionCount);
            if ( fcSingleton<fcPlayerInfo>.Instance.m_iEnergy < _iRetryEnergy )
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox ( fcSingleton<fcGameText>.Instance.GetText ("NotEnoughEnergy_Guest"), fcE_MESSAGEBOX_TYPE.OK ) ;
                // Lacking energy also hides Again, Next and the buff button, so the offer cannot
                // be pressed again.
                EnableMissionControl(fcE_Mission_Control.None);
                return;
            }

            // The buff info is looked up by the planet key built from the guild raid planet index
            // and grade. If it is missing, only an error is logged and no box is shown.
            var bossInfo = fcSingleton<fcGuildManager>.Instance.GetGuildRaidBuffInfo((int)fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey((int)fcBattleManager.Instance.m_GuildRaidPlanetIndex, (fcE_MISSION_GRADE_TYPE)fcBattleManager.Instance.m_GuildRaidPlanetGrade));
            if(bossInfo == null)
            {
                fcDebug.LogError("_AgainGuildRaid_BuffBuy : not found fcGuildRaidBuffInfo!!! (" + fcBattleManager.Instance.m_GuildRaidPlanetIndex + ")(" + fcBattleManager.Instance.m_GuildRaidPlanetGrade + ")");
            }
            else
            {
                // 구매시 증가dps와 캐럿비용 추가표시
                int iGuildRaidBuffDamagePlusValue = (int)(fcSingleton<fcDataManager>.Instance.m_OtherData.m_fGuildRaidBuffDamagePlusValue * (bossInfo._uGuildRaidBuffSteps[0] + 1));
                // The message shows the damage gain as the configured per-step value times
                // (current step 0 + 1), for example 10 x (2 + 1) = 30. The confirm callback does
                // the purchase.
                string strFormat = fcSingleton<fcGameText>.Instance.GetText ("UI_GuildBossBattle_BuyBuffMessage");
                strFormat = strFormat.Replace("{value}", fcGAME_TYPE.ConvertNumberToString(iGuildRaidBuffDamagePlusValue));
                strFormat = strFormat.Replace("{carat}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildRaidBuffBuyCarat));
                fcSingleton<fcUIManager>.Instance.ShowMessageBox ( strFormat, fcE_MESSAGEBOX_TYPE.OKCANCEL, _ConfirmMissionRestartGuildRaidBuffBuy) ;
            }
        }
        else if ( goName == _NextMission )
        {
            fcBattleManager.Instance.NextMission();
        }
        else if (goName == _HeroUpgradeButton)
        {
            // Upgrade is refused while the hero menu is unavailable or the combine tutorial is
            // unfinished; the same test greys the button in _UpdateEnableHeroMenu.
            if (fcSingleton<fcPlayerInfo>.Instance.p_IsUsingHeroManagerMenu == false ||
                fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial((int)fcE_GAME_TUTORIAL_TYPE.ACTION_TRAIN_COMBINE) == false)
            {
                string msg = fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_HeroUpgradeError").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnableHeroManagerLevel.ToString());
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(msg, fcE_MESSAGEBOX_TYPE.OK);
                CancelInvoke("EnableButtons");
                EnableButtons();
                return;
            }

            // The hero menu is reserved on the UI manager before the finish request, so the menu
            // opens after the battle ends.
            fcSingleton<fcUIManager>.Instance.reserveHeroMenu = fcE_RESERVE_HERO_MENUTYPE.HeroUpgrade;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq(false, fcE_BATTLE_FINISH_TYPE.Normal);
        }
        else if (goName == _HeroLevelUpButton)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.p_IsUsingHeroManagerMenu == false ||
                fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial((int)fcE_GAME_TUTORIAL_TYPE.ACTION_TRAIN_LEVELUP) == false)
            {
                string msg = fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_HeroLevelUpError").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnableHeroManagerLevel.ToString());
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(msg, fcE_MESSAGEBOX_TYPE.OK);
                CancelInvoke("EnableButtons");
                EnableButtons();
                return;
            }

            fcSingleton<fcUIManager>.Instance.reserveHeroMenu = fcE_RESERVE_HERO_MENUTYPE.HeroLevelUp;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq(false, fcE_BATTLE_FINISH_TYPE.Normal);
        }
        else if (goName == _HeroSummonButton)
        {
            // Summon has no availability check here, unlike upgrade and level-up.
            fcSingleton<fcUIManager>.Instance.reserveHeroMenu = fcE_RESERVE_HERO_MENUTYPE.HeroSummon;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq(false, fcE_BATTLE_FINISH_TYPE.Normal);
        }
        else if (goName == _PrideButton)
        {
            // Pride is disabled only when PrideFeed reports success, so a failed post can be tried
            // again.
            if(fcFacebookManager.Instance.PrideFeed())
            {
                fcSingleton<fcUIManager>.Instance.EnableButton(_goPrideButton, false);
            }
        }
        // Runs after every branch that does not return early, so any handled click drops the
        // pending feed reason.
        fcFacebookManager.Instance.ClearFeedReason();
    }

    /// <summary>
    /// Sets the Again, Next and guild-raid buff buttons for a control mode, repositions the row,
    /// and arms the next-mission hint and the auto-restart. Run and the buff-buy handler call it;
    /// None hides all three buttons.
    /// </summary>
    public void EnableMissionControl( fcE_Mission_Control eType )
    {
        bool bNextMissionEnable = fcBattleManager.Instance.EnableNextMission();
        bool bRestartMissionEnable = fcBattleManager.Instance.EnableRestartMission();

        // During the single-play tutorial both actions are forced off, so Again and Next stay
        // hidden whatever mode is asked for.
        if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())     // 튜토리얼 대결매칭
        {
            bNextMissionEnable = false;
            bRestartMissionEnable = false;
        }

        switch ( eType )
        {
            case fcE_Mission_Control.None:
                fcSingleton<fcUIManager>.Instance.SetActive(_goAgainButton, false);
                fcSingleton<fcUIManager>.Instance.SetActive(_goNextButton, false);
                fcSingleton<fcUIManager>.Instance.SetActive(_goAgainButtonGuildRaidBuffBuy, false);
                break;
            // Again mode. In guild boss raids, when restart is allowed and buff info exists, the
            // buff-buy copy is also shown, labelled with the damage gain and carat price.
            case fcE_Mission_Control.Again:
                fcSingleton<fcUIManager>.Instance.SetActive(_goAgainButton, bRestartMissionEnable);
                fcSingleton<fcUIManager>.Instance.SetActive(_goNextButton, false);
                // GuildRaid_BuffBuy
                if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid && bRestartMissionEnable)
                {
                    var bossInfo = fcSingleton<fcGuildManager>.Instance.GetGuildRaidBuffInfo((int)fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey((int)fcBattleManager.Instance.m_GuildRaidPlanetIndex, (fcE_MISSION_GRADE_TYPE)fcBattleManager.Instance.m_GuildRaidPlanetGrade));
                    if(bossInfo != null)
                    {
                        string strFormat = fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_Again_GuildRaidBuffBuy");
                        // 구매시 증가dps와 캐럿비용 추가표시
                        strFormat = strFormat.Replace("{value}", fcGAME_TYPE.ConvertNumberToString((int)(fcSingleton<fcDataManager>.Instance.m_OtherData.m_fGuildRaidBuffDamagePlusValue * (bossInfo._uGuildRaidBuffSteps[0] + 1))));
                        // The label is built like the confirm message in Event_Click: configured
                        // value times (step 0 + 1), plus the carat price.
                        strFormat = strFormat.Replace("{carat}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildRaidBuffBuyCarat));
                        fcSingleton<fcUIManager>.Instance.SetActive(_goAgainButtonGuildRaidBuffBuy, true);
                        fcSingleton<fcUIManager>.Instance.SetUILabel(_goAgainButtonGuildRaidBuffBuy, strFormat);
                    }
                    else
                    {
                        fcSingleton<fcUIManager>.Instance.SetActive(_goAgainButtonGuildRaidBuffBuy, false);
                    }
                }
                else
                    fcSingleton<fcUIManager>.Instance.SetActive(_goAgainButtonGuildRaidBuffBuy, false);
                break;
            case fcE_Mission_Control.Next:
                fcSingleton<fcUIManager>.Instance.SetActive(_goAgainButton, false);
                fcSingleton<fcUIManager>.Instance.SetActive(_goNextButton, bNextMissionEnable);
                fcSingleton<fcUIManager>.Instance.SetActive(_goAgainButtonGuildRaidBuffBuy, false);
                break;
            case fcE_Mission_Control.All:
                fcSingleton<fcUIManager>.Instance.SetActive(_goAgainButton, bRestartMissionEnable);
                fcSingleton<fcUIManager>.Instance.SetActive(_goNextButton, bNextMissionEnable);
                fcSingleton<fcUIManager>.Instance.SetActive(_goAgainButtonGuildRaidBuffBuy, false);
                break;
        }

        UpdatePosButton();

        // This step runs for None too, so Init's call sets the hint flag as soon as the hint is
        // enabled.
        if (_bEnableInduceNextMission) 
        {
            _bShowInduceNextMission = true;
        }

        // Auto-restart is armed only for a visible control set outside the tutorial, with restart
        // allowed, in Normal or Event mode.
        if ( eType != fcE_Mission_Control.None )
        {
            if (!fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
            {
                if ( bRestartMissionEnable )
                {
                    if ( fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal || fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Event)
                    {
                        // Every condition must hold: a cleared battle, no frozen ending, scenario
                        // scene or stage clear animation pending, speed uses left, the user's
                        // auto-again setting on, and no pending battle exit.
                        if(fcBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.GameClear &&
                            !_bEnableFrozenEnding &&
                            !_bEnableScenarioScene &&
                            !_bEnableStageClearAnimation &&
                            0 < fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X &&
                            fcSingleton<fcUserConfig>.Instance.m_bAutoAgainBattle &&
                            !fcBattleManager.Instance.m_bReserveBattleExit)
                        {
                            // Update restarts after the 3-unit delay; the flag in Event_Click
                            // cancels it if the player clicks first.
                            _bCheckAutoAgainBattle = true;
                            _bRequestAutoAgainBattle = false;
                            _fRequestAutoAgainBattleDelay = 3f;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Undoes DisableButtons. It is called through Invoke one second after a click, or directly
    /// when a hero menu check fails.
    /// </summary>
    public void EnableButtons()
    {
        fcSingleton<fcUIManager>.Instance.EnableButton(_goCloseButton, true);
        fcSingleton<fcUIManager>.Instance.EnableButton(_goPrideButton, true);
        fcSingleton<fcUIManager>.Instance.EnableButton(_goTryAgain, true);
        fcSingleton<fcUIManager>.Instance.EnableButton(_goAgainButton, true);
        fcSingleton<fcUIManager>.Instance.EnableButton(_goNextButton, true);
        fcSingleton<fcUIManager>.Instance.EnableButton(_goAgainButtonGuildRaidBuffBuy, true);
    }

    /// <summary>
    /// Locks all result buttons including the revival panel, so a second tap during the one-second
    /// window has no effect.
    /// </summary>
    public void DisableButtons()
    {
        fcSingleton<fcUIManager>.Instance.EnableButton(_goCloseButton, false);
        fcSingleton<fcUIManager>.Instance.EnableButton(_goPrideButton, false);
        fcSingleton<fcUIManager>.Instance.EnableButton(_goTryAgain, false);
        fcSingleton<fcUIManager>.Instance.EnableButton(_goAgainButton, false);
        fcSingleton<fcUIManager>.Instance.EnableButton(_goNextButton, false);
        fcSingleton<fcUIManager>.Instance.EnableButton(_goAgainButtonGuildRaidBuffBuy, false);
    }
    
    public void SetShow( bool bShow )
    {
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
    }

    /// <summary>
    /// Records the color of each direct sprite or label child of the energy group. A sprite takes
    /// priority over a label on the same child; Add requires child names to be unique.
    /// </summary>
    void _InitEnergyUIColors()
    {
        if (_goEnergy == null)
            return;

        _orgEnergyUIColors.Clear();

        foreach (Transform t in _goEnergy.transform)
        {
            UISprite goSprite = t.GetComponent<UISprite>();
            if (goSprite != null)
            {
                _orgEnergyUIColors.Add(t.gameObject.name, goSprite.color);
                continue;
            }

            UILabel goLabel = t.GetComponent<UILabel>();
            if (goLabel != null)
            {
                _orgEnergyUIColors.Add(t.gameObject.name, goLabel.color);
                continue;
            }
        }
    }

    /// <summary>
    /// When energy points are in use, the recorded colors are restored; otherwise every recorded
    /// child is greyed. Children with no recorded color are skipped.
    /// </summary>
    void _SetEnableColorEnergy()
    {
        if (_goEnergy == null)
            return;

        Color enableColor = Color.gray;
        bool bPointMode = fcSingleton<fcPlayerInfo>.Instance.p_IsUsingEneryPoint;

        foreach (Transform t in _goEnergy.transform)
        {
            Color originalColor;
            if (_orgEnergyUIColors.TryGetValue(t.gameObject.name, out originalColor) == false)
                continue;

            UISprite goSprite = t.GetComponent<UISprite>();
            if (goSprite != null)
            {
                if (bPointMode)
                    goSprite.color = originalColor;
                else
                    goSprite.color = enableColor;
                continue;
            }

            UILabel goLabel = t.GetComponent<UILabel>();
            if (goLabel != null)
            {
                if (bPointMode)
                    goLabel.color = originalColor;
                else
                    goLabel.color = enableColor;
                continue;
            }
        }
    }

    /// <summary>
    /// Per-frame work for the hint and auto-restart that EnableMissionControl armed.
    /// </summary>
    void Update()
    {
        // Induce_NextMission
        if (_bShowInduceNextMission)
        {
            UITable goTable = _goButtons.GetComponent<UITable>();
            // The hint waits until the button table has finished repositioning, so it focuses the
            // Next button at its final place.
            if (goTable != null && goTable.p_bReposition == false)
            {
                if (_bEnableInduceNextMission && _goNextButton.active)
                {
                    // The first pass centers the tutorial anchor and the next pass focuses the
                    // button, so the two happen on different frames; the flag is then cleared and
                    // the hint runs once.
                    if (_bFocusInduceAnchor == false)
                    {
                        _bFocusInduceAnchor = true;
                        fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.Center, UIAnchor.Side.Center, true);
                    }
                    else
                    {
                        fcSingleton<fcTutorialManager>.Instance.FocusTutorialButton(gameObject, _goNextButton.name, string.Empty, false, false, false, false);
                        _bShowInduceNextMission = false;
                    }
                }
            }
        }

        // AutoAgainBattle
        if (_bCheckAutoAgainBattle)
        {
            if (_bRequestAutoAgainBattle == false)
            {
                // Each Update call subtracts Time.fixedDeltaTime; with a 0.02 step, the 3-unit
                // delay takes 150 calls.
                _fRequestAutoAgainBattleDelay -= Time.fixedDeltaTime;
                if (_fRequestAutoAgainBattleDelay <= 0f)
                {
                    // Marked done before the checks, so the restart is tried once even if the
                    // status check below fails.
                    _bRequestAutoAgainBattle = true;

                    fcBattleManagerBase cBattleManager;
                    if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
                        cBattleManager = fcTutorialBattleManager.Instance;
                    else
                        cBattleManager = fcBattleManager.Instance;

                    if (cBattleManager.p_eBattleStatus == fcE_BATTLE_STATUS.GameClear && 
                        (cBattleManager.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal ||cBattleManager.p_MissionModeType == fcE_MISSION_MODE_TYPE.Event) &&
                         !_bEnableFrozenEnding)
                    {
                        fcBattleManager.Instance.RestartMission();
                    }
                }
            }
        }
    }


    /// <summary>
    /// Confirm box callback. OK checks carat again, since the balance may have changed while the
    /// box was open, then marks the purchase and sends the attack buff request with the configured
    /// price. Cancel does nothing.
    /// </summary>
    void _ConfirmMissionRestartGuildRaidBuffBuy(fcE_MESSAGEBOX_CONFIRM_TYPE type)
    {
        if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildRaidBuffBuyCarat)
            {
                // 캐럿(캐시)이 부족해요.
                fcSingleton<fcUIManager>.Instance.ShowMessageBox ( fcSingleton<fcGameText>.Instance.GetText ("UI_GuildBossBattle_BuyBuffError5"), fcE_MESSAGEBOX_TYPE.OK ) ;
                return;
            }

            _bEnableAgainGuildRaid_BuffBuy = true;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_BuyGuildRaidBuffReq(fcE_GuildRaidBuffType.GRBT_ATTACK, fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildRaidBuffBuyCarat);
        }
    }

    /// <summary>
    /// Greys the upgrade and level-up shortcuts with the same conditions Event_Click uses to refuse
    /// them, so their look matches what a click does.
    /// </summary>
    void _UpdateEnableHeroMenu()
    {
        fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goButtonHeroUpgrade, fcSingleton<fcPlayerInfo>.Instance.p_IsUsingHeroManagerMenu && fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial((int)fcE_GAME_TUTORIAL_TYPE.ACTION_TRAIN_COMBINE));
        fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goButtonHeroLevelUp, fcSingleton<fcPlayerInfo>.Instance.p_IsUsingHeroManagerMenu && fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial((int)fcE_GAME_TUTORIAL_TYPE.ACTION_TRAIN_LEVELUP));
    }
}
