/*
 * Runs the normal dungeon screen for floor m_iClearDungeon + 1. It shows the enemy team in deck
 * slots, the selected enemy's name and skill text, and the first player to clear the floor, and it
 * can open a last-clear history popup. Awake wires the buttons, labels and history popup once.
 * Show rebuilds the enemy slots through UpdateUI_MissionInfo and requests the first-clear name.
 * Replies come in through the PacketHandle_ methods, and button names through the Event_ methods,
 * which start the battle, go to scene 2, open the history or drive the state tooltip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using IxlaBex;

public class fcUIM_NormalDungeon : MonoBehaviour
{
    [SerializeField]
	private fcUIM_NormalDungeon_History _scHistoryPanel = null;
    public fcUIM_NormalDungeon_History p_scHistoryPanel
    {
        get { return _scHistoryPanel; }
    }

    private fcUIM_Hero_DeckInfo[] _scDeckInfoArray = new fcUIM_Hero_DeckInfo[Definitions.DUNGEON_MONSTER_MAX_NUM];

    /// <summary>
    /// Marker moved onto whichever enemy slot SelectCharacter is given.
    /// </summary>
    GameObject _goSelectMark;

    /// <summary>
    /// The BTN_StateTooltip button, shown only while the selected enemy has m_bNoAbnormal set.
    /// </summary>
    GameObject _goRegistAbnormal;

    UILabel _lbFirstClearName;
    UILabel _lbEnemyName;
    UILabel _lbSkillDesc;

    private const string _strClose  = "CloseButton";
    private const string _strStart  = "MissionStartBtn";
    private const string _strHistory= "LastClearButton";
    private const string _strStateTooltip = "BTN_StateTooltip";

    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_NormalDungeon_History>(this.gameObject, "Popup_LastClear", ref _scHistoryPanel, true);
        // Locates the history popup's list root. The camera and viewport setup lives in that
        // popup's Awake.
        _scHistoryPanel.SetDragPanel();

        // The title shows the floor after the cleared count: with m_iClearDungeon at 4, {Floor}
        // becomes 5.
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "DungeonFloorLabel", fcSingleton<fcGameText>.Instance.GetText ("UI_Label_NormalDungeon_Title").Replace ("{Floor}", (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDungeon + 1).ToString ()));
        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "FirstClearLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_NormalDungeon_FirstClear"));

        GameObject goTemp = null;
        goTemp = fcUIEventButtonClick.AddComponentAndSetReceiver(this.gameObject, this.gameObject, _strClose);

        goTemp = fcUIEventButtonClick.AddComponentAndSetReceiver(this.gameObject, this.gameObject, _strStart);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goTemp, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_BattleStart"));

        goTemp = fcUIEventButtonClick.AddComponentAndSetReceiver(this.gameObject, this.gameObject, _strHistory);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goTemp, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_NormalDungeon_LastClear"));

		GameObject deckInfo = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "EnemyDeckPanel");

        for (int i = 0; i < Definitions.DUNGEON_MONSTER_MAX_NUM; ++i)
        {
			// Slots are matched to DeckInfo1 up to DeckInfo{DUNGEON_MONSTER_MAX_NUM} under
			// EnemyDeckPanel.
			fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DeckInfo>(deckInfo, "DeckInfo" + (i + 1), ref _scDeckInfoArray[i], true);
            _scDeckInfoArray[i].SetClickMode_NormalDungeon();
        }

        _goSelectMark = fcSingleton<fcUIManager>.Instance.FindChild(deckInfo, "Select_Hero");
        _goRegistAbnormal = fcUIEventButtonPressUP.AddCompoent(this.gameObject, _strStateTooltip, true);
        // The first-clear name goes into the label named PageNumber, and the enemy name into
        // SkillName.
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "PageNumber", ref _lbFirstClearName);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "SkillName", ref _lbEnemyName);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "SkillDesc", ref _lbSkillDesc);

        _lbFirstClearName.text = string.Empty;
        _lbEnemyName.text = string.Empty;
        _lbSkillDesc.text = string.Empty;


		// The history popup starts hidden, and only LastClearButton opens it.
		_scHistoryPanel.Show(false);
    }

    public void Show(bool bShow)
    {
        this.gameObject.SetActive(bShow);

        if(bShow)
        {
            // Enemy slots are rebuilt on each show, so a team drawn through GetRandomMonsterList
            // can differ between openings.
            UpdateUI_MissionInfo();
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_DungeonFirstClearNameReq();
        }
        else
        {
            _scHistoryPanel.Show(false);
        }
    }

	/// <summary>
	/// Deactivating this screen by any means also hides the history popup, not only through
	/// Show(false).
	/// </summary>
	void OnDisable()
    {
        _scHistoryPanel.Show(false);
    }

    public void SelectCharacter(fcUIM_Hero_DeckInfo dragItem)
    {
        // The mark moves even onto an empty slot, whose labels are then cleared.
        _goSelectMark.transform.position = dragItem.gameObject.transform.position;

        fcCharacterObject charater = dragItem.p_co;
        if (null == charater)
        {
            _lbEnemyName.text = string.Empty;
            _lbSkillDesc.text = string.Empty;
            _goRegistAbnormal.SetActive(false);
        }
        else

        {
            // The name is prefixed with the string GetColorForString returns for the enemy's
            // grade.
            _lbEnemyName.text = fcGAME_TYPE.GetColorForString(charater.p_eGrade);
            _lbEnemyName.text += charater.p_strCharacterName;
            _lbSkillDesc.text = charater.GetSkillDescString(false);
            _goRegistAbnormal.SetActive(charater.p_CharacterData.m_CharacterData.m_bNoAbnormal);
        }
    }

    private void Event_Click (string strName)
    {
        if(strName == _strClose)
        {
            // Closing loads scene 2 instead of just hiding this panel.
            fcSingleton<fcUIManager>.Instance.ChangeScene(2);
        }
        else if (strName == _strStart)
        {
            fcUIManager.m_MissionUI.p_StartButtons.Run(fcUIM_StartMissionButtons._strNormalDungeon,0);
        }
        else if (strName == _strHistory)
        {
            _scHistoryPanel.Show(true);
        }
    }

    private void Event_MouseButtonPress(string strName)
    {
        if(strName == _strStateTooltip)
        {
            fcSingleton<fcUIManager>.Instance.ShowTooltip(fcSingleton<fcGameText>.Instance.GetText("MissionInfo_Regist_Abnormal"),Vector3.zero, fcE_TOOLTIP_ANCHOR.None,fcE_TOOLTIP_ANCHOR.None);
        }
    }

    /// <summary>
    /// Any button release closes the tooltip, whichever button sent it.
    /// </summary>
    private void Event_MouseButtonUp(string strName)
    {
        fcSingleton<fcUIManager>.Instance.CloseTooltip();
    }

    public void UpdateUI_MissionInfo()
    {
        // Enemy data comes from the planet entry with key 9. If it, or the team below, is missing,
        // the slots keep their previous contents.
        fcDataInfoPlanet dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(9, fcE_DATAINFO_TYPE.Planet);
        if(null == dataInfo)
        {
            return;
        }

		// The team is the sector entry for floor m_iClearDungeon + 1, at index 0.
		fcDataInfoMonsterTeam monsterTeam = dataInfo.GetSectorMonsterTeam ((fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDungeon + 1), 0);

		if(monsterTeam == null)
			return;

        // The full-screen panel is set using the planet's m_strResName.
        fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanelCustom (true,false,dataInfo.m_strResName);

        // Five positions, one per slot. A key of 0 or less leaves that slot empty.
        int[] monsterKeyList = new int[5];
        if(monsterTeam.m_bUseCount)
        {
            List<fcDataInfoCharacter> randomList = monsterTeam.GetRandomMonsterList();

            // Random monsters are spread over positions chosen for the list's size. With 2
            // monsters and positions [1, 3], the keys land at indexes 1 and 3 and slots 0, 2 and 4
            // stay empty. A null pick writes 0 at its position.
            List<int> positionList = fcSingleton<fcDataManager>.Instance.GetPositionInfo(randomList.Count);

            for(int i = 0; i < randomList.Count; ++i)
			{
				monsterKeyList[positionList[i]] = randomList[i]!= null ? randomList[i].m_iKey : 0;
            }
        }
        else
        {
            // Cloned so the boss key written below does not change the team's own m_MonsterKey
            // array.
            monsterKeyList = (int[])monsterTeam.m_MonsterKey.Clone();
        }

        int bossMonsterKey = 0;
        int pos = 0;

        // A world boss replaces whatever key sits at its position.
        if(dataInfo.GetWorldBossKey(ref bossMonsterKey, ref pos))
		{
			monsterKeyList[pos] = bossMonsterKey;
        }

        for(int i = 0; i < Definitions.DUNGEON_MONSTER_MAX_NUM; ++i)
        {
            fcUIM_Hero_DeckInfo dragItem = _scDeckInfoArray[i];

            if(monsterKeyList[i] <= 0)
            {
                dragItem.SetData(null);
            }
            else
            {
				// Each enemy is built as a MiniHeroInfo from its key, cast to UInt16, and the
				// team's m_iLevel.
				dragItem.SetData(new fcCharacterObject(new fcCharacterObjectData(new MiniHeroInfo(0, (UInt16)monsterKeyList[i], monsterTeam.m_iLevel))));
                dragItem.SetLeader(false);
            }
        }

        // Selects the first filled slot. If every slot is empty, the previous selection and labels
        // stay as they were.
        foreach(fcUIM_Hero_DeckInfo dragItem in _scDeckInfoArray)
        {
            if(null != dragItem.p_co)
            {
                SelectCharacter(dragItem);
                break;
            }
        }
    }

    public void PacketHandle_DungeonFirstClearNameAck(String nickName)
    {
        _lbFirstClearName.text = nickName;
    }

    public void PacketHandle_DungeonClearHistoryAck(IxlaBex.DungeonClearHistoryInfo[] historyArray)
    {
        // A reply that arrives while the popup is not active in the hierarchy is dropped.
        if(_scHistoryPanel.gameObject.activeInHierarchy)
        {
            _scHistoryPanel.UpdateUI_History(historyArray);
        }
    }
}
