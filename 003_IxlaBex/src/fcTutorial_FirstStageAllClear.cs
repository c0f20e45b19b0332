/*
 * Walks the player from an all-stage-clear cut scene to the mail screen. After the cut scene it
 * focuses the home button when on mission select, then the post button on the main screen.
 * Reaching the mail gift list sends the completion request, and the run ends once player info
 * confirms it. ClickButton picks the route at step 1, and Update carries out the focus steps.
 */
using UnityEngine;

public class fcTutorial_FirstStageAllClear : fcTutorial
{
	//=========================================================================
	bool	_bFocusBtnHome					= false;
	/// <summary>
	/// _bFocusBtnHome is set by ClickButton at step 1 on mission select, and step 1 does nothing
	/// until then. _bFocusBtnPost is set on the first main-screen frame of step 2, so the anchor is
	/// placed before MainBtnPost is focused.
	/// </summary>
	bool	_bFocusBtnPost					= false;
	//=========================================================================

	//=========================================================================
	public fcTutorial_FirstStageAllClear() 
	{ 
		m_iTutorialIndex = (int)fcE_TUTORIAL_INDEX.FIRST_ALL_STAGE_CLEAR;
	}
//=========================================================================
	public override string GetName()
	{
		return "FirstStageAllClear";
	}
	//=========================================================================
	public override bool CheckRun(bool bSetTutorial = false)
	{
		// Only completion is checked here, with no level test and no tutorial data lookup.
		if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) == false )
		{
			return true;
		}

		return false;
	}
	//=========================================================================
	public override bool Update()
	{
		switch( m_iTutorialStep )
		{
			case 0:
			{
				if( fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LOAD_LEVEL.UI )
				{		
					if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_UI_TYPE.Main || 
						fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_UI_TYPE.SelectMission )
					{
						if( fcTutorial.CheckRunCommon() )
						{
							if( fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0 )
							{
								fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>() );

								SetTutorialBoxCutScene( m_iTutorialStep, "Tutorial_FirstAllStageClear" );
							}
						}
					}
				}
			}
			break;

			case 1:															
			{
				if( _bFocusBtnHome == true )
				{						
					FocusTutorialButton( fcUIManager.m_MissionUI.gameObject, "HomeButton", m_iTutorialStep + 1, false, true );
				}
			}
			break;

			case 2:															
			{
				// While still on mission select after the home focus, input is left on so the
				// scene change can happen.
				if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_UI_TYPE.SelectMission )
				{
					UICamera.useInput		= true;
				}
				else if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_UI_TYPE.Main && 
						 fcUIManager.m_MainUI.gameObject.activeInHierarchy == true )
				{
					if( _bFocusBtnPost == true )
					{
						FocusTutorialButton( fcUIManager.m_MainUI.gameObject, "MainBtnPost", m_iTutorialStep + 1, false, true );
					}
					else
					{
						_bFocusBtnPost	= true;

						fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.BottomLeft, UIAnchor.Side.BottomLeft, true );
					}
				}
			}
			break;

			case 3:															
			{
				if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_UI_TYPE.Mail && 
					fcUIManager.m_MailUI.p_scDragGiftPanel.gameObject.activeInHierarchy == true )
				{
					// Completion is requested once the gift list is visible. Step 4 then waits for
					// player info to confirm it.
					if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) == false )
					{
						fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.CompleteTutorialReq( m_iTutorialIndex );
					}

					fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.Center, UIAnchor.Side.Bottom, true );

					UICamera.useInput		= false;

					m_iTutorialStep++;
				}
				else
				{																			
					UICamera.useInput		= true;
				}
			}
			break;

			case 4:															
			{
				if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) == true )
				{
					UICamera.useInput		= true;

					if( fcUIManager.m_MailUI.gameObject.activeInHierarchy == true )
					{
						fcSingleton<fcUIManager>.Instance.SetActive( fcUIManager.m_MailUI.p_goCloseFocus, true );
					}

					return false;
				}
			}
			break;
		}

		return true;
	}
	//=========================================================================
	public override void ClickButton()
	{
		// Every click closes the tutorial box, whatever the step.
		fcSingleton<fcUIManager>.Instance.CloseTutorialBox();

		if( m_iTutorialStep == 1 )
		{
			UICamera.useInput		= false;

			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();

			// Main goes straight to step 2. Mission select stays at step 1 with the home focus
			// switched on.
			if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_UI_TYPE.Main )
			{
				m_iTutorialStep		= 2;
			}
			else if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_UI_TYPE.SelectMission )
			{
				_bFocusBtnHome		= true;

				fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.BottomRight, UIAnchor.Side.BottomRight, true );
			}
		}
		else if( m_iTutorialStep == 2 || m_iTutorialStep == 3 )
		{
			UICamera.useInput		= false;

			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
		}
	}
	//=========================================================================
}
