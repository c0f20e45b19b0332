/*
 * One row of the event dungeon list. Awake caches the row's labels, sprites and slider and
 * registers the row and its reward icon for click and press events. SetData, called by the drag
 * panel for each event entry, looks up the planet data for the map key and fills in the title,
 * reward, clear state, progress and remaining time. A click opens a hero preview for a character
 * reward or enters the dungeon for an uncleared row, and pressing the reward icon shows a tooltip
 * that the release closes.
 */
using UnityEngine;

public class fcUIM_EventDungeon_DragItem : MonoBehaviour
{
    const string STR_ITEM_ICON = "ItemIcon";
    const string STR_TEXTURE = "Texture";

    /// <summary>
    /// Map key from the last SetData, used to enter the dungeon and to check for an event set.
    /// </summary>
    int _iKey;
    /// <summary>
    /// True only when the clear count equals the planet's max clear count; it blocks entering the
    /// dungeon.
    /// </summary>
    bool _bClear = false;
    
    UILabel _scName;
    UILabel _scRemainTime;
    UILabel _scRewardText;
    UILabel _scGoalCount;
    UISprite _scClear;
    UISprite _scItemIcon;
    UISprite _scEvent;
    UISlider _scProgress;
    GameObject _goCompleteGray;
    GameObject _goMasterIcon;

    /// <summary>
    /// Depth of the RewardBG sprite, read once in Awake so the character texture and reward label
    /// can be placed above it.
    /// </summary>
    int _iRewardBGDepth;
    fcDataInfoPlanet _planetInfo;
    fcDataInfoCharacter _characterInfo;

    private void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Name", ref _scName, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "RemainTime", ref _scRemainTime, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "RewardText", ref _scRewardText, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, STR_ITEM_ICON, ref _scItemIcon, false);

        // Gives the icon a collider so it receives the press and release events handled below.
        NGUITools.AddWidgetCollider(_scItemIcon.gameObject);
        fcUIEventButtonPressUP.AddCompoent(gameObject, STR_ITEM_ICON, true);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Clear", ref _scClear, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Event", ref _scEvent, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>(gameObject, "ProgressBar", ref _scProgress, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_scProgress.gameObject, "progress", ref _scGoalCount, false);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "CountLabel", fcSingleton<fcGameText>.Instance.GetText("EventDungeon_GoalRate"));
        _goCompleteGray = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "sprite");
        // The row registers under its own object name, which Event_Click compares with
        // gameObject.name.
        fcUIEventButtonClick.AddCompoent(gameObject, gameObject.name, true);
        // The event badge starts hidden, and SetData turns it on only for keys with an event set.
        fcSingleton<fcUIManager>.Instance.SetActive(_scEvent.gameObject, false);
        _iRewardBGDepth = fcUIManager.GetSpriteDepth(gameObject, "RewardBG");
        _goMasterIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "MasterIcon");
    }

    public void SetData(fcEventDungeonInfo info)
    {
        _iKey = info.m_iMapKey;
        _planetInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(info.m_iMapKey, fcE_DATAINFO_TYPE.Planet);
        // On missing data _iKey is already set but _planetInfo is null, so icon presses are
        // ignored and the rest of the row keeps its earlier content.
        if (_planetInfo == null)
        {
            fcDebug.LogError("Planet Not Exist[" + info.m_iMapKey + "]");
            return;
        }

        // The localized text holds the placeholders {name}, {dif}, {n} and {IGN}, which are
        // replaced one by one.
        string strText = fcSingleton<fcGameText>.Instance.GetText("EventDungeon_Text");
        strText = strText.Replace("{name}", _planetInfo.m_strName);
        string strDifficulty = fcGAME_TYPE.GetGradeString(_planetInfo.m_eStartGrade);
        // "[-]" is the NGUI marker that ends a colour tag, placed around the grade name in
        // parentheses.
        strDifficulty += "[-](" + fcGAME_TYPE.GetGradeName(_planetInfo.m_eStartGrade) + ")[-]";
        strText = strText.Replace("{dif}", strDifficulty);
        int iRewardValue = 0;

        // The reward number comes from GetUseValue with the player's time attack buff and 0.
        iRewardValue = _planetInfo.GetUseValue(fcSingleton<fcPlayerInfo>.Instance.GetTimeAttackBuff(), 0);
        strText = strText.Replace("{n}", iRewardValue.ToString());

        strText = strText.Replace("{IGN}", fcBattleManager.Instance.m_strDarkRaidWinnerName);
        _scName.text = strText;
        // Clear state needs an exact match between the entry's count and the max clear count.
        _bClear = (_planetInfo.m_iMaxClearCount == info.m_iCount);
        fcSingleton<fcUIManager>.Instance.SetActive(_scClear.gameObject, _bClear);
        fcSingleton<fcUIManager>.Instance.SetActive(_goCompleteGray, _bClear);
        // Turned on here so that only the character-reward branch below hides the icon.
        fcSingleton<fcUIManager>.Instance.SetActive(_scItemIcon.gameObject, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_goMasterIcon, false);

        // For carat and piece rewards m_iRewardKey is shown as the amount; any other reward type
        // treats it as a character key.
        if (_planetInfo.m_eRewardType == fcE_REWARD_TYPE.Carat)
        {
            _scItemIcon.spriteName = "CaratItem";
            _scRewardText.text = "x " + _planetInfo.m_iRewardKey;
        }
        else if (_planetInfo.m_eRewardType == fcE_REWARD_TYPE.UniqueItemPiece)
        {
            _scItemIcon.spriteName = "UniqueItemPiece";
            _scRewardText.text = "x " + _planetInfo.m_iRewardKey;
        }
        else if (_planetInfo.m_eRewardType == fcE_REWARD_TYPE.LegendItemPiece)
        {
            _scItemIcon.spriteName = "LegendItemPiece";
            _scRewardText.text = "x " + _planetInfo.m_iRewardKey;
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_scItemIcon.gameObject, false);

            _characterInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_planetInfo.m_iRewardKey, fcE_DATAINFO_TYPE.Character);
            if (_characterInfo != null)
            {
                // The character icon is a 64x64 texture created under the item icon, one depth
                // above RewardBG, with the reward label two above so it draws on top.
                GameObject textureObj = fcSingleton<fcUIManager>.Instance.CreateTexture(_scItemIcon.gameObject, _characterInfo.m_strIconName + ".png", true);
                fcUIManager.SetWidgetSize(new Vector3(64f, 64f, 1f), textureObj);
                textureObj.GetComponent<UIWidget>().depth = _iRewardBGDepth + 1;
                NGUITools.AddWidgetCollider(textureObj);
                // Registers the STR_TEXTURE name so clicks on the character texture reach
                // Event_Click.
                fcUIEventButtonClick.AddCompoent(gameObject, STR_TEXTURE, true);
                _scRewardText.depth = _iRewardBGDepth + 2;
                _scRewardText.text = fcGAME_TYPE.GetColorForString(_characterInfo.m_eGradeType)
                    + fcGAME_TYPE.GetGradeName(_characterInfo.m_eGradeType) + "[-]";
                // The hero collection is indexed by m_iPlayerIndex - 1, and the master icon
                // appears only when that entry's m_collectionFlag is 2.
                if (fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[_characterInfo.m_iPlayerIndex-1].m_collectionFlag == 2)
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_goMasterIcon, true);
                }
            }
        }
        _scItemIcon.MakePixelPerfect();

        // The float cast avoids integer division, so 3 of 5 clears gives 0.6 instead of 0.
        _scProgress.value = (float)info.m_iCount / _planetInfo.m_iMaxClearCount;
        _scGoalCount.text = info.m_iCount + "/" + _planetInfo.m_iMaxClearCount;

        // Remaining time is the finish time minus the local DateTime.Now.
        System.TimeSpan span = info.m_FinishTime - System.DateTime.Now;
        string strRemainTime = string.Empty;
        string strTemp = string.Empty;

        // At most two units are shown: days and hours, hours and minutes, or minutes alone. For
        // example, 1 day 5 h 30 min gives days and hours, 2 h 10 min gives hours and minutes, and
        // 45 min gives minutes only; a negative span adds nothing and leaves the time empty.
        if (span.Days > 0)
        {
            strTemp = fcSingleton<fcGameText>.Instance.GetText("Day");
            strTemp = strTemp.Replace("{Value}", span.Days.ToString());
            strRemainTime += strTemp;
            // The hour part is left out when it is exactly 0, so 2 days 0 hours shows days only.
            if (span.Hours > 0)
            {
                strTemp = fcSingleton<fcGameText>.Instance.GetText("Hours");
                strTemp = strTemp.Replace("{Value}", span.Hours.ToString());
                strRemainTime += (strRemainTime.Length > 0 ? " " : string.Empty) + strTemp;
            }
        }
        else if (span.Hours > 0)
        {
            strTemp = fcSingleton<fcGameText>.Instance.GetText("Hours");
            strTemp = strTemp.Replace("{Value}", span.Hours.ToString());
            strRemainTime += (strRemainTime.Length > 0 ? " " : string.Empty) + strTemp;
            if (span.Minutes >= 0)
            {
                strTemp = fcSingleton<fcGameText>.Instance.GetText("Minutes");
                strTemp = strTemp.Replace("{Value}", span.Minutes >= 0 ? span.Minutes.ToString() : "1");
                strRemainTime += (strRemainTime.Length > 0 ? " " : string.Empty) + strTemp;
            }
        }
        else if (span.Minutes >= 0)
        {
            strTemp = fcSingleton<fcGameText>.Instance.GetText("Minutes");
            strTemp = strTemp.Replace("{Value}", span.Minutes >= 0 ? span.Minutes.ToString() : "1");
            strRemainTime += (strRemainTime.Length > 0 ? " " : string.Empty) + strTemp;
        }

        // The built time string fills the {Time} placeholder of the Remain_Time text.
        strTemp = fcSingleton<fcGameText>.Instance.GetText("Remain_Time");
        strTemp = strTemp.Replace("{Time}", strRemainTime);
        _scRemainTime.text = strTemp;

        // The badge is only ever turned on here, never off.
        if(fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(_iKey))
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_scEvent.gameObject, true);
        }
    }

    void Event_Click(string strName)
    {
        // Clicking a character reward opens the collection preview for that character.
        if (strName == STR_TEXTURE)
        {
            if (_characterInfo == null)
            {
                return;
            }

            fcUIManager.m_Collection.p_scPreview.SetData(_characterInfo, null, false, false);
        }
        else if (strName == gameObject.name)
        {
            // Cleared rows ignore clicks, so a finished dungeon cannot be entered again from here.
            if (_bClear)
            {
                return;
            }

            // Enters through the mission start buttons with the m_EnterEventDungeon action and
            // this row's map key.
            fcUIManager.m_MissionUI.p_StartButtons.Run(fcUIM_StartMissionButtons.m_EnterEventDungeon, _iKey);
        }
    }

    void Event_MouseButtonPress( string strName )
    {
        if( strName == STR_ITEM_ICON )
        {
            // Presses are ignored while a tooltip is already showing or when there is no planet
            // data; character rewards have no tooltip branch.
            if( fcSingleton<fcUIManager>.Instance.IsShowTooltip() || _planetInfo == null )
                return;

            if( _planetInfo.m_eRewardType == fcE_REWARD_TYPE.Carat )
            {
                fcSingleton<fcUIManager>.Instance.ShowTooltip(fcSingleton<fcGameText>.Instance.GetText("Carat")
                                                           , Vector3.zero );
            }
            else if(_planetInfo.m_eRewardType == fcE_REWARD_TYPE.UniqueItemPiece )
            {
                fcSingleton<fcUIManager>.Instance.ShowTooltip(fcSingleton<fcGameText>.Instance.GetText("ToolTip_UniqueItemPiece")
                                                           , Vector3.zero );
            }
            else if( _planetInfo.m_eRewardType == fcE_REWARD_TYPE.LegendItemPiece )
            {
                fcSingleton<fcUIManager>.Instance.ShowTooltip(fcSingleton<fcGameText>.Instance.GetText("ToolTip_LegendItemPiece")
                                                           , Vector3.zero );
            }
        }
    }

    void Event_MouseButtonUp( string strName )
    {
        if( strName == STR_ITEM_ICON )
        {
            // Releasing the icon closes the tooltip whichever reward type opened it.
            fcSingleton<fcUIManager>.Instance.CloseTooltip();
        }
    }
}
