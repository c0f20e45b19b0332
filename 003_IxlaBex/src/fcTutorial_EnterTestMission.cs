/// <summary>
/// Tutorial started only on explicit request that focuses MainBtnStart and then "PlanetMoveBtn",
/// ending once that is focused. On the mission screen at loaded level 2 it jumps to step 2 and
/// shows the first text there.
/// </summary>
public class fcTutorial_EnterTestMission : fcTutorial
{
	public fcTutorial_EnterTestMission()
	{
	}

	public override string GetName()
	{
		return "EnterTestMission";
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
					SetTutorialBox(0, "Tutorial_EnterTestMission_0");
				}
				else if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && 
				   fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_SCENE_TYPE.Mission && 
				   fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_SCENE_PART.Default)
				{
					m_iTutorialStep = 2;
					SetTutorialBox(2, "Tutorial_EnterTestMission_0");
				}
			}
		}
		return true;
	}

	public override bool CheckRun(bool bSetTutorial = false)
	{
		// No player state gates it; only bSetTutorial true returns true.
		if(bSetTutorial == false) return false;
		return true;
	}

	public override void ClickButton()
	{
		if(SetTutorialBox(1, "Tutorial_EnterTestMission_1") == true) return;

		if(m_iTutorialStep == 2) 
		{
			if(FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnStart", 3) == false) return;
		}
		else if(SetTutorialBox(3, "Tutorial_EnterTestMission_2") == true) return;
		else if(m_iTutorialStep == 4) 
		{
			if(FocusTutorialButton(fcUIManager.m_MissionUI.gameObject, "PlanetMoveBtn", 5) == false) return;
			// The tutorial ends straight after the focus succeeds, without waiting for a scene
			// change.
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
		}
	}
}
