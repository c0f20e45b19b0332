/*
 * Teaches the player to put one specific hero, chosen by _SET_HERO_KEY_, into an empty deck slot.
 * CheckRun skips the lesson once the team has more than one member or no hero with that key is
 * left outside the deck. Otherwise it starts on the level 2 / type 0 / part 0 screen when the
 * player owns more than one hero. ClickButton and Update share m_iTutorialStep: clicks open boxes
 * and focus buttons, while Update forces the key hero's selection and watches for it to enter the
 * deck. ChangeScene stops the run when the player leaves the screens the current step allows.
 */
using UnityEngine;

public class fcTutorial_SetDeck : fcTutorial
{
	/// <summary>
	/// Character key of the hero this tutorial places. It is looked up only among heroes not yet in
	/// the deck.
	/// </summary>
	const int _SET_HERO_KEY_ = 242;
	/// <summary>
	/// The hero found at step 4, kept so that step 5 can select it again if the player picks
	/// another hero.
	/// </summary>
	fcCharacterObject _findObject; 

	public fcTutorial_SetDeck()
	{
		m_bServerTutorial = true;
	}

	// 프레임 업데이트
	public override bool Update()
	{
		// 공통 실행 조건 설정확인
		if ((m_iTutorialStep == 0) && (CheckRunCommon() == true))
		{
			SetTutorialBox(0, "Tutorial_SetDeck_0");
		}
		else if (m_iTutorialStep == 4)
		{
			if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem != null)
			{
				// Any selection in the hero list triggers the lookup, and the key hero is then
				// selected in its place.
				_findObject = FindNoDeckHeroCharacterKey(_SET_HERO_KEY_);
				if (_findObject == null)
				{
					// With no undecked key hero, Update returns false and the step stays at 4.
					return false;
				}

				fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.SetSelectHero(_findObject, true);
				m_iTutorialStep = 5;
			}
		}
		else if (m_iTutorialStep == 5)
		{
			// Each frame at step 5, any other selected hero is replaced by _findObject. The box
			// opens only once the key hero is the selection.
			if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iCharacterKey == _SET_HERO_KEY_)
			{
				SetTutorialBox(5, "Tutorial_SetDeck_2");
			}
			else
			{
				fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.SetSelectHero(_findObject, true);
			}
		}
		else if (m_iTutorialStep == 10)
		{
			// A result above -1 counts as the selected hero being in the deck, which opens the box
			// for step 10.
			if (fcUIManager.m_HeroNewUI.IsDeckHero(fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.p_co) > -1)
			{
				SetTutorialBox(10, "Tutorial_SetDeck_4");
			}
		}

		return true;
	}

	// 실행 조건 체크
	public override bool CheckRun(bool bSetTutorial = false)
	{
		if (fcSingleton<fcPlayerInfo>.Instance.m_Team.GetMemberCount() > 1)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}

		if ((fcSingleton<fcPlayerInfo>.Instance.p_iHaveHeroCount > 1) &&
			(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2) &&
			(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0) &&
			(fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0))
		{
			if (FindNoDeckHeroCharacterKey(_SET_HERO_KEY_) == null)
			{
				fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
				return false;
			}
			return true;
		}
		return false;
	}

	// 툴팁 버튼 클릭했을 때의 처리 부분
	public override void ClickButton()
	{
		if (SetTutorialBox(1, "Tutorial_SetDeck_1"))
		{

		}
		else if (m_iTutorialStep == 2)
		{
			if (FocusTutorialButton(
				fcUIManager.m_MainUI.gameObject, "MainBtnHero", 3) == false)
			{
				return;
			}
		}
		else if (m_iTutorialStep == 3)
		{
			// The click moves step 3 only to step 4; Update handles the hero selection from there.
			m_iTutorialStep = 4;
		}
		else if (SetTutorialBox(6, "Tutorial_SetDeck_3"))
		{

		}
		else if (m_iTutorialStep == 7)
		{
			if (FocusTutorialButton
				(fcUIManager.m_HeroNewUI.gameObject, "Btn_Party", 8) == false)
			{
				return;
			}
		}
		else if (m_iTutorialStep == 8)
		{
			int index = -1;
			// Scans the five team slots from last to first, so the highest empty index wins.
			// Example: slots 0 and 1 filled and slots 2 to 4 empty gives index 4, which means
			// button DeckInfo5.
			for (int i = 4; i >= 0; i--)
			{
				if (fcSingleton<fcPlayerInfo>.Instance.m_Team.m_CharacterObjectList[i] == null)
				{
					index = i;
					break;
				}
			}

			// A full team has no slot to fill, so the tutorial is skipped.
			if (index == -1)
			{
				fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
				return;
			}

			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
			// Deck buttons are numbered from 1, hence index + 1.
			string strButtonName = "DeckInfo" + (index + 1).ToString();
			if (fcSingleton<fcTutorialManager>.Instance.FocusTutorialButton(fcUIManager.m_HeroNewUI.gameObject, strButtonName, string.Empty, true, false, true) == false)
			{
				SetRun(false);
				return;
			}

			m_strCheckButtonName = strButtonName;
			m_iTutorialStep = 9;
		}
		else if (m_iTutorialStep == 9)
		{
			// After this click, Update watches for the hero to appear in the deck.
			m_iTutorialStep = 10;
		}
		else if (m_iTutorialStep == 11)
		{
			if (FocusTutorialButton
				(fcUIManager.m_HeroNewUI.gameObject, "HeroMainCloseButton", 12) == false)
			{
				return;
			}
		}
		else if (m_iTutorialStep == 12)
		{
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
		}

	}

	// 게임도중에 씬 잔환될 때 호출되는 함수
	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
	{
		// Levels 3 to 5 always stop the run before any step check.
		if ((iLoadedLevel == 3) || (iLoadedLevel == 4) || (iLoadedLevel == 5))
		{
			SetRun(false);
			return;
		}

		// Step 1 allows both the type 0 and the type 2 screen of level 2, part 0. From step 2 on,
		// only type 2 is allowed.
		if (m_iTutorialStep == 1)
		{
			if ((iLoadedLevel != 2) || (iSceneType != 0) || (iPart != 0))
			{
				if ((iLoadedLevel != 2) || (iSceneType != 2) || (iPart != 0))
				{
					SetRun(false);
				}
			}
		}
		else if (m_iTutorialStep >= 2)
		{
			if ((iLoadedLevel != 2) || (iSceneType != 2) || (iPart != 0))
			{
				SetRun(false);
			}
		}
	}
}
