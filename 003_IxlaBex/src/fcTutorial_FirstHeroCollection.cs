/*
 * Runs the first hero collection tutorial as a step machine on m_iTutorialStep, where Update polls
 * the UI each frame and ClickButton reacts to taps on focused buttons. It opens with a cut scene
 * on the main or mission select screen and then leads the player to the hero collection button. It
 * may focus the class button next, then finds a finished but unclaimed collection and points at
 * its reward button. After a message box opens and closes, a second cut scene plays, and the run
 * ends once player info reports the tutorial complete.
 */
using UnityEngine;

public class fcTutorial_FirstHeroCollection : fcTutorial
{
	//=========================================================================
	bool	_bCheckMessageBox			= false;
	/// <summary>
	/// Set on the first step-2 Update that finds the main UI open, so the panel anchor is placed
	/// one frame before MainBtnHeroCollection is focused.
	/// </summary>
	bool	_bFocusBtnCollection		= false;
	/// <summary>
	/// Same two-frame pattern for step 3: the first frame with the drag panel visible sets the
	/// anchor, and the next frame focuses BtnClass.
	/// </summary>
	bool	_bFocusBtnClass				= false;
//=========================================================================

	//=========================================================================
	public fcTutorial_FirstHeroCollection() 
	{ 
		m_iTutorialIndex 	= (int)fcE_TUTORIAL_INDEX.FIRST_HERO_COLLECTION;
		m_bNextMission		= true;
	}
	//=========================================================================
	public override string GetName()
	{
		return "FirstHeroCollection";
	}
	//=========================================================================
	public override void SetRun(bool bRun)	
	{
		fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0f);

		if( bRun )
		{
			// Only a fresh start resets the step. A repeated SetRun(true) keeps the current step
			// but still hides chat and the raid alarm.
			if( m_bRun == false )
			{
				m_bRun				= true;
				m_iTutorialStep		= 0;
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

				fcSingleton<fcUIManager>.Instance.CloseTutorialFocus();
				fcSingleton<fcUIManager>.Instance.ClearOnlyUI();
				fcSingleton<fcUIManager>.Instance.CloseTutorialBox();

				// The battle time scale is reset only when the tutorial stops inside the battle
				// level.
				if( Application.loadedLevel == (int)fcE_LOAD_LEVEL.BATTLE )
				{
					fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq( fcE_BATTLE_SPEED_TYPE.Init );
				}

				m_strCheckButtonName= string.Empty;

				// Input is handed back on stop, since many steps leave UICamera.useInput false.
				UICamera.useInput	= true;

				Start();
			}
		}
	}
	//=========================================================================
	public override bool CheckRun(bool bSetTutorial = false)
	{
		// Runs only on the UI level and only for a tutorial not yet completed. Missing tutorial
		// data is logged and counts as not runnable.
		if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) == false && 
			fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LOAD_LEVEL.UI )
		{
			fcDataInfoTutorial goTutorial				= null;

			if( false == fcSingleton<fcDataManager>.Instance.p_DataTutorial.TryGetValue( m_iTutorialIndex, out goTutorial ) )
			{
				fcDebug.LogError( "fcTutorial_FirstHeroCollection - not found tutorial data : TutorialIndex(" + m_iTutorialIndex.ToString() + ")", "None" );

				return false;
			}

			return IsTutorialPlayCondition( goTutorial );
		}

		return false;
	}
	//=========================================================================
	public override bool Update()
	{
		// Steps 1 and 5 have no case here, so Update does nothing in them and returns true.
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
							// The cut scene is shown only in scene part 0 of Main or
							// SelectMission, using the main UI camera.
							if( fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0 )
							{
								fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>() );

								SetTutorialBoxCutScene( m_iTutorialStep, "Tutorial_FirstCollection_1" );
							}
						}
					}
				}
			}
			break;

			case 2:
			{
				// If the common run checks fail mid-tutorial, a fresh instance with all flags
				// false is queued with the manager. Input is then restored, and false ends this
				// run.
				if( fcTutorial.CheckRunCommon() == false )
				{
					fcSingleton<fcTutorialManager>.Instance.AddCheckTutorial( new fcTutorial_FirstHeroCollection(), true );

					UICamera.useInput		= true;
					return false;
				}

				if( _bFocusBtnCollection == true )
				{
					UICamera.useInput		= false;

					fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();

					// Passes step + 1, which is 3, as the step the focus leads to.
					FocusTutorialButton( fcUIManager.m_MainUI.gameObject, "MainBtnHeroCollection", m_iTutorialStep + 1, false, true );
				}
				else
				{
					if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_UI_TYPE.Main && 
						fcUIManager.m_MainUI.gameObject.activeInHierarchy == true )
					{
						_bFocusBtnCollection	= true;

						fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.BottomLeft, UIAnchor.Side.BottomLeft, true );
					}
					else
					{
						// Away from the main screen, input stays on so the player can reach it by
						// hand.
						UICamera.useInput		= true;
					}
				}
			}
			break;

			case 3:
			{
				if( fcTutorial.CheckRunCommon() == false )
				{
					fcSingleton<fcTutorialManager>.Instance.AddCheckTutorial( new fcTutorial_FirstHeroCollection(), true );

					UICamera.useInput		= true;
					return false;
				}

				// There are two routes. If the collection drag panel is showing, the class button
				// is focused. If the hero group list is already open with items, the step jumps
				// straight to 4.
				if( fcUIManager.m_Collection.p_scDragPanel.gameObject.activeInHierarchy == true )
				{
					if( _bFocusBtnClass == true )
					{
						FocusTutorialButton( fcUIManager.m_Collection.gameObject, "BtnClass", m_iTutorialStep + 1, false, true );

						// This call with an empty name is reversed by
						// SetEnableAllManagerMenuButton in ClickButton at step 4.
						fcUIManager.m_Collection.p_scDragPanel.SetEnableFocuManageMenuButton( string.Empty );
					}
					else
					{
						_bFocusBtnClass			= true;

						fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.Bottom, UIAnchor.Side.Bottom, true );
					}

					UICamera.useInput			= false;

					fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
				}
				else
				{
					if( fcUIManager.m_Collection.p_scHero.p_scGroup.gameObject.activeInHierarchy == true &&
						fcUIManager.m_Collection.p_scHero.p_scGroup.p_scDragPanel.gameObject.transform.childCount > 0 )
					{
						// Skips the class button. For example, at step 3 with the group list open
						// and three items under its drag panel, the step becomes 4 at once.
						m_iTutorialStep				= 4;

						UICamera.useInput			= false;

						fcSingleton<fcTutorialManager>.Instance.SetDelayTime( 0f );
					}
					else
					{
						UICamera.useInput			= true;
					}
				}
			}
			break;

			case 4:
			{
				if( fcUIManager.m_Collection.p_scHero.p_scGroup.gameObject.activeInHierarchy == true &&
					fcUIManager.m_Collection.p_scHero.p_scGroup.p_scDragPanel.gameObject.transform.childCount > 0 )
				{
					UICamera.useInput			= false;

					// Runs every frame while the group list has items. Its bool result is ignored
					// here, so a failed search is simply tried again on the next frame.
					_SelectedCompleteCollection();
				}
				else
				{
					UICamera.useInput			= true;
				}
			}
			break;

			case 6:
			{
				UICamera.useInput				= true;
			}
			break;

			case 7:
			{
				fcSingleton<fcTutorialManager>.Instance.SetDelayTime( 0f );

				// _bCheckMessageBox makes this step advance only once, on the first frame a
				// message box is seen.
				if( _bCheckMessageBox == false )
				{
					if( fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == true )
					{
						fcSingleton<fcTutorialManager>.Instance.SetDelayTime( 0f );

						UICamera.useInput		= true;

						_bCheckMessageBox		= true;

						m_iTutorialStep++;
					}
				}
			}
			break;

			case 8:
			{
				// Holds the delay at zero while the box is open. Once the box is closed, the
				// second cut scene is shown with step 8.
				if( fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == false )
				{
					SetTutorialBoxCutScene( m_iTutorialStep, "Tutorial_FirstCollection_2" );

					UICamera.useInput				= false;

					fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
				}
				else
				{
					fcSingleton<fcTutorialManager>.Instance.SetDelayTime( 0f );
				}
			}
			break;

			case 9:
			{
				UICamera.useInput				= true;
			}
			break;

			case 10:
			{
				// Ends only when player info reports completion. Until then the step stays at 10
				// and Update keeps returning true.
				if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) == true )
				{
					UICamera.useInput			= true;

					if( fcUIManager.m_Collection.gameObject.activeInHierarchy == true )
					{
						fcSingleton<fcUIManager>.Instance.SetActive( fcUIManager.m_Collection.p_goCloseFocus, true );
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
		// The tutorial box is closed for any click from step 1 to step 9, but not at step 0 or
		// step 10.
		if( m_iTutorialStep > 0 && m_iTutorialStep < 10 )
		{
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
		}

		if( m_iTutorialStep == 1 )
		{
			UICamera.useInput				= false;

			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();

			// On mission select, the home button is focused with step 2 as its target. On the main
			// screen, the step jumps to 2 directly.
			if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_UI_TYPE.SelectMission )
			{
				FocusTutorialButton( fcUIManager.m_MissionUI.gameObject, "HomeButton", m_iTutorialStep + 1, false, false );
			}
			else if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_UI_TYPE.Main )
			{
				m_iTutorialStep				= 2;
			}
		}
		else if( m_iTutorialStep == 2 || m_iTutorialStep == 3 )
		{
			UICamera.useInput				= false;

			// A tap on the collection or class button sets a 0.4 delay and blocks input.
			fcSingleton<fcTutorialManager>.Instance.SetDelayTime( 0.4f );
		}
		else if( m_iTutorialStep == 4 )
		{
			UICamera.useInput				= false;

			fcSingleton<fcTutorialManager>.Instance.SetDelayTime( 0.4f );

			// Undoes the menu button limit applied while the class button was focused in step 3.
			fcUIManager.m_Collection.p_scDragPanel.SetEnableAllManagerMenuButton();
		}
		else if( m_iTutorialStep == 6 )
		{
			// Re-enables the group items that were disabled when RewardBtn was focused, then moves
			// to step 7 to wait for the message box.
			fcUIManager.m_Collection.p_scHero.p_scGroup.EnableDragPanelItems();

			UICamera.useInput				= false;

			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();

			m_iTutorialStep++;
		}
		else if( m_iTutorialStep == 9 )
		{
			UICamera.useInput				= false;

			// Step 10 then waits in Update for completion.
			m_iTutorialStep++;
		}
	}
	//=========================================================================
	bool _SelectedCompleteCollection()
	{
		// Picks the first group item that is marked m_bAllCollection, is not yet complete for the
		// player and passes IsAllCollection. Returns false if the drag camera is missing or no
		// item can be focused.
		GameObject goCam					= fcUIManager.m_Collection.p_scHero.p_scGroup.p_scDragPanel.m_goDragCam;

		if( goCam == null )
		{
			return false;
		}

		foreach( Transform tranChild in fcUIManager.m_Collection.p_scHero.p_scGroup.p_scDragPanel.transform )
		{
			fcUIM_Collection_GroupDragItem t	= tranChild.gameObject.GetComponent<fcUIM_Collection_GroupDragItem>();

			if( null != t && t.p_Info.m_bAllCollection == true )
			{
				if( fcSingleton<fcPlayerInfo>.Instance.IsHeroCollectionComplete( t.p_Info.m_iKey ) == false )
				{
					if( true == fcUIManager.m_Collection.p_scHero.p_scGroup.IsAllCollection( t.p_Info, true ) )
					{
						// The item is clicked before the RewardBtn focus is tried, with 6 as the
						// target step.
						t.OnClick();

						if( true == FocusTutorialButton( fcUIManager.m_Collection.gameObject, "RewardBtn", 6, false, true ) )
						{
							// Only a successful focus disables the group items, resets the delay
							// and blocks input. Otherwise the loop moves on to the next child.
							fcUIManager.m_Collection.p_scHero.p_scGroup.DisableDragPanelItems();

							fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();

							UICamera.useInput		= false;

							return true;
						}
					}
				}
			}
		}

		return false;
	}
	//=========================================================================
	public override void ChangeScene( int iLoadedLevel, int iSceneType, int iPart )
	{
		if( iLoadedLevel == (int)fcE_LOAD_LEVEL.UI )
		{
			// && binds before ||, so this means Main at step 2 or Collection at step 3. Arriving
			// there blocks input and resets the delay for that step's focus.
			if( iSceneType == (int)fcE_UI_TYPE.Main && m_iTutorialStep == 2 || 
				iSceneType == (int)fcE_UI_TYPE.Collection && m_iTutorialStep == 3 )
			{
				UICamera.useInput				= false;

				fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
			}
		}
	}
	//=========================================================================
}
