/*
 * Plays a level-up cut scene, points at the reward list in the common UI, and finishes by showing
 * the level-up reward close focus. At step 1, ClickButton switches on the focus that Update then
 * performs. At step 2, a click sends the completion request and moves to step 3, where Update
 * returns false. Start is overridden empty, and stopping only resets the step, the run flag and
 * the button name, without closing any UI.
 */
using UnityEngine;

public class fcTutorial_FirstUserLevelUp : fcTutorial
{
	//=========================================================================
	bool	_bEnableFocus		= false;
	//=========================================================================

	//=========================================================================
	public fcTutorial_FirstUserLevelUp() 
	{ 
		m_iTutorialIndex 	= (int)fcE_TUTORIAL_INDEX.FIRST_USER_LEVEL_UP;
		m_bNextMission		= true;
	}
//=========================================================================
	public override string GetName()
	{
		return "FirstUserLevelUp";
	}
	//=========================================================================
	public override void SetRun(bool bRun)	
	{
		fcSingleton<fcTutorialManager>.Instance.SetDelayTime( 0f );

		if( bRun )
		{
			// The default tutorial UI camera is set only on a fresh start, not on a repeated
			// SetRun(true).
			if( m_bRun == false )
			{
				m_bRun				= true;
				m_iTutorialStep		= 0;

				fcSingleton<fcUIManager>.Instance.SetDefaultTutorialUICamera();
			}

			fcUIManager.m_ChatUI.SetShow( false );

			fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.ShowWorldRaidAlarm( fcE_BATTLE_EFFECT.MAX, false );
		}
		else
		{
			if( m_bRun == true )
			{
				m_bRun				= false;
				m_iTutorialStep		= 0;

				m_strCheckButtonName = string.Empty;
			}
		}
	}
	//=========================================================================
	public override bool CheckRun(bool bSetTutorial = false)
	{
		// CheckRun has no level test, but the cut scene still waits in Update for the UI level and
		// the Main or SelectMission scene.
		if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) == false )
		{
			fcDataInfoTutorial goTutorial				= null;

			if( false == fcSingleton<fcDataManager>.Instance.p_DataTutorial.TryGetValue( m_iTutorialIndex, out goTutorial ) )
			{
				fcDebug.LogError( "fcTutorial_FirstUserLevelUp - not found tutorial data : TutorialIndex(" + m_iTutorialIndex.ToString() + ")", "None" );

				return false;
			}

			if( false == IsTutorialPlayCondition( goTutorial ) )
			{
				return false;
			}

			return true;
		}

		return false;
	}
	//=========================================================================
	public override void Start()
	{
   	}
	//=========================================================================
	public override bool Update()										
	{
		if( m_iTutorialStep == 0 )										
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

							SetTutorialBoxCutScene( m_iTutorialStep, "Tutorial_LevelUp2" );
						}
					}
				}
			}
		}
		else if( m_iTutorialStep == 1 )									
		{
			if( _bEnableFocus == true )
			{
				// The focus waits for the step-1 click that sets _bEnableFocus, and its target
				// step is 2.
				FocusTutorialButton( fcSingleton<fcUIManager>.Instance.p_goCommonUI.gameObject, "RewardList", m_iTutorialStep + 1, false, true );
			}
		}
		else if( m_iTutorialStep == 2 )									
		{																
			// Input is on at step 2 so the focused reward list can be tapped.
			UICamera.useInput = true;									
		}																
		else if( m_iTutorialStep == 3 )									
		{																								
			// Step 3 runs once: it shows the close focus and returns false.
			fcSingleton<fcUIManager>.Instance.SetActive( fcUIManager.m_LevelUpReward.p_goCloseFocus, true );

			return false;												
		}

		return true;
	}
	//=========================================================================
	public override void ClickButton()
	{
		// The tutorial box is closed only for clicks before step 3.
		if( m_iTutorialStep < 3 )
		{
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
		}

		if( m_iTutorialStep == 1 )
		{
			_bEnableFocus		= true;

			fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.TopLeft, UIAnchor.Side.TopLeft, true );

			UICamera.useInput	= false;
			
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
		}
		else if( m_iTutorialStep == 2 )
		{
			// Completion is requested on the step-2 click only if it is not already recorded. The
			// step moves to 3 either way.
			if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) == false )
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.CompleteTutorialReq( m_iTutorialIndex );
			}

			m_iTutorialStep++;
		}
	}
	//=========================================================================
}
