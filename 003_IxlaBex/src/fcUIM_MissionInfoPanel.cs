/*
 * Shows the monster team of one mission section in five slots, with page buttons to step through
 * the mission's sections and a skill description for the selected monster. ShowInfo resets to the
 * first section, clears the name and description, and calls SetInfo. SetInfo rebuilds the slot
 * icons from the planet data, places any world or dark raid boss and fills the page label.
 * Clicking a slot shows that monster's name, level and skill tooltips through SkillDesc and moves
 * the selection sprite onto its icon. Pressing the state tooltip button shows a tooltip, and
 * releasing any button closes it.
 */
using UnityEngine;
using System.Text;

public class fcUIM_MissionInfoPanel : MonoBehaviour
{
	const string _DeckInfo = "DeckInfo";
	const string _CloseButton = "CloseButton";
	const string _NextDeck = "NextDeck";
	const string _PrevDeck = "PrevDeck";
	const string _MissionStart = "MissionStartBtn";
	const string _StateTooltip = "BTN_StateTooltip";

	int _iMapkey = 0;
	int _iMission = 0;
	/// <summary>
	/// Section being shown; Next and Prev change it freely and SetInfo wraps it back into range.
	/// </summary>
	int _iSectionIndex = 0;

	GameObject _goParent;
	
	/// <summary>
	/// Tooltip button shown only for monsters flagged m_bNoAbnormal.
	/// </summary>
	GameObject _goRegistAbnormal;

	UILabel _scSkillDesc;
	UILabel _scPage;
	UILabel _scName;
	UILabel _scInfo;

	UISprite _scSelect;

	GameObject[] _goMobIcon = new GameObject[5];
	GameObject[] _goMobIconInst = new GameObject[5];

	/// <summary>
	/// Data per slot, indexed like the icon arrays; a null entry makes a click on that slot do
	/// nothing.
	/// </summary>
	fcDataInfoCharacter[] _mobData = new fcDataInfoCharacter[5];
	/// <summary>
	/// Level of the current monster team, used for every slot's name and tooltips.
	/// </summary>
	int _iLevel = 1;

	void Awake()
	{
		for (int i = 0; i < 5; ++i)
		{
			GameObject goInfo = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _DeckInfo + (i + 1).ToString());
			_goMobIcon[i] = fcSingleton<fcUIManager>.Instance.FindChild(goInfo, "Icon");
			fcUIEventButtonClick.AddCompoent(gameObject, _DeckInfo + (i + 1).ToString());
		}

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "SkillName", ref _scName);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "MissionInfo", ref _scInfo);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "SkillDesc", ref _scSkillDesc);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "PageNumber", ref _scPage);

		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Select_Hero", ref _scSelect);

		fcUIEventButtonClick.AddCompoent(gameObject, _CloseButton);
		fcUIEventButtonClick.AddCompoent(gameObject, _NextDeck);
		fcUIEventButtonClick.AddCompoent(gameObject, _PrevDeck);

		_goRegistAbnormal = fcUIEventButtonPressUP.AddCompoent(gameObject, _StateTooltip);

		GameObject goObj = fcUIEventButtonClick.AddCompoent(gameObject, _MissionStart);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goObj, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_BattleStart"));

		_goParent = gameObject.transform.parent.gameObject;
	}

	public void ShowInfo(bool bShow, int iMap = 0, int iMission = 0)
	{
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, bShow, false, fcSingleton<fcUIManager>.Instance.GetTempUIPanel());
		
		if (bShow)
		{
			_iMapkey = iMap;
			_iMission = iMission;
			_iSectionIndex = 0;
			// Clearing the description makes SetInfo pick the first filled slot as the selection.
			_scSkillDesc.text = string.Empty;
			_scName.text = string.Empty;
			
			SetInfo();
		}
	}

	void SetInfo()
	{
		//Destroy last info
		for (int i = 0; i < 5; ++i)
		{
			if (_mobData[i] != null)
			{
				_mobData[i] = null;
			}
			Destroy(_goMobIconInst[i]);
		}
		// The selection sprite stays hidden until a slot is auto-selected below or clicked.
		fcSingleton<fcUIManager>.Instance.SetActive(_scSelect.gameObject, false);


		fcDataInfoPlanet pData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(_iMapkey, fcE_DATAINFO_TYPE.Planet);
		if (pData == null)
		{
			return;
		}
		
		_scInfo.text = pData.m_strName.Replace("{IGN}", fcBattleManager.Instance.m_strDarkRaidWinnerName);
		if (pData.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal)
		{
			// Normal missions append the mission number, for example "Name - 3".
			_scInfo.text += " - " + _iMission.ToString();
		}
		else if (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Hell)
		{
			_scInfo.text += " - " + fcSingleton<fcGameText>.Instance.GetText("Mission_Name_Hell");
		}

		int iSections = pData.GetMissionSectorCount(_iMission);
		// Wraps the index both ways: with 3 sections, Next from index 2 gives 3, which becomes 0,
		// and Prev from 0 gives -1, which becomes 2.
		if (_iSectionIndex >= iSections)
		{
			_iSectionIndex = 0;
		}
		else if (_iSectionIndex < 0)
		{
			_iSectionIndex = iSections - 1;
		}
		
		fcDataInfoMonsterTeam pMonTeam = pData.GetSectorMonsterTeam(_iMission, _iSectionIndex);
		if (pMonTeam == null)
		{
			// Returning here leaves the page label unchanged.
			return;
		}
		
		int[] iMonster = new int[5];
		
		if (pMonTeam.m_bUseCount)
		{
			System.Collections.Generic.List<fcDataInfoCharacter> lMonster = pMonTeam.GetRandomMonsterList();
			// Gives a slot index for each randomly chosen monster; a null monster leaves key 0 in
			// its slot.
			System.Collections.Generic.List<int> lPosition = fcSingleton<fcDataManager>.Instance.GetPositionInfo(lMonster.Count);
			
			for (int i = 0 ; i < lMonster.Count ; ++i)
			{
				iMonster[lPosition[i]] = (lMonster[i] != null) ? lMonster[i].m_iKey : 0;
			}
		}
		else
		{
			// Fixed teams use a copy of the data array, so the boss write below leaves the data
			// unchanged.
			iMonster = (int[])pMonTeam.m_MonsterKey.Clone();
		}
		
		_iLevel = pMonTeam.m_iLevel;
		
		int iBossKey = 0;
		int iBossPosition = 0;
		// A boss key found in the planet data overwrites whatever monster the team put at the boss
		// position.
		if (pData.m_eMissionModeType == fcE_MISSION_MODE_TYPE.DarkRaid)
		{
			if (pData.GetDarkRaidBossKey(ref iBossKey, ref iBossPosition))
			{
				iMonster[iBossPosition] = iBossKey;
			}
		}
		else if (pData.GetWorldBossKey(ref iBossKey, ref iBossPosition))
		{
			iMonster[iBossPosition] = iBossKey;
		}
		
		for (int i = 0 ; i < 5 ; ++i)
		{
			// Keys of zero or below mark empty slots and get no icon.
			if (iMonster[i] <= 0)
			{
				continue;
			}
			
			fcDataInfoCharacter pChData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iMonster[i], fcE_DATAINFO_TYPE.Character);
			if (pChData != null)
			{
				_goMobIconInst[i] = fcSingleton<fcUIManager>.Instance.CreateTexture(_goMobIcon[i], pChData.m_strIconName + ".png");

				_mobData[i] = pChData;
				
				// Next and Prev leave the description text as it is, so after a page change this
				// block runs only while the text is still empty.
				if (_scSkillDesc.text.Length == 0) //첨에만 출력...
				{
					SkillDesc(_mobData[i], _iLevel);
					fcSingleton<fcUIManager>.Instance.SetActive(_scSelect.gameObject, true);
					_scSelect.gameObject.transform.position = _goMobIconInst[i].transform.position;
				}
			}
		}

		// Shown one-based, so index 0 of 3 sections reads "1/3".
		_scPage.text = (_iSectionIndex + 1).ToString() + "/" + iSections.ToString();
	}


	void Event_Click(string strName)
	{
		if (_NextDeck == strName)
		{
			++_iSectionIndex;
			SetInfo();
		}
		else if (_PrevDeck == strName)
		{
			--_iSectionIndex;
			SetInfo();
		}
		else if (_CloseButton == strName)
		{
			ShowInfo(false);
			fcSingleton<fcUIManager>.Instance.SetActive(fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject, true);
		}
		else if (strName == _MissionStart)
		{
			ShowInfo(false);
			fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.Run();
		}
		else
		{
			for (int i = 0 ; i < 5 ; ++i)
			{
				// Slot buttons are named DeckInfo1..DeckInfo5, so slot i matches name number i +
				// 1.
				if (_DeckInfo + (i + 1).ToString () == strName)
				{
					if (_mobData[i] == null)
					{
						return;
					}
					
					SkillDesc(_mobData[i], _iLevel);
					fcSingleton<fcUIManager>.Instance.SetActive(_scSelect.gameObject, true);
					_scSelect.gameObject.transform.position = _goMobIconInst[i].transform.position;
					break;
				}
			}
		}
	}

	void SkillDesc(fcDataInfoCharacter cd, int iLevel)
	{
		fcSingleton<fcUIManager>.Instance.SetActive(_goRegistAbnormal, cd.m_bNoAbnormal);
		
		// Epic grade or higher puts a green colour tag before the name.
		_scName.text = (cd.m_eGradeType >= fcE_GRADE_TYPE.Epic)? "[00ff00]" : string.Empty;
		_scName.text += "Lv." + iLevel.ToString() + " " + cd.m_strName;
		
		fcCharacterStates pStates = new fcCharacterStates();
		// Stats are built at the team level so that each skill tooltip gets the monster's defense
		// value at that level.
		pStates.SetStates(cd, iLevel, 0);

		StringBuilder strBuilder = new StringBuilder();
		for (int i = 0; i < cd.m_DataSkillList.Count; i++)
		{
			if (i != 0)
			{
				// Skill tooltips are separated by a blank line.
				strBuilder.Append("\n\n");
			}
			
			strBuilder.Append(cd.m_DataSkillList[i].GetToolTip(iLevel, pStates.p_iDefense));
		}
		
		_scSkillDesc.text = strBuilder.ToString();
	}
	
	void Event_MouseButtonPress(string strName)
	{
		if (strName == _StateTooltip)
		{
			fcSingleton<fcUIManager>.Instance.ShowTooltip(fcSingleton<fcGameText>.Instance.GetText("MissionInfo_Regist_Abnormal"), Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
		}
	}

	void Event_MouseButtonUp(string strName)
	{
		// Runs for any released button, so any open tooltip is closed.
		fcSingleton<fcUIManager>.Instance.CloseTooltip();
	}
}
