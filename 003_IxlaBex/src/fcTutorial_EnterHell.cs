/// <summary>
/// Tutorial started only on request that focuses MainBtnStart and then the mission button
/// "Stage_11", ending right after that focus. From the mission screen it opens the same first text
/// at step 2 instead of step 0.
/// </summary>
public class fcTutorial_EnterHell : fcTutorial
{
	public fcTutorial_EnterHell()
	{
	}
	
	public override string GetName()
	{
		return "EnterHell";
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
					SetTutorialBox(0, "Tutorial_EnterHell_0");
				}
				else if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && 
				   fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_SCENE_TYPE.Mission && 
				   fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_SCENE_PART.Default)
				{
					m_iTutorialStep = 2;
					SetTutorialBox(2, "Tutorial_EnterHell_0");
				}
			}
		}

		return true;
	}

	public override bool CheckRun(bool bSetTutorial = false)
	{
		// No player state is checked; only a call with bSetTutorial true lets it run.
		if(bSetTutorial == false) return false;
		return true;
	}

	public override void ClickButton()
	{
		if(SetTutorialBox(1, "Tutorial_EnterHell_1") == true) return;

		if(m_iTutorialStep == 2) 
		{
			if(FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnStart", 3) == false) return;
		}
		else if(SetTutorialBox(3, "Tutorial_EnterHell_2") == true) return;
		else if(m_iTutorialStep == 4) 
		{
			if(FocusTutorialButton(fcUIManager.m_MissionUI.gameObject, "Stage_11", 5) == false) return;
			// The tutorial ends as soon as the stage button is focused, without waiting for a
			// scene change.
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
		}
	}
}
