/// <summary>
/// Tutorial with m_bServerTutorial set that leads a player with no cleared dungeon from
/// MainBtnStart to the mission button named "1000". It runs only on the main screen at loaded level
/// 2. Entering the mission scene at loaded level 3 stops it and clears the mission type.
/// </summary>
public class fcTutorial_EnterDungeon : fcTutorial
{
	public fcTutorial_EnterDungeon()
	{
		m_bServerTutorial = true;
	}

	public override string GetName()
	{
		return "EnterDungeon";
	}
	public override bool Update()
	{
		if(m_iTutorialStep == 0)
		{
			if(CheckRunCommon() == true)
			{
				SetTutorialBox(0, "Tutorial_EnterDungeon_0");
			}
		}

		if(m_iTutorialStep == 5)
		{
			// While the battle start message is shown at step 5, its cancel button is disabled on
			// every Update.
			if(fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject.activeInHierarchy == true)
			{
				fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.DisableCancelButton();
			}
		}

		return true;
	}

	public override bool CheckRun(bool bSetTutorial = false)
	{
		if(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDungeon > 0)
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
		// When SetTutorialBox returns true for step 1, the click ends here; step 3 is handled the
		// same way below.
		if(SetTutorialBox(1, "Tutorial_EnterDungeon_1") == true) return;

		if(m_iTutorialStep == 2) 
		{
			if(FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnStart", 3) == false) return;
		}
		else if(SetTutorialBox(3, "Tutorial_EnterDungeon_2") == true) return;
		else if(m_iTutorialStep == 4) 
		{
			if(FocusTutorialButton(fcUIManager.m_MissionUI.gameObject, "1000", 5)  == false) return;
		}
	}

	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
	{
		if(iLoadedLevel == 3 && 
		   iSceneType == (int)fcE_SCENE_TYPE.Mission && 
		   iPart == (int)fcE_SCENE_PART.Default)
		{
			SetRun(false);
			fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.None;
		}
	}
}
