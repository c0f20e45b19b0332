/*
 * Leads a player who has at least 30 honor from the home screen into the honor shop and onto its
 * first drag item. Guests, players who have cleared a planet and players above level 2 are moved
 * past this tutorial for good. Too little honor, or any screen other than level 2 / type 0 / part
 * 0, only makes CheckRun return false. ClickButton alternates boxes with focused buttons (shop,
 * honor shop tab). It then places the first shop item on a marker and focuses it. At step 7 it
 * finishes and calls the UI manager's ChangeScene(0,0).
 */
using UnityEngine;

public class fcTutorial_Honor : fcTutorial
{
	public fcTutorial_Honor() { }

	public override string GetName() { return "Honor"; }

	// 프레임 업데이트
	public override bool Update()
	{
		// 공통 실행 조건 설정확인
		if ((m_iTutorialStep == 0) && (CheckRunCommon() == true))
		{
			SetTutorialBox(0, "Tutorial_Honor_0");
		}

		return true;
	}

	// 실행 조건 체크
	public override bool CheckRun(bool bSetTutorial = false)
	{
		// The first three checks call NextTutorial and so drop the lesson. The honor and scene
		// checks below return false without moving on.
		if (fcSingleton<fcPlayerInfo>.Instance.p_IsGuest)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}

		// 한바퀴 돌아온 경우는 포함되지 않는다.
		if (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet >= 1)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}

		if (fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel > 2)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}

		if (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor < 30)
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
		// A true SetTutorialBox result only stops the chain, so each empty body ends the click
		// there.
		if (SetTutorialBox(1, "Tutorial_Honor_1"))
		{

		}
		else if (m_iTutorialStep == 2)
		{
			if (FocusTutorialButton
				(fcUIManager.m_MainUI.gameObject, "MainBtnShop", 3) == false)
			{
				return;
			}
		}
		else if (SetTutorialBox(3, "Tutorial_Honor_2"))
		{

		}
		else if (m_iTutorialStep == 4)
		{
			if (FocusTutorialButton
				(fcUIManager.m_ShopUI.gameObject, "Check_HonorShop", 5) == false)
			{
				return;
			}
		}
		else if (SetTutorialBox(5, "Tutorial_Honor_3"))
		{

		}
		else if (m_iTutorialStep == 6)
		{
			// Both the drag item and the TutorialPos marker must be found. If either is missing,
			// the box is closed and the tutorial ends instead of focusing.
			GameObject go = fcSingleton<fcUIManager>.Instance.FindChild(fcUIManager.m_ShopUI.p_DraggableUI, "00ShopDragItem");
			GameObject go2 = fcSingleton<fcUIManager>.Instance.FindChild(fcUIManager.m_ShopUI.gameObject, "TutorialPos");
			if ((go == null) || (go2 == null))
			{
				fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
				fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
				return;
			}

			// The item is placed at the marker's world position before it is focused for step 7.
			go.transform.position = go2.transform.position;
			if (FocusTutorialButton
				(fcUIManager.m_ShopUI.p_DraggableUI, "00ShopDragItem", 7) == false)
			{
				return;
			}
		}
		else if (m_iTutorialStep == 7)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			// The tutorial is handed on first, and then the UI manager's ChangeScene(0,0) is
			// called.
			fcSingleton<fcUIManager>.Instance.ChangeScene(0,0);
		}
	}

	// 게임도중에 씬 잔환될 때 호출되는 함수
	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart) { }
}
