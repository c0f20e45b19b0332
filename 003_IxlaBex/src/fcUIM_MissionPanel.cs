/*
 * Runs the mission map screen. It shows one planet (continent) at a time for the player's current
 * mission grade, along with its stage buttons, continent indicator dots, wanted-target marker,
 * guild-raid button and a grade/difficulty picker. SetupDataPlanetData builds a grade-by-continent
 * table of planet keys, and GetCurrentMissionKey reads that table using the current grade and
 * _iMissionPlanetStepIndex, so every redraw depends on that pair. Init, swipes in LateUpdate, and
 * arrow, dot and grade clicks in Event_Click all end in ChangeMissionPlanet or SetMissionData,
 * which rebuild the stage icons. While stage buttons are shown, Update polls guild-raid state
 * about once a second, and a coroutine plays the first-stage unlock animation when the UI manager
 * flags it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUIM_MissionPanel : MonoBehaviour
{
    /// <summary>
    /// StageClear writes this sprite name to a stage button's background when it is called with
    /// bOpen false, so every not-yet-open stage shows the same lock.
    /// </summary>
    public const string MISSION_STAGE_LOCK = "UI_Planet_Lock"; 
    /// <summary>
    /// The guild-boss button uses this sprite when no raid info exists for the shown planet or the
    /// raid is in its wait state.
    /// </summary>
    public const string MISSION_STAGE_HELL_LOCK = "UI_Planet_LockHell"; 
    /// <summary>
    /// Button scale for stage types accepted by fcDataType.IsFrozenNewContentMissionStageType.
    /// StageClear and CheckWantedInfo both choose between this and the small scale with that same
    /// test, so the wanted marker always matches the size of the stage icon it covers.
    /// </summary>
    public static readonly Vector3 MISSION_ICON_SCALE_BIG = new Vector3(1f, 1f, 1f);
    /// <summary>
    /// Scale used for every stage type that the frozen-content test rejects.
    /// </summary>
    public static readonly Vector3 MISSION_ICON_SCALE_SMALL = new Vector3(0.8f, 0.8f, 0.8f);
    /// <summary>
    /// Sprite names for open, uncleared stages, indexed by (int)fcE_MISSION_STAGE_TYPE in
    /// StageClear. The seven entries must line up with the enum values, and a type value of 7 or
    /// more would index past the end.
    /// </summary>
    public static readonly string[] MISSION_ICON_SPRITE_NAME = new string[] 
        { 
            "UI_Planet_NormalMonster", "UI_Planet_NamedMonster", "UI_Planet_NormalMonster", "UI_Planet_BossMonster", 
            "UI_Planet_ItemDrop", "UI_Planet_HeroDropEx", "UI_Planet_RandomDrop"
        };
    /// <summary>
    /// Indexed the same way as MISSION_ICON_SPRITE_NAME but used once a stage is cleared. Where an
    /// entry equals its counterpart in the other array, that stage type looks the same before and
    /// after clearing.
    /// </summary>
    public static readonly string[] CLEAR_MISSION_ICON_SPRITE_NAME = new string[] 
        {
            "UI_Planet_NormalClear", "UI_Planet_NamedClear", "UI_Planet_NormalMonster", "UI_Planet_BossClear", 
            "UI_Planet_ItemDrop", "UI_Planet_HeroDropEx", "UI_Planet_RandomDrop"
        };
    #region [CONST VALUE]
    /// <summary>
    /// Child object names that Event_Click compares against the strGoName it receives. Renaming a
    /// child in the prefab without changing these strings disconnects its handler without any
    /// error.
    /// </summary>
    private const string _HomeButton = "HomeButton";
    private const string _strMainBtnGuild = "GuildButton";
    /// <summary>
    /// Base name of the grade button. Awake and Event_Click also append a digit to it (Btn_Class0,
    /// Btn_Class1, ...) to address the per-grade buttons in the drop-down, so the plain name and
    /// the numbered names must not collide.
    /// </summary>
    private const string _strMissionGrade = "Btn_Class";
    private const string _strStage_GuildBoss = "Stage_GuildBoss";
    private const string _strGuardianGuild = "GuardianGuild";
    private const string _strStageReward = "StageReward";
    /// <summary>
    /// Scroll arrows inside the grade drop-down that page _iDifficultyLevel down or up, wrapping at
    /// both ends.
    /// </summary>
    private const string _strMissionGradeListScrollLeft = "LeftButton";
    private const string _strMissionGradeListScrollRight = "RightButton";
    #endregion

    #region [PRIVATE MEMBER VARIABLES]
    /// <summary>
    /// One stage button per stage slot, found in Awake as Stage_1, Stage_2, and so on. Index i is
    /// stage i+1, matching the 1-based stage numbers used by the wanted and event data.
    /// </summary>
    private UIButton[] _StageList = new UIButton[fcDataInfoPlanet.MISSION_STAGE_COUNT]; 
    /// <summary>
    /// Screen position where the current press or touch began. LateUpdate compares it with the
    /// release position to decide whether a swipe happened and in which direction.
    /// </summary>
    private Vector3 _vTouchPos1 = Vector3.zero;
    private GameObject _goMissionGradeListBG = null;
    private UILabel _scMissionGradeListLabel = null;
    private GameObject _goMissionGradeListScrollLeft = null;
    private GameObject _goMissionGradeListScrollRight = null;
    /// <summary>
    /// One button per grade slot within a difficulty page. Button i stands for grade i +
    /// _iDifficultyLevel * Count, so the same buttons are relabelled whenever the page changes.
    /// </summary>
    private GameObject[] _goMissionGradeList = new GameObject[(int)fcE_INDEX_PLANET_DIFFICULTY_LEVEL.Count];
    #endregion

    #region [PUBLIC MEMBER VARIABLES]
    /// <summary>
    /// Number of continents that have a planet key for the current grade, as computed by
    /// SetupDataPlanetData. It bounds _iMissionPlanetStepIndex in Init and in
    /// GetLastAblePlanetIndexByCurrentGrade.
    /// </summary>
    public int p_ableContinentCount
    {
        get { return _ableContinentCountArray[(int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade]; }
    }
    public int p_iMissionPlanetStepIndex
    {
        get { return _iMissionPlanetStepIndex; }
    }
    /// <summary>
    /// Whether swiping and the left/right arrows are allowed. This is true when at least one planet
    /// is cleared and the current grade has more than one continent, or when the current grade is
    /// below the highest cleared grade, in which case every continent of that grade is open.
    /// </summary>
    public bool p_bDragMove
    {
        get { return (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanetCount > 0 && fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet > 0 && p_ableContinentCount > 1) || ((int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade < (int)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade); }
    }
    public bool p_IsActiveMissionGradePanel
    {
        get { return (_goMissionGradePanel != null && _goMissionGradePanel.activeInHierarchy); }
    }
    public fcEffectObject p_scEffect
    {
        get { return _scEffect; }
    }
    public bool p_IsActiveGuildRaidPanel
    {
        get
        {
            bool bIsActive = true;
            return (p_scGuildRaid != null && p_scGuildRaid.gameObject.activeInHierarchy == bIsActive);
        }
    }
    /// <summary>
    /// SetMissionData sets this flag. Event_Click passes it to the stage reward message, so the
    /// reward view knows whether the shown planet counts as cleared.
    /// </summary>
    public bool p_bClearedPlanet
    {
        get { return _bClearedPlanet; }
    }
    /// <summary>
    /// Number of stages cleared on the shown planet for the current grade, which is also the index
    /// of the next stage to play. Update and SetMissionData use it to place the focus marker and to
    /// choose clear, open or locked icons.
    /// </summary>
    public int p_iClearedStageStep
    {
        get { return fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.GetClearedStageStep(fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade, _iMissionPlanetStepIndex);}
    }
    /// <summary>
    /// True once the cleared step reaches 10 or more. It switches the reward button to the reset
    /// sprite, hides the focus marker, and makes a click on that button offer a mission reset
    /// instead of rewards.
    /// </summary>
    public bool p_bAllStageCleared
    {
        get { return (10 <= p_iClearedStageStep); }
    }
    /// <summary>
    /// True while PlayStageOpenAnimation runs. Update keeps the stage focus marker hidden during
    /// that time so it does not sit on the animating button.
    /// </summary>
    public bool p_isRunStageOpenAnimation
    {
        get { return _isRunStageOpenAnimation; }
    }
    #endregion

    #region [PRIVATE MEMBER VARIABLES]
    /// <summary>
    /// Continent column of the shown planet within _normalMissionPlanetKeyArray. Navigation wraps
    /// it between 0 and GetLastAblePlanetIndexByCurrentGrade, and it also indexes _MissionList and
    /// m_dtUpdateTime.
    /// </summary>
    private int _iMissionPlanetStepIndex = 0;
    /// <summary>
    /// Page of the grade drop-down. Each page shows Count grades, starting at grade
    /// _iDifficultyLevel * Count.
    /// </summary>
    private int _iDifficultyLevel = 0;
    private UILabel _scMissionPlanetName = null;
    private UISprite _scNameBG = null;
    private GameObject _goCenterPos = null;
    private GameObject _goFrontPlanet = null;
    private GameObject _goBackPlanet = null;
    private GameObject _goRightButton = null;
    private GameObject _goLeftButton = null;
    private GameObject _goBar = null;
    private GameObject _goGuildBtn = null;
    private GameObject _goStage_GuildBoss = null;
    private UISprite _spStage_GuildBoss = null;
    private UIButton _btStage_GuildBoss = null;
    /// <summary>
    /// Raid info of the shown planet, refreshed by SetGuildRaidInfo and set to null when the stage
    /// buttons hide or the raid feature is unavailable.
    /// </summary>
    private fcGuildRaidInfo _guildRaidInfo = null;
    private GameObject _goStageRewardButton = null;
    private UISprite _spStageRewardButton = null;
    private UIButton _btStageRewardButton = null;
    /// <summary>
    /// Continent indicator dots MB_1, MB_2, and so on, rebuilt by SetupDataPlanetData.
    /// SetMissionData enables them up to the last open continent, and UpdateButtons marks the
    /// current one with Circle_On.
    /// </summary>
    UISprite[] _MissionList;
    /// <summary>
    /// Set on press, and cleared on release or whenever a popup blocks input. A release therefore
    /// only counts as a swipe when its press was seen while dragging was allowed.
    /// </summary>
    private bool _EnableDrag = false;
    /// <summary>
    /// Time of the last guild-raid rank request, per grade and continent. Event_Click asks the
    /// server again only when more than 60 seconds have passed or no rank info is cached for that
    /// planet.
    /// </summary>
    public System.DateTime[][] m_dtUpdateTime = new System.DateTime[fcDataInfoPlanet.MISSION_LEVEL_COUNT][];
    private GameObject _goWantedInfo = null;
    private GameObject _goWantedIcon = null;
    private GameObject _goWantedIconInst = null;
    private UILabel _scWantedTime = null;
    /// <summary>
    /// Time of the last message refresh request sent from the home button, which limits those
    /// requests to one every five seconds.
    /// </summary>
    private System.DateTime _dtRefreshTime;
    private GameObject _goMissionGrade = null;
    private GameObject _goMissionGradePanel = null;
    private fcEffectObject _scEffect = null;
    private UILabel _scGuardianGuildDesc = null;
    private UISprite _spGuardianGuild = null;
    public fcUIM_Guild_Raid p_scGuildRaid = null;
    /// <summary>
    /// Blocks repeated guardian-guild clicks until UpdateButtons clears the flag on the next planet
    /// change or Init.
    /// </summary>
    private bool _bPushedGuardianGuildButton = false;
    private BoxCollider _scGuardianGuildBox = null;
    /// <summary>
    /// Seconds accumulated toward the next guild-raid refresh. Starting at 1 makes the first shown
    /// frame refresh at once instead of waiting a full second.
    /// </summary>
    private float _fGuildRaidInfoUpdateTime = 1f;
    /// <summary>
    /// Whether the raid alarm effect should be shown. SetGuildRaidInfo sets it from the raid state,
    /// and recreates or removes the effect whenever the object's existence and this flag disagree.
    /// </summary>
    private bool _bShowGuildRaidEffect = false;
    private fcEffectObject _scGuildRaidEffect = null;
    /// <summary>
    /// Data of the planet last loaded by SetMissionData. Its stage type list drives stage icons,
    /// the wanted marker scale and the open animation, so those all reflect the planet loaded by
    /// SetMissionData.
    /// </summary>
    private fcDataInfoPlanet _dataInfoPlanet = null;
    private bool _bClearedPlanet = false;
    /// <summary>
    /// True while stage buttons are shown. Update does nothing otherwise, which also pauses raid
    /// polling during the fade of a planet change.
    /// </summary>
    private bool _bShow = false;
    private GameObject _goContents = null;
    private GameObject _goStageFocus = null;
    /// <summary>
    /// For each grade row, one more than the highest continent column that received a planet key.
    /// For example, a key in column 3 makes the count at least 4.
    /// </summary>
    private int[] _ableContinentCountArray = new int[fcDataInfoPlanet.MISSION_LEVEL_COUNT];
    /// <summary>
    /// Planet key per [grade row][continent column], with 0 where no planet exists. Row r holds the
    /// planet reached by following m_iNextGradeKey r times from a normal-grade planet, and
    /// GetCurrentMissionKey reads it with the grade value as the row.
    /// </summary>
    private int[][] _normalMissionPlanetKeyArray = new int[fcDataInfoPlanet.MISSION_LEVEL_COUNT][];
    private bool _isRunStageOpenAnimation = false;
    #endregion

    //===============================================================================
    void Awake()
    {
        // Mission Name
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Name", ref _scMissionPlanetName, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "NameBG", ref _scNameBG, false);

        // Loaded Planet Spawn Position
        _goCenterPos = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "SpawnPos");

        // Scroll Button
        GameObject goLeftUI = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "LeftUI");
        // The right arrow is looked up under LeftUI and the left arrow under RightUI. The goLeftUI
        // variable is reused as a scratch reference for several later lookups, including the home
        // and guardian-guild buttons.
        _goRightButton = fcSingleton<fcUIManager>.Instance.FindChild(goLeftUI, "RightButton");

        goLeftUI = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "RightUI");
        _goLeftButton = fcSingleton<fcUIManager>.Instance.FindChild(goLeftUI, "LeftButton");

        // Missions
        _goBar = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Bar");

        // Menu Button
        goLeftUI = fcUIEventButtonClick.AddCompoent(this.gameObject, _HomeButton, true, null);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goLeftUI, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mission_Home"));

        _goGuildBtn = fcUIEventButtonClick.AddCompoent(this.gameObject, _strMainBtnGuild, true, null);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goGuildBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_Guild"));
        // The guild button is active only when the player's content level has guilds unlocked.
        // OnEnable then tints it according to community access.
        fcSingleton<fcUIManager>.Instance.SetActive(_goGuildBtn, fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bGuild);

        // 스테이지 버튼
        for (int iIndex = 0; iIndex < fcDataInfoPlanet.MISSION_STAGE_COUNT; iIndex++)
            fcSingleton<fcUIManager>.Instance.FindComponent<UIButton>(this.gameObject, "Stage_" + (iIndex + 1).ToString(), ref _StageList[iIndex], false);
		
		// The tutorial focus prefab is reused as a marker over the next stage to play. It starts
		// hidden, and StageClear and Update later reparent it under a stage button's background.
		GameObject goSTAGE_FOCUS = fcSingleton<fcResourceManager>.Instance.LoadPrefab("UI_TutorialFocus");
		if (goSTAGE_FOCUS)
		{
			_goStageFocus = Instantiate(goSTAGE_FOCUS, new Vector3(-3f, 3f, 0f), Quaternion.identity) as GameObject;
			_goStageFocus.name = "StageFocus";
			_goStageFocus.transform.localScale = new Vector3(1f, 1f, 1f);
			_goStageFocus.GetComponent<UIPanel>().depth = 1;
			_goStageFocus.SetActive(false);	
		}

		// 길드 레이드 
		_goStage_GuildBoss = fcUIEventButtonClick.AddCompoent(this.gameObject, _strStage_GuildBoss, true, null);
        _btStage_GuildBoss = _goStage_GuildBoss.GetComponent<UIButton>();
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_goStage_GuildBoss, "Background", ref _spStage_GuildBoss, false);
		// Any UIButtonScale on the guild-boss button is removed. SetGuildRaidInfo sets this
		// object's localScale directly for each raid state (1.2 while a raid runs, 1 otherwise).
		UIButtonScale scButtonScale = _btStage_GuildBoss.GetComponent<UIButtonScale>();
		if (scButtonScale != null)
			GameObject.Destroy(scButtonScale);
		goLeftUI = fcUIEventButtonClick.AddCompoent(this.gameObject, _strGuardianGuild, true, null);
		// SetGuildRaidInfo toggles this collider, so the guardian-guild button only takes clicks
		// while the raid is in its end state.
		_scGuardianGuildBox = goLeftUI.GetComponent<BoxCollider>();

        // 스테이지 보상
		_goStageRewardButton = fcUIEventButtonClick.AddCompoent(this.gameObject, _strStageReward, true, null);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_goStageRewardButton, "Background", ref _spStageRewardButton, false);
        _btStageRewardButton = _goStageRewardButton.GetComponent<UIButton>();

		// 현상금
		_goWantedInfo = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, fcUIM_StartMissionButtons.m_WantedInfo);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goWantedInfo, "Label_Name", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Wanted"));
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goWantedInfo, "Label_Time", ref _scWantedTime, false);
		_goWantedIcon = fcSingleton<fcUIManager>.Instance.FindChild(_goWantedInfo, "IconPosition");
        _goMissionGrade = fcUIEventButtonClick.AddCompoent(this.gameObject, _strMissionGrade, true, null);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goMissionGrade, fcSingleton<fcGameText>.Instance.GetText("UI_LABEL_MISSONGRADE"));
        // With tweenTarget cleared, the grade button's UIButton no longer tints any child on hover
        // or press.
        _goMissionGrade.GetComponent<UIButton>().tweenTarget = null;
        _goMissionGradePanel = fcUIEventButtonClick.AddCompoent(this.gameObject, "DropDownMenu", true, null);
        if (_goMissionGradePanel != null)
        {
            // Only the two scroll arrows pass this.gameObject as the last argument; every other
            // button registered in Awake passes null.
            _goMissionGradeListScrollLeft = fcUIEventButtonClick.AddCompoent(_goMissionGradePanel, _strMissionGradeListScrollLeft, true, this.gameObject);
            _goMissionGradeListScrollRight = fcUIEventButtonClick.AddCompoent(_goMissionGradePanel, _strMissionGradeListScrollRight, true, this.gameObject);
            
            // Creates one hidden button per grade slot and gives it a provisional label.
            // _UpdateEnableMissionButtons later shows the buttons and sets their icons and labels
            // for the current page.
            for (int iIndex = 0; iIndex < (int)fcE_INDEX_PLANET_DIFFICULTY_LEVEL.Count; ++iIndex)
            {
                string strLabel = _strMissionGrade + iIndex.ToString(); 
                _goMissionGradeList[iIndex] = fcUIEventButtonClick.AddCompoent(this.gameObject, strLabel, true, null);
                SetMissionGradeButtontext(_goMissionGradeList[iIndex], ("UI_LABEL_MISSONGRADE_" + iIndex.ToString()));
                fcSingleton<fcUIManager>.Instance.SetActive(_goMissionGradeList[iIndex], false);
            }

            _goMissionGradeListBG = fcSingleton<fcUIManager>.Instance.FindChild(_goMissionGradePanel, "DifficultyLabelBG");
            fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goMissionGradePanel, "DifficultyLabel", ref _scMissionGradeListLabel, false);
            fcSingleton<fcUIManager>.Instance.SetActive(_goMissionGradeListBG, false);
            fcSingleton<fcUIManager>.Instance.SetActive(_scMissionGradeListLabel.gameObject, false);
            // The drop-down starts hidden until ShowMissionGradeButonList opens it. The difficulty
            // label and its background are hidden too, until _UpdateDifficultyPanel decides
            // whether more than one page exists.
            fcSingleton<fcUIManager>.Instance.SetActive(_goMissionGradePanel, false);
        }

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Label_GuardianGuildDesc", ref _scGuardianGuildDesc, false);
        _scGuardianGuildDesc.enabled = false;
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "Icon_GuardianGuild", ref _spGuardianGuild, false);
		_spGuardianGuild.enabled = false;

        // Stamps every raid-rank timestamp 60 seconds in the past. A guild-boss click any time
        // after Awake then already falls outside the 60-second window and sends a request.
        for (int iIndex = 0; iIndex < fcDataInfoPlanet.MISSION_LEVEL_COUNT; ++iIndex)
        {
            m_dtUpdateTime[iIndex] = new System.DateTime[fcDataInfoPlanet.MISSION_CONTINENT_COUNT];

            for (int i = 0; i < fcDataInfoPlanet.MISSION_CONTINENT_COUNT; ++i)
                m_dtUpdateTime[iIndex][i] = System.DateTime.Now.AddSeconds(-60);
        }

        _goContents = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Contents");
    }

    //===============================================================================
    void Update()
    {
        // Nothing runs while the stage buttons are hidden, for example during the fade started by
        // ChangeMissionPlanet.
        if (!_bShow)
            return;

        //길드 레이드 정보 갱신
        _fGuildRaidInfoUpdateTime += Time.fixedDeltaTime;
        if( 1f <= _fGuildRaidInfoUpdateTime )
        {
            _fGuildRaidInfoUpdateTime = 0f;
            SetGuildRaidInfo();
        }
		
		if (_goStageFocus)
		{
            // The focus marker stays hidden during tutorials, once all stages are cleared, and
            // while the open animation runs.
            if (fcSingleton<fcTutorialManager>.Instance.IsRun() || p_bAllStageCleared || _isRunStageOpenAnimation)
            {
                if (_goStageFocus.activeInHierarchy)
                    _goStageFocus.SetActive(false);
            }
			else if (_goStageFocus.activeInHierarchy == false)
            {
                _goStageFocus.SetActive(true);

                // When shown again, the marker moves under the Background of the button at
                // p_iClearedStageStep, which is the first uncleared stage. For example, with 3
                // stages cleared it sits on _StageList[3], which is Stage_4.
                fcSingleton<fcUIManager>.Instance.ChangeParent(_goStageFocus, fcSingleton<fcUIManager>.Instance.FindChild(_StageList[p_iClearedStageStep].gameObject, "Background"), true);
            }
		}
    }

    //===============================================================================
    private void SetMissionGradeButtontext(GameObject go, string strLabel)
    {
        // An empty key blanks the label instead of looking up text, which is how locked grade
        // buttons lose their names. In either case the label is rescaled to the UI_HEROLIST_ALIGN
        // font size.
        UILabel lb = go.GetComponentInChildren<UILabel>();
        if (lb != null)
        {
            if (strLabel == string.Empty)
                lb.text = string.Empty;
            else
                lb.text = fcSingleton<fcGameText>.Instance.GetText(strLabel);
            lb.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROLIST_ALIGN, lb.transform.localScale);
        }
    }

    //===============================================================================
    public void ShowMissionGradeButonList(bool bShow)
    {
        // Opens or closes the grade drop-down as a popup, passing _goContents only when closing.
        // It then refreshes the difficulty page and which grade buttons can be pressed, so the
        // panel always reflects the current page and progress.
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goMissionGradePanel, bShow, true, (bShow) ? null : _goContents);
        _UpdateDifficultyPanel();

        _UpdateEnableMissionButtons();
    }

    //===============================================================================
    private void SetupDataPlanetData()
    {
        // Clears both tables first so a rebuild never keeps counts or keys from an earlier call.
        // Each row array is allocated only the first time and is reused afterwards.
        for ( int iPlanetLevelIndex = 0; iPlanetLevelIndex < (int)fcDataInfoPlanet.MISSION_LEVEL_COUNT; ++iPlanetLevelIndex )
        {
            _ableContinentCountArray[ iPlanetLevelIndex ] = 0;
            
            if ( _normalMissionPlanetKeyArray[ iPlanetLevelIndex ] == null )
                _normalMissionPlanetKeyArray[ iPlanetLevelIndex ] = new int[fcDataInfoPlanet.MISSION_CONTINENT_COUNT];
            
            for ( int iContinentIndex = 0; iContinentIndex < (int)fcDataInfoPlanet.MISSION_CONTINENT_COUNT; ++iContinentIndex )
                _normalMissionPlanetKeyArray[ iPlanetLevelIndex ][ iContinentIndex ] = 0;
        }

        // Marks a grade row closed once it receives a planet that has no next planet key. Planets
        // visited after that get key 0 in that row and no longer raise its continent count.
        bool[] bIsEndingPlanetAccess = new bool[fcDataInfoPlanet.MISSION_LEVEL_COUNT];
        // Walks all planet data in the order the data manager's dictionary yields it. Only
        // normal-mode planets of the normal grade with a continent index above 0 start a chain.
        foreach ( fcDataInfoBase dataInfo in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.Planet].Values)
        {
            fcDataInfoPlanet dataInfoPlanet = (fcDataInfoPlanet)dataInfo;
            if ( dataInfoPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal && dataInfoPlanet.m_eMissionGrade == fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL && 0 < dataInfoPlanet.m_iContinentIndex )
            {
                // Continent indexes in data are 1-based, so the column is index - 1. For example,
                // continent 3 fills column 2 and raises that row's count to at least 3.
                int iCalcedIndex = dataInfoPlanet.m_iContinentIndex - 1;
                fcDataInfoPlanet dataInfoTempPlanet = dataInfoPlanet;
                
                // 최상단의 플래닛 key 찾기.
                for ( int iPlanetLevelIndex = 0; iPlanetLevelIndex < (int)fcDataInfoPlanet.MISSION_LEVEL_COUNT; ++iPlanetLevelIndex )
                {
                    if ( bIsEndingPlanetAccess[ iPlanetLevelIndex ] )
                    {
                        _normalMissionPlanetKeyArray[ iPlanetLevelIndex ][ iCalcedIndex ] = 0;
                    }
                    else
                    {
                        if ( _ableContinentCountArray[ iPlanetLevelIndex ] <= iCalcedIndex )
                            _ableContinentCountArray[ iPlanetLevelIndex ] = iCalcedIndex + 1;
                        _normalMissionPlanetKeyArray[ iPlanetLevelIndex ][ iCalcedIndex ] = dataInfoTempPlanet.m_iKey;
                        
                        // A planet without a next planet key is the last reachable continent for
                        // that grade row.
                        if ( dataInfoTempPlanet.m_iNextPlanetKey == 0 )
                            bIsEndingPlanetAccess[ iPlanetLevelIndex ] = true;
                    }
                    
                    dataInfoTempPlanet = ( 0 < dataInfoTempPlanet.m_iNextGradeKey ) ? fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(dataInfoTempPlanet.m_iNextGradeKey, fcE_DATAINFO_TYPE.Planet) : null;
                    if ( dataInfoTempPlanet == null )
                        break;
                }
            }
        }

        // Dots from a previous build are disabled before the array is replaced, so dots the new
        // build does not use stay hidden.
        if ( _MissionList != null )
        {
            foreach ( UISprite scOldMission in _MissionList )
            {
                if ( scOldMission != null )
                    scOldMission.enabled = false;
            }
            _MissionList = null;
        }

        _MissionList = new UISprite[fcDataInfoPlanet.MISSION_CONTINENT_COUNT];
        UISprite scMission = null;
        // Looks up the dots by name, MB_1 to MB_n. An entry stays null when no such child exists.
        for ( int iContinentIndex = 0; iContinentIndex < (int)fcDataInfoPlanet.MISSION_CONTINENT_COUNT; ++iContinentIndex )
        {
            scMission = null;
            fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "MB_" + (iContinentIndex + 1).ToString(), ref scMission, false);
            _MissionList[ iContinentIndex ] = scMission;
        }
    }

    //===============================================================================
    public void Init(bool bCallPlanetMove = false)
    {
        // Rebuilds the planet table first, because every key, count and index below is read from
        // it.
        SetupDataPlanetData();
        
        // With bCallPlanetMove, the current planet is first reset to the planet of the last
        // cleared mission for the current grade, and the continent index is then derived from it.
        if ( bCallPlanetMove )
            fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey( fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanetMission, fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade);
        
        // The continent column comes from where the current planet key sits in the table, or from
        // the cleared planet count when the key is absent. The difficulty page is the planet's own
        // page, capped by the highest unlocked page.
        _iMissionPlanetStepIndex = GetPlanetCountByPlanetKey(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet);
        _iDifficultyLevel = Mathf.Min(GetPlanetDifficultyLevel(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet), GetMaxDifficultyLevel());
        // Clamps the index to the last continent of the current grade. For example, index 5 with 4
        // continents becomes 3.
        if( p_ableContinentCount - 1 < _iMissionPlanetStepIndex )
        {
            _iMissionPlanetStepIndex = p_ableContinentCount - 1;
        }

        SetMissionData();

        // Takes the current pointer position as the swipe start.
        _vTouchPos1 = Input.mousePosition;

        UpdateButtons();
        
        fcSingleton<fcUIManager>.Instance.SetActive( _goRightButton, p_bDragMove );
        fcSingleton<fcUIManager>.Instance.SetActive( _goLeftButton, p_bDragMove );

        // The old front planet is destroyed before a new one is built for the current key, so only
        // one front texture exists.
        if ( _goFrontPlanet != null )
            Destroy( _goFrontPlanet );
        CreateMissionPlanet( ref _goFrontPlanet, GetCurrentMissionKey());

        GameObject goHeroButton = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "HeroButton");
        int iNotifyData = fcSingleton<fcPlayerInfo>.Instance.p_iUINotify;
        
        // Notify badges come from bit flags in p_iUINotify. The guild badge shows when either the
        // Guild or the GuildRequest flag is set.
        fcSingleton<fcUIManager>.Instance.ShowSpriteUI(goHeroButton, "Notify", (iNotifyData & (int)fcE_NOTIFYUI.Hero) > 0, string.Empty);
        fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goGuildBtn, "Notify", ((iNotifyData & (int)fcE_NOTIFYUI.Guild) > 0 || (iNotifyData & (int)fcE_NOTIFYUI.GuildRequest) > 0), string.Empty);

        // The new-space tutorial box is shown only when the UI manager flag is set and the player
        // is in Planet1. The flag is cleared first, so the box appears once.
        if (fcSingleton<fcUIManager>.Instance.m_bFirstInNewContinent && fcSingleton<fcPlayerInfo>.Instance.m_eCurSpace == fcE_SPACE.Planet1)
        {
            fcSingleton<fcUIManager>.Instance.m_bFirstInNewContinent = false;
            fcSingleton<fcUIManager>.Instance.ShowTutorialBox( fcSingleton<fcGameText>.Instance.GetText("Tutorial_NewSpace"), true, null, true, null, null, fcE_Scenario_Image_Align.Right);  
        }

        _UpdateEnableMissionButtons();
        _UpdateDifficultyPanel();     

        // Run stage open animation

        if (fcSingleton<fcUIManager>.Instance.p_isEnableStageOpenAnimation)
        {
            // The flag is consumed before the coroutine starts, so a later Init does not replay
            // the animation.
            fcSingleton<fcUIManager>.Instance.p_isEnableStageOpenAnimation = false;
            StartCoroutine(PlayStageOpenAnimation());
        }
    }

    /// <summary>
    /// Plays the unlock animation on the first stage button. It polls every half second until no
    /// message box or notify effect is pending, lifts the button into a temporary popup panel,
    /// shows it locked, plays fcStageOpenIconAction on its background, and returns it, open, to its
    /// old parent and position. UICamera input is off from the end of that wait until the sequence
    /// finishes.
    /// </summary>
    private IEnumerator PlayStageOpenAnimation()
    {
        _isRunStageOpenAnimation = true;

        while (true)
        {
            if (!fcSingleton<fcUIManager>.Instance.p_bShowMessageBox &&
                !fcSingleton<fcUIManager>.Instance.p_bShowEffectNofityMessage &&
                !fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.p_IsNotifyList)
                break;

            yield return new WaitForSeconds(0.5f);
        }

        UICamera.useInput = false;
        fcE_MISSION_STAGE_TYPE stageType = _dataInfoPlanet.m_eStageTypeList[0];
        // Shows stage 1 locked first, so the animation starts from the lock sprite.
        StageClear(stageType, 0, false, false);

        GameObject goTarget = _StageList[0].gameObject;
        GameObject goParent = goTarget.transform.parent.gameObject;
        // Position and scale are saved before the popup reparenting. The position is restored at
        // the end, and the scale becomes fcScreenRateSize's original size.
        Vector3 localPostion = goTarget.transform.localPosition;
        Vector3 localScale = goTarget.transform.localScale;

        fcSingleton<fcUIManager>.Instance.ShowPopupUI(goTarget, true, true, fcSingleton<fcUIManager>.Instance.GetTempUIPanel());

        fcScreenRateSize scScreenRateSize = goTarget.AddComponent<fcScreenRateSize>();
        scScreenRateSize.p_vOrgSize = localScale;

        // The button and its hover-scale component are disabled so they cannot react or rescale
        // the button while the effect plays.
        goTarget.GetComponent<UIButton>().enabled = false;
        goTarget.GetComponent<UIButtonScale>().enabled = false;

        yield return new WaitForSeconds(1f);

        fcStageOpenIconAction stageOpenAnim = fcSingleton<fcUIManager>.Instance.FindChild(goTarget, "Background").AddComponent<fcStageOpenIconAction>();
        stageOpenAnim.SetPlayAction(stageType, false);

        // Checks once per frame until the icon action reports it has finished.
        while (stageOpenAnim.isRunAnimation)
            yield return new WaitForEndOfFrame();

        yield return new WaitForSeconds(1f);

        // Stops the resize helper before destroying it.
        scScreenRateSize.p_StopResize = true;
        DestroyObject(scScreenRateSize);

        fcSingleton<fcUIManager>.Instance.ShowPopupUI(goTarget, true, false, goParent);
        // Reparents the button back and gives it its open, uncleared sprite. StageClear also moves
        // the focus marker onto it.
        StageClear(stageType, 0, false, true);
        goTarget.transform.localPosition = localPostion;

        _isRunStageOpenAnimation = false;
        goTarget.GetComponent<UIButton>().enabled = true;
        goTarget.GetComponent<UIButtonScale>().enabled = true;
        UICamera.useInput = true;
    }

    //===============================================================================
	void OnEnable()
    {
		// A press started before the panel was re-enabled never counts as a swipe.
		_EnableDrag = false;
        fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goGuildBtn, fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu);
    }

    //===============================================================================
    void OnDisable()
    {
        // Disabling the panel tears down the planet textures and the raid effect through Clear.
        Clear();
    }

    //===============================================================================
    public void Clear()
    {
        // Destroys both planet textures and the raid effect, then turns off the full-screen panel
        // and restores the default LUT texture in slot 2, the same slot CreateMissionPlanet
        // writes.
        if (_goFrontPlanet != null)
            Destroy(_goFrontPlanet);
        if (_goBackPlanet != null)
            Destroy(_goBackPlanet);

        if (_scGuildRaidEffect != null)
            Destroy(_scGuildRaidEffect.gameObject);

        fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanel(false, null);

        fcSingleton<fcUIManager>.Instance.SetFullScreenBGLutTexture(2, fcSingleton<fcDataManager>.Instance.DEFAULT_LUT_TEXTURE_NAME);
    }

    //===============================================================================
    private void CreateMissionPlanet(ref GameObject go, int iKey)
    {
        // Loads the planet texture named in its data, builds it as a full-screen transparent
        // texture under the spawn point, applies the planet's LUT texture, updates the name label,
        // and records iKey as the player's current planet. An unknown key only logs an error and
        // leaves go unchanged.
        fcDataInfoPlanet dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(iKey, fcE_DATAINFO_TYPE.Planet);
        if (dataInfo != null)
        {
            fcSingleton<fcUIManager>.Instance.SetFullScreenBGLutTexture(2, fcSingleton<fcDataManager>.Instance.GetPlanetLutTextureName(dataInfo));

            Texture2D t = fcSingleton<fcResourceManager>.Instance.Load(dataInfo.m_strResName, typeof(Texture2D)) as Texture2D;
            go = fcSingleton<fcUIManager>.Instance.CreateTextureTransparent( _goCenterPos, t);
            go.AddComponent<fcScreenSizePanel>();
            fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanel(true, go);
            go.transform.localPosition = new Vector3(0f, 0f, 0f);
            go.transform.localScale = fcSingleton<fcUIManager>.Instance.GetFullScreenSize();
            SetPlanetName(dataInfo.m_strName, dataInfo.m_iSpaceIndex);

            // Keeps the player's current planet in step with what is shown, and Init reads it back
            // on its next call.
            fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet = iKey;
        }
        else
        {
            fcDebug.Log("Error!!! Planet Datainfo is null", "None");
        }
    }

    //===============================================================================
    private void SetPlanetName(string strName, int iSpaceIndex)
    {
        string sMissionGradeName = string.Empty;
        // The grade name is appended in brackets only for grades above the first enum value.
        if (fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade > 0)
            sMissionGradeName = "(" + fcSingleton<fcGameText>.Instance.GetText("UI_LABEL_MISSONGRADE_" + (int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade) +")";
        // The first line, space name plus grade, is wrapped in an NGUI color tag closed by [-].
        // The planet name follows on a second line.
        _scMissionPlanetName.text = "[00ff00]" + GetSpaceName(iSpaceIndex) + sMissionGradeName + "[-]" + "\n" + strName;
    }

    //===============================================================================
    public void NextMissionPlanet()
    {
        // Removes the raid alarm, advances the continent, and wraps past the last open one to 0.
        // For example, with a last index of 2, moving on from 2 goes to 0.
        ShowGuildRaidEffect(false);
        _iMissionPlanetStepIndex++;
        if (GetLastAblePlanetIndexByCurrentGrade() < _iMissionPlanetStepIndex)
            _iMissionPlanetStepIndex = 0;
        ChangeMissionPlanet();
    }

    //===============================================================================
    public void PrevMissionPlanet()
    {
        // Removes the raid alarm. Stepping back from 0 wraps to the last open continent of the
        // current grade.
        ShowGuildRaidEffect(false);
        _iMissionPlanetStepIndex--;
        if (_iMissionPlanetStepIndex < 0)
            _iMissionPlanetStepIndex = GetLastAblePlanetIndexByCurrentGrade();
        ChangeMissionPlanet();
    }

    //===============================================================================
    public void ChangeMissionPlanet()
    {
        // Builds the new planet into the back slot and fades it in over 0.5 seconds, while the old
        // front moves to z 1 and the stage buttons hide. The slots are then swapped, so the new
        // planet becomes the front one, drawn above the old.
        Destroy(_goBackPlanet);
        int iKey = GetCurrentMissionKey();
        CreateMissionPlanet(ref _goBackPlanet, iKey );

        TweenColor scTween = _goBackPlanet.AddComponent<TweenColor>();
        scTween.from = new Color(1f, 1f, 1f, 0f);
        scTween.to = new Color(1f, 1f, 1f, 1f);
        scTween.duration = 0.5f;

        _goFrontPlanet.transform.localPosition = new Vector3(0, 0, 1);

        StageButtonShow(false);
        // SetMissionData is called by name once the fade ends, which brings the stage buttons
        // back. Renaming that method breaks this call without a compile error.
        Invoke("SetMissionData", scTween.duration);
        SwitchingPlanet();
        UpdateButtons();

        // The wanted marker stays hidden until SetMissionData calls CheckWantedInfo for the new
        // planet.
        _goWantedInfo.SetActive(false);
    }

    //===============================================================================
    private void UpdateButtons()
    {
        // Also re-arms the guardian-guild button for the newly shown planet.
        _bPushedGuardianGuildButton = false;        
        for (int i = 0; i < fcDataInfoPlanet.MISSION_CONTINENT_COUNT; i++)
        {
            if (_MissionList[i] != null && _MissionList[i].spriteName != "Circle")
                _MissionList[i].spriteName = "Circle";
        }
        // Lights the dot of the current continent. The index must be within _MissionList, and that
        // dot must exist.
        _MissionList[_iMissionPlanetStepIndex].spriteName = "Circle_On";
        fcDebug.Log("[fcUIM_MissionPanel] UpdateButton _iMissionPlanetStepIndex :" + _iMissionPlanetStepIndex, "None");
    }

    //===============================================================================
    private void SwitchingPlanet()
    {
        GameObject temp = _goFrontPlanet;
        _goFrontPlanet = _goBackPlanet;
        _goBackPlanet = temp;

        UITexture front = _goFrontPlanet.GetComponent<UITexture>();
        UITexture back = _goBackPlanet.GetComponent<UITexture>();

        // Giving the new front texture a depth one above the other keeps it drawn over the
        // outgoing planet during the fade.
        front.depth = back.depth + 1;
    }

    //===============================================================================
    private void SetMissionData()
    {
        // Reloads planet data for the current key and shows the stage buttons, which also
        // refreshes event markers and the raid timer. It then places the wanted marker and redraws
        // stage icons, dots, the grade button and the reward button.
        int iKey = GetCurrentMissionKey();
        
        _dataInfoPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(iKey, fcE_DATAINFO_TYPE.Planet);	// Stage 타입정보 가져오기 위해 필요함.
        StageButtonShow(true);

        CheckWantedInfo();
        
        // Next continent open
        _bClearedPlanet = (_iMissionPlanetStepIndex < fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanetCount);
        if (10 == fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearMission)
            _bClearedPlanet = true;

        SetPlanetName(_dataInfoPlanet.m_strName, _dataInfoPlanet.m_iSpaceIndex);

		// The focus marker is hidden here, and StageClear re-places it on the open, uncleared
		// stage.
		if (_goStageFocus)
			_goStageFocus.SetActive(false);

        // Stages before the cleared step show their cleared icon, the stage at the step shows its
        // open icon, and later ones show the lock. For example, step 4 gives stages 0 to 3
        // cleared, 4 open, and 5 onward locked.
        int iMissionStage = p_iClearedStageStep;
        for (int i = 0; i < fcDataInfoPlanet.MISSION_STAGE_COUNT; i++)
        {
            UIButton button = _StageList[i];
            fcUIEventButtonClick scBC = button.gameObject.GetComponent<fcUIEventButtonClick>();
            fcE_MISSION_STAGE_TYPE eStageType = _dataInfoPlanet.m_eStageTypeList[i];
            // Each stage button carries the planet key in m_iParam1.
            scBC.m_iParam1 = iKey;
            
            if (i < iMissionStage)
                StageClear(eStageType, i, true, true);
            else if (i == iMissionStage)
                StageClear(eStageType, i, false, true);
            else
                StageClear(eStageType, i, false, false);
        }

        // Only dots up to the last open continent are enabled; the rest are disabled, so locked
        // continents show no dot.
        int iMaxContinentIndex = GetLastAblePlanetIndexByCurrentGrade();
        for (int iContinent = 0; iContinent < fcDataInfoPlanet.MISSION_CONTINENT_COUNT; iContinent++)
        {
            _MissionList[iContinent].enabled = false;

            if (iContinent <= iMaxContinentIndex)
                _MissionList[iContinent].enabled = true;
        }

        GameObject goMissions = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Missions");
        if (goMissions != null)
        {
            UITable scTable = goMissions.GetComponent<UITable>();
            // Asks the UITable to lay out the visible dots again.
            if (scTable != null) 
                scTable.repositionNow = true;
        }

        string strMissionGradeLabel = string.Empty;
        // fcEMG_NONE uses the same label as grade 0.
        if (fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade != fcE_MISSION_GRADE_TYPE.fcEMG_NONE)
            strMissionGradeLabel = "UI_LABEL_MISSONGRADE_" + (int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade;
        else
            strMissionGradeLabel = "UI_LABEL_MISSONGRADE_0";

        fcSingleton<fcUIManager>.Instance.SetUILabel(_goMissionGrade, fcSingleton<fcGameText>.Instance.GetText(strMissionGradeLabel));

        UISprite scMissionGradeBG = null;
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_goMissionGrade, "Background", ref scMissionGradeBG, false);
        if (scMissionGradeBG != null)
        {
            // The icon atlas is swapped to MissionAtlas2 only when another atlas is assigned. The
            // grade icon sprite is then set at 74 by 74.
            if (scMissionGradeBG.atlas.name != "MissionAtlas2")
                scMissionGradeBG.atlas = fcSingleton<fcResourceManager>.Instance.LoadPrefab("MissionAtlas2").GetComponent<UIAtlas>();
            scMissionGradeBG.spriteName = fcGAME_TYPE.GetMissionGradeIconResourceName(fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade);
			scMissionGradeBG.width = 74;
			scMissionGradeBG.height = 74;
        }

        // Once all stages are cleared, the reward button becomes the reset button. normalSprite is
        // kept equal to the sprite so the idle state matches.
        _spStageRewardButton.spriteName = p_bAllStageCleared ? "UI_Planet_MissionReset" : "UI_Planet_Reward";
        _btStageRewardButton.normalSprite = _spStageRewardButton.spriteName;
    }

    //===============================================================================
    private void SetEventMarking()
    {    
        UISprite scEventMarking = null;
        fcGameEventSet_MapMission pMapMission = null;
        fcGameEventSet_MapMission pMapMissionHero = null;
        fcGameEventSet_MapMission pMapMissionDifficulty = null;
        fcGameEventSet_RandomBox pBox = null;
        fcGameEventSet_RandomBox pBoxHero = null;
        fcGameEventSet_RandomBox pBoxDifficulty = null;

        // Queries event sets for this planet key, for key -1, and for a per-grade key (-2 normal,
        // -3 dark, -4 frozen). The return codes decide which branch can mark a stage.
        if (_iMissionPlanetStepIndex > -1)
        {
            int iEventStage = fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(GetCurrentMissionKey(), ref pMapMission);
            int iEventStageHero = fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(-1, ref pMapMissionHero);
            int iEventBox = fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(GetCurrentMissionKey(), ref pBox);
            int iEventBoxHero = fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(-1, ref pBoxHero);
            
            // The value -255 keeps the per-grade branch from matching for grades that have no
            // per-grade query.
            int iEventStageDifficulty = -255;
            int iEventBoxDifficulty = -255;
            switch (fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade)
            {
                case fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL:
                    iEventStageDifficulty = fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(-2, ref pMapMissionDifficulty);
                    iEventBoxDifficulty = fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(-2, ref pBoxDifficulty);
                    break;
                case fcE_MISSION_GRADE_TYPE.fcEMG_DARK:
                    iEventStageDifficulty = fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(-3, ref pMapMissionDifficulty);
                    iEventBoxDifficulty = fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(-3, ref pBoxDifficulty);
                    break;
                case fcE_MISSION_GRADE_TYPE.fcEMG_FROZEN:
                    iEventStageDifficulty = fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(-4, ref pMapMissionDifficulty);
                    iEventBoxDifficulty = fcSingleton<fcGameEventManager>.Instance.GetEventSetInfo(-4, ref pBoxDifficulty);                    
                    break;
            }

            for (int i = 0; i < fcDataInfoPlanet.MISSION_STAGE_COUNT; i++)
            {
                scEventMarking = null;
                fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_StageList[i].gameObject, "Event", ref scEventMarking, false);
                scEventMarking.enabled = false;

                // Stage and box events for this planet report 0, and sets queried with -1 report
                // -1. When any of these match, stages inside the event's stage range are marked.
                if (iEventStage == 0 || iEventStageHero == -1 || iEventBox == 0 || iEventBoxHero == -1)
                {
                    // Event stage ranges are 1-based and inclusive. For example, start 3 and end 5
                    // mark indexes 2, 3 and 4.
                    if ((pMapMission != null && pMapMission.m_iStageStart - 1 <= i && pMapMission.m_iStageEnd - 1 >= i) ||
                        (pMapMissionHero != null && pMapMissionHero.m_iStageStart - 1 <= i && pMapMissionHero.m_iStageEnd - 1 >= i))
                    {
                        scEventMarking.enabled = true;
                    }

                    // 보상 이벤트(용병단 이벤트) 에시에는 모든 행성에서 이벤트가 표시된다.
                    if (pBox != null || pBoxHero != null)
                    {
                        scEventMarking.enabled = true;
                    }
                }
                else if (iEventStageDifficulty == -2 || iEventStageDifficulty == -3 || iEventBoxDifficulty == -2 || iEventBoxDifficulty == -3 || iEventStageDifficulty == -4 || iEventBoxDifficulty == -4)
                {
                    // Checked only when none of the planet events matched. A per-grade set marks
                    // every stage.
                    if (pMapMissionDifficulty != null || pBoxDifficulty != null)
                    {
                        scEventMarking.enabled = true;
                    }                    
                }      
            }
        }
        else
        {
            // With a negative continent index, every marker is hidden.
            for (int i = 0; i < fcDataInfoPlanet.MISSION_STAGE_COUNT; i++)
            {
                scEventMarking = null;
                fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_StageList[i].gameObject, "Event", ref scEventMarking, false);
                scEventMarking.enabled = false;
            }
        }
    }
    //===============================================================================
    private void StageClear(fcE_MISSION_STAGE_TYPE eType, int iIndex, bool bClear, bool bOpen)
    {
        UISprite scSprite = null;

		// Returns early when the stage button has no Background sprite.
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_StageList[iIndex].gameObject, "Background", ref scSprite, false);
        if (scSprite == null)
            return;

        // Sizes the button by stage type before the sprite is chosen.
        Vector3 vBoundSize = (fcDataType.IsFrozenNewContentMissionStageType(eType)) ? MISSION_ICON_SCALE_BIG : MISSION_ICON_SCALE_SMALL;
        fcUIManager.ChangeButtonScale(_StageList[iIndex].gameObject, vBoundSize);

        if (bOpen)
            scSprite.spriteName = (bClear) ? CLEAR_MISSION_ICON_SPRITE_NAME[(int)eType] : MISSION_ICON_SPRITE_NAME[(int)eType];        
        else
            scSprite.spriteName = MISSION_STAGE_LOCK;
        
        // normalSprite follows the sprite so the button shows it in its idle state.
        _StageList[iIndex].normalSprite = scSprite.spriteName;
		
		// MakePixelPerfect resizes the sprite to match its new image.
		scSprite.MakePixelPerfect();

		// The focus marker moves to a stage that is open but not cleared. When several calls
		// qualify, the last one wins.
		if (_goStageFocus && !bClear && bOpen)
		{
			_goStageFocus.SetActive(true);
			fcSingleton<fcUIManager>.Instance.ChangeParent(_goStageFocus, scSprite.gameObject, true);
		}
    }

    //===============================================================================
    private void StageButtonShow(bool bShow)
    {
        // _bShow gates Update, so hiding also pauses raid polling.
        _bShow = bShow;
        for (int i = 0; i < fcDataInfoPlanet.MISSION_STAGE_COUNT; i++)
            fcSingleton<fcUIManager>.Instance.SetActive(_StageList[i].gameObject, bShow);

        fcSingleton<fcUIManager>.Instance.SetActive(_goBar, bShow);
        _goStageRewardButton.SetActive(bShow);

        if (bShow)
        {
            // Showing refreshes event markers and forces a raid refresh on the next Update.
            SetEventMarking();
            ResetGuildRaidInfoUpdateTime();
        }
        else
        {
            // Hiding clears the raid visuals and the cached raid info.
            _scGuardianGuildDesc.enabled = false;
            _spGuardianGuild.enabled = false;
            _goStage_GuildBoss.SetActive(false);
            _guildRaidInfo = null;
        }
		
        // The raid effect follows bShow, but ShowGuildRaidEffect adds its own conditions before
        // creating it.
        ShowGuildRaidEffect(bShow);
    }

    //===============================================================================
    private void Event_Click(string strGoName)
    {
        // Names Mission_1, Mission_2, and so on jump straight to that continent. The name checks
        // below still run afterwards.
        for (int i = 0; i < fcDataInfoPlanet.MISSION_CONTINENT_COUNT; i++)
        {
            if (strGoName == "Mission_" + (i + 1).ToString())
            {
                _iMissionPlanetStepIndex = i;
                ChangeMissionPlanet();
            }
        }

        if (strGoName == _HomeButton)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE.HangarScene, (int)fcUIManager.fcE_UI_PART_TYPE.NONE);
            // The message refresh request is sent at most once per five seconds, however often
            // home is clicked.
            if ((System.DateTime.Now - _dtRefreshTime).TotalSeconds > 5.0)
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.RefreshMessageReq();
                _dtRefreshTime = System.DateTime.Now;
            }
        }
        else if (strGoName == _strMissionGrade)
        {
			// The grade picker opens only after the highest cleared grade is above 0; otherwise a
			// message explains why.
			if ((int)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade == 0)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_NoAllClearMission_Planet1"), fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}
            ShowMissionGradeButonList(true);

        }
        #region [길드]
        else if (strGoName == _strMainBtnGuild)
        {
            // Community menus depend on player level, and the message fills in the required level.
            if (false == fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu)
            {
				string strText = fcSingleton<fcGameText>.Instance.GetText("USE_COMMUNITY").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iUsingCommunityLevel.ToString());
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            } 
            
            // With a guild, the player goes to its info page; without one, to guild search.
            if (fcSingleton<fcGuildManager>.Instance._ulGuildNo != 0)
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE.GuildScene, (int)fcE_GUILD_PART.Info);
            else
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE.GuildScene, (int)fcE_GUILD_PART.Search);  
        }
        #endregion [길드]
        #region ["길드 기습"]
        else if (strGoName == _strStage_GuildBoss)  
        {
			if (!fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu)
			{
				string strText = fcSingleton<fcGameText>.Instance.GetText("USE_COMMUNITY").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iUsingCommunityLevel.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}
			
            // Request
            if ((System.DateTime.Now - m_dtUpdateTime[(int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade][_iMissionPlanetStepIndex]).TotalSeconds > 60.0 || fcSingleton<fcGuildManager>.Instance.GetGuildRaidRankInfo(fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey(_iMissionPlanetStepIndex + 1, fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade)) == null)
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_GetGuildRaidRankInfoReq((int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade, _iMissionPlanetStepIndex + 1);
                m_dtUpdateTime[(int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade][_iMissionPlanetStepIndex] = System.DateTime.Now;
            }
            else
                p_scGuildRaid.Show(true);

            ShowGuildRaidEffect(false);
        }
        else if (strGoName == _strGuardianGuild)   
        {
			// Ignores repeat clicks until UpdateButtons re-arms the button.
			if (_bPushedGuardianGuildButton)
				return;

            //길드가 없으면 리턴
            fcGuildRaidInfo guildRaidInfo = fcSingleton<fcGuildManager>.Instance.GetRaidInfo( GetCurrentMissionKey() );
            // No raid info, or a guild number of 0, means there is no guardian guild to visit.
            if (guildRaidInfo == null || guildRaidInfo.m_ulGuildNo == 0)
                return;

			if (!fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu)
			{
				string strText = fcSingleton<fcGameText>.Instance.GetText("USE_COMMUNITY").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iUsingCommunityLevel.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}

            _bPushedGuardianGuildButton = true;
            // 내길드면 이동
            if (guildRaidInfo.m_ulGuildNo == fcSingleton<fcGuildManager>.Instance._ulGuildNo)
            {
                fcSingleton<fcGuildManager>.Instance.m_VisitGuildNo = 0;
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE.GuildScene, (int)fcE_GUILD_PART.Info);
                
            }
            else
            {
                fcSingleton<fcGuildManager>.Instance.m_PrevUI = (int)fcE_GUILD_PART.none;
                fcUIManager.m_MainUI.p_bShowGuildUI = true;
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.GetGuildInfoReq( (long)guildRaidInfo.m_ulGuildNo );
                fcUIManager.m_GuildUI.p_ePart = fcE_GUILD_PART.none;
            }            
        }
        #endregion ["길드 기습"]
        #region ["스테이지 보상"]
        else if (strGoName == _strStageReward)   
        {
            // With all stages cleared, the button asks to reset. MessageBoxHandle_MissionReset
            // sends the request on OK.
            if (p_bAllStageCleared)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_CheckMissionReset"), fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_MissionReset);
            }
            else
            {
                string strStageRewardMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_CheckStageReward");
                // Otherwise shows rewards for the current planet key, together with whether the
                // planet counts as cleared.
                fcUIManager.m_StageRewardMessage.Show(strStageRewardMessage, GetCurrentMissionKey(), _bClearedPlanet);
            }
        }
        #endregion ["스테이지 보상"]
        else if ( strGoName == _strMissionGradeListScrollLeft )
        {
            _ScrollMissionGradePrev();
        }
        else if ( strGoName == _strMissionGradeListScrollRight )
        {
            _ScrollMissionGradeNext();
        }
        else
        {
            // Grade buttons respond only up to index p_eClearPlanetGrade. The chosen grade is
            // index + page * Count; for example, page 1, button 2 and a Count of 3 give grade 5.
            for (int iIndex = 0; iIndex <= (int)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade; ++iIndex)
            {
                if (strGoName == _strMissionGrade + iIndex.ToString())
                {
                    fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade = (fcE_MISSION_GRADE_TYPE)(iIndex + (_iDifficultyLevel * (int)fcE_INDEX_PLANET_DIFFICULTY_LEVEL.Count));
                    // Switching grade jumps to that grade's last open continent and refreshes the
                    // arrows before the planet changes.
                    _iMissionPlanetStepIndex = GetLastAblePlanetIndexByCurrentGrade();

                    fcSingleton<fcUIManager>.Instance.SetActive(_goRightButton, p_bDragMove);
                    fcSingleton<fcUIManager>.Instance.SetActive(_goLeftButton, p_bDragMove);
                    ShowMissionGradeButonList(false);
                    ChangeMissionPlanet();
                    break;
                }
            }
        }
    }

    //===============================================================================
    private void ChangePlanet()
    {
        // Reinitialises with bCallPlanetMove, which moves to the planet of the last cleared
        // mission.
        Init(true);
    }

    //===============================================================================
    void LateUpdate()
    {
        // Any open popup, chat, input field, raid panel, reward message, drop info or preview
        // cancels a pending swipe.
        if( fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject.activeInHierarchy
          || fcUIManager.m_MissionUI.p_MissionInfoPanel.gameObject.activeInHierarchy 
          || fcSingleton<fcUIManager>.Instance.p_bShowMessageBox
          || fcUIManager.m_ChatUI.IsActive()
          || fcUIManager.m_InputUI.gameObject.activeInHierarchy
          || fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid.gameObject.activeInHierarchy
          || fcUIManager.m_StageRewardMessage.gameObject.activeInHierarchy
          || fcUIManager.m_MissionUI.p_MissionDropInfoPanel.gameObject.activeInHierarchy
		  || fcUIManager.m_Collection.p_scPreview.gameObject.activeInHierarchy )
        {
            _EnableDrag = false;
            return;
        }
        
        // When UI input is disabled, swiping is not allowed, or the stage buttons are hidden, only
        // the start position is tracked.
        if( false == fcSingleton<fcUIManager>.Instance.IsEnableUI() || false == p_bDragMove || null == _StageList[0] || false == _StageList[0].gameObject.activeInHierarchy )
        {
            _vTouchPos1 = Input.mousePosition;
            return;
        }

        // With no touches, the mouse is used: a press records the start point and a release
        // compares against it.
        if (Input.touchCount == 0)
        {
            if (Input.GetMouseButtonDown(0))
            {
                _vTouchPos1 = Input.mousePosition;

                _EnableDrag = true;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (_EnableDrag)
                {
                    float fTouchDist = Vector3.Distance(_vTouchPos1, Input.mousePosition);
                    // A swipe needs more than 50 screen units of travel. Moving left goes to the
                    // next continent and moving right to the previous one; for example, pressing
                    // at x 400 and releasing at x 300 gives a distance of 100 with x decreased, so
                    // NextMissionPlanet runs.
                    if (fTouchDist > 50.0f)
                    {
                        if (_vTouchPos1.x > Input.mousePosition.x)
                            NextMissionPlanet();
                        else if (_vTouchPos1.x < Input.mousePosition.x)
                            PrevMissionPlanet();
                    }
                }

                _EnableDrag = false;
            }
        }
        else if (Input.touchCount == 1)
        {
            // A single touch follows the same steps using touch phases. Two or more touches are
            // ignored.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                _vTouchPos1 = Input.GetTouch(0).position;

                _EnableDrag = true;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (_EnableDrag)
                {
                    float fTouchDist = Vector3.Distance(_vTouchPos1, Input.mousePosition);
                    if (fTouchDist > 50.0f)
                    {
                        if (_vTouchPos1.x > Input.GetTouch(0).position.x)
                            NextMissionPlanet();
                        else if (_vTouchPos1.x < Input.GetTouch(0).position.x)
                            PrevMissionPlanet();
                    }
                }

                _EnableDrag = false;
            }
        }
    }

    //===============================================================================
    public int GetPlanetCountByPlanetKey(int iPlanetKey)
    {
        // Scans every grade row and returns the column holding the key. If the key is absent, it
        // falls back to the number of cleared planets.
        for ( int iPlanetLevelIndex = 0; iPlanetLevelIndex < (int)fcDataInfoPlanet.MISSION_LEVEL_COUNT; ++iPlanetLevelIndex )
        {
            for ( int iContinentIndex = 0; iContinentIndex < (int)fcDataInfoPlanet.MISSION_CONTINENT_COUNT; ++iContinentIndex )
            {
                if ( _normalMissionPlanetKeyArray[iPlanetLevelIndex][iContinentIndex] == iPlanetKey )
                    return iContinentIndex;
            }
        }
        return fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanetCount;
    }

    //===============================================================================
    public int GetPlanetGradeByPlanetKey(int iPlanetKey)
    {
        // Returns the row where the key is found, or 0 when it is absent. This is the same row
        // index that GetCurrentMissionKey reads with the grade.
        for ( int iPlanetLevelIndex = 0; iPlanetLevelIndex < (int)fcDataInfoPlanet.MISSION_LEVEL_COUNT; ++iPlanetLevelIndex )
        {
            for ( int iContinentIndex = 0; iContinentIndex < (int)fcDataInfoPlanet.MISSION_CONTINENT_COUNT; ++iContinentIndex )
            {
                if ( _normalMissionPlanetKeyArray[iPlanetLevelIndex][iContinentIndex] == iPlanetKey )
                    return iPlanetLevelIndex;
            }
        }
        return 0;
    }


    //===============================================================================
    private int GetLastAblePlanetIndexByCurrentGrade()
    {
        // A grade below the highest cleared grade has all its continents open. At or above it, the
        // limit is the cleared planet count, capped by the last column; for example, 1 cleared
        // planet and 4 continents give index 1.
        if ( (int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade < (int)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade ) 
            return p_ableContinentCount - 1;
        return Mathf.Min( fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanetCount, p_ableContinentCount - 1 ) ;
   }

    //===============================================================================
    private string GetSpaceName(int iSpaceIndex)
    {
        // Space index 0 maps to the text key UI_Label_Mission_Planet1.
        string strKey = "UI_Label_Mission_Planet" + (iSpaceIndex + 1).ToString();
        return fcSingleton<fcGameText>.Instance.GetText(strKey);
    }
    //===============================================================================
    public int GetCurrentMissionKey()
    {
        // Uses the grade as the row index, so the grade value must be below MISSION_LEVEL_COUNT
        // and the step index within the columns.
        return _normalMissionPlanetKeyArray[ (int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade ][_iMissionPlanetStepIndex];
    }

    //===============================================================================
    public void CheckWantedInfo()
    {
		fcWantedInfo wantedInfo = fcSingleton<fcPlayerInfo>.Instance.GetWantedInfo();
		// Only an available wanted target is shown; otherwise the marker hides.
		if (wantedInfo != null && wantedInfo.Available())
		{
			System.TimeSpan span = wantedInfo.m_dtRemainTime - System.DateTime.Now;

            // Cancels any earlier countdown before starting another, so at most one runs. A target
            // whose time has already run out gets no countdown.
            CancelInvoke("UpdateWantedTime");
            if (span.TotalSeconds > 0)
                InvokeRepeating("UpdateWantedTime", 0f, 1f);

            // The previous icon is destroyed before a new one named m_strIconName plus .png is
            // created.
            if (_goWantedIconInst != null)
            {
                GameObject.Destroy(_goWantedIconInst);
            }
            _goWantedIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture(_goWantedIcon, wantedInfo.p_WantedDC.m_strIconName + ".png", true);

            Vector3 vPos = _goWantedIconInst.transform.localPosition;
            // Moves the icon 0.5 toward the camera on z and raises its depth by one, above its old
            // depth.
            vPos.z -= 0.5f;
            _goWantedIconInst.transform.localPosition = vPos;
            UITexture scTexture = _goWantedIconInst.GetComponent<UITexture>();
            scTexture.depth++;

            // Places the marker on the stage whose 1-based number equals m_iMissionIndex, keeping
            // the icon's own z.
            for (int iIndex = 0; iIndex < fcDataInfoPlanet.MISSION_STAGE_COUNT; iIndex++)
            {
                if (wantedInfo.m_iMissionIndex == (iIndex + 1))
                {
                    vPos = _StageList[iIndex].gameObject.transform.position;
                    _goWantedInfo.transform.position = new Vector3(vPos.x, vPos.y, _goWantedIcon.transform.position.z);
                    break;
                }
            }

			fcSingleton<fcUIManager>.Instance.SetActive(_goWantedInfo, true);
			
            
            // The wanted effect is rebuilt on each call and placed 3 units in front of the marker.
            if (_scEffect != null)
                Destroy(_scEffect.gameObject); 
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIWanted, _goWantedInfo);
			_scEffect.gameObject.transform.localPosition = new Vector3(0f, 0f, -3f);

            // Matches the marker scale to its stage type. m_iMissionIndex must be between 1 and
            // the stage count.
            Vector3 scale = (fcDataType.IsFrozenNewContentMissionStageType(_dataInfoPlanet.m_eStageTypeList[(wantedInfo.m_iMissionIndex - 1)])) ? MISSION_ICON_SCALE_BIG : MISSION_ICON_SCALE_SMALL;
            fcUIManager.ChangeButtonScale(_goWantedInfo, scale);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_goWantedInfo, false);
		}
    }
    //===============================================================================
    private void UpdateWantedTime()
    {
        // Runs once a second via InvokeRepeating and writes the days, hours, minutes and seconds
        // left into the label.
        fcWantedInfo wantedInfo = fcSingleton<fcPlayerInfo>.Instance.GetWantedInfo();
        if (wantedInfo != null)
        {
            System.TimeSpan span = wantedInfo.m_dtRemainTime - System.DateTime.Now;
            _scWantedTime.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"), span.Days, span.Hours, span.Minutes, span.Seconds, false);
        }
    }

    //===============================================================================
    public void ResetGuildRaidInfoUpdateTime()
    {
        // Setting the timer to 1 makes the next Update refresh raid info immediately.
        _fGuildRaidInfoUpdateTime = 1f;
    }

    //===============================================================================
    private void SetGuildRaidInfo()
    {
        // Without the guild raid feature, the boss button hides, the guardian click area turns off
        // and the cached info is dropped.
        if ( !fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_GuildRaid ) // 길드 레이드 시스템 미보유시
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goStage_GuildBoss, false);
            _scGuardianGuildBox.enabled = false;
            _scGuardianGuildDesc.text = string.Empty;
            _guildRaidInfo = null;
            return;
        }

		// Recreates or removes the alarm effect when its presence disagrees with the flag, for
		// example after StageButtonShow removed it.
		if (_bShowGuildRaidEffect != (_scGuildRaidEffect != null))
			ShowGuildRaidEffect(_bShowGuildRaidEffect);

        fcSingleton<fcUIManager>.Instance.SetActive(_goStage_GuildBoss, true);

        // With no raid info for this planet, it shows the wait text and the locked sprite, and the
        // guardian icon is not clickable.
        _guildRaidInfo = fcSingleton<fcGuildManager>.Instance.GetRaidInfo(GetCurrentMissionKey());
        if (_guildRaidInfo == null)
        {
            _scGuardianGuildDesc.enabled = true;
            _scGuardianGuildDesc.text = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_State_Wait");
            _spStage_GuildBoss.spriteName = MISSION_STAGE_HELL_LOCK;
            _btStage_GuildBoss.normalSprite = _spStage_GuildBoss.spriteName;
            _scGuardianGuildBox.enabled = false;
            return;
        }
#region "길드 레이드 상태에 따른 작업.
        switch (_guildRaidInfo.m_eState)
        {
        // The wait state shows no guardian icon or alarm, and keeps the button at normal scale.
        case fcE_GUILD_RAID_STATE.GRS_WAIT: // 대기 상태          
            _scGuardianGuildBox.enabled = false;
            _spGuardianGuild.enabled = false;
            _scGuardianGuildDesc.text = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_State_Wait");
            _spStage_GuildBoss.spriteName = MISSION_STAGE_HELL_LOCK;
            _btStage_GuildBoss.normalSprite = _spStage_GuildBoss.spriteName;
            _goStage_GuildBoss.transform.localScale = new Vector3(1f, 1f, 1f);
			_bShowGuildRaidEffect = false;
            break;

        // A running raid enlarges the button to 1.2 and asks for the alarm effect, but only while
        // the stage buttons are shown.
        case fcE_GUILD_RAID_STATE.GRS_RUN:     // 진행 상태
			if (_bShow)
				_bShowGuildRaidEffect = true;
            _scGuardianGuildBox.enabled = false;
            _spGuardianGuild.enabled = false;
            _scGuardianGuildDesc.text = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_State_Run");
            _spStage_GuildBoss.spriteName = "UI_Planet_GuildBoss";
            _btStage_GuildBoss.normalSprite = _spStage_GuildBoss.spriteName;
            _goStage_GuildBoss.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            break;

        case fcE_GUILD_RAID_STATE.GRS_END:     // 완료 상태
			_bShowGuildRaidEffect = false;
            // The end text gets the guild name, and then the remaining time until m_dtEndRemain is
            // formatted into it.
            System.TimeSpan span = _guildRaidInfo.m_dtEndRemain - System.DateTime.Now;
            _scGuardianGuildDesc.text = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_State_End");
            _scGuardianGuildDesc.text = _scGuardianGuildDesc.text.Replace("{guildname}", _guildRaidInfo.m_strGuildName);
            _scGuardianGuildDesc.text = fcSingleton<fcGameText>.Instance.GetTimeString(_scGuardianGuildDesc.text, span.Days, span.Hours, span.Minutes, span.Seconds, false);
            
            // Picks the guardian icon by the grade's position within its page; for example, grade
            // 4 with a Count of 3 gives GuardianGuildIcon1. The guardian click area turns on only
            // in this state.
            int iDifficultyLevel = (int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade % (int)fcE_INDEX_PLANET_DIFFICULTY_LEVEL.Count;
            string strGuardianName = "GuardianGuildIcon" + iDifficultyLevel.ToString();
            _spGuardianGuild.spriteName = strGuardianName;
            _spStage_GuildBoss.spriteName = strGuardianName;
            _btStage_GuildBoss.normalSprite = _spStage_GuildBoss.spriteName;
            _spGuardianGuild.enabled = true;
            _scGuardianGuildBox.enabled = true;
            _goStage_GuildBoss.transform.localScale = new Vector3(1f, 1f, 1f);
            break;
        }
#endregion "길드 레이드 상태에 따른 작업.
        fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goStage_GuildBoss, fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu);
		// Without community access, each TweenColor's target is set to its start color, so
		// hovering shows no color change.
		if (false == fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu)
		{
			TweenColor[] scTweenColor = _goStage_GuildBoss.GetComponentsInChildren<TweenColor>();
			foreach (TweenColor tweenColor in scTweenColor)
				tweenColor.to = tweenColor.from;
		}

        _scGuardianGuildDesc.enabled = true;
		// Applies the final effect flag after all state changes.
		ShowGuildRaidEffect(_bShowGuildRaidEffect);
    }

    //===============================================================================
	public void ShowGuildRaidEffect( bool bShow )
	{
		// Creates the alarm only when asked to, the raid panel is closed, and the mission scene is
		// current with no sub-part. It does nothing if the effect already exists or no raid info
		// is found.
		if (bShow && false == fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid.gameObject.activeInHierarchy 
			&& (int)fcE_SCENE.MissionScene == fcSingleton<fcUIManager>.Instance.m_iCurUI && (int)fcUIManager.fcE_UI_PART_TYPE.NONE == fcSingleton<fcUIManager>.Instance.p_iPart)
		{
			if (_scGuildRaidEffect != null)
				return;

			fcGuildRaidInfo guildRaidInfo = fcSingleton<fcGuildManager>.Instance.GetRaidInfo(GetCurrentMissionKey());
			if (guildRaidInfo == null)
				return;

			// The alarm appears only for a running raid and a player with community access. It is
			// placed at the boss button's position under the button's parent.
			if (guildRaidInfo.m_eState == fcE_GUILD_RAID_STATE.GRS_RUN && fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu)
			{
				_scGuildRaidEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIWorldRaidAlarm3, _goStage_GuildBoss.transform.parent.gameObject);
				_scGuildRaidEffect.gameObject.transform.localPosition = _goStage_GuildBoss.transform.localPosition;
			}
		}
		else
		{
			// Any other call removes the effect and clears the reference, so a later request can
			// create it again.
			if (_scGuildRaidEffect != null)
			{
				Destroy(_scGuildRaidEffect.gameObject);
				_scGuildRaidEffect = null;
			}
		}
	}

    //===============================================================================
    private void MessageBoxHandle_MissionReset(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        // Only OK sends the reset for the current grade and continent; cancel does nothing.
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.ReSetPlayerStageInfoReq(fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade, _iMissionPlanetStepIndex);
        }
    }

    //===============================================================================
    private int GetPlanetDifficultyLevel( int planetKey )
    {
        fcDataInfoPlanet pkData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(planetKey, fcE_DATAINFO_TYPE.Planet);
        // Grades 12 and above go to page 3 directly. Others use the table row divided by Count;
        // for example, row 7 with a Count of 3 gives page 2. A key not in the table yields page 0.
        if ( pkData != null && (int)pkData.m_eMissionGrade >= 12 )
            return 3;
        return GetPlanetGradeByPlanetKey(planetKey) / (int)fcE_INDEX_PLANET_DIFFICULTY_LEVEL.Count;
    }
    //===============================================================================
    private int GetMaxDifficultyLevel()
    {
        // Takes the lower of the highest cleared grade and the opened stage grade, caps it at 11,
        // and divides by Count. For example, cleared 8 and opened 6 give 6, which with a Count of
        // 3 is page 2.
        int iMaxDifficultyLevel = (int)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade;
        if ( fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade < iMaxDifficultyLevel )
            iMaxDifficultyLevel = fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade;

        return Mathf.Min( iMaxDifficultyLevel, 11 ) / (int)fcE_INDEX_PLANET_DIFFICULTY_LEVEL.Count;
    }
    //===============================================================================
    private void _UpdateDifficultyPanel()
    {
        // With only page 0 available, the arrows and difficulty label hide. Otherwise they show,
        // and the label uses the text key PLANET_DIFFICULTY_n for the current page.
        if ( GetMaxDifficultyLevel() == 0 )
        {
            fcSingleton<fcUIManager>.Instance.SetActive( _goMissionGradeListScrollLeft, false );
            fcSingleton<fcUIManager>.Instance.SetActive( _goMissionGradeListScrollRight, false );
            fcSingleton<fcUIManager>.Instance.SetActive( _goMissionGradeListBG, false );
            fcSingleton<fcUIManager>.Instance.SetActive( _scMissionGradeListLabel.gameObject, false );
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetActive( _goMissionGradeListScrollLeft, true );
            fcSingleton<fcUIManager>.Instance.SetActive( _goMissionGradeListScrollRight, true );
            fcSingleton<fcUIManager>.Instance.SetActive( _goMissionGradeListBG, true );
            fcSingleton<fcUIManager>.Instance.SetActive( _scMissionGradeListLabel.gameObject, true );
            _scMissionGradeListLabel.text = fcSingleton<fcGameText>.Instance.GetText("PLANET_DIFFICULTY_" + ((int)_iDifficultyLevel).ToString());
        }
    }
    //===============================================================================
    private void _UpdateEnableMissionButtons()
    {
        for ( int iIndex = 0; iIndex < (int)fcE_INDEX_PLANET_DIFFICULTY_LEVEL.Count; ++iIndex )
        {
            if ( _goMissionGradeList[iIndex] == null )
                continue;

            // The slot's grade is index + page * Count. It can be pressed only when that grade is
            // at most both the highest cleared grade and the opened stage grade.
            int iPlaentGrade = iIndex + _iDifficultyLevel * (int)fcE_INDEX_PLANET_DIFFICULTY_LEVEL.Count;
            if ( iPlaentGrade <= (int)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade && iPlaentGrade <= fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade )
            {
                fcSingleton<fcUIManager>.Instance.SetActive( _goMissionGradeList[iIndex], true );
                fcSingleton<fcUIManager>.Instance.EnableButton( _goMissionGradeList[iIndex], true );

                UISprite scIcon = null;
                fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( _goMissionGradeList[iIndex], "Icon", ref scIcon, false);
                scIcon.spriteName = GetMissionGradeIconName((fcE_MISSION_GRADE_TYPE)iPlaentGrade);
                SetMissionGradeButtontext(_goMissionGradeList[iIndex], "UI_LABEL_MISSONGRADE_" + iPlaentGrade.ToString());
            }
            else
            {
                // Locked slots stay visible but disabled, with the lock icon from
                // GetMissionGradeIconName(Count) and a blank label.
                fcSingleton<fcUIManager>.Instance.SetActive( _goMissionGradeList[iIndex], true );
                fcSingleton<fcUIManager>.Instance.EnableButton( _goMissionGradeList[iIndex], false );

                UISprite scIcon = null;
                fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( _goMissionGradeList[iIndex], "Icon", ref scIcon, false);
                scIcon.spriteName = GetMissionGradeIconName( fcE_MISSION_GRADE_TYPE.Count );
                SetMissionGradeButtontext(_goMissionGradeList[iIndex], string.Empty);
            }
        }
    }

    //===============================================================================
    public string GetMissionGradeIconName(fcE_MISSION_GRADE_TYPE eGrade)
    {
        // Count maps to the lock icon. Any value not listed falls back to the first normal icon.
        switch (eGrade)
        {
            case fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL            : return "UI_Planet_Normal_1";
            case fcE_MISSION_GRADE_TYPE.fcEMG_DARK              : return "UI_Planet_Dark_1";
            case fcE_MISSION_GRADE_TYPE.fcEMG_FROZEN            : return "UI_Planet_Frozen_1";
            case fcE_MISSION_GRADE_TYPE.fcEMG_NIGHTMARE_NORMAL  : return "UI_Planet_Normal_2";
            case fcE_MISSION_GRADE_TYPE.fcEMG_NIGHTMARE_DARK    : return "UI_Planet_Dark_2";
            case fcE_MISSION_GRADE_TYPE.fcEMG_NIGHTMARE_FROZEN  : return "UI_Planet_Frozen_2";
            case fcE_MISSION_GRADE_TYPE.fcEMG_HELL_NORMAL       : return "UI_Planet_Normal_3";
            case fcE_MISSION_GRADE_TYPE.fcEMG_HELL_DARK         : return "UI_Planet_Dark_3";
            case fcE_MISSION_GRADE_TYPE.fcEMG_HELL_FROZEN       : return "UI_Planet_Frozen_3";
            case fcE_MISSION_GRADE_TYPE.fcEMG_GOD_NORMAL        : return "UI_Planet_Normal_4";
            case fcE_MISSION_GRADE_TYPE.fcEMG_GOD_DARK          : return "UI_Planet_Dark_4";
            case fcE_MISSION_GRADE_TYPE.fcEMG_GOD_FROZEN        : return "UI_Planet_Frozen_4";
            case fcE_MISSION_GRADE_TYPE.Count                   : return "UI_Planet_StageLock";
        }
        return "UI_Planet_Normal_1";
    }

    //===============================================================================
    private void _ScrollMissionGradePrev()
    {
        // Pages wrap from 0 back to the highest unlocked page; for example, with a maximum of 2,
        // going back from 0 gives 2.
        if ( _iDifficultyLevel - 1 < 0 )
            _iDifficultyLevel = GetMaxDifficultyLevel();
        else
            _iDifficultyLevel--;

        _UpdateDifficultyPanel();
        _UpdateEnableMissionButtons();
    }
    //===============================================================================
    private void _ScrollMissionGradeNext()
    {
        // Moving past the highest unlocked page returns to 0.
        if ( _iDifficultyLevel + 1 > GetMaxDifficultyLevel() )
            _iDifficultyLevel = 0;
        else
            _iDifficultyLevel++;

        _UpdateDifficultyPanel();
        _UpdateEnableMissionButtons();
    }
}
