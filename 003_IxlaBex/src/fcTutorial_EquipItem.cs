/*
 * Guides the player through equipping a first item on a hero. CheckRun allows it only when the
 * player owns at least one item, no owned hero has anything in item slots 0 to 2, and the manager
 * reports level 2, scene type 0, part 0. Update opens the first box at step 0, and at step 3 it
 * waits for a selected item in the hero list before opening the second box. ClickButton covers the
 * remaining steps by focusing the hero button and then the item button. A scene change to level 3,
 * 4 or 5 stops the run.
 */
using UnityEngine;

public class fcTutorial_EquipItem : fcTutorial
{
	public fcTutorial_EquipItem() { }

	public override string GetName() { return "EquipItem"; }

	// 프레임 업데이트
	public override bool Update()
	{
		// 공통 실행 조건 설정확인
		if ((m_iTutorialStep == 0) && (CheckRunCommon() == true))
		{
			SetTutorialBox(0, "Tutorial_EquipItem_0");
		}
		else if (m_iTutorialStep == 3)
		{
			if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem != null)
			{
				SetTutorialBox(3, "Tutorial_EquipItem_1");
			}
		}

		return true;
	}

	// 실행 조건 체크
	public override bool CheckRun(bool bSetTutorial = false)
	{
		// 아직 무기가 하나도 없다면 실행하지 않는다.
		if (fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Count <= 0)
			return false;

		// 장착한 영웅이 있다면 실행하지 않는다.
		foreach (fcCharacterObject co in fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Values)
		{
			for (int i = 0; i < 3; i++)
			{
				if (co.m_Item[i] != null)
				{
					// Finding any equipped slot on any hero skips this lesson for good through
					// NextTutorial, instead of only returning false.
					fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
					return false;
				}
			}
		}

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
		if (m_iTutorialStep == 1)
		{
			if (FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnHero", 2) == false)
				return;
		}
		else if (m_iTutorialStep == 2)
		{
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
			// Step 3 is set here directly, and Update then checks every frame for a selected item
			// before it shows the next box.
			m_iTutorialStep = 3;
		}
		else if (m_iTutorialStep == 4)
		{
			if (FocusTutorialButton(fcUIManager.m_HeroNewUI.gameObject,
									  "Btn_Item",
									  5) == false)
			{
				return;
			}
		}
		else if (SetTutorialBox(5, "Tutorial_EquipItem_2") == false)
		{
			// Step 6 is tested only when SetTutorialBox(5, ...) returns false; it closes the box
			// and hands over to the next tutorial.
			if (m_iTutorialStep == 6)
			{
				fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
				fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			}
		}
	}

	// 게임도중에 씬 잔환될 때 호출되는 함수
	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
	{
		// Levels 3, 4 and 5 always stop the run. Other scenes leave it unchanged.
		if ((iLoadedLevel == 3) || (iLoadedLevel == 4) || (iLoadedLevel == 5))
		{
			SetRun(false);
			return;
		}
	}
}
