/*
 * Drives the mission-selection scene. On wake it registers itself with the UI manager, looks up
 * two drag objects by name, binds each sub-panel component under its own game object, and adds a
 * start-button component. When the part changes, every panel and info popup is hidden first. The
 * part is then stored in m_iPart, and only the matching panel is shown and put on its first
 * sub-scene. Closing the scene closes or hides the panels in turn. Both _ChangeScene and
 * _CloseScene use the panel fields without null checks, so _Awake must have bound them first.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_SelectMission : fcUIScene
{
    private fcUIM_MissionPanel _MissionPanel = null;                      // 스테이지 선택 패널
    private fcUIM_Raid _RaidPanel = null;                                 // 레이드 선택 패널
    private fcUIM_PVP _PVPPanel = null;                                   // PVP 선택 패널
    private fcUIM_EventDungeonPanel _EventDungeonPanel = null;            // 이벤트 던전 선택 패널
    private fcUIM_StartMissionButtons _StartButtons = null;               // 출격, 전략 버튼
    private fcUIM_MissionInfoPanel _MissionInfoPanel = null;              // 미션정보 패널

    private fcUIM_MissionDropInfoPanel _MissionDropInfoPanel = null;      // 미션드랍정보 패널

    private fcUIM_SelectTimeAttackBuff _SelectTimeAttackBuff = null;      // 타임어택버프 선택 패널
    private fcUIM_NormalDungeon _NormalDungeonPanel = null;               // 노말 던전 선택 패널
    private fcUIM_DarkDungeon _DarkDungeonPanel = null;                   // 다크시공 선택 패널
    private fcUIM_DarkRaid _DarkRaidPanel = null;                         // 암흑광산 선택 패널

    /// <summary>
    /// Holds the last part passed to _ChangeScene. It is set before the switch, so a value that
    /// matches no case is still recorded while every panel stays hidden.
    /// </summary>
    public int m_iPart = 0;                                              // 현재 파트

    private GameObject _goDragDarkShopItemList = null;
    private GameObject _goDragNormalDungeonLastClearList = null;
    

    // Property ---------------------------------------------
    public fcUIM_MissionPanel p_MissionPanel { get { return _MissionPanel; } }
    public fcUIM_Raid p_RaidPanel { get { return _RaidPanel; } }
    public fcUIM_PVP p_PVPPanel { get { return _PVPPanel; } }
    /// <summary>
    /// True only when the PVP panel is bound and its game object is active in the hierarchy.
    /// Comparing against false gives the same result as reading activeInHierarchy directly.
    /// </summary>
    public bool p_IsActivePVP_Panel
    {
        get
        {
            bool bIsNoActive = false;
            return (_PVPPanel != null && _PVPPanel.gameObject.activeInHierarchy != bIsNoActive) ? true : false;
        }
    }
    public fcUIM_EventDungeonPanel p_EventDungeonPanel { get { return _EventDungeonPanel; } }
    public fcUIM_StartMissionButtons p_StartButtons { get { return _StartButtons; } }
    public fcUIM_MissionInfoPanel p_MissionInfoPanel { get { return _MissionInfoPanel; } }

    public fcUIM_MissionDropInfoPanel p_MissionDropInfoPanel { get { return _MissionDropInfoPanel; } }

    public fcUIM_SelectTimeAttackBuff p_SelectTimeAttackBuff { get { return _SelectTimeAttackBuff; } }
    public fcUIM_NormalDungeon p_NormalDungeonPanel { get { return _NormalDungeonPanel; } }
    public fcUIM_DarkDungeon p_DarkDungeonPanel { get { return _DarkDungeonPanel; } }
    public fcUIM_DarkRaid p_DarkRaidPanel { get { return _DarkRaidPanel; } }
    public GameObject p_goDragDarkShopItemList { get { return _goDragDarkShopItemList; } }
    public GameObject p_goDragNormalDungeonLastCleatList { get { return _goDragNormalDungeonLastClearList; } }
    // ------------------------------------------------------

    // Function ---------------------------------------------
    protected override void _Awake()
    {
        // Publishes this instance through fcUIManager.m_MissionUI, so other code can reach the
        // mission scene and its panels.
        fcUIManager.m_MissionUI = this;
        // GameObject.Find searches only active objects in the loaded scenes and returns null if
        // none has this name. These two fields may therefore be null when the objects are inactive
        // at wake time.
        _goDragDarkShopItemList = GameObject.Find("DragDarkShopItemList");
        _goDragNormalDungeonLastClearList = GameObject.Find("DragLastClearList");
        // Each FindComponent call fills its field by reference from a child found by name under
        // this game object. The later methods depend on all of these being set.
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_MissionPanel>(gameObject, "SelectMissionPanel", ref _MissionPanel, false);

        fcUIEventButtonClick.AddCompoent(gameObject, "Stage_1", false, null);
        // The start buttons are added as a new component rather than found, so this field does not
        // depend on any child object existing.
        _StartButtons = gameObject.AddComponent<fcUIM_StartMissionButtons>();
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Raid>(gameObject, "RaidPanel", ref _RaidPanel, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_PVP>(gameObject, "PVPPanel", ref _PVPPanel, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_EventDungeonPanel>(gameObject, "EventDungeonPanel", ref _EventDungeonPanel, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_MissionInfoPanel>(gameObject, "MissionInfoPanel", ref _MissionInfoPanel, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_MissionDropInfoPanel>(gameObject, "DropInfoPanel", ref _MissionDropInfoPanel, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_SelectTimeAttackBuff>(gameObject, "BuffSelectInfoPanel", ref _SelectTimeAttackBuff, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_NormalDungeon>(gameObject, "DungeonPanel", ref _NormalDungeonPanel, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_DarkDungeon>(gameObject, "DarkDungeonPanel", ref _DarkDungeonPanel, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_DarkRaid>(gameObject, "DarkRaidPanel", ref _DarkRaidPanel, false);
    }

    protected override void _ChangeScene(int iPart)
    {
        // All panels are hidden before one is chosen, so switching parts never leaves two panels
        // visible. The normal dungeon panel is hidden through its own Show method rather than
        // SetActive.
        fcSingleton<fcUIManager>.Instance.SetActive(_MissionPanel.gameObject, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_RaidPanel.gameObject, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_PVPPanel.gameObject, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_EventDungeonPanel.gameObject, false);
        _NormalDungeonPanel.Show(false);
        fcSingleton<fcUIManager>.Instance.SetActive(_DarkDungeonPanel.gameObject, false);

        // Both info popups are closed with zero arguments, so any popup left open from the
        // previous part does not carry over.
        _MissionInfoPanel.ShowInfo(false, 0, 0);                 // 미션정보 패널 닫기
        _MissionDropInfoPanel.ShowInfo(false,0, 0);

        _SelectTimeAttackBuff.ShowInfo(false);                   // 타임어택버프 선택 패널 닫기
        // Switches off the guild raid effect and its panel on the mission panel. Mission.Init runs
        // afterwards and starts from this hidden state.
        _MissionPanel.ShowGuildRaidEffect(false);                // 길드 레이드 스테이지 연출 Show/Hide
        _MissionPanel.p_scGuildRaid.Show(false);
        fcSingleton<fcUIManager>.Instance.SetActive(_DarkRaidPanel.gameObject, false);

        // UI 기억필
        m_iPart = iPart;

        // 처리
        switch ((fcE_SELECT_MISSION_PART)iPart)
        {
            // 스테이지 선택
            case fcE_SELECT_MISSION_PART.Mission:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_MissionPanel.gameObject, true);
                    _MissionPanel.Init(false);
                    break;
                }

            // PVP 선택
            case fcE_SELECT_MISSION_PART.PVP:
                {
                    // The PVP reward panel sends its packet before the PVP panel is activated and
                    // moved to its Reward sub-scene.
                    _PVPPanel.p_scRewardPanel.SendPacket(false);

                    fcSingleton<fcUIManager>.Instance.SetActive(_PVPPanel.gameObject, true);
                    _PVPPanel.ChangeScene((int)fcE_PVP_PART.Reward);
                    break;
                }

            // 레이드 선택
            case fcE_SELECT_MISSION_PART.Raid:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_RaidPanel.gameObject, true);
                    // The raid panel opens on its Reward sub-scene, as the PVP and dark raid
                    // panels do.
                    _RaidPanel.ChangeScene((int)fcE_RAID_PART.Reward);
                    break;
                }
            case fcE_SELECT_MISSION_PART.EventDungeon:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_EventDungeonPanel.gameObject, true);
                    _EventDungeonPanel.ChangeScene((int)fcE_EventDungeon_PART.List);
                    break;
                }
            case fcE_SELECT_MISSION_PART.NormalDungeon:
                {
                    // The normal dungeon panel is shown through Show(true) alone, with no
                    // ChangeScene call.
                    _NormalDungeonPanel.Show(true);
                    break;
                }

            case fcE_SELECT_MISSION_PART.DarkDungeon:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_DarkDungeonPanel.gameObject, true);
                    // The dark dungeon starts on its Battle sub-scene instead of a reward or list
                    // view.
                    _DarkDungeonPanel.ChangeScene((int)fcE_DarkDungeon_Part.Battle);
                    break;
                }
            case fcE_SELECT_MISSION_PART.DarkRaid:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_DarkRaidPanel.gameObject, true);
                    _DarkRaidPanel.ChangeScene((int)fcE_DARKRAID_PART.Reward);
                    break;
                }

        }

        // Runs after every branch, including an unmatched part, so the start-button notifications
        // are refreshed on each part change.
        if (_StartButtons != null)
        {
            _StartButtons.UpdateNotify();
        }
    }

    /// <summary>
    /// Closes the panels when the whole scene closes. Unlike _ChangeScene, it also hides the
    /// mission grade button list and calls CloseScene on the start buttons without a null check.
    /// </summary>
    protected override void _CloseScene()
    {
        // 패널들 Hide 처리
        _PVPPanel.CloseScene();
        _RaidPanel.CloseScene();        
        _EventDungeonPanel.CloseScene();
        // After its CloseScene call, the event dungeon panel is also hidden explicitly through
        // Show(false).
        _EventDungeonPanel.Show(false);
        _MissionInfoPanel.ShowInfo(false, 0, 0);                 // 미션정보 패널 닫기
        _MissionDropInfoPanel.ShowInfo(false, 0, 0);
        _SelectTimeAttackBuff.ShowInfo(false);                   // 타임어택버프 선택 패널 닫기
        _MissionPanel.ShowGuildRaidEffect(false);                // 길드 레이드 스테이지 연출 Show/Hide
        _MissionPanel.p_scGuildRaid.Show(false);
        _MissionPanel.ShowMissionGradeButonList(false);
        // The dark raid panel closes through its own CloseScene rather than being deactivated with
        // SetActive as in _ChangeScene.
        _DarkRaidPanel.CloseScene();       
        _StartButtons.CloseScene();
    }
    // ------------------------------------------------------
}
