/*
 * Drives a raid boss panel: boss icon, HP slider, a row of status-effect icons and a timed fury
 * message. Init fills the bar, chooses the boss key by mission mode and sets the icon. SetData
 * moves the bar, UpdateAbnormal rebuilds the effect icons from a character's list, and
 * ShowFuryMessage opens the message for four seconds.
 */
using UnityEngine;

public class fcUIB_Battle_Raid : MonoBehaviour {
    #region 멤버변수
    private UISprite    _scBossIcon     = null;
    private UISlider    _scHPbar        = null;
    private GameObject  _goAbnormalList = null;
    private GameObject _goWorldBossFuryMsg = null;
    #endregion


    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BossIcon", ref _scBossIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>(gameObject, "BossHP", ref _scHPbar);
        _goAbnormalList = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "BossAbnormal" );
        _goWorldBossFuryMsg = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "WorldBossMessage");
    }

    #region 커스텀함수
    public void Init()
    {
        // The slider takes a 0 to 1 fraction where 1 is a full bar, so SetData expects the same
        // range.
        _scHPbar.sliderValue = 1f;

        int iBossKey = 0;
        if (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Raid)
        {
            iBossKey = fcBattleManager.Instance.p_iRaidBossKey;
        }
        else if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.DarkRaid )
        {
            iBossKey = fcBattleManager.Instance.m_usDarkRaidBossKey;
        }
        else
        {
            // Any mode other than Raid and DarkRaid is handled as a guild raid: the boss key comes
            // from the guild's rank info for the planet and is also written back to the battle
            // manager.
            int iPlanetKey = fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey(fcBattleManager.Instance.m_GuildRaidPlanetIndex, (fcE_MISSION_GRADE_TYPE)fcBattleManager.Instance.m_GuildRaidPlanetGrade);
            fcGuildRaidRankInfo scRaidInfo = fcSingleton<fcGuildManager>.Instance.GetGuildRaidRankInfo(iPlanetKey);
            if (scRaidInfo != null)
            {
                iBossKey = scRaidInfo.m_iBossKey;

                fcBattleManager.Instance.m_GuildRaidBossKey = iBossKey;
            }
        }

        // A key of 0, as when no rank info is found, leaves the icon unchanged; a missing
        // character record returns before CloseFuryMessage runs.
        if (0 < iBossKey)
        {
            fcDataInfoCharacter scCharacterInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iBossKey, fcE_DATAINFO_TYPE.Character);
            if (null == scCharacterInfo) return;
            _scBossIcon.spriteName = scCharacterInfo.m_strIconName;
        }

        CloseFuryMessage();
    }

    public void SetData(float fValue)
    {
        _scHPbar.sliderValue = fValue;
    }

    public void UpdateAbnormal(fcCharacterObject co)
    {
        if (_goAbnormalList == null || co == null) return;


        // Old icons are removed before rebuilding, so each call shows only the current list.
        foreach (Transform tr in _goAbnormalList.transform)
        {
            GameObject.Destroy(tr.gameObject);
        }


        foreach (fcAbnormalType abn in co.p_AbnormalList.m_AbnormalList)
        {
            // The info list is indexed by the effect type's integer value, so it must cover every
            // type that occurs.
            fcAbnormalInfo scInfo = fcSingleton<fcDataManager>.Instance.m_AbnormalInfoList[(int)abn.p_eAbnType];
            if (scInfo == null) continue;

            // Entries marked for removal, and those with no icon for their buff or debuff side,
            // are skipped.
            if (abn.m_bRemove) continue;

            string iconName = string.Empty;

            if (abn.p_bIsBuff)
                iconName = scInfo.m_strBuffIcon;
            else
                iconName = scInfo.m_strDeBuffIcon;

            if (iconName.Length > 0)
            {
                GameObject obj = GameObject.Instantiate(fcUIManager.m_BattleUI.p_scAbnormalsprite.gameObject) as GameObject;
                // Renaming drops the "(Clone)" suffix that Instantiate adds, so each icon keeps
                // the template's name.
                obj.name = fcUIManager.m_BattleUI.p_scAbnormalsprite.gameObject.name;

                UISprite uisp = obj.GetComponent<UISprite>();
                uisp.spriteName = iconName;

                obj.transform.parent = _goAbnormalList.transform;
                obj.transform.localScale = new Vector3(30f, 30f, 1f);
                obj.layer = gameObject.layer;
            }

        }

        UITable uitb = _goAbnormalList.GetComponent<UITable>();
        // Asks the table to lay out the rebuilt icons.
        uitb.repositionNow = true;
    }

    public void ShowFuryMessage(int iBossKey)
    {
        fcSingleton<fcUIManager>.Instance.SetActive(_goWorldBossFuryMsg, true);

        string strMsg = fcSingleton<fcGameText>.Instance.GetText("FURY_WORLDBOSS");
        strMsg = fcSingleton<fcUIManager>.Instance.GetEmoticon(strMsg);
        fcDataInfoCharacter scBossInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iBossKey, fcE_DATAINFO_TYPE.Character);
        // If the boss record is missing, this returns with the message active and no close
        // scheduled.
        if (scBossInfo == null) return;
        strMsg = strMsg.Replace("{name}", scBossInfo.m_strName);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goWorldBossFuryMsg, strMsg);

        // Restarting the timer means the message closes four seconds after the latest call; calls
        // at 0 s and 3 s close it at 7 s.
        CancelInvoke("CloseFuryMessage");
        Invoke("CloseFuryMessage", 4f);
    }

    public void CloseFuryMessage()
    {
        fcSingleton<fcUIManager>.Instance.SetActive(_goWorldBossFuryMsg, false);
    }

    #endregion
}
