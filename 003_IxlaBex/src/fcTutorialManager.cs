/*
 * Singleton that holds pending tutorials, picks one whose start check passes and ticks it until it
 * ends. Init and AddCheckTutorial fill _CheckTutorialList with tutorials the player has not
 * completed; Update, throttled by _fDelayTime, calls FindTutorial when nothing is current, which
 * moves the first tutorial whose CheckRun passes out of the list into m_CurrentTutorial and starts
 * it. While it runs, Update calls its Update on each check and stops and clears it once that
 * returns false. Scene changes, button clicks and message closes are forwarded to the running
 * tutorial, and SetTutorial starts one by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcTutorialManager : fcSingleton<fcTutorialManager>
{
    // 실행중인 튜토리얼
    public fcTutorial m_CurrentTutorial = null;
    /// <summary>
    /// Set by ChangeScene and read by fcTutorial.CheckRunCommon, which only allows tutorials at 2
    /// or 4.
    /// </summary>
    public int m_iLoadedLevel;
    public int m_iSceneType;
    public int m_iScenePart;
    public ulong m_TutorialHeroNo1; //영웅 강화에서 강화 추천 튜토리얼이 끝난 후 다른 튜토리얼이 실행될 경우를 대비해 영웅 no 값으로 캐싱
    public ulong m_TutorialHeroNo2; //영웅 강화에서 강화 추천 튜토리얼이 끝난 후 다른 튜토리얼이 실행될 경우를 대비해 영웅 no 값으로 캐싱

    // 게임에 등록된 튜토리얼 메니져 리스트
    public List<fcTutorial> _CheckTutorialList = new List<fcTutorial>();

    /// <summary>
    /// Not read by the shown code.
    /// </summary>
    public int m_iCurrentLevel = 1;
    private bool _bPlayIntro = false;
    public bool p_bPlayIntro { get { return _bPlayIntro; } set { _bPlayIntro = value; } }
    public bool p_bRunMainToturial { get { return m_CurrentTutorial != null; } }

    /// <summary>
    /// Seconds left before Update checks tutorials again; Update refills it to 0.2 after each
    /// check, and SetDelayTime(0) makes the next Update check at once.
    /// </summary>
    float _fDelayTime = 0.2f;
    public void ResetDelayTime() { _fDelayTime = 0.2f; }
    public void SetDelayTime(float fTime = 0f) { _fDelayTime = fTime; }

    /// <summary>
    /// Drops every pending tutorial and the current one; Init must be called again before any
    /// tutorial can be found.
    /// </summary>
    public void Reset()
    {
        _CheckTutorialList.Clear();
        m_CurrentTutorial = null;
        ResetDelayTime();
    }
    /// <summary>
    /// The prologue battle is offered first, and the remaining tutorials only once tutorial 31 is
    /// completed; AddCheckTutorial skips completed ones and any whose index is already in the list.
    /// </summary>
    public void Init(bool bRemove = false)
    {
        if (bRemove)
            _CheckTutorialList.Clear();

        AddCheckTutorial(new fcTutorial_PrologueBattle(), bRemove);

        var isCompleteFirstMission = fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(31);
        if (isCompleteFirstMission)
        {
            AddCheckTutorial(new fcTutorial_FirstUserLevelUp(), bRemove);
            AddCheckTutorial(new fcTutorial_FirstHeroCollection(), bRemove);
            AddCheckTutorial(new fcTutorial_FirstDailyQuest(), bRemove);
            AddCheckTutorial(new fcTutorial_FirstStage10Fail(), bRemove);              // 첫 스테이지 10 실패
            AddCheckTutorial(new fcTutorial_OpenDungeon(), bRemove);
            AddCheckTutorial(new fcTutorial_OpenDarkDungeon(), bRemove);
            AddCheckTutorial(new fcTutorial_OpenPVPStep1(), bRemove);
            AddCheckTutorial(new fcTutorial_OpenExpedition(), bRemove);
            AddCheckTutorial(new fcTutorial_OpenEventDungeon(), bRemove);
            AddCheckTutorial(new fcTutorial_OpenTimeAttack(), bRemove);         // 행성 파괴
            AddCheckTutorial(new fcTutorial_FirstWorldBoss(), bRemove);         // 첫 월드보스
            AddCheckTutorial(new fcTutorial_OpenDarkRaidBoss(), bRemove);      // 수배 몹 소환 
            AddCheckTutorial(new fcTutorial_OpenDarkDungeon(), bRemove);
        }
    }

    /// <summary>
    /// Adds only a tutorial with a nonzero index that is not completed and whose index is not
    /// already in the list, so adding the same index twice leaves one entry.
    /// </summary>
    public void AddCheckTutorial(fcTutorial tutorial, bool bRemove)
    {
        if (tutorial.p_iTutorialIndex != 0 &&
            false == fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(tutorial.p_iTutorialIndex))
        {
            if (false == _IsRegisterCheckTutorialList(tutorial.p_iTutorialIndex))
                _CheckTutorialList.Add(tutorial);
        }
    }

    /// <summary>
    /// Clears any tutorial box, input lock and focus before searching so a new tutorial starts from
    /// a clean UI.
    /// </summary>
    public void StartTutorial()
    {
        // 실행중인 튜토리얼 종료
        fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
        fcSingleton<fcUIManager>.Instance.ClearOnlyUI();
        fcSingleton<fcUIManager>.Instance.CloseTutorialFocus();

        // 튜토리얼 찾아서 실행
        FindTutorial();
        SetDelayTime(0f);
    }

    public bool IsRun() { return (m_CurrentTutorial != null) ? m_CurrentTutorial.m_bRun : false; }
    /// <summary>
    /// True only while running a single-play tutorial that is index 2 or already past step 0.
    /// </summary>
    public bool IsSinglePlayTutorial() { return IsRun() && m_CurrentTutorial != null && m_CurrentTutorial.m_bSinglePlay && ((m_CurrentTutorial.p_iTutorialIndex == 2) || (m_CurrentTutorial.m_iTutorialStep > 0)); }

    /// <summary>
    /// Clears the current tutorial so the next Update searches _CheckTutorialList again.
    /// </summary>
    public void NextTutorial(int iPlus = 0)
    {
        if (p_bRunMainToturial == false)
        {
            if (m_CurrentTutorial != null)
            {
                _CheckTutorialList.Remove(m_CurrentTutorial);
                fcGameConfig.Set("Tutorial_" + m_CurrentTutorial.GetName(), true);
                fcGameConfig.Save();
            }
        }
        m_CurrentTutorial = null;
    }

    /// <summary>
    /// Nothing is found before Application.loadedLevel 2, with an empty list or while a tutorial is
    /// current; list order decides which of several ready tutorials wins.
    /// </summary>
    bool FindTutorial()
    {
        if (Application.loadedLevel < 2)
            return false;

        // 체크 아이템이 없석나 메인 튜토리얼이 실행중인 경우 튜토리얼 모드가 아님
        if (_CheckTutorialList.Count <= 0 || p_bRunMainToturial)
            return false;
        
        foreach (fcTutorial TutorialManager in _CheckTutorialList)
        {
            // 로드 조건 만족할 경우
            if (TutorialManager.CheckRun() == true)
            {
                // The loop returns right after removing, so the enumerator is never advanced over
                // the changed list.
                _CheckTutorialList.Remove(TutorialManager);
                m_CurrentTutorial = TutorialManager;
                m_CurrentTutorial.SetRun(true);

                return true;
            }
        }
        SetDelayTime(0f);
        return false;
    }

    /// <summary>
    /// Starts a pending tutorial by name, passing true to CheckRun; refused when the list is empty
    /// or a tutorial is already current.
    /// </summary>
    public bool SetTutorial(string strName)
    {
        if (_CheckTutorialList.Count <= 0 || m_CurrentTutorial != null)
            return false;
        
        fcTutorial TutorialManager = null;
        foreach (fcTutorial _TutorialManager in _CheckTutorialList)
        {
            if (strName == _TutorialManager.GetName())
            {
                // The break follows the removal at once, so the loop never continues over the
                // changed list.
                _CheckTutorialList.Remove(_TutorialManager);
                TutorialManager = _TutorialManager;
                break;
            }
        }
        if (TutorialManager == null)
            return false;

        m_CurrentTutorial = TutorialManager;
        // m_CurrentTutorial is set before CheckRun so the check can see it as current.
        if (TutorialManager.CheckRun(true) == true)
        {
            TutorialManager.SetRun(true);
            return true;
        }
        else
        {
            // The tutorial returns to the list only if m_CurrentTutorial is still set after
            // CheckRun; either way nothing is current afterwards.
            if (m_CurrentTutorial != null)
                _CheckTutorialList.Add(TutorialManager);
            m_CurrentTutorial = null;
        }

        return false;
    }

    /// <summary>
    /// Runs the checks about every 0.2 seconds: at 60 frames per second the delay of 0.2 falls
    /// below zero after about 13 frames, then is refilled.
    /// </summary>
    public void Update()
    {
        // 씬 읽어들인 다음에 튜토리얼 체크한다
        if (Application.loadedLevel < 2)
            return;

        // 딜레이
        _fDelayTime -= Time.deltaTime;
        if (_fDelayTime > 0f)
            return;
        ResetDelayTime();

        // 실행 중인 튜토리얼이 없으면
        if (m_CurrentTutorial == null)
        {
            // FindTutorial also starts the tutorial it picks, so a found tutorial is normally
            // running when the next branch is reached.
            if (FindTutorial() == false)
                return;
        }
        
        if (m_CurrentTutorial.m_bRun == true) // 실행중인 튜토리얼이 있는 경우
        {
            // A false result from the tutorial's Update means it is finished: the one-line chat is
            // shown again and the tutorial is stopped and dropped.
            if (m_CurrentTutorial.Update() == false)
            {
                // 튜토리얼 메시지공간 보이기
                fcUIManager.m_ChatUI.ShowMainOneLineChat(true, true);

                m_CurrentTutorial.SetRun(false); // 튜토리얼 종료
                m_CurrentTutorial = null;
            }
        }
        else // 튜토리얼이 검출된 경우
        {
            // A current tutorial that is not running is checked again; if it fails it is dropped,
            // and since selection took it out of _CheckTutorialList it is not retried.
            if (m_CurrentTutorial.CheckRun(false) == true)  // 실행 조건 체크
                m_CurrentTutorial.SetRun(true);             // 실행
            else
                m_CurrentTutorial = null;
        }
    }

    public void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
    {
        fcDebug.Log("ChangeScene - LoadedLevel(" + iLoadedLevel + ") SceneType(" + iSceneType + ") ScenePart(" + iPart + ")", "None");

        m_iLoadedLevel = iLoadedLevel;
        m_iSceneType = iSceneType;
        m_iScenePart = iPart;
        // The default argument of 0 makes the next Update check tutorials at once in the new
        // scene.
        SetDelayTime();

        // 튜토리얼 중이라면 씬변경을 알림
        if (m_CurrentTutorial != null && m_CurrentTutorial.m_bRun)
            m_CurrentTutorial.ChangeScene(iLoadedLevel, iSceneType, iPart);
    }
    /// <summary>
    /// Every click clears the input lock and focus first; the tutorial's ClickButton runs only if
    /// it is running, past step 0, and the click is either TutorialBtnOK or the button recorded in
    /// m_strCheckButtonName.
    /// </summary>
    public void ClickButton(string strButtonName)
    {
        fcDebug.Log("ClickButton (" + strButtonName + ")(" + DateTime.Now + ")", "None");
        fcSingleton<fcUIManager>.Instance.ClearOnlyUI(); // 다른 버튼 한번만 누를 수 있도록
        fcSingleton<fcUIManager>.Instance.CloseTutorialFocus();

        // 튜토리얼 중이라면
        if (m_CurrentTutorial != null && m_CurrentTutorial.m_bRun &&
            m_CurrentTutorial.m_iTutorialStep > 0)
        {
                // 팝업 OK 버튼 클릭되거나 설정된 버튼이 클릭되면
            if (strButtonName == "TutorialBtnOK" ||
                m_CurrentTutorial.m_strCheckButtonName == strButtonName)
            {
                m_CurrentTutorial.ClickButton();
            }
        }
    }

    // UIButton 튜토리얼 중 누를 수 있게
    public bool FocusTutorialButton(GameObject parentObj, string strButton1, string strButton2 = "", bool bEnable = true, bool bPressUp = false, bool bReverse = false, bool bDelayFocus = false)
    {
        // strButton1 is looked up under parentObj and, when strButton2 is given, strButton2 under
        // that result; false if either is not found.
        GameObject obj = fcSingleton<fcUIManager>.Instance.FindChild(parentObj, strButton1);
        if (obj == null)
            return false;

        if (strButton2 != string.Empty)
        {
            obj = fcSingleton<fcUIManager>.Instance.FindChild(obj, strButton2);
            if (obj == null)
                return false;
        }

        // bPressUp picks whether a click or a press-up component is attached to report the button.
        if (bPressUp == false)
            fcUIEventButtonClick.AddCompoent(obj);
        else
            fcUIEventButtonPressUP.AddCompoent(obj);
        // The focus marker is placed at the x and y of the button collider's bounds centre, unless
        // the focus is delayed.
        if(bDelayFocus==false)
            fcSingleton<fcUIManager>.Instance.ShowTutorialFocus(obj.transform.GetComponent<Collider>().bounds.center.x, obj.transform.GetComponent<Collider>().bounds.center.y, bReverse);
        if (bEnable)
            fcSingleton<fcUIManager>.Instance.EnableOnlyUI(obj, bDelayFocus, bReverse);

        return true;
    }

    // 실행 중인 튜토리얼이 없을경우
    // 강제로 튜토리얼 시작
    public void StartTutorial(int iTutorialIndex) 
    {
        // Maps a tutorial index to its tutorial and adds it if not completed or already listed;
        // listed no-op cases and any index not in the switch, such as 13, add nothing.
        switch (iTutorialIndex)
        {
        case 1: break;
        case 2: AddCheckTutorial(new fcTutorial_PrologueBattle(), true); break;
        case 3: AddCheckTutorial(new fcTutorial_SummonHonorHero(), true); break;
        case 4: AddCheckTutorial(new fcTutorial_SummonCaratHero(), true); break;
        case 5: AddCheckTutorial(new fcTutorial_NewSetDeck(), true); break;
        case 6: AddCheckTutorial(new fcTutorial_SecondStage(), true); break;
        case 7: break; //팝업 관련 튜토리얼은 클라이언 체크
        case 8: AddCheckTutorial(new fcTutorial_GiftStageBonus(), true); break;
        case 9: AddCheckTutorial(new fcTutorial_NewEquipItem(), true); break;

        case 10: AddCheckTutorial(new fcTutorial_FirstUserLevelUp(), true); break;
        case 11: break;

        case 12: AddCheckTutorial(new fcTutorial_CombineStep2(), true); break;
        case 14: AddCheckTutorial(new fcTutorial_OpenCommunity(), true); break;

        case 20: break;

        case 21: AddCheckTutorial(new fcTutorial_FirstAchievement(), true); break;
        case 22: AddCheckTutorial(new fcTutorial_FirstStageAllClear(), true); break;
        case 23: break;

        case 24: AddCheckTutorial(new fcTutorial_HeroManageLevelUp(), true); break;
        case 25: break;

        case 26: AddCheckTutorial(new fcTutorial_FirstWanted(), true); break;
        case 27: break;
        case 30: break;
        case 31: AddCheckTutorial(new fcTutorial_NewSetDeck2(), true); break;
        case 33: AddCheckTutorial(new fcTutorial_SummonFreeHero(), true); break;
        }
    }

    /// <summary>
    /// Linear search of pending tutorials by index, used by AddCheckTutorial.
    /// </summary>
    private bool _IsRegisterCheckTutorialList(int tutorialIndex)
    {
        foreach (fcTutorial tutorial in _CheckTutorialList)
        {
            if (tutorial.p_iTutorialIndex == tutorialIndex)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Forwarded only while the current tutorial is running.
    /// </summary>
    public void ClosedEffectNotifyMessage()
    {
        if (IsRun()) { m_CurrentTutorial.ClosedEffectNotifyMessage(); }
    }

    public void CloseMessageBox()
    {
        if (IsRun()) { m_CurrentTutorial.ClosedMessageBox(); }
    }
    
    /// <summary>
    /// True while the running tutorial has index 2.
    /// </summary>
    public bool IsPlayPrologueBattle { get { return (IsRun()) && (m_CurrentTutorial.p_iTutorialIndex == 2); } }
}
