/// <summary>
/// Tutorial with m_bServerTutorial set that steps through three text boxes, MainBtnStart and
/// "Stage_1", then follows the player into battle. CheckRun returns false while
/// m_Team.IsResurrectionHero() is true and skips the tutorial once any planet or mission is
/// cleared. Otherwise it runs on the main screen at loaded level 2. The tutorial completes when a
/// battle at loaded level 4 reaches GameClear.
/// </summary>
public class fcTutorial_EnterMission : fcTutorial
{
	public fcTutorial_EnterMission()
	{
		m_bServerTutorial = true;
	}

	public override bool Update()
	{
		if(m_iTutorialStep == 0)
		{
			if(CheckRunCommon() == true)
			{
				SetTutorialBox(0, "Tutorial_EnterMission_0");
			}
		}
		else if(m_iTutorialStep == 6)
		{
			if(fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject.activeInHierarchy == true)
			{
				fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.DisableCancelButton();
				// Disables the battle start cancel button once and moves to step 7.
				m_iTutorialStep = 7;
			}
		}
		else if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 4)
		{
			m_iTutorialStep = 7;
			if(fcSingleton<fcBattleManager>.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.GameClear)
			{
				fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			}
		}

		return true;
	}

	public override bool CheckRun(bool bSetTutorial = false)
	{
		if(fcSingleton<fcPlayerInfo>.Instance.m_Team.IsResurrectionHero() == true) return false;

		if(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet > 0 || fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearMission > 0)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}

		if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && 
		   fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_SCENE_TYPE.Main && 
		   fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_SCENE_PART.Default)
		{
			return true;
		}

		return false;
	}

	public override void ClickButton()
	{
		if(SetTutorialBox(1, "Tutorial_EnterMission_1") == true) return;

		if(m_iTutorialStep == 2) 
		{
			if(FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnStart", 3) == false) return;
		}
		else if(SetTutorialBox(3, "Tutorial_EnterMission_2") == true) return;
		else if(SetTutorialBox(4, "Tutorial_EnterMission_3") == true) return;
		else if(m_iTutorialStep == 5) 
		{
			if(FocusTutorialButton(fcUIManager.m_MissionUI.gameObject, "Stage_1", 6) == false) return;
		}
	}

	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
	{
		if(iLoadedLevel == 3 && 
		   iSceneType == (int)fcE_SCENE_TYPE.Mission && 
		   iPart == (int)fcE_SCENE_PART.Default)
		{
			// Unlike the dungeon tutorials, SetRun(false) is not called on entering the mission
			// scene.
			fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.None;
		}
	}
}
