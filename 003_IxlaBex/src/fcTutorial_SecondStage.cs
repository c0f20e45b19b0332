/*
 * Runs tutorial 6 as a step machine that Update polls and ClickButton advances: an intro box, a
 * focus on "MainBtnStart", a move to scene type 2, a focus on "Stage_2", then a focus on the
 * battle-start message's "MsgBtnOK". Update returns true to keep running and returns false only at
 * step 7, once loaded level is 2 and the player info reports tutorial 6 complete. Steps 4 and 5
 * share state. Step 4 reparents the battle-start message under the tutorial control panel and
 * lowers its panel depths, storing the originals. ClickButton at step 5 restores them from those
 * fields, so it relies on step 4 having run.
 */
using UnityEngine;

public class fcTutorial_SecondStage : fcTutorial
{
	const int _CHARACTER_KEY_HAROLD			= 239;
	const int _CHARACTER_KEY_OPHELIA		= 242;
	const int _EQUIP_KEY_ARMOR				= 230;
	const int _CHANGE_MESSAGEBOX_DEPTH		= 3;
	const int _CHANGE_MESSAGEBOX_PANEL_DEPTH= 2;

	GameObject			_orgMessageBoxParent = null;
	GameObject			_goMessageBoxPanel = null;
	GameObject			_goTutorialFocusButton = null;
	/// <summary>
	/// Original depths of the battle-start message and its inner "Panel", captured at step 4 and
	/// written back by ClickButton at step 5.
	/// </summary>
	int					_iRealMessageBoxDepth;
	int					_iRealMessageBoxPanelDepth;
	/// <summary>
	/// Armed by ClickButton at step 1 in scene type 0. Until then, Update at step 1 does nothing,
	/// so the focus waits for the click.
	/// </summary>
	bool				_bFocusMainButton = false;
	/// <summary>
	/// One-shot flag set at step 4 after the OK button is focused. The first step-5 Update clears
	/// it, so the button move runs once and later step-5 frames only re-enable input.
	/// </summary>
	bool				_bDelayChangeBattleStartButton = false;

	public fcTutorial_SecondStage()
	{		
		m_iTutorialIndex		= 6;
		m_bNextMission			= false;
	}

	public override string GetName()
	{
		return "SecondStage";
	}

	public override bool CheckRun(bool bSetTutorial = false)
	{
		return !fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex);
	}

	/// <summary>
	/// The delay is zeroed on every call. Starting resets the step only if not already running, so
	/// a repeated SetRun(true) keeps progress. Stopping resets the step to 0 and calls Start.
	/// </summary>
	public override void SetRun(bool bRun)
	{
		fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0.0f);

		if(bRun)
		{
			if(!m_bRun)
			{
                m_bRun = true;
                m_iTutorialStep = 0;
            }

			fcUIManager.m_ChatUI.SetShow(false);
			fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.ShowWorldRaidAlarm(fcE_BATTLE_EFFECT.MAX, false);
        }
		else
		{
			if(m_bRun)
			{
				m_bRun = false;
				m_iTutorialStep = 0;
				Start();
			}
		}
	}

	public override bool Update()
	{
		// This check runs before the switch, so a match takes effect on the same frame. Example:
		// step 3, level 4, normal grade, continent 1, mission count 2 sets step 7, and the switch
		// then waits for level 2 and completion.
		if(m_iTutorialStep < 6 && fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 4)
		{
			if(fcBattleManager.Instance.p_DataPlanet.m_eMissionGrade == fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL &&
				fcBattleManager.Instance.p_DataPlanet.m_iContinentIndex == 1 &&
				fcBattleManager.Instance.p_iMissionCount == 2)
			{
				m_iTutorialStep = 7;
			}
		}

		switch(m_iTutorialStep)
		{
		case 0:
			if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 &&
				fcTutorial.CheckRunCommon() == true)
			{
				if(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0 || 
					fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 2)
				{
					if(fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0)
					{
						// A player whose normal-grade cleared step exceeds 1 skips the guidance
						// and goes straight to the step-7 completion wait.
						if(_IsClearedBattleStage())
						{
							m_iTutorialStep = 7;
						}
						else
						{
							fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam(fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>());
							SetTutorialBoxCutScene(m_iTutorialStep, "Tutorial_SecondStage_1");
						}
					}
				}
			}
			break;

		case 1:
			{
				if(_bFocusMainButton == true)
				{
					// Passes 2 as the step to move to when this button is used.
					FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnStart", 2, false);
					UICamera.useInput = true;
				}
			}
			break;

		case 2:
			{
				// Step 2 only advances once the scene type is 2. Scene type 0 stays here with
				// input enabled by the previous frames.
				if(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 2)
				{
					fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.Center, UIAnchor.Side.Center, true);
					m_iTutorialStep++;
				}
			}
			break;
		
		case 3:
			{
				// Polled each frame until the mission UI is active, then "Stage_2" is focused with
				// step 4 as its target.
				if(fcUIManager.m_MissionUI.gameObject.activeInHierarchy == true)
				{
					FocusTutorialButton(fcUIManager.m_MissionUI.gameObject, "Stage_2", m_iTutorialStep+1, false);
				}
			}
			break;

		case 4:
			{
				if(fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject.activeInHierarchy == true)
				{
					// The reparenting runs only when focusing succeeds, and the parent is saved
					// first so step 5 can put the message back. Depths become 3 for the message
					// and 2 for its "Panel". If the message is not active yet, input stays
					// enabled.
					if(FocusTutorialButton(fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject, "MsgBtnOK", m_iTutorialStep+1, false, false) == true)
					{
						_orgMessageBoxParent = fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject.transform.parent.gameObject;
						fcSingleton<fcUIManager>.Instance.ChangeParent(fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject, fcSingleton<fcUIManager>.Instance.p_TutorialControlPanel, false);

						_goMessageBoxPanel = fcSingleton<fcUIManager>.Instance.FindRealChild(fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject, "Panel");
						_iRealMessageBoxDepth = fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject.GetComponent<UIPanel>().depth;
						fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject.GetComponent<UIPanel>().depth = _CHANGE_MESSAGEBOX_DEPTH;
						if(_goMessageBoxPanel != null)
						{
							_iRealMessageBoxPanelDepth = _goMessageBoxPanel.GetComponent<UIPanel>().depth;
							_goMessageBoxPanel.GetComponent<UIPanel>().depth = _CHANGE_MESSAGEBOX_PANEL_DEPTH;
						}

						_bDelayChangeBattleStartButton = true;
                        UICamera.useInput = false;
						fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
					}
				}
				else
				{
					UICamera.useInput = true;
				}
			}
			break;

		case 5:
			{
				if(_bDelayChangeBattleStartButton == true)
				{
					_bDelayChangeBattleStartButton = false;

					// The OK button is taken from its copy under the control panel and placed back
					// inside the message's inner panel. The focus panel is then moved under that
					// button.
					_goTutorialFocusButton = fcSingleton<fcUIManager>.Instance.FindChild(fcSingleton<fcUIManager>.Instance.p_TutorialControlPanel, "MsgBtnOK");
					_goTutorialFocusButton.transform.parent = _goMessageBoxPanel.transform;
					fcSingleton<fcUIManager>.Instance.ChangeParent(fcSingleton<fcUIManager>.Instance.p_TutorialFocusPanel, _goTutorialFocusButton, false);
				}
				else
				{
					UICamera.useInput = true;
				}
			}
			break;

		case 6:
			{
				// Step 6 waits for level 4 and then moves to step 7.
				if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 4)
				{
					++m_iTutorialStep;
				}
			}
			break;

		case 7:
			{
				// Ends the tutorial only after returning to level 2 with the completion recorded;
				// the default tutorial UI camera is restored first.
				if(fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2)
				{
					if(fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex))
					{
						fcSingleton<fcUIManager>.Instance.SetDefaultTutorialUICamera();
						return false;
					}
				}
			}
			break;
		}
		
		return true;
	}

	public override void ClickButton()
	{
		// The tutorial box is closed on every click before the step-specific handling.
		fcSingleton<fcUIManager>.Instance.CloseTutorialBox();

		if(m_iTutorialStep == 1)
		{
			// Scene type 0 anchors the panel bottom-right and leaves the focus to Update via
			// _bFocusMainButton. Scene type 2 jumps directly to step 2.
			if(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0)
			{
				fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.BottomRight, UIAnchor.Side.BottomRight, true);
				UICamera.useInput = false;
				fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
				_bFocusMainButton = true;
			}
			else if(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 2)
			{
				UICamera.useInput = false;
				fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
				m_iTutorialStep = 2;
			}
		}
		else if(m_iTutorialStep == 4)
		{
			UICamera.useInput = false;
		}
		else if(m_iTutorialStep == 5)
		{
			// Undoes step 4 in reverse: the focus panel goes back under the tutorial anchor with
			// the control panel's layer, the message returns to its saved parent and both depths
			// are restored before step 6.
			fcSingleton<fcUIManager>.Instance.ChangeParent(fcSingleton<fcUIManager>.Instance.p_TutorialFocusPanel, fcSingleton<fcUIManager>.Instance.p_TutorialAnchor, false);
			fcSingleton<fcUIManager>.Instance.SetLayer(fcSingleton<fcUIManager>.Instance.p_TutorialFocusPanel, fcSingleton<fcUIManager>.Instance.p_TutorialControlPanel.layer);
			fcSingleton<fcUIManager>.Instance.ChangeParent(fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject, _orgMessageBoxParent, false);
			
			fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject.GetComponent<UIPanel>().depth = _iRealMessageBoxDepth;
			_goMessageBoxPanel.GetComponent<UIPanel>().depth = _iRealMessageBoxPanelDepth;

			++m_iTutorialStep;
		}
	}

	bool _IsClearedBattleStage()
	{
		// For example, a cleared step of 2 returns true, while 1 or 0 returns false.
		return (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.GetClearedStageStep(fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL, 0) > 1) ? true : false;
	}

	public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
	{
		// Reaching scene type 2 on level 2 during step 2 blocks input and restarts the delay, the
		// same way the in-scene click path does.
		if(iLoadedLevel == 2 && 
			iSceneType == 2 && m_iTutorialStep == 2)
		{
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
		}
	}
}
