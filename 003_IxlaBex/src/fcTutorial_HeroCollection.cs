/*
 * Walks the player to the hero collection screen and its class button. It runs only when the
 * caller passes bSetTutorial as true. On the level 2 / type 0 / part 0 screen, Update jumps
 * straight to step 2, so the first box and the home button step are skipped. On the level 2 / type
 * 3 screen it starts at step 0. ClickButton then alternates boxes with focused buttons and moves
 * to the next tutorial once BtnClass has been focused.
 */
using UnityEngine;

public class fcTutorial_HeroCollection : fcTutorial
{
	public fcTutorial_HeroCollection() { }

	public override string GetName() { return "HeroCollection"; }

	// 프레임 업데이트
	public override bool Update()
	{
		// 공통 실행 조건 설정확인
		if ((m_iTutorialStep == 0) && (CheckRunCommon() == true))
		{
			if ((fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2) &&
				(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0) &&
				(fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0))
			{
				m_iTutorialStep = 2;
				SetTutorialBox(2, "Tutorial_HeroCollection_0");
			}
			else if ((fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2) &&
				(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 3) &&
				(fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0))
			{
				SetTutorialBox(0, "Tutorial_HeroCollection_0");
			}
		}

		return true;
	}

	// 실행 조건 체크
	public override bool CheckRun(bool bSetTutorial = false)
	{
		if (!bSetTutorial)
			return false;
	
		return true;
	}

	// 툴팁 버튼 클릭했을 때의 처리 부분
	public override void ClickButton()
	{
		// A true result from SetTutorialBox ends the click handling. A false result lets the chain
		// go on to test the later steps.
		if (SetTutorialBox(1, "Tutorial_HeroCollection_1"))
		{
			return;
		}
		else if (m_iTutorialStep == 2)
		{
			if (FocusTutorialButton(fcUIManager.m_MissionUI.gameObject, "HomeButton", 3) == false)
				return;
		}
		else if (SetTutorialBox(3, "Tutorial_HeroCollection_2"))
		{
			return;
		}
		else if (m_iTutorialStep == 4)
		{
			if (FocusTutorialButton(fcUIManager.m_MainUI.gameObject,
									  "MainBtnHeroCollection",
									  5) == false)
			{
				return;
			}
		}
		else if (SetTutorialBox(5, "Tutorial_HeroCollection_3"))
		{
			return;
		}
		else if (m_iTutorialStep == 6)
		{
			if (FocusTutorialButton(fcUIManager.m_Collection.gameObject,
									  "BtnClass",
									  7) == false)
			{
				return;
			}
			// NextTutorial is reached only when BtnClass was focused; a failed focus returns
			// before it.
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
		}
	}
}
