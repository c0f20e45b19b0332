/*
 * FIFO queue of in-battle notices shown one at a time with fades. Awake registers this instance as
 * fcUIManager.m_BattleNotify, caches the base colors and starts inactive. AddBattleNotify queues
 * an entry and reactivates the object. Each frame, Update empties the queue in the main scene and
 * holds back during scenarios, stage-clear or mission start animations. With nothing to block it,
 * Update builds the head entry's icon and text, advances its timer, fades its alpha in and out,
 * and removes it after DISPLAY_TIME. The object switches itself off once the queue is empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// battle notify UI script
/// </summary>
public class fcUIB_Battle_Notify : MonoBehaviour
{
    private const float FULL_ALPHA = 1f;
    private const float FULL_ALPHA_BG = 0.7f;
    private const float FADE_TIME = 0.3f;
    private const float DISPLAY_TIME = 5f;
    /// <summary>
    /// This works out to 4.7 s. Alpha fades in over 0–0.3 s, stays full until 4.7 s and fades out
    /// until 5 s.
    /// </summary>
    private const float FADE_END_TIME = DISPLAY_TIME -FADE_TIME;

    public enum NotifyType
    {
        AchievementComplete,
        DailyQuestComplete,
        WeeklyQuestComplete,
        PlayerLevelUp,
        HeroMaster,

        /// <summary>
        /// Count is a sentinel; if it is queued, it falls to the default branch in Update and is
        /// dropped.
        /// </summary>
        Count
    }

    private class Notify
    {
        public NotifyType _eType;
        public int _iParam;
        public Notify(NotifyType eType, int iParam)
        {
            _eType = eType;
            _iParam = iParam;
        }
    }

    const string _spriteNameWeeklyQuest         = "UI_Achieve_WeeklyQuest";

    const string _strWeeklyQuestTitle2          = "WeeklyQuestTitle2";
    const string _strBattleNotifyPlayerLevelUp  = "BattleNotify_PlayerLevelUp";    
    const string _strBattleNotifyHeroMaster     = "BattleNotify_HeroMaster";
    const string _strBattleNotifyComplete       = "BattleNotifyComplete";

    const int TUTORIAL_ACHIEVEMENT				= 21;
    /// <summary>
    /// Passed to CheckTutorialComplete when a daily quest notice is shown.
    /// </summary>
    const int TUTORIAL_FIRST_DAILYQUEST         = 20;

    private UISprite _spIcon                    = null;
    private UILabel _lbMessage                  = null;
    private UISprite _spBackground              = null;
    /// <summary>
    /// Base colors are cached once; Update changes only their alpha, so each widget keeps its tint.
    /// </summary>
    private Color _clIcon;
    private Color _clMessage;
    private Color _clBackground;

    /// <summary>
    /// Index 0 is the entry currently shown; entries behind it wait their turn.
    /// </summary>
    List<Notify> _lstNotify                     = new List<Notify>();
    
    /// <summary>
    /// Seconds the head entry has been shown. Zero means its icon and text have not been built yet.
    /// </summary>
    float _fShowNotifyTime                      = 0f;

    /// <summary>
    /// Mirrors the children's active state so SetActiveChildren is called only when it changes.
    /// </summary>
    private bool _bActiveChildren = true;

    void Awake()
    {
        //	System Data 지만, Hud에 블러를 적용하기 위해 battleUI에 둔다.
        fcUIManager.m_BattleNotify = this;
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        panel.sortingOrder = 1;

        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "AchivementICon", ref _spIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "AchievementLabel", ref _lbMessage);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Background", ref _spBackground);

        _clIcon = _spIcon.color;
        _clMessage = _lbMessage.color;
        _clBackground = _spBackground.color;

        // The object starts inactive and Update does not run until AddBattleNotify turns it on.
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, false);

        SetActiveChildren(false);
    }

    void Update()
    {
        //	라벨업 연출 중에 메시지가 나오는 것을 방지
        if( UnityEngine.Application.loadedLevel == fcGAME_TYPE.GAME_MAIN )
        {
            // In the main scene the queued notices are discarded, not deferred.
            _fShowNotifyTime = 0f;
            _lstNotify.Clear();
            if (_bActiveChildren)
                SetActiveChildren(false);
            return;
        }
        else if ((UnityEngine.Application.loadedLevel != fcGAME_TYPE.GAME_MISSION
            && UnityEngine.Application.loadedLevel != fcGAME_TYPE.GAME_BATTLE)
            || (UnityEngine.Application.loadedLevel == fcGAME_TYPE.GAME_BATTLE 
            && fcUIManager.m_BattleUI.p_scScenario.IsScenario && !fcUIManager.m_BattleUI.p_scScenario.IsEndScenarioFlag)
            || (UnityEngine.Application.loadedLevel == fcGAME_TYPE.GAME_BATTLE
            && fcUIManager.m_BattleUI.p_scStageClear.isEnableAnimation && !fcUIManager.m_BattleUI.p_scStageClear.isEndAnimation)
            || (UnityEngine.Application.loadedLevel == fcGAME_TYPE.GAME_MISSION
            && fcUIManager.m_MissionUI.p_StartButtons.IsEnableAnimation()))
        {
            // 시나리오 중일 때에는 업적이 표시되지 않도록 한다.
            if (_bActiveChildren)
                SetActiveChildren(false);
            // Other blocking cases keep the queue but reset the timer. After the block the head is
            // rebuilt and shown from the start of its fade.
            _fShowNotifyTime = 0f;
            return;
        }

        if (_lstNotify.Count <= 0)
        {
            if (_bActiveChildren)
                SetActiveChildren(false);
            // An empty queue deactivates the whole object, which stops Update until the next
            // AddBattleNotify.
            gameObject.SetActive(false);
            _fShowNotifyTime = 0f;
            return;
        }

        if (_bActiveChildren == false)
            SetActiveChildren(true);

        // Icon and text are built only on the first frame of each entry, while the timer is still
        // zero.
        if (_fShowNotifyTime <= 0f)
        {
            Notify notify = _lstNotify[0];
            bool isPlayerType = true;
            _spIcon.enabled = true;
            switch (notify._eType)
            {
                case NotifyType.AchievementComplete:
                    fcDataInfoQuest questData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>(notify._iParam, fcE_DATAINFO_TYPE.Quest);
                    // A quest with no data is dropped silently, and the next entry is handled on
                    // the next frame.
                    if (questData == null)
                    {
                        _fShowNotifyTime = 0f;
                        _lstNotify.RemoveAt(0);
                        return;
                    }
                    _spIcon.spriteName = fcGAME_TYPE.GetAchievementIconName(questData.m_eQuestType);
                    _lbMessage.text = "LV." + questData.m_iLevel.ToString() + " " + questData.GetDesc();
                    break;
                case NotifyType.DailyQuestComplete:
                    // The daily quest is looked up by the player's current daily quest key, not by
                    // the entry's _iParam.
                    fcDataInfoDailyQuest questDailyData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoDailyQuest>(fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestKey, fcE_DATAINFO_TYPE.DailyQuest);
                    if (questDailyData == null)
                    {
                        _fShowNotifyTime = 0f;
                        _lstNotify.RemoveAt(0);
                        return;
                    }
                    _spIcon.spriteName = fcGAME_TYPE.GetDailyQuestIcon(questDailyData.m_eQuestType);
                    _lbMessage.text = questDailyData.GetDesc();
					CheckTutorialComplete(TUTORIAL_FIRST_DAILYQUEST);
                    break;
                case NotifyType.WeeklyQuestComplete:
                    _spIcon.spriteName = _spriteNameWeeklyQuest;
                    _lbMessage.text = fcSingleton<fcGameText>.Instance.GetText(_strWeeklyQuestTitle2);
                    break;
                case NotifyType.PlayerLevelUp:
                    // Level-up and hero-master notices hide the icon and skip the completion
                    // template below.
                    isPlayerType = false;
                    _spIcon.enabled = false;
                    _lbMessage.text = fcSingleton<fcGameText>.Instance.GetText(_strBattleNotifyPlayerLevelUp);
                    break;
                case NotifyType.HeroMaster:
                    isPlayerType = false;
                    _spIcon.enabled = false;
                    _lbMessage.text = fcSingleton<fcGameText>.Instance.GetText(_strBattleNotifyHeroMaster);
                    break;
                default:
                    _fShowNotifyTime = 0f;
                    _lstNotify.RemoveAt(0);
                    return;
            }
            
            if (isPlayerType)
            {
                // The built text replaces the {Name} placeholder in the completion template. For
                // example, the achievement text "LV.3 ..." is wrapped that way.
                _lbMessage.text = fcSingleton<fcGameText>.Instance.GetText(_strBattleNotifyComplete).Replace("{Name}", _lbMessage.text);
            }
        }

        //	Battle에서는 미션이 정지되기 때문에, time.deltatime 카운터가 된다.
        if( UnityEngine.Application.loadedLevel == fcGAME_TYPE.GAME_MISSION )
        {
            _fShowNotifyTime += Time.deltaTime;
        }
        else
        {
            // Adds Time.fixedDeltaTime once per rendered frame, so the display length depends on
            // frame count. With a 0.02 step, 5 s needs 250 frames.
            _fShowNotifyTime += Time.fixedDeltaTime;
        }
        if (_fShowNotifyTime < DISPLAY_TIME)
        {
            float alpha = FULL_ALPHA;
            if (_fShowNotifyTime < FADE_TIME)
            {
                // For example, t = 0.15 gives alpha 0.5 during fade-in, and t = 4.85 gives 1 −
                // 0.15/0.3 = 0.5 during fade-out.
                alpha = _fShowNotifyTime / FADE_TIME;
            }
            else if (FADE_END_TIME < _fShowNotifyTime)
            {
                alpha = FULL_ALPHA - ((_fShowNotifyTime - FADE_END_TIME) / FADE_TIME);
            }
            _clIcon.a = _clMessage.a = FULL_ALPHA * alpha;
            // The background is scaled from 0.7 rather than 1, so it peaks at 70% opacity.
            _clBackground.a = FULL_ALPHA_BG * alpha;
            _spIcon.color = _clIcon;
            _lbMessage.color = _clMessage;
            _spBackground.color = _clBackground;
        }
        else
        {
            // The timer is reset so the next entry is built on the following frame.
            _fShowNotifyTime = 0f;
            _lstNotify.RemoveAt(0);
        }
    }

    private void SetActiveChildren(bool active)
    {
        _bActiveChildren = active;
        _spIcon.gameObject.SetActive(active);
        _lbMessage.gameObject.SetActive(active);
        _spBackground.gameObject.SetActive(active);
    }

    public void AddBattleNotify(NotifyType eType, int data = 0)
    {
        if (eType == NotifyType.HeroMaster)
        {
            // Only one HeroMaster notice can be queued at a time, counting the one on screen.
            // Other types may repeat.
            if (_lstNotify.Find(child => { return child._eType == eType; }) != null)
            {
                return;
            }
        }

        _lstNotify.Add(new Notify(eType, data));
        // Reactivating the object lets Update resume and process the queue.
        gameObject.SetActive(true);
    }

    public void CheckTutorialComplete(int tutorialIndex)
    {
        // Sets the battle manager's go-to-main flag only if the tutorial is not yet completed and
        // a battle UI exists.
        if (!fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(tutorialIndex) &&
				null != fcUIManager.m_BattleUI)
        {
            fcBattleManager.Instance.m_bMustGotoMainSceneAfterBattle = true;
		}
    }
}
