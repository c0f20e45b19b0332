/// <summary>
/// Tutorial that focuses MainBtnStart and then the "TimeAttack" button, ending once that is
/// focused. It runs only when the player level equals m_iEnterTimeAttackLevel and energy covers
/// m_iTimeAttackEnterValue. Entering the mission scene stops it.
/// </summary>
public class fcTutorial_EnterTimeAttack : fcTutorial
{
	public fcTutorial_EnterTimeAttack()
	{
	}

	public override string GetName()
	{
		return "EnterTimeAttack";
	}

	public override bool Update()
	{
		if(m_iTutorialStep == 0)
		{
			if(CheckRunCommon() == true)
			{
				SetTutorialBox(0, "Tutorial_EnterTimeAttack_0");
			}
		}

		return true;
	}

	public override bool CheckRun(bool bSetTutorial = false)
	{
		if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnterTimeAttackLevel) return false;

		// Energy is checked before the level skip, so a player above the level with too little
		// energy waits instead of being skipped. For example, with an entry level of 10, a level
		// 12 player short of energy gets false here.
		if(fcSingleton<fcPlayerInfo>.Instance.m_iEnergy < fcSingleton<fcDataManager>.Instance.m_iTimeAttackEnterValue) return false;

		if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel > fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnterTimeAttackLevel)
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
		if(SetTutorialBox(1, "Tutorial_EnterTimeAttack_1") == true) return;

		if(m_iTutorialStep == 2) 
		{
			if(FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnStart", 3) == false) return;
		}
		else if(SetTutorialBox(3, "Tutorial_EnterTimeAttack_2") == true) return;
		else if(m_iTutorialStep == 4) 
		{
			if(FocusTutorialButton(fcUIManager.m_MissionUI.gameObject, "TimeAttack", 5) == false) return;
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
		}
	}

	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
	{
		if(iLoadedLevel == 3 && 
		   iSceneType == (int)fcE_SCENE_TYPE.Mission && 
		   iPart == (int)fcE_SCENE_PART.Default)
		{
			// Stops the tutorial and clears the mission type on entering the mission scene at
			// loaded level 3.
			SetRun(false);
			fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.None;
		}
	}
}
