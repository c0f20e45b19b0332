/*
 * Shows the first wanted monster cut scene on the main or mission select screen in scene part 0.
 * Clicking through it sends the completion request, and the run ends once player info confirms
 * completion. Update handles steps 0 and 2, and ClickButton moves the step from 1 to 2.
 */
using UnityEngine;

public class fcTutorial_FirstWanted : fcTutorial
{
	//=========================================================================
	public fcTutorial_FirstWanted() 
	{ 
		m_iTutorialIndex 	= (int)fcE_TUTORIAL_INDEX.FIRST_WANTED;
		m_bNextMission		= true;
	}
//=========================================================================
	public override string GetName()
	{
		return "FirstWanted";
	}
	//=========================================================================
	public override bool CheckRun(bool bSetTutorial = false)
	{
		// Runnable whenever the tutorial is not completed. The level and scene checks are left to
		// Update.
		return !fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex );
	}
	//=========================================================================
	public override void Start()
	{
   	}
	//=========================================================================
	public override bool Update()		
	{
		if( m_iTutorialStep == 0 && 
			fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LOAD_LEVEL.UI && 
			fcTutorial.CheckRunCommon() )
		{
			if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_UI_TYPE.Main ||
				fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_UI_TYPE.SelectMission ) 
			{
				if( fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0 )
				{
					fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>() );

					SetTutorialBoxCutScene( m_iTutorialStep, "Tutorial_FirstWantedMonster" );
				}
			}			
		}
		else if( m_iTutorialStep == 2 && 
				 fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) == true )
		{
			// Step 2 ends only when player info reports completion, so it may last several frames
			// after the request.
			UICamera.useInput			= true;

			return false;
		}

		return true;
	}
	//=========================================================================
	public override void ClickButton()
	{
		// Every click closes the tutorial box, but only a click at step 1 changes state.
		fcSingleton<fcUIManager>.Instance.CloseTutorialBox();

		if( m_iTutorialStep == 1 )
		{
			if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) == false )
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.CompleteTutorialReq( m_iTutorialIndex );
			}

			UICamera.useInput				= false;

			m_iTutorialStep++;
		}
	}
	//=========================================================================
}
