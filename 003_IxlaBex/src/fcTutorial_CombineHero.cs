/*
 * Tutorial with m_bServerTutorial set that leads the player through the hero screen to combine two
 * heroes chosen by the tutorial manager. CheckRun gates it on tutorial level 9 or 10 and on the
 * player being exactly at the level read from m_CombineHeroRewardData. At level 9 it sends
 * CompleteTutorialReq once and waits; at level 10 it looks up both heroes by number. Update opens
 * the first box from the main or mission screen and forces the hero list to select each hero in
 * turn, while ClickButton focuses the manage, combine and start buttons. Steps 3, 4, 8, 9 and 11
 * advance in Update rather than on clicks.
 */
using UnityEngine;

public class fcTutorial_CombineHero : fcTutorial
{
	fcCharacterObject _findObject1 = null;
	fcCharacterObject _findObject2 = null;
	bool _bShowMessageBox = false;
	/// <summary>
	/// Set after the level 9 request is sent; at level 10 the tutorial runs only if this instance
	/// sent that request.
	/// </summary>
	bool _bReqHeroSend = false;
	/// <summary>
	/// The UI root and button name are chosen in Update step 0 from the current screen and used by
	/// ClickButton step 1.
	/// </summary>
	GameObject _UIObject = null;
	/// <summary>
	/// Read from fcDataManager when the tutorial object is constructed, so that data must already
	/// be loaded by then.
	/// </summary>
	int _iUpgradeLevel = fcSingleton<fcDataManager>.Instance.m_OtherData.m_CombineHeroRewardData.m_Param1;
	string _HeroButton = string.Empty;

	public fcTutorial_CombineHero()
	{
		m_bServerTutorial = true;
	}

	public override string GetName()
	{
		return "CombineHero";
	}

	public override bool Update()
	{
		if(m_iTutorialStep == 0) 
		{
			if(CheckRunCommon() == true) 
			{
				if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && 
				   fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_SCENE_TYPE.Main && 
				   fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_SCENE_PART.Default)
				{
					_UIObject = fcUIManager.m_MainUI.gameObject;
					_HeroButton = "MainBtnHero";
					SetTutorialBox(0, "Tutorial_CombineHero_0");
				}
				else if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && 
				   fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_SCENE_TYPE.Mission && 
				   fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_SCENE_PART.Default)
				{
					_UIObject = fcUIManager.m_MissionUI.gameObject;
					_HeroButton = "HeroButton";
					SetTutorialBox(0, "Tutorial_CombineHero_0");
				}
			}
		}
		else if(m_iTutorialStep == 3)
		{
			// Waits until the hero list has any selection, then forces the first hero to be
			// selected.
			if(fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem != null)
			{
				fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.SetSelectHero(_findObject1, true);
				m_iTutorialStep = 4;
			}
		}
		else if(m_iTutorialStep == 4)
		{
			// Re-selects the first hero on every Update until the list reports it, and only then
			// shows the step 4 box.
			if(fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.p_co == _findObject1)
			{
				SetTutorialBox(4, "Tutorial_CombineHero_1");
			}
			else
			{
				fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.SetSelectHero(_findObject1, true);
			}
		}
		else if(m_iTutorialStep == 8)
		{
			if(fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem != null)
			{
				fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.SetSelectHero(_findObject2, true);
				m_iTutorialStep = 9;
			}
		}
		else if(m_iTutorialStep == 9)
		{
			if(fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.p_co == _findObject2)
			{
				SetTutorialBox(9, "Tutorial_CombineHero_2");
			}
			else
			{
				fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.SetSelectHero(_findObject2, true);
			}
		}
		else if(m_iTutorialStep == 11)
		{
			if(_bShowMessageBox == false && fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == true)
			{
				fcSingleton<fcUIManager>.Instance.p_MessageBox.DisableCancelButton();
				_bShowMessageBox = true;
			}
			
			if(_bShowMessageBox == true && fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == false)
			{
				fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			}
		}

		return true;
	}

	public override bool CheckRun(bool bSetTutorial = false)
	{
		if(fcSingleton<fcTutorialManager>.Instance.m_iCurrentLevel != 9 && 
		   fcSingleton<fcTutorialManager>.Instance.m_iCurrentLevel != 10) return false;
		
		if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel < _iUpgradeLevel) return false;	
		
		// Above that level the tutorial is skipped: from tutorial level 9 it passes 1 to
		// NextTutorial, and from level 10 it passes 0.
		if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel > _iUpgradeLevel)
		{
			int iNextTutorialStep = 0;
			if(fcSingleton<fcTutorialManager>.Instance.m_iCurrentLevel == 9)
			{
				iNextTutorialStep = 1;
			}

			fcSingleton<fcTutorialManager>.Instance.NextTutorial(iNextTutorialStep);
			return false;
		}
		
		if(fcSingleton<fcTutorialManager>.Instance.m_iCurrentLevel == 9)
		{
			if(_bReqHeroSend == false)
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.CompleteTutorialReq(fcSingleton<fcTutorialManager>.Instance.m_iCurrentLevel);
				_bReqHeroSend = true;
			}
			
			return false;
		}

		if(_bReqHeroSend == false)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}
		
		fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0.05f);
		
		// Hero lookups are cached, and a hero not found yet is retried on the next CheckRun. The
		// tutorial starts only when both heroes exist.
		if(_findObject1 == null) _findObject1 = FindHeroNo(fcSingleton<fcTutorialManager>.Instance.m_TutorialHeroNo1);
		if(_findObject2 == null) _findObject2 = FindHeroNo(fcSingleton<fcTutorialManager>.Instance.m_TutorialHeroNo2);
		
		if(_findObject1 == null || _findObject2 == null) return false;
		
		return true;
	}

	public override void ClickButton()
	{
		if(m_iTutorialStep == 1) 
		{
			if(FocusTutorialButton(_UIObject, _HeroButton, 2) == false) return;
		}
		else if(m_iTutorialStep == 2) 
		{
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
            m_iTutorialStep = 3;
		}
		else if(m_iTutorialStep == 5) 
		{
			if(FocusTutorialButton(fcUIManager.m_HeroNewUI.gameObject, "Btn_Manage", 6) == false) return;
		}
		else if(m_iTutorialStep == 6) 
		{
			if(FocusTutorialButton(fcUIManager.m_HeroNewUI.p_scManagingPanel.gameObject, "BtnCombine", 7) == false) return;
		}
		else if(m_iTutorialStep == 7) 
		{
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
            m_iTutorialStep = 8;
		}
		else if(m_iTutorialStep == 10) 
		{
			if(FocusTutorialButton(fcUIManager.m_HeroNewUI.gameObject, "Btn_CombinationStart", 11) == false) return;
			// Once the start button is focused, the box is closed and step 11 is set directly, and
			// Update then waits there for the result message box.
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
            m_iTutorialStep = 11;
		}
	}
	
	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
	{
	}
}
