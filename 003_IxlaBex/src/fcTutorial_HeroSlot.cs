/*
 * Points the player at the hero slot expansion button once the hero slots are full. CheckRun skips
 * the lesson for good when m_iHeroSlotMax exceeds 20; otherwise it needs both bSetTutorial and a
 * full slot list. Update opens the box when the hero screen exists and has a selected item.
 * ClickButton focuses Btn_SlotAdd at step 1 and finishes on the click at step 3.
 */
using UnityEngine;

public class fcTutorial_HeroSlot : fcTutorial
{
	public fcTutorial_HeroSlot() { }

	public override string GetName() { return "HeroSlot"; }

	// 프레임 업데이트
	public override bool Update()
	{
		// 공통 실행 조건 설정확인
		if ((m_iTutorialStep == 0) && (CheckRunCommon() == true))
		{
			// The && order means p_scHeroListDragPanel is read only when m_HeroNewUI is non-null.
			if ((fcUIManager.m_HeroNewUI != null) && (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem != null))
			{
				SetTutorialBox(0, "Tutorial_HeroSlot_0");
			}
		}

		return true;
	}

	// 실행 조건 체크
	public override bool CheckRun(bool bSetTutorial = false)
	{
		if (fcSingleton<fcPlayerInfo>.Instance.m_iHeroSlotMax > 20)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}

		if (bSetTutorial && fcSingleton<fcPlayerInfo>.Instance.p_IsFullHeroSlot == true)
			return true;

		return false;
	}

	// 툴팁 버튼 클릭했을 때의 처리 부분
	public override void ClickButton()
	{
		// 확장 버튼으로 포인트 맞추기
		if (m_iTutorialStep == 1)
		{
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
			// If the slot button cannot be focused, SetRun(false) stops the tutorial and it does
			// not advance.
			if (fcSingleton<fcTutorialManager>.Instance.FocusTutorialButton(fcUIManager.m_HeroNewUI.gameObject, "Btn_SlotAdd", string.Empty, true, false, true) == false)
			{
				SetRun(false);
				return;
			}

			// The focused button's name is stored together with the jump to step 3, so step 2 is
			// never used here.
			m_strCheckButtonName = "Btn_SlotAdd";
			m_iTutorialStep = 3;
		}
		else if (m_iTutorialStep == 3)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
		}
	}

	// 게임도중에 씬 잔환될 때 호출되는 함수
	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart) { }
}
