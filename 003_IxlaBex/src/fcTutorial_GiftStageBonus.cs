/*
 * Runs a multi-step tutorial that takes the player from the title or lobby to the post scene and
 * has them claim one specific gift item from the mail list. Update is called repeatedly and waits
 * on scene and UI state for each value of m_iTutorialStep. ClickButton prepares or advances steps
 * when the tutorial prompt is clicked. ChangeScene and ClosedEffectNotifyMessage react to scene
 * loads and to the effect notify message closing. Bool fields shared by these methods arm a focus
 * on one call and apply it on a later one, and the gift to highlight is read once in the
 * constructor from reward data.
 */
using System.Collections.Generic;

public class fcTutorial_GiftStageBonus : fcTutorial
{
	//////////////////////////////////////////////////////////////////////////////////////////
	/// Gift Stage Bonus Tutorial Index = 8
    const int _CHECK_REWARD_TUTORIAL_INDEX = 7;

	//////////////////////////////////////////////////////////////////////////////////////////

	// 보상 아이템 체크 변수
	bool						_bShowMessageBox;
    /// <summary>
    /// Set at step 6 when the drag-panel camera no longer matches the tutorial camera, so the next
    /// Update redraws the TakeItButton focus; cleared once that redraw is requested.
    /// </summary>
    bool                        _bUpdateFocus;
    /// <summary>
    /// Armed by ClickButton at step 1 on the title screen and cleared by Update right after one
    /// HomeButton focus request.
    /// </summary>
    bool                        _bEnableFocusHomeButton;
	/// <summary>
	/// Once set at step 2, Update requests the MainBtnPost focus on every later call of that step;
	/// nothing here clears it.
	/// </summary>
	bool						_bEnableFocusPostBtn;

	// Focus 정보
	int							_iGiftItemKey;
	/// <summary>
	/// Gift row in the drag panel whose item key matches _iGiftItemKey; null until _FocusGiftItem
	/// finds it, after which the search is skipped.
	/// </summary>
	UnityEngine.GameObject		_goPresentItem;
	/// <summary>
	/// UIViewport added to the tutorial UI camera as a copy of the drag camera's viewport;
	/// ClickButton destroys it at step 6.
	/// </summary>
	UIViewport					_viewportDummy;

	//////////////////////////////////////////////////////////////////////////////////////////
	// 생성자
	//////////////////////////////////////////////////////////////////////////////////////////

	public fcTutorial_GiftStageBonus()
	{
		// The reward lookup below uses _CHECK_REWARD_TUTORIAL_INDEX (7), not this tutorial's own
		// index (8).
		m_iTutorialIndex		= 8;

        // The gift key is the first reward of the first reward-group entry of the first group key
        // in this list; missing data is reported through fcDebug.LogError.
        List<int>		iListRewardGroup	= fcSingleton<fcDataManager>.Instance.GetTutorialRewardGroupKeyList( _CHECK_REWARD_TUTORIAL_INDEX, 1 );
		if( iListRewardGroup == null )
		{
			fcDebug.LogError( "fcTutorial_GiftStageBonus - not found TutorialRewardList : TutorialIndex(" + _CHECK_REWARD_TUTORIAL_INDEX.ToString() + ")", "None" );
		}
		else if( iListRewardGroup.Count == 0 )
		{
			fcDebug.LogError( "fcTutorial_GiftStageBonus - TutorialRewardList count is 0 : TutorialIndex(" + _CHECK_REWARD_TUTORIAL_INDEX.ToString() + ")", "None" );
		}
		fcDataRewardGroup	dataRewardGroup	= fcSingleton<fcDataManager>.Instance.GetDataRewardGroup( iListRewardGroup[0] );
		if( dataRewardGroup == null )
		{
			fcDebug.LogError( "fcTutorial_GiftStageBonus - not found dataRewardGroup : GroupKey(" + iListRewardGroup[0].ToString() + ")", "None" );
		}
		_iGiftItemKey	= dataRewardGroup._RewardGroupList[0]._RewardList[0].m_iRewardKey;
	}

	public override string GetName()
	{
		return "GiftStageBonus";
	}

	//////////////////////////////////////////////////////////////////////////////////////////
	// Public method
	//////////////////////////////////////////////////////////////////////////////////////////

	public override bool CheckRun( bool bSetTutorial = false )
	{
		// The tutorial keeps running until the player's completed-tutorial record holds index 8;
		// bSetTutorial is not read.
		return !fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex );
	}

	public override void Start()
	{
	}

	/// <summary>
	/// Returns false only at step 9 once the player has completed this tutorial; every other path
	/// returns true. Cases 4 and 8 advance the step themselves, while the other steps rely on
	/// ClickButton, ClosedEffectNotifyMessage or the focus calls, which are handed the step to move
	/// to.
	/// </summary>
	public override bool Update()
	{
		switch( m_iTutorialStep )
		{
			case 0:			// Tutorial MessageBox 보여주기
				// The intro box is shown only in normal mode, on the title or lobby scene, with no
				// title sub-part open, after the tutorial camera is synced to the main UI camera.
				if( fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_CORE_SCENE.NormalMode &&
					fcTutorial.CheckRunCommon() )
				{
					if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_NORMAL_SYSTEM_WORLD.Title ||
						fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_NORMAL_SYSTEM_WORLD.Lobby )
					{
						if( fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_TITLE.NONE )	// 마을인지 Title 화면인지 체크해야됨
						{
							fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<UnityEngine.Camera>() );
							SetTutorialBoxCutScene( m_iTutorialStep, "Tutorial_SecondStage_2" );
						}
					}
				}
				break;

			case 1:
				if( _bEnableFocusHomeButton )
				{
					_bEnableFocusHomeButton = false;
					// Step 2 is passed as the follow-up; clearing the flag first limits this
					// request to a single call.
					FocusTutorialButton( fcUIManager.m_MissionUI.gameObject, "HomeButton", m_iTutorialStep + 1 );
				}
                else
                    UICamera.useInput = true;
				break;

			case 2:        // 포스트 버튼 포커스
				if( _bEnableFocusPostBtn )
				{
					// Requested on every call after the arming call below, with step 3 as the
					// follow-up.
					FocusTutorialButton( fcUIManager.m_MainUI.gameObject, "MainBtnPost", m_iTutorialStep + 1, false, true );
				}
				else if( (int)fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_NORMAL_SYSTEM_WORLD.Lobby &&
					     fcUIManager.m_MainUI.gameObject.activeInHierarchy == true )
				{
					// The first qualifying call only anchors the panel, arms the focus and blocks
					// input; the focus itself is requested from the next call on.
					fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.BottomLeft, UIAnchor.Side.BottomLeft );
					_bEnableFocusPostBtn	= true;
					UICamera.useInput		= false;
				}
				else
				{
					// Outside the lobby, or while the main UI is hidden, input stays on so the
					// player can get there.
					UICamera.useInput	= true;
				}
				break;
			case 3:		// 포스트창 설명할때 까지 알파값으로 설정하기
				// Step 3 is left through ClickButton, which re-anchors the panel and moves to 4.
				UICamera.useInput	= true;
				break;
			case 4:		// 포스트 창 뜰때까지 대기
				// Advances once the post scene is open and the gift panel holds at least one child
				// row.
				if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_NORMAL_SYSTEM_WORLD.Post &&
					fcUIManager.m_MailUI.p_scDragGiftPanel.transform.childCount > 0 )
				{
					m_iTutorialStep++;
				}
				else
					UICamera.useInput	= true;
				break;

            case 5:		// 포커스 - 아이템 - TakeIt Button으로 포커스 이동
				// The return value is not read here; the call that finds the gift row only sets up
				// cameras, and later calls focus its TakeItButton with step 6 as the follow-up.
				_FocusGiftItem();
				break;
			case 6:
                if( _bUpdateFocus )
				{
                    // The current step (6) is passed as the follow-up, so the step does not move;
                    // this only redraws the focus for the new camera settings.
                    FocusTutorialButton( _goPresentItem, "TakeItButton", m_iTutorialStep );
					fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
					UICamera.useInput = false;
                    _bUpdateFocus = false;
                }
                else
                    UICamera.useInput = true;

                // If the drag camera's position, rect or orthographic size no longer equals the
                // tutorial camera's, the tutorial camera is resynced, the old focus closed and
                // _bUpdateFocus set so the next call redraws it.
                UnityEngine.GameObject	goDragCamera	= fcUIManager.m_MailUI.p_scDragGiftPanel.m_goDragCam;
                if( goDragCamera != null )
                {
                    if( fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.GetComponent<UnityEngine.Camera>().transform.position != goDragCamera.GetComponent<UnityEngine.Camera>().transform.position ||
                        fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.GetComponent<UnityEngine.Camera>().rect != goDragCamera.GetComponent<UnityEngine.Camera>().rect ||
                        fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.GetComponent<UnityEngine.Camera>().orthographicSize != goDragCamera.GetComponent<UnityEngine.Camera>().orthographicSize )
                    {
                        fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( goDragCamera.GetComponent<UnityEngine.Camera>() );
                        fcSingleton<fcUIManager>.Instance.ClearOnlyUI();
                        fcSingleton<fcUIManager>.Instance.CloseTutorialFocus();
                        _bUpdateFocus       = true;
                        UICamera.useInput   = false;
						fcSingleton<fcTutorialManager>.Instance.SetDelayTime( 0.0f );
					}
                }
				break;
			case 7:		// Effect Notify Message 상자 체크
				// _bShowMessageBox makes this run once per shown message;
				// ClosedEffectNotifyMessage moves to 8 when it closes.
				if( _bShowMessageBox == false && fcSingleton<fcUIManager>.Instance.p_bShowEffectNofityMessage == true )
				{
					UICamera.useInput	= true;
					_bShowMessageBox	= true;
				}
				break;
			case 8:		// 끝났으면 체크
				// Step 8 passes straight to 9 with input blocked; ClickButton at step 8 also moves
				// to 9.
				UICamera.useInput	= false;
				m_iTutorialStep++;
				break;

			case 9:		// 마지막 인덱스 체크
				// Completion is read from fcPlayerInfo, so the tutorial waits at step 9 until that
				// record changes.
				if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) == true )
				{
					return false;
				}
				break;
		}
		return true;
	}
	
	/// <summary>
	/// Every step below 10 closes the tutorial box first; steps 1, 3, 6 and 8 then block input and
	/// prepare or move to the next step, and other steps do nothing more.
	/// </summary>
	public override void	ClickButton()
	{
		// 튜토리얼 끝나고 표시되는 창 닫기
        if( m_iTutorialStep < 10 )
        {
            fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
        }
		
		if( m_iTutorialStep == 1 )
        {
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
            // On the title screen the home button has to be focused first (Update step 1); in any
            // other scene the home step is skipped by jumping to 2.
            if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_NORMAL_SYSTEM_WORLD.Title )
            {
                fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.BottomRight, UIAnchor.Side.BottomRight );
				_bEnableFocusHomeButton	= true;
            }
            else
            {
                m_iTutorialStep = 2;        // 마을에 나가 있는 경우가 있어서 그런 경우 마을로 이동하기
            }
        }
        else if( m_iTutorialStep == 3 )
        {
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
			fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.Center, UIAnchor.Side.Bottom );
            m_iTutorialStep++;
		}
		else if( m_iTutorialStep == 6 )
		{
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
			// The tutorial camera is put back and the viewport copy from _FocusGiftItem removed
			// before the effect-message step.
			fcSingleton<fcUIManager>.Instance.SetDefaultTutorialUICamera();
			UnityEngine.Object.Destroy( _viewportDummy );
			_viewportDummy		= null;
			m_iTutorialStep++;
		}
		else if( m_iTutorialStep == 8 )
		{
			UICamera.useInput = false;
			m_iTutorialStep++;
		}
    }

	//////////////////////////////////////////////////////////////////////////////////////////
	// Private method
    
    bool	_FocusGiftItem()
    {
        // Returns true only on a call that requests the TakeItButton focus; returns false while
        // the panel is hidden, the drag camera is missing, or on a call that only searched for the
        // gift row.
        if( fcUIManager.m_MailUI.p_scDragGiftPanel.gameObject.activeInHierarchy == false )
            return false;

		UnityEngine.GameObject	goDragCamera	= fcUIManager.m_MailUI.p_scDragGiftPanel.m_goDragCam;
		if( goDragCamera == null )
			return false;

		if( _goPresentItem == null )
		{
			// Skips children without gift info, non-item presents and inactive rows, then compares
			// the item's data key with _iGiftItemKey; the first match is used.
			foreach( UnityEngine.Transform transChild in fcUIManager.m_MailUI.p_scDragGiftPanel.transform )
			{
				fcUIM_Mail_GiftDragItemInfo		mailGiftItem	= transChild.gameObject.GetComponent<fcUIM_Mail_GiftDragItemInfo>();
				if( mailGiftItem == null )		// Banner 있으므로 체크
					continue;
				
				if( mailGiftItem.p_info.m_eType != fcE_PRESENT_TYPE.ItemKey )
					continue;

				if( transChild.gameObject.activeInHierarchy == false )
					continue;

		        fcDataInfoItem	dataInfoItem	= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( mailGiftItem.p_info.m_iValue, fcE_DATAINFO_TYPE.Item );
				if( dataInfoItem.m_iKey == _iGiftItemKey )
				{
					// The tutorial camera and a copy of the drag camera's viewport are set up so
					// the focus lines up with rows drawn by the drag camera.
					fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( goDragCamera.GetComponent<UnityEngine.Camera>() );

					UIViewport viewport	= goDragCamera.GetComponent<UIViewport>();
					_viewportDummy							= fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.AddComponent<UIViewport>();
					_viewportDummy.fullSize					= viewport.fullSize;
					_viewportDummy.topLeft					= viewport.topLeft;
					_viewportDummy.bottomRight				= viewport.bottomRight;
					_viewportDummy.sourceCamera				= viewport.sourceCamera;
					_goPresentItem = transChild.gameObject;
					break;
				}
			}
		}
		else
		{
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
            // The follow-up is m_iTutorialStep + 1, which is 6 when called from step 5.
            FocusTutorialButton( _goPresentItem, "TakeItButton", m_iTutorialStep + 1 );
			return true;
        }
        return false;
    }
	
	//////////////////////////////////////////////////////////////////////////////////////////
	// Callback
	

    public override void ChangeScene( int iLoadedLevel, int iSceneType, int iPart )
    {
        // Blocks input again when the lobby is reached at step 2 or the post scene at step 3,
        // since Update left input on while waiting for those scenes.
        if( iLoadedLevel == ( int )fcE_CORE_SCENE.NormalMode )
        {
            if( ( iSceneType == ( int )fcE_NORMAL_SYSTEM_WORLD.Lobby && m_iTutorialStep == 2 ) ||
                ( iSceneType == ( int )fcE_NORMAL_SYSTEM_WORLD.Post && m_iTutorialStep == 3 ) )
            {
                UICamera.useInput = false;
            }
        }
    }

	public override void ClosedEffectNotifyMessage()
	{
		// Moves from 7 to 8 only when the message reports hidden, and clears _bShowMessageBox.
		if( m_iTutorialStep == 7 && // TUTORIAL_STEP_EFFECT_NOTIFY_OPEN 스텝이 아닐때 -> 문제 발생
			fcSingleton<fcUIManager>.Instance.p_bShowEffectNofityMessage == false )
		{
			_bShowMessageBox	= false;
			m_iTutorialStep++;
		}
	}
}
