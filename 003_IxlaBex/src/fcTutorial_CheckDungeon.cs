/// <summary>
/// Tutorial that focuses MainBtnStart and then the mission button named "1000", driven by two
/// thresholds that subclasses change. CheckRun skips it once cleared dungeons exceed
/// m_iCheckDungeon. It waits until m_iClearPlanet planets are cleared and energy reaches 3, then
/// runs on the main screen at loaded level 2. Entering the mission scene stops it.
/// </summary>
public class fcTutorial_CheckDungeon : fcTutorial
{
	public int m_iCheckDungeon = 2;
	public int m_iClearPlanet = 1;

	public fcTutorial_CheckDungeon()
	{
	}

	public override string GetName()
	{
		return "CheckDungeon";
	}

	public override bool Update()
	{
		if(m_iTutorialStep == 0)
		{
			if(CheckRunCommon() == true)
			{
				SetTutorialBox(0, "Tutorial_CheckDungeon_0");
			}
		}

		return true;
	}

	public override bool CheckRun(bool bSetTutorial = false)
	{
		// With the defaults, 3 cleared dungeons exceed 2 and the tutorial is skipped, while 2
		// cleared dungeons still let it run.
		if(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDungeon > m_iCheckDungeon)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}

		if(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet < m_iClearPlanet)
		{
			// Returning false without calling NextTutorial leaves the tutorial pending for a later
			// check.
			return false;
		}

		if(fcSingleton<fcPlayerInfo>.Instance.m_iEnergy < 3)
		{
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
		if(m_iTutorialStep == 1)
		{
			if(FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnStart", 2) == false) return;
		}
		else if(SetTutorialBox(2, "Tutorial_CheckDungeon_1") == true) return;
		else if(m_iTutorialStep == 3)
		{
			if(FocusTutorialButton(fcUIManager.m_MissionUI.gameObject, "1000", 4)  == false) return;
		}
		else if(m_iTutorialStep == 4)
		{
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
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
