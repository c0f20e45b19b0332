/*
 * Drives the dark raid main screen. Awake binds named child buttons to this object's Event_Click,
 * sets their localized captions, finds the three sub-panels and hides the ranking and shop panels.
 * ChangeScene shows one sub-panel, chosen by fcE_DARKRAID_PART and stored in _ePart, and enables
 * the start and hero buttons from the player's participation flag. Event_Click routes each button
 * by its object name, and the start button must pass several checks in a fixed order before a
 * mission launches. The PacketHandle_ methods take server replies and pass panel data only to
 * sub-panels that are active in the hierarchy, so a reply for a hidden panel is not shown.
 */
using UnityEngine;
using System;
using IxlaBex;
using System.Collections.Generic;

/// <summary>
/// ChangeScene casts its int argument to this enum, so by declaration order 0 is Reward, 1 is
/// Ranking and 2 is DarkShop.
/// </summary>
public enum fcE_DARKRAID_PART
{
    Reward,
    Ranking,
    DarkShop,
}

public class fcUIM_DarkRaid : MonoBehaviour
{
    /// <summary>
    /// Holds the part last passed to ChangeScene. Event_Click compares against it to ignore a click
    /// on the tab already showing. Until ChangeScene runs it holds the default value 0, which is
    /// Reward.
    /// </summary>
    fcE_DARKRAID_PART _ePart;
    UIButton _btStart;
    UIButton _btHero;
    UILabel _lbRanking;
    UILabel _lbScore;
    UILabel _lbBattleCount;

    fcUIM_DarkRaid_RewardPanel _scRewardPanel;
    fcUIM_DarkRaid_Ranking _scRankingPanel;
    fcUIM_DarkDungeon_Reward _scDarkShopPanel;

    fcUIM_DarkCoinBuy_MessageBox _scDarkCoinBuyPanel;

    /// <summary>
    /// The reward tab's toggle. ChangeScene sets it on when it selects Reward, so the highlighted
    /// tab matches the panel.
    /// </summary>
    UIToggle _firstButtonToggle;
    /// <summary>
    /// Set by ChangeScene and cleared by OnDisable, so the season reset in OnDisable runs at most
    /// once for each time the screen is shown.
    /// </summary>
    bool _bShow = false;
    /// <summary>
    /// Keeps the last attend count that UpdateUI_Info wrote.
    /// </summary>
    int m_iBattleCount = 0;

    /// <summary>
    /// Focus effect on the help button. It is visible while
    /// contentOpenFocusInfo.isFocusRaidDarkExplain is set.
    /// </summary>
    GameObject _goHelpFocus;

    #region UI_NAME

    /// <summary>
    /// These are child object names. Event_Click matches the incoming name against them, so
    /// renaming a child in the scene needs the same change here.
    /// </summary>
    private readonly string STR_CLOSE_BTN = "CloseButton";
    private readonly string STR_START_BTN = "StartBtn";
    private readonly string STR_REWARD_BTN = "RewardBtn";
    private readonly string STR_RANKING_BTN = "RankingBtn";
    private readonly string STR_HERO_BTN = "HeroBtn";
    private readonly string STR_INFO_BTN = "ExplainBtn";

    private readonly string STR_DARKSHOP_BTN = "DarkShopBtn";
    private readonly string STR_BUYDARKCOIN_BTN = "CoinBuyBtn";
    #endregion

    #region UI EVENT

    //UI 초기화
    void Awake()
    {
        // The sub-panels are found first because later steps in Awake use _scDarkShopPanel and
        // call Show on the ranking and shop panels.
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_DarkRaid_RewardPanel>(gameObject, "RewardPanel", ref _scRewardPanel, true);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_DarkRaid_Ranking>(gameObject, "RankingPanel", ref _scRankingPanel, true);

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_DarkDungeon_Reward>(gameObject, "DarkShopPanel", ref _scDarkShopPanel, true);

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_DarkCoinBuy_MessageBox>(gameObject, "DarkCoin_MessgaeBox", ref _scDarkCoinBuyPanel, true);

        _scDarkShopPanel.SetDragPanel();

        GameObject goButtonTemp = null;

        fcUIEventButtonClick.AddCompoent(gameObject, STR_CLOSE_BTN, true);

        // The start and hero UIButtons are kept so ChangeScene and the packet handlers can set
        // isEnabled.
        goButtonTemp = fcUIEventButtonClick.AddCompoent(gameObject, STR_START_BTN, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goButtonTemp, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_Start"));
        fcSingleton<fcUIManager>.Instance.FindComponent<UIButton>(gameObject, STR_START_BTN, ref _btStart);

        goButtonTemp = fcUIEventButtonClick.AddCompoent(gameObject, STR_REWARD_BTN, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goButtonTemp, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnReward"));
        _firstButtonToggle = goButtonTemp.GetComponent<UIToggle>();

        goButtonTemp = fcUIEventButtonClick.AddCompoent(gameObject, STR_RANKING_BTN, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goButtonTemp, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnRanking"));

        goButtonTemp = fcUIEventButtonClick.AddCompoent(gameObject, STR_HERO_BTN, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goButtonTemp, "Label", fcSingleton<fcGameText>.Instance.GetText("Hero"));
        fcSingleton<fcUIManager>.Instance.FindComponent<UIButton>(gameObject, STR_HERO_BTN, ref _btHero);

        goButtonTemp = fcUIEventButtonClick.AddCompoent(gameObject, STR_INFO_BTN, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goButtonTemp, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_Help"));

        // The focus effect is attached to the help button, which is the object in goButtonTemp at
        // this point. It stays hidden until ChangeScene reads the focus flag.
        fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goHelpFocus, goButtonTemp, Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f), string.Empty, 6, 0);
        fcSingleton<fcUIManager>.Instance.SetActive(_goHelpFocus, false);

        goButtonTemp = fcUIEventButtonClick.AddCompoent(gameObject, STR_DARKSHOP_BTN, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goButtonTemp, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_DarkShop"));


        // 다크샵에서 코인 구매하기
        fcUIEventButtonClick.AddCompoent(_scDarkShopPanel.gameObject, STR_BUYDARKCOIN_BTN, true, this.gameObject);
        // The coin buy button sits under the shop panel, but this.gameObject is passed as the
        // extra argument, and this screen's click and press handlers test for STR_BUYDARKCOIN_BTN.
        fcUIEventButtonPressUP.AddCompoent(_scDarkShopPanel.gameObject, STR_BUYDARKCOIN_BTN, true, this.gameObject);


        // The object names do not match their roles. MyRank receives the score and MyScore
        // receives the attend count through UpdateUI_Info.
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "UserCountLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_Ranking"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "PointLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_Score"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "ScoreLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_BattleCount"));

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "RankingCount", ref _lbRanking);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "MyRank", ref _lbScore);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "MyScore", ref _lbBattleCount);

        // Only ranking and shop are hidden here, and the reward panel's visibility is left for
        // ChangeScene to set. Hiding the ranking panel sends no request, because only Show(true)
        // asks the server.
        _scRankingPanel.Show(false);
        _scDarkShopPanel.Show(false);

        // The coin buy box is turned off directly, not through its Show method.
        _scDarkCoinBuyPanel.gameObject.SetActive(false);
    }

    public void CloseScene()
    {

    }

    /// <summary>
    /// All three panels are hidden first, so at most one is visible afterwards. For example,
    /// ChangeScene(1) shows the ranking panel, whose Show(true) clears old rows and requests rank
    /// data. A value outside 0 to 2 matches no case and leaves every panel hidden, but still sets
    /// _bShow.
    /// </summary>
    public void ChangeScene(int iPart)
    {
        _scRewardPanel.Show(false);        
        _scRankingPanel.Show(false);
        _scDarkShopPanel.Show(false);

        _ePart = (fcE_DARKRAID_PART)iPart;

        switch (_ePart)
        {
            case fcE_DARKRAID_PART.Reward:
                {
                    _scRewardPanel.Show(true);
                    _firstButtonToggle.value = true;
                    break;
                }
            case fcE_DARKRAID_PART.Ranking:
                {
                    _scRankingPanel.Show(true);
                    break;
                }
            case fcE_DARKRAID_PART.DarkShop:
                {
                    _scDarkShopPanel.Show(true);
                    break;
                }
        }

        _bShow = true;

        // The start and hero buttons are enabled only while m_bDarkRaidPlayer is true.
        fcSingleton<fcUIManager>.Instance.SetActive(_goHelpFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidDarkExplain);
        _btStart.isEnabled = fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer;
        _btHero.isEnabled = fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer;
    }

    /// <summary>
    /// The dark shop panel is hidden on every disable. The season number is reset to -1 only if the
    /// screen was shown and p_bDarkRaidSeasonDoing is true.
    /// </summary>
    public void OnDisable()
    {
        _scDarkShopPanel.Show(false);

        if (_bShow)
        {
            if (fcBattleManager.Instance.p_bDarkRaidSeasonDoing)
            {
                fcSingleton<fcUserConfig>.Instance.SetDarkRaidSeasonNo(-1);
            }

            _bShow = false;
        }
    }

    /// <summary>
    /// The timer is forwarded only while the reward panel is active in the hierarchy.
    /// </summary>
    public void UpdateTimer()
    {
        if (_scRewardPanel.gameObject.activeInHierarchy)
            _scRewardPanel.UpdateTimer();
    }

    //버튼눌렀을시
    void Event_Click(string strName)
    {
        if (strName == STR_CLOSE_BTN)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE.E_SCENE_BATTLE_DUNGEON, 0);
        }
        else if (strName == STR_START_BTN)
        {
            // The checks run in this order: season started, player allowed, no hero needing rest,
            // party not empty. The first failed check shows a message and returns.
            if (fcBattleManager.Instance.m_eDarkRaidState != DarkRaidState.DARK_RAID_STATE_STARTED)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ArenaReadySeason"), fcE_MESSAGEBOX_TYPE.OK);
                return;
            }

            if (fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer == false)
            {
                string strText = fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_CantAttend");
                // The {rank} placeholder is filled with m_iDarkRaidParticipation from the
                // other-data table.
                strText = strText.Replace("{rank}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkRaidParticipation.ToString());
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK);

                return;
            }

            bool bIsEmptyParty = true;
            // Null slots are skipped. A member with p_bNeedDarkRaidRest stops the loop at once
            // with an OK/CANCEL prompt whose OK opens the hero list. For example, a list of null,
            // then a rested hero, then null clears bIsEmptyParty, so the launch goes ahead.
            foreach (fcCharacterObject Object in fcSingleton<fcPlayerInfo>.Instance.m_DarkRaidTeam.m_CharacterObjectList)
            {
                if (Object != null)
                {
                    if (Object.p_bNeedDarkRaidRest == true)
                    {
                        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_ExistNotResurrectedHero"),
                                                                            fcE_MESSAGEBOX_TYPE.OKCANCEL,
                                                                            MessageBoxHandle_ChangeHero);
                        return;
                    }

                    bIsEmptyParty = false;
                }
            }

            if (bIsEmptyParty)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_PartyEmpty"),
                                                                    fcE_MESSAGEBOX_TYPE.OKCANCEL,
                                                                    MessageBoxHandle_ChangeHero);
                return;
            }

            // The launch is reached only after every check above has passed.
            fcUIManager.m_MissionUI.p_StartButtons.Run(fcUIM_StartMissionButtons._strDarkRaid);
        }
        else if (strName == STR_REWARD_BTN)
        {
            // A click on the tab already showing does nothing. This also avoids a repeat server
            // request from the panel's Show.
            if (_ePart == fcE_DARKRAID_PART.Reward)
                return;

            ChangeScene((int)fcE_DARKRAID_PART.Reward);
        }
        else if (strName == STR_RANKING_BTN)
        {
            if (_ePart == fcE_DARKRAID_PART.Ranking)
                return;

            ChangeScene((int)fcE_DARKRAID_PART.Ranking);
        }
        else if (strName == STR_HERO_BTN)
        {
            // Opens the hero list with argument 4, the same call MessageBoxHandle_ChangeHero
            // makes.
            fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE.E_SCENE_HERO_LIST, 4);
        }
        else if (strName == STR_INFO_BTN)
        {
            // Help opens only if no tooltip window is showing. Opening it clears the shared focus
            // flag, so later ChangeScene calls keep the focus effect hidden.
            if (fcSingleton<fcUIManager>.Instance.IsShowToolTipWindow() == false)
            {
                fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidDarkExplain = false;
                fcSingleton<fcUIManager>.Instance.SetActive(_goHelpFocus, false);
                fcSingleton<fcUIManager>.Instance.ShowToolTipWindow(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Info_Content"), fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Info_Title"));
            }
        }
        else if (strName == STR_DARKSHOP_BTN)
        {
            if (_ePart == fcE_DARKRAID_PART.DarkShop)
                return;

            ChangeScene((int)fcE_DARKRAID_PART.DarkShop);
        }
        else if (strName == STR_BUYDARKCOIN_BTN)
        {
            // The buy box opens only when p_IsEnableBuyDarkCoin is true. The shop's coin display
            // is refreshed whenever the shop is the current part, whether or not the box opened.
            if (fcSingleton<fcPlayerInfo>.Instance.p_IsEnableBuyDarkCoin == true)
            {
                _scDarkCoinBuyPanel.Show(true);
            }
            if (_ePart == fcE_DARKRAID_PART.DarkShop)
            {
                _scDarkShopPanel.UpdateUI_DarkCoin();
            }
        }
    }

    void Event_MouseButtonPress(string goName)
    {
        // A press shows a tooltip only when the buy count has reached the maximum and reset time
        // still remains. Otherwise nothing happens until release.
        if (goName == STR_BUYDARKCOIN_BTN)
        {
            // 구매 횟수를 모두 채운 경우
            if (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iBuyDarkCoinCount >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkCoinMaximumNumber
                && fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_lResetBuyDarkCoinRemainTime > 0)
            {
                string context = string.Empty;
                int day, hour, minute, second;

                // The remaining reset time is cast from long to int, then split into day, hour,
                // minute and second for the {time} text.
                fcFormula.ConvertTimeInfoSeconds((int)fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_lResetBuyDarkCoinRemainTime, out day, out hour, out minute, out second);
                context = fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_ToolTip");
                context = context.Replace("{time}", fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"), day, hour, minute, second, false));

                fcSingleton<fcUIManager>.Instance.ShowTooltip(context, Vector3.zero);
            }
        }
    }

    /// <summary>
    /// Any button release closes the tooltip, even if the press did not open one.
    /// </summary>
    void Event_MouseButtonUp(string goName)
    {
        fcSingleton<fcUIManager>.Instance.CloseTooltip();
    }
    #endregion

    void UpdateUI_Info(int ranking, ulong score, UInt16 battleCount)
    {
        _lbRanking.text = ranking.ToString();
        _lbScore.text = score.ToString();
        _lbBattleCount.text = battleCount.ToString();
        m_iBattleCount = battleCount;
    }

    /// <summary>
    /// Only OK opens the hero list, and any other confirm type is ignored.
    /// </summary>
    void MessageBoxHandle_ChangeHero(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE.E_SCENE_HERO_LIST, 4);
        }
    }



    #region HANDLE PACKET


    // 해당 일차 다크 레이드가 끝났다는 패킷이 왔을 때
    public void PacketHandle_NotifyFinishDarkRaidAck()
    {
        // The start and hero buttons are recomputed from the participation flag, which may have
        // changed when the day's raid ended.
        _btStart.isEnabled = fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer;
        _btHero.isEnabled = fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer;

        if (_scRewardPanel.gameObject.activeInHierarchy)
            _scRewardPanel.UpdateUI_Main();
    }

    // 보상 정보 패킷이 왔을 때
    public void PacketHandle_GetDarkRaidInfoAck(int player_rank, UInt64 damage, UInt16 attend_count, MiniGuildInfo last_winner_guild_info)
    {
        // The summary labels and buttons update on every reply. The reward panel's boss and MVP
        // parts update only while that panel is active.
        UpdateUI_Info(player_rank, damage, attend_count);

        _btStart.isEnabled = fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer;
        _btHero.isEnabled = fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer;

        if (_scRewardPanel.gameObject.activeInHierarchy)
        {
            _scRewardPanel.UpdateUI_Main();
            _scRewardPanel.UpdateUI_Info(last_winner_guild_info);
        }
    }

    // 순위 정보 패킷이 왔을 때
    public void PacketHandle_GetDarkRaidRankInfoAck(DarkRaidRankInfo[] darkRaidRankInfoArray, byte count, bool isLast)
    {
        // Rank batches that arrive while the ranking panel is inactive are dropped.
        if (_scRankingPanel.gameObject.activeInHierarchy)
        {
            _scRankingPanel.AddRankingData(darkRaidRankInfoArray, count, isLast);
        }
    }

    // 보상 받기 패킷이 왔을 때
    public void PacketHandle_RequestDarkRaidRewardAck()
    {
        // After claiming a reward, UpdateUI_Main re-reads m_bDarkRaidRewardCanReceive to set the
        // claim button.
        if (_scRewardPanel.gameObject.activeInHierarchy)
            _scRewardPanel.UpdateUI_Main();
    }

    //////////////// RESULT

    /// <summary>
    /// 다크레이드의 다크샵 갱신
    /// </summary>
    public void PacketHandle_GetDarkDungeonShopInfoAck(List<IxlaBex.DarkDungeonShopReward> dark_dungeon_shop_rewards)
    {
        // The shop list is refreshed only while the dark shop panel is active.
        if (_scDarkShopPanel.gameObject.activeInHierarchy)
        {
            _scDarkShopPanel.UpdateUI_ShopInfo(dark_dungeon_shop_rewards);
        }
    }

    /// <summary>
    /// 다크샵의 상품 구매 
    /// </summary>
    public void PacketHandle_BuyDarkDungeonShopRewardAck(int result_dark_coin, int seqNo)
    {
        if (_scDarkShopPanel.gameObject.activeInHierarchy)
        {
            // The new coin total and item sequence number are passed to the shop panel, and only
            // while it is active.
            _scDarkShopPanel.UpdateUI_BuyReward(result_dark_coin, seqNo);
        }
    }

    // 다크 코인 구입 패킷
    public void PacketHandle_BuyDarkCoinAck()
    {
        // The coin display is refreshed only while the shop panel is active.
        if (_scDarkShopPanel.gameObject.activeInHierarchy)
        {
            _scDarkShopPanel.UpdateUI_DarkCoin();
        }
    }
    #endregion
}
