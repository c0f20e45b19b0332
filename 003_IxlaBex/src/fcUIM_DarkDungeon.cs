/*
 * Drives the dark dungeon main screen. Awake wires its named buttons to this object, and the
 * screen switches among the battle, reward and defense sub-panels while keeping the season timer,
 * floor counters and start button in step with player state. ChangeScene is the entry point: it
 * loads the full-screen background once, shows one sub-panel and, on the first show after
 * enabling, may ask the server for season info. The PacketHandle_ methods take server replies and
 * pass the data on to a sub-panel only while that panel is active. OnDisable undoes what
 * ChangeScene set up by hiding panels, saving the season number and releasing the background.
 */
using UnityEngine;

/// <summary>
/// 
/// 암흑던전 메인.
/// 
/// </summary>


public class fcUIM_DarkDungeon : MonoBehaviour
{
    /// <summary>
    /// Set true by ChangeScene and cleared by OnDisable. It limits the season info request to the
    /// first ChangeScene after enabling, and it makes OnDisable's cleanup run only if the screen
    /// was actually shown.
    /// </summary>
    private bool _bShow = false;

    /// <summary>
    /// The sub-panel currently on screen. Because it starts as Battle, a click on the battle tab
    /// before any ChangeScene returns early without showing anything.
    /// </summary>
    private fcE_DarkDungeon_Part _ePart = fcE_DarkDungeon_Part.Battle;

    private GameObject _goMainPanel = null;

    private fcUIM_DarkDungeon_Battle _scBattlePanel = null;
    private fcUIM_DarkDungeon_Reward _scRewardPanel = null;
    private fcUIM_DarkDungeon_Defense _scDefensePanel = null;
    private fcUIM_DarkCoinBuy_MessageBox _scDarkCoinBuyPanel = null;

    private UILabel _lbCurrentFloor = null;
    private UILabel _lbRemainFloor = null;

    private UIButton _btStart = null;
    private UISlider _slTimebar = null;
    private UILabel _lbRemainTime = null;

    private readonly string _strClose = "CloseButton";
    private readonly string _strHelp = "ExplainBtn";
    private readonly string _strStart = "StartBtn";

    private readonly string _strBattle = "BattleReadyBtn";
    private readonly string _strHero = "RewardBtn";
    private readonly string _strReward = "RankingBtn";
    private readonly string _strDefense = "DefenseBtn";
    private readonly string _strBuyDarkCoin = "CoinBuyBtn";

    /// <summary>
    /// Holds the background resource name while the background is shown. A non-empty value is the
    /// flag that both ShowBG and OnDisable test.
    /// </summary>
    private string _strBackground = string.Empty;
    private UIToggle _firstButtonToggle = null;

    // 가이드
    private GameObject _goHelpFocus = null;

    public fcUIM_DarkDungeon_Reward p_scRewardPanel
    {
        get { return _scRewardPanel; }
    }

    public fcUIM_DarkDungeon_Defense p_scDefensePanel
    {
        get { return _scDefensePanel; }
    }

    void Awake()
    {
        GameObject goButton = null;

        // Every panel is looked up from this object, so Awake must run before any ChangeScene or
        // packet handler touches these fields.
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_DarkDungeon_Battle>(gameObject, "BattlePanel", ref _scBattlePanel, true);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_DarkDungeon_Reward>(gameObject, "RewardPanel", ref _scRewardPanel, true);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_DarkDungeon_Defense>(gameObject, "DefensePanel", ref _scDefensePanel, true);

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_DarkCoinBuy_MessageBox>(gameObject, "DarkCoin_MessgaeBox", ref _scDarkCoinBuyPanel, true);

        _scRewardPanel.SetDragPanel();
        _scDefensePanel.SetDragPanel();

        // The dark coin purchase button is inside the reward panel, yet its click and press/up
        // events are routed here, to Event_Click, Event_MouseButtonPress and Event_MouseButtonUp.
        fcUIEventButtonClick.AddCompoent(_scRewardPanel.gameObject, _strBuyDarkCoin, true, gameObject);
        fcUIEventButtonPressUP.AddCompoent(_scRewardPanel.gameObject, _strBuyDarkCoin, true, gameObject);

        _goMainPanel = fcSingleton<fcUIManager>.Instance.FindRealChild(gameObject, "MainPanel");
        goButton = fcUIEventButtonClick.AddComponentAndSetReceiver(_goMainPanel, gameObject, _strClose);

        goButton = fcUIEventButtonClick.AddComponentAndSetReceiver(_goMainPanel, gameObject, _strHelp);
        {
            // 라벨.
            fcSingleton<fcUIManager>.Instance.SetUILabel(goButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_Help"));
            // 가이드(2014.04.08)
            fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goHelpFocus, goButton, Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f), string.Empty, 6, 0);
            fcSingleton<fcUIManager>.Instance.SetActive(_goHelpFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonDarkExplain);
        }

        goButton = fcUIEventButtonClick.AddComponentAndSetReceiver(_goMainPanel, gameObject, _strStart);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_Start"));
        // Stores the start button's UIButton so that UpdateTimer can enable or disable it.
        fcSingleton<fcUIManager>.Instance.FindComponent<UIButton>(_goMainPanel, _strStart, ref _btStart, false);

        GameObject buttonBattle = fcUIEventButtonClick.AddComponentAndSetReceiver(_goMainPanel, gameObject, _strBattle);
        fcSingleton<fcUIManager>.Instance.SetUILabel(buttonBattle, fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_Battle"));
        // The battle tab's toggle is kept so that ChangeScene can mark that tab as selected when
        // it switches to Battle.
        _firstButtonToggle = buttonBattle.GetComponent<UIToggle>();

        goButton = fcUIEventButtonClick.AddComponentAndSetReceiver(_goMainPanel, gameObject, _strReward);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_DarkShop"));

        goButton = fcUIEventButtonClick.AddComponentAndSetReceiver(_goMainPanel, gameObject, _strDefense);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_Defense"));
        {
            GameObject goDefenseAlarm = fcSingleton<fcUIManager>.Instance.FindRealChild(goButton, "Notify");
            // The defense tab's notification marker starts hidden, and nothing in this class turns
            // it back on.
            goDefenseAlarm.SetActive(false);
        }

        goButton = fcUIEventButtonClick.AddComponentAndSetReceiver(_goMainPanel, gameObject, _strHero);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_AttackHero"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(_goMainPanel, "UpdateTime", fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_RemainTime"));

        GameObject goInfo = fcSingleton<fcUIManager>.Instance.FindRealChild(_goMainPanel, "Info");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goInfo, "Count", ref _lbCurrentFloor, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goInfo, "Ranking", ref _lbRemainFloor, false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goInfo, "CountLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_CurrentFloor"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(goInfo, "RankingLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_RemainFloor"));

        fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>(gameObject, "SeasonTimer", ref _slTimebar, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "RemainTime", ref _lbRemainTime, false);

        // All sub-panels begin hidden, so nothing shows until ChangeScene picks one.
        _scBattlePanel.Show(false);
        _scRewardPanel.Show(false);
        _scDefensePanel.Show(false);

        // The coin purchase box is deactivated here through its GameObject. Elsewhere it is opened
        // and closed through its own Show.
        _scDarkCoinBuyPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the background only once per show cycle. If the planet data entry is missing, nothing
    /// is stored and the next call tries again.
    /// </summary>
    public void ShowBG()
    {
        if (_strBackground.Length > 0)
            return;

        fcDataInfoPlanet di = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>((int)fcE_ID_PLANET.DarkDungeonBack, fcE_DATAINFO_TYPE.Planet);
        if (di == null)
            return;

        _strBackground = di.m_strResName;
        fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanelCustom(true, false, _strBackground);
    }

    /// <summary>
    /// Takes a part as an int and casts it to the part enum. It hides all three sub-panels and then
    /// shows the chosen one, so only one is visible at a time. An int that matches no case leaves
    /// all of them hidden.
    /// </summary>
    public void ChangeScene(int iPart)
    {
        ShowBG();
        _ePart = (fcE_DarkDungeon_Part)iPart;

        _scBattlePanel.Show(false);
        _scRewardPanel.Show(false);
        _scDefensePanel.Show(false);

        switch (_ePart)
        {
            case fcE_DarkDungeon_Part.Battle: _scBattlePanel.Show(true); _firstButtonToggle.value = true; break;
            case fcE_DarkDungeon_Part.Reward: _scRewardPanel.Show(true); break;
            case fcE_DarkDungeon_Part.Defence: _scDefensePanel.Show(true); break;
        }

        // The season info request goes out only on the first show after enabling, and only when no
        // defense team is set or every floor is cleared. Its reply arrives at
        // PacketHandle_GetDarkDungeonSeasonInfoAck.
        if (_bShow == false)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.m_bDarkDungeonDefenseTeamSetted == false || fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonAllClear)
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkDungeon.GetDarkDungeonSeasonInfoReq();
            }
        }
        _bShow = true;

        // 가이드(2014.04.08)
        fcSingleton<fcUIManager>.Instance.SetActive(_goHelpFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonDarkExplain);

        UpdateTimer();
    }

    /// <summary>
    /// Hides the reward, defense and coin purchase panels. The season number and background are
    /// handled only if ChangeScene ran since the last disable. Clearing _strBackground lets ShowBG
    /// load the background again on the next show.
    /// </summary>
    void OnDisable()
    {
        _scRewardPanel.Show(false);
        _scDefensePanel.Show(false);
        _scDarkCoinBuyPanel.Show(false);
        if (_bShow)
        {
            fcSingleton<fcUserConfig>.Instance.SetDarkDungeonSeasonNo();
            _bShow = false;

            if (_strBackground.Length > 0)
            {
                fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanelCustom(false, false, _strBackground);
                _strBackground = string.Empty;
            }
        }
    }

    /// <summary>
    /// Receives the name of the clicked button and compares it with the name constants in turn,
    /// returning after the first match. The tab branches return early when their part is already
    /// shown, so the panel is not hidden and shown again.
    /// </summary>
    void Event_Click(string strName)
    {
        // 공통.
        if (strName == _strClose)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_SceneID.Stage, (int)fcE_SELECT_MISSION_PART.Mission);
            return;
        }

        if (strName == _strHelp)
        {
            // While a tooltip window is already open, the click does nothing at all, and the help
            // focus flag is not cleared either.
            if (!fcSingleton<fcUIManager>.Instance.IsShowToolTipWindow())
            {
                // 가이드 종료(2014.04.08)
                fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonDarkExplain = false;
                fcSingleton<fcUIManager>.Instance.SetActive(_goHelpFocus, false);

                fcSingleton<fcUIManager>.Instance.ShowToolTipWindow(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Info_Content"),
                                                                    fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Info_Title"));
            }
            return;
        }

        if (strName == _strStart)
        {
            // Full party is checked before team validity. Both failures open the same OK/Cancel
            // box, and only a team that passes both checks starts the run.
            if (fcSingleton<fcPlayerInfo>.Instance.CheckDarkDungeonAttackTeamFullParty() == false)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_DarkDungeonAttackTeamNotFull"), fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_AttackPartyNotFull);
            }
            else if (fcSingleton<fcPlayerInfo>.Instance.CheckDarkDungeonAttackTeam() == false)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_DarkDungeonAttackTeamInvalid"), fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_AttackPartyNotFull);
            }
            else
                fcUIManager.m_MissionUI.p_StartButtons.Run(fcUIM_StartMissionButtons._strDarkDungeon);
            return;
        }

        // ui 전환.
        if (strName == _strBattle)
        {
            if (_ePart == fcE_DarkDungeon_Part.Battle)
                return;

            ChangeScene((int)fcE_DarkDungeon_Part.Battle);
            return;
        }

        // This button does not switch sub-panels here. It moves to the hero scene on its dark
        // dungeon defense part.
        if (strName == _strHero)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_SceneID.Hero, (int)fcE_HERO_PART.DarkDungeonDefense);
            return;
        }

        if (strName == _strReward)
        {
            if (_ePart == fcE_DarkDungeon_Part.Reward)
                return;

            ChangeScene((int)fcE_DarkDungeon_Part.Reward);
            return;
        }

        if (strName == _strDefense)
        {
            if (_ePart == fcE_DarkDungeon_Part.Defence)
                return;

            ChangeScene((int)fcE_DarkDungeon_Part.Defence);
            return;
        }

        if (strName == _strBuyDarkCoin)
        {
            // A click opens the purchase box only when buying is allowed. The reward panel's coin
            // display is refreshed in any case while the reward part is active.
            if (fcSingleton<fcPlayerInfo>.Instance.p_IsEnableBuyDarkCoin)
                _scDarkCoinBuyPanel.Show(true);
            if (_ePart == fcE_DarkDungeon_Part.Reward)
                _scRewardPanel.UpdateUI_DarkCoin();

            return;
        }
    }

    /// <summary>
    /// On press of the coin purchase button, a tooltip with the time left until the purchase count
    /// resets is shown, but only when the count has reached the maximum and that time is still
    /// above zero.
    /// </summary>
    private void Event_MouseButtonPress(string goName)
    {
        if (goName == _strBuyDarkCoin)
        {
            // 구입횟수가 다 찼으면
            if (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iBuyDarkCoinCount >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkCoinMaximumNumber &&
                fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_lResetBuyDarkCoinRemainTime > 0)
            {
                string tp_string = string.Empty;

                int tp_iDay = 0;
                int tp_iHour = 0;
                int tp_iMinute = 0;
                int tp_iSecond = 0;

                // 초를 일, 시, 분, 초로 변경한다.
                fcFormula.ConvertTimeInfoSeconds((int)fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_lResetBuyDarkCoinRemainTime, 
                    out tp_iDay, out tp_iHour, out tp_iMinute, out tp_iSecond);

                tp_string = fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_ToolTip");

                // 시간 부분만 나타낸다.
                tp_string = tp_string.Replace("{time}",
                    fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"),
                    tp_iDay, tp_iHour, tp_iMinute, tp_iSecond,
                    false));

                fcSingleton<fcUIManager>.Instance.ShowTooltip(tp_string, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
            }
        }
    }

    /// <summary>
    /// Runs on release of any button that reports press/up here, so it closes the tooltip even if
    /// none was shown.
    /// </summary>
    private void Event_MouseButtonUp(string goName)
    {
        fcSingleton<fcUIManager>.Instance.CloseTooltip();
    }

    /// <summary>
    /// The slider shows the fraction of the season still left. For example, with 2 days remaining
    /// in a 7-day season the value is 2/7, about 0.29. When the season has ended, the slider is set
    /// to 0 and shows the season-end text.
    /// </summary>
    public void UpdateTimer()
    {
        if (fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonSeasonEnd)
        {
            _slTimebar.value = 0.0f;
            _lbRemainTime.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_SeasonEnd");
        }
        else
        {
            System.TimeSpan ts = fcBattleManager.Instance.m_dtDarkDungeonSeasonFinishTime - System.DateTime.Now;
            _slTimebar.value = (float)(ts.TotalSeconds / fcBattleManager.Instance.m_tsDarkDungeonSeasonTotalTime.TotalSeconds);
            _lbRemainTime.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"),
                ts.Days, ts.Hours, ts.Minutes, ts.Seconds,
                false);
        }

        bool isEnable = fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonCanStartBattle;
        // The button is written only when its state differs from the wanted one.
        if (_btStart.isEnabled != isEnable)
            _btStart.isEnabled = isEnable;
    }

    /// <summary>
    /// The current floor is the cleared count plus one, and the remaining floors are the maximum
    /// minus that. For example, 4 cleared out of a maximum of 10 shows 5 and 5. When every floor is
    /// cleared, it shows the maximum and 0.
    /// </summary>
    public void UpdateUI_BattleInfo()
    {
        if (fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonAllClear)
        {
            _lbCurrentFloor.text = fcSingleton<fcDataManager>.Instance.p_iDarkDungeonMaxFloor.ToString();
            _lbRemainFloor.text = "0";
        }
        else
        {
            _lbCurrentFloor.text = (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDarkDungeon + 1).ToString();
            _lbRemainFloor.text = (fcSingleton<fcDataManager>.Instance.p_iDarkDungeonMaxFloor - (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDarkDungeon + 1)).ToString();
        }
    }

    /// <summary>
    /// After a dungeon run finishes, the shared timer and floor labels are refreshed first. The
    /// battle panel is updated only while it is active.
    /// </summary>
    public void PacketHandle_FinishDarkDungeonAck()
    {
        UpdateTimer();
        UpdateUI_BattleInfo();

        if (_scBattlePanel.gameObject.activeInHierarchy)
        {
            // When the season has ended, every floor is cleared, or no defense team is set, the
            // rematch button is hidden. This method never shows it again.
            if (fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonSeasonEnd
                || fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonAllClear
                || fcSingleton<fcPlayerInfo>.Instance.m_bDarkDungeonDefenseTeamSetted == false)
            {
                _scBattlePanel._goRematchingButton.SetActive(false);
            }

            _scBattlePanel.UpdateUI_Main();
            _scBattlePanel.UpdateUI_Buff();
            _scBattlePanel.UpdateUI_MyDeck();
        }
    }

    /// <summary>
    /// The enemy data from the reply goes only to the battle panel, and only while that panel is
    /// active. If it is not active, the enemy data is not applied.
    /// </summary>
    public void PacketHandle_GetDarkDungeonInfoAck(IxlaBex.DarkDungeonInfo darkDungeonInfo, int playerLevel, IxlaBex.MiniGuildInfo guildInfo, string nickName, ushort nameKey, ulong leaderID, IxlaBex.MiniHeroInfo[] miniHeroInfoArray)
    {
        UpdateTimer();
        UpdateUI_BattleInfo();

        if (_scBattlePanel.gameObject.activeInHierarchy)
        {
            _scBattlePanel.UpdateUI_Main();
            _scBattlePanel.UpdateUI_EnemyInfo(playerLevel, guildInfo, nickName, nameKey, leaderID, miniHeroInfoArray);
            _scBattlePanel.UpdateUI_MyDeck();
            _scBattlePanel.UpdateUI_Buff();
        }
    }

    public void PacketHandle_SetDarkDungeonHeroDeckAck()
    {
        if (_scBattlePanel.gameObject.activeInHierarchy)
        {
            _scBattlePanel.UpdateUI_Main();
            _scBattlePanel.UpdateUI_MyDeck();
        }
    }

    public void PacketHandle_SetDarkDungeonBuffAck()
    {
        if (_scBattlePanel.gameObject.activeInHierarchy)
        {
            _scBattlePanel.UpdateUI_Buff();
        }
    }

    /// <summary>
    /// Coin and history go to the defense panel only while it is active. Otherwise this reply does
    /// not change the panel.
    /// </summary>
    public void PacketHandle_GetDarkDungeonDefenceHistoryAck(int defence_coin, IxlaBex.DarkDungeonDeckHistoryInfo[] dark_dungeon_deck_history_info)
    {
        if (_scDefensePanel.gameObject.activeInHierarchy)
        {
            _scDefensePanel.UpdateUI_Coin(defence_coin);
            _scDefensePanel.UpdateUI_History(dark_dungeon_deck_history_info);
        }
    }

    public void PacketHandle_ReceiveDarkDungeonDefenceCoinAck()
    {
        if (_scDefensePanel.gameObject.activeInHierarchy)
        {
            _scDefensePanel.UpdateUI_CoinClear();
        }
    }

    /// <summary>
    /// The shop list goes to the reward panel only while it is active.
    /// </summary>
    public void PacketHandle_GetDarkDungeonShopInfoAck(System.Collections.Generic.List<IxlaBex.DarkDungeonShopReward> dark_dungeon_shop_rewards)
    {
        if (_scRewardPanel.gameObject.activeInHierarchy)
        {
            _scRewardPanel.UpdateUI_ShopInfo(dark_dungeon_shop_rewards);
        }
    }

    /// <summary>
    /// Passes the dark coin balance after the purchase and the bought entry's sequence number to
    /// the reward panel.
    /// </summary>
    public void PacketHandle_BuyDarkDungeonShopRewardAck(int result_dark_coin, int seqNo)
    {
        if (_scRewardPanel.gameObject.activeInHierarchy)
        {
            _scRewardPanel.UpdateUI_BuyReward(result_dark_coin, seqNo);
        }
    }
    // 암흑코인 구입.
    public void PacketHandle_BuyDarkCoinAck()
    {
        if (_scRewardPanel.gameObject.activeInHierarchy)
        {
            _scRewardPanel.UpdateUI_DarkCoin();
        }
    }

    public void PacketHandle_ResurrectDarkDungeonHeroAck()
    {
        if (_scBattlePanel.gameObject.activeInHierarchy)
        {
            _scBattlePanel.UpdateUI_MyDeck();
        }
    }

    public void PacketHandle_RecoveryDarkDungeonHeroAck()
    {
        if (_scBattlePanel.gameObject.activeInHierarchy)
        {
            _scBattlePanel.UpdateUI_MyDeck();
        }
    }

    /// <summary>
    /// Reply to the request sent from ChangeScene. It follows the same refresh order and rematch
    /// button rule as PacketHandle_FinishDarkDungeonAck, with the battle panel parts updated in a
    /// different order.
    /// </summary>
    public void PacketHandle_GetDarkDungeonSeasonInfoAck()
    {
        UpdateTimer();
        UpdateUI_BattleInfo();

        if (_scBattlePanel.gameObject.activeInHierarchy)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonSeasonEnd
                || fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonAllClear
                || fcSingleton<fcPlayerInfo>.Instance.m_bDarkDungeonDefenseTeamSetted == false)
            {
                _scBattlePanel._goRematchingButton.SetActive(false);
            }

            _scBattlePanel.UpdateUI_Main();
            _scBattlePanel.UpdateUI_MyDeck();
            _scBattlePanel.UpdateUI_Buff();
        }
    }

    /// <summary>
    /// OK sends the player to the hero screen's attack part to fix the team. Cancel stays on this screen.
    /// </summary>
    private void MessageBoxHandle_AttackPartyNotFull(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        // Called by the message box opened from the start button for both the not-full and the
        // invalid team cases.
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_SceneID.Hero, (int)fcE_HERO_PART.DarkDungeonAttack);
    }
}
