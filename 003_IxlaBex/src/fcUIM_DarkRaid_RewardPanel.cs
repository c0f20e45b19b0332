/*
 * Shows the reward tab. Awake builds a static reward table of four tiers plus a common row from
 * data tables and localized texts. Show(true) draws boss state from fcBattleManager's cached
 * values, then asks the server for fresh info. The reply, through fcUIM_DarkRaid, calls
 * UpdateUI_Main and UpdateUI_Info again. UpdateTimer shows the time left until
 * m_dtDarkRaidSeasonEndTime.
 */
using System;
using IxlaBex;
using UnityEngine;


public class fcUIM_DarkRaid_RewardPanel : MonoBehaviour
{
    /// <summary>
    /// Object name of the claim button, matched in Event_Click.
    /// </summary>
    private const string SRT_GET_REWARD = "TakeitBtn";
    UISlider    _slBossHP;
    UILabel     _lbBossHP;
    UILabel     _lbRemainTime;      // 컨텐츠 초기화 시간

    UILabel     _lbBossName;
    UISprite    _spBossImage;

    UILabel     _lbMVPPlayerName;
    UILabel     _lbMVPPlayerGuildName;
    UISprite    _spMVOPlayerGuildMark;

    UIButton     _btGetReward;

    #region UI EVENT

    //UI 초기화
    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>(gameObject, "BossHP", ref _slBossHP);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "HPLabel", ref _lbBossHP);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "RemainTimeDesc", ref _lbRemainTime);

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "WorldBossName", ref _lbBossName);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BossImage", ref _spBossImage);

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "UserIDLabel", ref _lbMVPPlayerName);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "GuildLabel", ref _lbMVPPlayerGuildName);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "GuildIcon", ref _spMVOPlayerGuildMark);

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "BossHPDesc", fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_HP"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "MVPDesc", fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_MVP"));

        // Each tier i fills row i+1. Tier 0 shows its rank alone, tiers 1 and 2 show a range that
        // starts one past the previous tier's rank, and tier 3 uses the last-rank text. For
        // example, if the ranks come back as 1, 10 and 50, the labels read 1, 2-10 and 11-50.
        int[] aiDarkRaidRankArr = new int[4];
        int[] aiDarkRaidRewardArr = new int[4];

        for (int i = 0; i < 4; i++)
        {
            string strRewardRank;
            int iCount = i + 1;
            fcSingleton<fcDataManager>.Instance.m_OtherData.GetDarkRaidReward(i, ref aiDarkRaidRankArr[i], ref aiDarkRaidRewardArr[i]);
            if (i == 3)
                strRewardRank = fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Reward_LastRank");
            else
            {
                if (i == 0)
                    strRewardRank = aiDarkRaidRankArr[i].ToString();
                else
                    strRewardRank = (aiDarkRaidRankArr[i - 1] + 1).ToString() + "-" + aiDarkRaidRankArr[i].ToString();
                strRewardRank = fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Reward_Rank").Replace("{rank}", strRewardRank);
            }
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RewardRank" + iCount.ToString(), strRewardRank);
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RewardLabel" + iCount.ToString(), "x " + aiDarkRaidRewardArr[i].ToString());

            // 레이드 보상 등급
            fcE_GRADE_TYPE eRankingGrade = (fcE_GRADE_TYPE)(5 - i);
            // The colour prefix and the closing [-] wrap the grade name. The name's text key is
            // Grade_ followed by the enum name.
            string strGradeDiredtion = fcGAME_TYPE.GetColorForString(eRankingGrade) + fcSingleton<fcGameText>.Instance.GetText("Grade_" + eRankingGrade.ToString()) + "[-]";
            strGradeDiredtion = fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Reward").Replace("{grade}", strGradeDiredtion);
            fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RewardDesc" + iCount.ToString(), strGradeDiredtion);
        }

        // The fifth row uses fixed texts rather than table data.
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RewardRank5", fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Reward_Common"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RewardDesc5", fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Reward_Desc"));

        GameObject goTemp = fcUIEventButtonClick.AddCompoent(gameObject, SRT_GET_REWARD, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goTemp, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_GetReward"));
        fcSingleton<fcUIManager>.Instance.FindComponent<UIButton>(gameObject, SRT_GET_REWARD, ref _btGetReward);
    }


    public void Show(bool bShow)
    {
        // UpdateUI_Main runs before the request so cached values show at once, until the server
        // reply refreshes them.
        gameObject.SetActive(bShow);
        if (bShow)
        {
            UpdateUI_Main();
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkRaid.GetDarkRaidInfoReq();
        }
    }

    public void UpdateTimer()
    {
        // The end time is compared with local DateTime.Now. A positive gap is shown as days,
        // hours, minutes and seconds, and zero or a negative gap shows the season-end text.
        TimeSpan delta = fcSingleton<fcPlayerInfo>.Instance.m_dtDarkRaidSeasonEndTime - DateTime.Now;
        if (TimeSpan.Zero < delta)
        {
            _lbRemainTime.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Reward_RemainTime"),
                delta.Days, delta.Hours, delta.Minutes, delta.Seconds, false);
        }
        else
        {
            _lbRemainTime.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Main_SeasonEnd");
        }
    }
    //버튼눌렀을시
    void Event_Click(string strName)
    {
        if(strName ==SRT_GET_REWARD)
        {
            // The reply arrives through fcUIM_DarkRaid.PacketHandle_RequestDarkRaidRewardAck,
            // which calls UpdateUI_Main to refresh the claim button.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkRaid.RequestDarkRaidRewardReq();
        }
    }

    #endregion

    public void UpdateUI_Main()
    {
        // Math.Max keeps the divisor at least 1, so a max HP of 0 gives the current HP divided by
        // 1 instead of dividing by zero.
        float fPercent = (float)fcBattleManager.Instance.m_ulDarkRaidBossCurrentHP / Math.Max((float)fcBattleManager.Instance.m_ulDarkRaidBossMaxHP, 1f);
        _slBossHP.value = fPercent;

        int iPercent = (int)(100 * fPercent);
        // A living boss never shows 0%. For example, 3 of 1000 HP gives 0.003, which truncates to
        // 0 and is raised to 1, so the label reads 1%.
        if (iPercent == 0 && fcBattleManager.Instance.m_ulDarkRaidBossCurrentHP > 0)
        {
            iPercent = 1;
        }
        _lbBossHP.text = iPercent.ToString() + "%";

        // A boss key of 0 means no boss. In that case, or when the key has no character entry, the
        // image is hidden and the name is emptied.
        fcDataInfoCharacter characterInfo = fcBattleManager.Instance.m_usDarkRaidBossKey > 0 ? fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(fcBattleManager.Instance.m_usDarkRaidBossKey, fcE_DATAINFO_TYPE.Character) : null;
        if (null != characterInfo)
        {
            _spBossImage.gameObject.SetActive(true);
            _spBossImage.spriteName = characterInfo.m_strIconName;
            _spBossImage.MakePixelPerfect();
            _lbBossName.text = characterInfo.m_strName;
        }
        else
        {
            _spBossImage.gameObject.SetActive(false);
            _lbBossName.text = string.Empty;
        }

        // The claim button follows m_bDarkRaidRewardCanReceive each time the panel refreshes.
        _btGetReward.isEnabled = fcBattleManager.Instance.m_bDarkRaidRewardCanReceive;
    }

    public void UpdateUI_Info(MiniGuildInfo last_winner_guild_info)
    {
        UpdateTimer();

        // An empty winner name shows the no-MVP text.
        _lbMVPPlayerName.text = 0 < fcBattleManager.Instance.m_strDarkRaidWinnerName.Length 
                                ? fcBattleManager.Instance.m_strDarkRaidWinnerName : fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_MVP_None");

        _lbMVPPlayerGuildName.text = fcNetManager.ConvertString(last_winner_guild_info.guild_name);
        // The guild mark is shown only when the converted guild name is not empty.
        if (0 < _lbMVPPlayerGuildName.text.Length)
        {
            _spMVOPlayerGuildMark.gameObject.SetActive(true);
            fcSingleton<fcUIManager>.Instance.SetGuildIcon(_spMVOPlayerGuildMark, last_winner_guild_info.guild_ranking, last_winner_guild_info.guild_no);
        }
        else
        {
            _spMVOPlayerGuildMark.gameObject.SetActive(false);
        }


    }
}
