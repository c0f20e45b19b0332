/*
 * Shows a one-off cut scene on the UI level after a failed stage 10, and requests completion as
 * soon as it is shown. Update shows it at step 0. ClickButton at step 1 closes the box and moves
 * to step 2, where Update returns false.
 */
using UnityEngine;

public class fcTutorial_FirstStage10Fail : fcTutorial
{
	//=========================================================================
	public fcTutorial_FirstStage10Fail() 
	{ 
		m_iTutorialIndex 	= (int)fcE_TUTORIAL_INDEX.FIRST_STAGE_10_FAIL;
	}
//=========================================================================
	public override string GetName()
	{
		return "FirstStage10Fail";
	}
	//=========================================================================
	public override bool CheckRun(bool bSetTutorial = false)
	{
		// Needs an uncompleted tutorial, the UI level and tutorial data. Missing data is logged
		// and returns false.
		if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) == false && 
			fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LOAD_LEVEL.UI )
		{
			fcDataInfoTutorial goTutorial				= null;

			if( false == fcSingleton<fcDataManager>.Instance.p_DataTutorial.TryGetValue( m_iTutorialIndex, out goTutorial ) )
			{
				fcDebug.LogError( "fcTutorial_FirstStage10Fail - not found tutorial data : TutorialIndex(" + m_iTutorialIndex.ToString() + ")", "None" );

				return false;
			}
				
			return IsTutorialPlayCondition( goTutorial );
		}

		return false;
	}
	//=========================================================================
	public override bool Update()		
	{
		if( m_iTutorialStep == 0 && 
			fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LOAD_LEVEL.UI && 
			fcTutorial.CheckRunCommon() && 
			fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0 )
		{
			fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>() );

			SetTutorialBoxCutScene( m_iTutorialStep, "Tutorial_FirstStage10Fail" );

			// The temp stage-10-fail flag is cleared and completion is requested when the cut
			// scene is shown, not when it is closed.
			fcSingleton<fcPlayerInfo>.Instance.m_TutorialStatusTempData.m_bStage10Fail	= false;
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.CompleteTutorialReq( m_iTutorialIndex );
		}
		else if( m_iTutorialStep == 2 )
		{
			// Step 2 is reached only through ClickButton, and it ends the run.
			return false;
		}

		return true;
	}
	//=========================================================================
	public override void ClickButton()
	{
		if( m_iTutorialStep == 1 )
		{
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();

			m_iTutorialStep++;
		}
	}
	//=========================================================================
}
