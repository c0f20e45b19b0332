/*
 * Guides a player into the PVP panel and its deck registration button. Guests and players whose
 * PVP team already has members skip it for good. The tutorial waits until the player is at least
 * level 2, has 5 team members and 3 or more energy, and then starts only on the level 2 / type 0 /
 * part 0 screen. ClickButton alternates boxes with focused buttons (start, PVP, RegistDeckBtn) and
 * shows two closing boxes. At step 9 it closes the box and moves on.
 */
using UnityEngine;

public class fcTutorial_PVP : fcTutorial
{
	public fcTutorial_PVP() { }

	public override string GetName() { return "PVP"; }

	// 프레임 업데이트
	public override bool Update()
	{
		// 공통 실행 조건 설정확인
		if ((m_iTutorialStep == 0) && (CheckRunCommon() == true))
		{
			SetTutorialBox(0, "Tutorial_PVP_0");
		}

		return true;
	}

	// 실행 조건 체크
	public override bool CheckRun(bool bSetTutorial = false)
	{
		if (fcSingleton<fcPlayerInfo>.Instance.p_IsGuest)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}

		if (fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam.GetMemberCount() > 0)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}

		// Below level 2 the team size is not checked. From level 2 on, fewer than 5 team members
		// still postpones the tutorial.
		if (fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel < 2)
		{
			return false;
		}
		else
		{
			if (fcSingleton<fcPlayerInfo>.Instance.m_Team.GetMemberCount() < 5)
				return false;
		}

		if (fcSingleton<fcPlayerInfo>.Instance.m_iEnergy < 3)
			return false;

		if ((fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2) &&
			(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0) &&
			(fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0))
		{
			return true;
		}

		return false;
	}

	// 툴팁 버튼 클릭했을 때의 처리 부분
	public override void ClickButton()
	{
		if (SetTutorialBox(1, "Tutorial_PVP_1"))
		{

		}
		else if (m_iTutorialStep == 2)
		{
			if (FocusTutorialButton
				(fcUIManager.m_MainUI.gameObject, "MainBtnStart", 3) == false)
			{
				return;
			}
		}
		else if (SetTutorialBox(3, "Tutorial_PVP_2"))
		{

		}
		else if (m_iTutorialStep == 4)
		{
			if (FocusTutorialButton
				(fcUIManager.m_MissionUI.gameObject, "PVP", 5) == false)
			{
				return;
			}
		}
		else if (SetTutorialBox(5, "Tutorial_PVP_3"))
		{

		}
		else if (m_iTutorialStep == 6)
		{
			// The deck button is searched under the PVP panel object, not under the mission screen
			// root.
			if (FocusTutorialButton(fcUIManager.m_MissionUI.p_PVPPanel.gameObject, "RegistDeckBtn", 7) == false)
			{
				return;
			}
		}
		else if (SetTutorialBox(7, "Tutorial_PVP_4"))
		{

		}
		else if (SetTutorialBox(8, "Tutorial_PVP_5"))
		{

		}
		else if (m_iTutorialStep == 9)
		{
			// Step 9 comes after the boxes for steps 7 and 8; only here is the box closed and the
			// next tutorial started.
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
		}

	}

	// 게임도중에 씬 잔환될 때 호출되는 함수
	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart) { }
}
