/*
 * Teaches the player to put a second specific hero, _SET_HERO_KEY_, into the deck and then to
 * start stage 2. CheckRun skips the lesson when the team has more than two members, when every
 * owned hero is already on the team, or when no undecked key hero exists. With fewer than three
 * owned heroes it only waits. Clicks and Update share m_iTutorialStep: Update forces the key
 * hero's selection, focuses Btn_Party and watches for deck placement. At step 12, Update tracks
 * the battle start message and resumes at step 9 or 10 once ChangeScene has set _bChangeScene.
 */
using System;
using UnityEngine;

public class fcTutorial_SetDeck2 : fcTutorial
{
	const int _SET_HERO_KEY_ = 245;
	fcCharacterObject _findObject;
	/// <summary>
	/// Set when the battle start message is seen active at step 12.
	/// </summary>
	bool _bShowMessageBox;
	/// <summary>
	/// Set by ChangeScene once the message has been seen. Update clears it after resuming a step.
	/// </summary>
	bool _bChangeScene;

	public fcTutorial_SetDeck2()
	{
		m_bServerTutorial = true;
	}

	public override string GetName() { return "SetDeck2"; }

	// 프레임 업데이트
	public override bool Update()
	{
		// 공통 실행 조건 설정확인
		if ((m_iTutorialStep == 0) && (CheckRunCommon() == true))
		{
			SetTutorialBox(0, "Tutorial_SetDeck2_0");
		}
		else if (m_iTutorialStep == 3)
		{
			if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem != null)
			{
				// Any selection in the hero list triggers the lookup, and the key hero is selected
				// in its place.
				_findObject = FindNoDeckHeroCharacterKey(_SET_HERO_KEY_);
				if (_findObject == null)
				{
					return false;
				}

				fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.SetSelectHero(_findObject, true);
				m_iTutorialStep = 4;
			}
		}
		else if (m_iTutorialStep == 4)
		{
			if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iCharacterKey == _SET_HERO_KEY_)
			{
				// Unlike SetDeck, the party button is focused here from Update, which moves to
				// step 5. On a failed focus, Update returns false and the step stays at 4.
				if (FocusTutorialButton(fcUIManager.m_HeroNewUI.gameObject, "Btn_Party", 5) == false)
					return false;
			}
			else
			{
				// Any other selected hero is swapped back to _findObject each frame.
				fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.SetSelectHero(_findObject, true);
			}
		}
		else if (m_iTutorialStep == 7)
		{
			// A result above -1 counts as the selected hero being in the deck.
			if (fcUIManager.m_HeroNewUI.IsDeckHero(fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.p_co) > -1)
			{
				SetTutorialBox(7, "Tutorial_SetDeck2_1");
			}
		}
		else if (m_iTutorialStep == 12)
		{
			// While the start message is shown, its cancel button is disabled and the flag records
			// that the message appeared.
			if (fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject.activeInHierarchy)
			{
				fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.DisableCancelButton();
				_bShowMessageBox = true;
			}
			else if (_bShowMessageBox && _bChangeScene)
			{
				// Resuming needs some clear progress: a cleared planet or mission count other than
				// zero.
				if (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet != 0 || fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearMission != 0)
				{
					if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 &&
						fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0)
					{
						// On scene type 0, resuming at step 9 makes ClickButton focus
						// MainBtnStart. On scene type 3, step 10 makes it show the SetDeck2_2 box.
						m_iTutorialStep = 9;

						ClickButton();

						// Clearing the flag keeps this branch from firing again until the next
						// scene change.
						_bChangeScene = false;
					}
					else if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 &&
							 fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 3)
					{
						m_iTutorialStep = 10;

						ClickButton();

						_bChangeScene = false;
					}
				}
			}
		}

		return true;
	}

	// 실행 조건 체크
	public override bool CheckRun(bool bSetTutorial = false)
	{
		// More than two team members skips the lesson for good through NextTutorial.
		if (fcSingleton<fcPlayerInfo>.Instance.m_Team.GetMemberCount() > 2)
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}

		// When every owned hero is already on the team, no hero is left to place.
		if (fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Count == fcSingleton<fcPlayerInfo>.Instance.m_Team.GetMemberCount())
		{
			fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
			return false;
		}

		// Fewer than three owned heroes only postpones the tutorial.
		if (fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Count < 3)
		{
			return false;
		}

		if ((fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2) &&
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
		if (m_iTutorialStep == 1)
		{
			if (FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnHero", 2) == false) 
				return;
		}
		else if (m_iTutorialStep == 2)
		{
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
			m_iTutorialStep = 3;
		}
		else if (m_iTutorialStep == 5)
		{
			// Same scan as in SetDeck, which picks the last empty slot of the five. Example: slots
			// 0 and 1 filled gives DeckInfo5.
			int index = -1;
			for (int i = 4; i >= 0; i--)
			{
				if (fcSingleton<fcPlayerInfo>.Instance.m_Team.m_CharacterObjectList[i] == null)
				{
					index = i;
					break;
				}
			}

			if (index == -1)
			{
				fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
				return;
			}

			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
			string strButtonName = "DeckInfo" + (index + 1).ToString();
			if (fcSingleton<fcTutorialManager>.Instance.FocusTutorialButton(fcUIManager.m_HeroNewUI.gameObject, strButtonName, string.Empty, true, false, true) == false)
			{
				SetRun(false);
				return;
			}

			m_strCheckButtonName = strButtonName;
			m_iTutorialStep = 6;
		}
		else if (m_iTutorialStep == 6)
		{
			// After this click, Update waits for the selected hero to appear in the deck.
			m_iTutorialStep = 7;
		}
		else if (m_iTutorialStep == 8)
		{
			if (FocusTutorialButton
				(fcUIManager.m_HeroNewUI.gameObject, "HeroMainCloseButton", 9) == false)
			{
				return;
			}
		}
		else if (m_iTutorialStep == 9)
		{
			if (FocusTutorialButton
				(fcUIManager.m_MainUI.gameObject, "MainBtnStart", 10) == false)
			{
				return;
			}
		}
        else if (SetTutorialBox(10, "Tutorial_SetDeck2_2"))
        {

        }
		else if (m_iTutorialStep == 11)
		{
			// Focusing Stage_2 sets step 12, where Update starts watching the battle start
			// message.
			if (FocusTutorialButton
				(fcUIManager.m_MissionUI.gameObject, "Stage_2", 12) == false)
			{
				return;
			}
		}
	}

	// 게임도중에 씬 잔환될 때 호출되는 함수
	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
	{
		if ((iLoadedLevel == 3) || (iLoadedLevel == 4) || (iLoadedLevel == 5))
		{
			SetRun(false);
			return;
		}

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
		else if ((m_iTutorialStep >= 2) && (m_iTutorialStep <= 8))
		{
			// Steps 2 to 8 allow only the level 2 / type 2 / part 0 screen. From step 9 on, only
			// levels 3 to 5 stop the run.
			if ((iLoadedLevel != 2) || (iSceneType != 2) || (iPart != 0))
			{
				SetRun(false);
			}
		}

		// Set after the checks above, and also when SetRun(false) ran; Update reads it at step 12.
		if (_bShowMessageBox)
		{
			_bChangeScene = true;
		}
	}
}
