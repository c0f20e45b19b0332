/*
 * Runs a tutorial that takes the player from the title or lobby into the hero scene, selects a
 * specific level-1 hero, opens its management list and sets its level-up amount to 20 before
 * confirming. Update is called repeatedly and waits on scene and UI readiness for each value of
 * m_iTutorialStep. ClickButton closes prompts and prepares or advances steps. Several bool fields
 * arm a focus on one call so that later Update calls request it. At step 8 the level-up menu row
 * is cloned into the drag panel so the clone can be focused. ClickButton at step 9 destroys the
 * clone and restores the original row.
 */
using System.Collections.Generic;

public class fcTutorial_HeroManageLevelUp : fcTutorial
{
	//////////////////////////////////////////////////////////////////////////////////////////
	/// Hero Manage LevelUp Tutorial Index = 24
    const int _CHECK_LEVELUP_HERO_TUTORIAL_INDEX = 23;
    /// <summary>
    /// Passed to SetUpgradeLevel on every call of step 10 while the level-up panel is open.
    /// </summary>
    const int _SELECT_HERO_LEVELUP_NUM = 20;

	//////////////////////////////////////////////////////////////////////////////////////////
	
    int							_iLevelUpCharacterKey;
    /// <summary>
    /// Set by ClickButton at step 1 on the title screen and never cleared, so Update requests the
    /// HomeButton focus on every call of step 1.
    /// </summary>
    bool						_bFocusBtnHome;
    /// <summary>
    /// The first lobby call of step 2 only sets this and anchors the panel; later calls request the
    /// MainBtnHero focus.
    /// </summary>
    bool						_bFocusBtnHero;
	/// <summary>
	/// Set once _SelectedHero has selected the target hero; from then on step 6 requests the
	/// Btn_Manage focus.
	/// </summary>
	bool						_bFocusBtnManager;
	/// <summary>
	/// Same arm-then-focus pattern for BtnCombine at step 10.
	/// </summary>
	bool						_bFocusBtnCombine;

	// Focus
	UnityEngine.GameObject		_goFindHeroManagerButton;
	/// <summary>
	/// Clone of the level-up menu row built by _FocusHeroLevelUpButton; destroyed by ClickButton at
	/// step 9, whereas _goFindHeroManagerButton holds the original row.
	/// </summary>
	UnityEngine.GameObject		_goHeroManageButton;
	/// <summary>
	/// Copy of the drag camera's UIViewport added to the tutorial UI camera; destroyed by
	/// ClickButton at step 9.
	/// </summary>
	UIViewport					_viewportDummy;

	//////////////////////////////////////////////////////////////////////////////////////////
	// 생성자
	//////////////////////////////////////////////////////////////////////////////////////////
	
	public fcTutorial_HeroManageLevelUp()
	{
		m_iTutorialIndex	= 24;
		
        // The character key is the first reward of the first reward-group entry of the first group
        // listed for tutorial 23; missing data is reported through fcDebug.LogError.
        List<int>		iListRewardGroup	= fcSingleton<fcDataManager>.Instance.GetTutorialRewardGroupKeyList( _CHECK_LEVELUP_HERO_TUTORIAL_INDEX, 0 );
		if( iListRewardGroup == null )
		{
			fcDebug.LogError( "fcTutorial_HeroManageLevelUp - TutorialRewardGroupList is null : TutorialIndex(" + _CHECK_LEVELUP_HERO_TUTORIAL_INDEX.ToString() + ")", "None" );
		}
		else if( iListRewardGroup.Count == 0 )
		{
			fcDebug.LogError( "fcTutorial_HeroManageLevelUp - TutorialRewardGroupList count is 0 : TutorialIndex(" + _CHECK_LEVELUP_HERO_TUTORIAL_INDEX.ToString() + ")", "None" );
		}
		
		fcDataRewardGroup	dataRewardGroup	= fcSingleton<fcDataManager>.Instance.GetDataRewardGroup( iListRewardGroup[0] );
		if( dataRewardGroup == null )
		{
			fcDebug.LogError( "fcTutorial_HeroManageLevelUp - DataRewardGroup is null : Key(" + iListRewardGroup[0].ToString() + ")", "None" );
		}
		_iLevelUpCharacterKey	= dataRewardGroup._RewardGroupList[0]._RewardList[0].m_iRewardKey;
	}

	public override string GetName()
	{
		return "HeroManageLevelUp";
	}

	//////////////////////////////////////////////////////////////////////////////////////////
	// Public method
	//////////////////////////////////////////////////////////////////////////////////////////
	
	public override bool	CheckRun( bool bSetTutorial = false )
	{
		// The tutorial runs until the player has completed index 24; bSetTutorial is not read.
		return !fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex );
	}
	
    public override void	Start()
    {
    }

    /// <summary>
    /// Returns false only at step 14 once the tutorial box is hidden and the player has completed
    /// index 24; every other path returns true. Steps 7, 11 and 12 advance here, and 5, 9 and 12
    /// advance in ClickButton.
    /// </summary>
    public override bool Update()
    {
        switch( m_iTutorialStep )
        {
			case 0:			// Tutorial MessageBox 보여주기
				// The first box is shown on the title or lobby scene with no title sub-part open,
				// after the tutorial camera is synced to the main UI camera.
				if( fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_CORE_SCENE.NormalMode )
				{
					if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_NORMAL_SYSTEM_WORLD.Title ||
						fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_NORMAL_SYSTEM_WORLD.Lobby)
					{
						if( fcTutorial.CheckRunCommon() == true )
						{
							if( fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_TITLE.NONE )	// 마을인지 Title 화면인지 체크해야됨
							{
								fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<UnityEngine.Camera>() );
								SetTutorialBoxCutScene( m_iTutorialStep, "Tutorial_Train_LevelUp_1" );
							}
						}
					}
				}
                break;

            case 1:        // 홈 버튼 포커스
				if( _bFocusBtnHome == true )
				{
                    // Step 2 is passed as the follow-up.
                    FocusTutorialButton( fcUIManager.m_MissionUI.gameObject, "HomeButton", m_iTutorialStep + 1 );
				}
                break;
            
            case 2:        // 영웅 버튼 포커스
				if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_NORMAL_SYSTEM_WORLD.Lobby &&
					fcUIManager.m_MainUI.gameObject.activeInHierarchy == true )
				{
					if( _bFocusBtnHero == true )
					{
						// Requested from the second qualifying call on, with step 3 as the
						// follow-up; input stays blocked while the lobby and main UI are up.
						FocusTutorialButton( fcUIManager.m_MainUI.gameObject, "MainBtnHero", m_iTutorialStep + 1, false, true );
					}
					else
					{
						_bFocusBtnHero	= true;
						fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.BottomRight, UIAnchor.Side.BottomRight );
					}

					UICamera.useInput	= false;
				}
				else
				{
					// Input stays on until the player reaches the lobby with the main UI shown.
					UICamera.useInput	= true;
				}
                break;

            case 3:        // 다른 스텝 진행으로 인하여 입력을 체크하는 스텝
                // The next box is shown only inside the hero scene, tagged with step 3.
                if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_NORMAL_SYSTEM_WORLD.Hero )
                    SetTutorialBoxCutScene( m_iTutorialStep, "Tutorial_Train_LevelUp_3" );
                else
					UICamera.useInput	= true;
                break;

			case 4:        // 설명 때문에 다른 버튼 포커싱
			case 5:        // 설명 때문에 다른 버튼 포커싱
				// Boxes for these steps are shown and closed through ClickButton at steps 4 and 5,
				// and input stays on in the meantime.
				UICamera.useInput	= true;
				break;

			case 6:        // 영웅 관리 버튼 포커스 - 관리 버튼 클릭
				// Waits until the hero list has finished loading and has a selection before
				// picking the target hero.
				if( fcUIManager.m_HeroUI.p_scHeroListDragPanel.m_bEndLoading == true &&
					fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem != null )
				{
					if( _bFocusBtnManager == true )
					{
						// Step 7 is the follow-up; the delay is reset on every call that requests
						// this focus.
						FocusTutorialButton( fcUIManager.m_HeroUI.gameObject, "Btn_Manage", m_iTutorialStep + 1, false, true );
                        fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
					}
					else
					{
						// If no list row holds _iLevelUpCharacterKey at level 1, nothing is armed
						// and the step stays at 6.
						if( _SelectedHero( _iLevelUpCharacterKey, 1 ) == true )
						{
							_bFocusBtnManager	= true;
							fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.Bottom, UIAnchor.Side.Bottom );
                            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
						}
					}
				}
				break;

            case 7:		// 영웅 관리 메뉴 메시지 체크
				// Moves to 8 once the management list is shown and has rows; until then input
				// stays on.
				if( fcUIManager.m_HeroUI.p_scManagerPanel.p_scHeroManageListDragPanel.gameObject.activeInHierarchy == true &&
					fcUIManager.m_HeroUI.p_scManagerPanel.p_scHeroManageListDragPanel.gameObject.transform.childCount > 0 )
                {
                    m_iTutorialStep++;
                }
				else
				{
					UICamera.useInput = true;
				}
                break;

            case 8:		// 레벨업 버튼 포커스
				if( fcUIManager.m_HeroUI.p_scManagerPanel.p_scHeroManageListDragPanel.gameObject.activeInHierarchy == true &&
					fcUIManager.m_HeroUI.p_scManagerPanel.p_scHeroManageListDragPanel.gameObject.transform.childCount > 0 )
				{
					// The first successful call builds the focusable clone, and later calls show
					// and focus it.
					_FocusHeroLevelUpButton();
				}
				break;
			case 9:		// 메시지 창 뜰때 까지 대기
				// ClickButton at step 9 tears the clone down and moves to 10.
				UICamera.useInput	= true;
				break;

            case 10:       // 레벨 업 레벨 설정
                // OpenInfo() 에서 SetLevelUpData()에서 Max Level를 구하고 기본 0	
				if( fcUIManager.m_HeroUI.p_scHeroLevelUp.gameObject.activeInHierarchy == true )
				{
					// The amount is re-applied on every call while the panel is open, so it stays
					// at 20 throughout this step.
					fcUIManager.m_HeroUI.p_scHeroLevelUp.SetUpgradeLevel( _SELECT_HERO_LEVELUP_NUM );
					
					// Arm on the first call, then focus BtnCombine with step 11 as the follow-up.
					if( _bFocusBtnCombine == true )
					{
						FocusTutorialButton( fcUIManager.m_HeroUI.p_scHeroLevelUp.gameObject, "BtnCombine", m_iTutorialStep + 1, false, true );
					}
					else
					{
						_bFocusBtnCombine	= true;
						fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.Bottom, UIAnchor.Side.Bottom );
					}

					UICamera.useInput		= false;
				}
				else
				{
					UICamera.useInput		= true;
				}
                break;

            case 11:        // 팝업 체크하여 Yes Or No 버튼의 기능을 대행한다.
				// The step moves to 12 on the first call that sees the message box; until then
				// input stays on so BtnCombine can be clicked.
				if( fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == true )
				{
					fcSingleton<fcUIManager>.Instance.p_MessageBox.DisableCancelButton();
					UICamera.useInput = false;
                    fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
					m_iTutorialStep++;
				}
				else
				{
					UICamera.useInput = true;
				}
                break;
			case 12:		// 연출 시작 기다림
				UICamera.useInput = true;
				// Moves to 13 once the level-up panel reports the level-up has started;
				// ClickButton at step 12 can also move to 13.
				if( fcUIManager.m_HeroUI.p_scHeroLevelUp.p_bStartLevelUp == true )
				{
					fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.Center, UIAnchor.Side.Bottom );
					m_iTutorialStep++;
				}
				break;
            case 14:			// 마지막 인덱스 체크
				// The delay is held at zero on every call of this step.
				fcSingleton<fcTutorialManager>.Instance.SetDelayTime( 0.0f );
				if( fcSingleton<fcUIManager>.Instance.p_bShowTutorialBox == false &&
					fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) == true )
                {
					// If the level-up panel is still open, its UI is refreshed and the close-focus
					// object shown before the tutorial ends.
					if( fcUIManager.m_HeroUI.p_scHeroLevelUp.gameObject.activeInHierarchy == true )
					{
						fcUIManager.m_HeroUI.p_scHeroLevelUp.RefreshUI();
                        fcSingleton<fcUIManager>.Instance.SetActive( fcUIManager.m_HeroUI.p_goCloseFocus, true );
					}

					return false;
                }
                break;
        }

        return true;
    }
    
    /// <summary>
    /// Steps below 12 close the tutorial box first. Steps 1 to 5, 7, 9 and 11 block input and reset
    /// the delay, and only step 1 in the lobby and steps 5, 9 and 12 change the step here.
    /// </summary>
    public override void	ClickButton()
    {
		// 튜토리얼 끝나고 표시되는 창 닫기
        if( m_iTutorialStep < 12 )
        {
            fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
        }
		
		if( m_iTutorialStep == 1 )
        {
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
            // In the lobby the home step is skipped; on the title screen the HomeButton focus is
            // armed for Update; in any other scene the step stays at 1.
            if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_NORMAL_SYSTEM_WORLD.Lobby )
            {
                m_iTutorialStep = 2;
            }
			else if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_NORMAL_SYSTEM_WORLD.Title )
            {
                _bFocusBtnHome = true;
				fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.BottomRight, UIAnchor.Side.BottomRight );
            }
        }
		else if( m_iTutorialStep == 2 )
        {
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
        }
		else if( m_iTutorialStep == 3 )
        {
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
			// The panel is re-anchored for the next box, and the step itself does not move here.
			fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.Center, UIAnchor.Side.Bottom );
		}
		else if( m_iTutorialStep == 4 )
		{
			// The next box is shown tagged with step 4, and the step itself does not move here.
			SetTutorialBoxCutScene( m_iTutorialStep, "Tutorial_Train_LevelUp_4" );
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
		}
		else if( m_iTutorialStep == 5 )
		{
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
			m_iTutorialStep++;
		}
		else if( m_iTutorialStep == 7 )
		{
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
		}
		else if( m_iTutorialStep == 9 )
		{
			// Undoes _FocusHeroLevelUpButton: the original row is shown again, the clone and
			// viewport copy destroyed, and the tutorial camera reset and then synced to the main
			// UI camera.
			_goFindHeroManagerButton.SetActive( true );
			UnityEngine.Object.Destroy( _goHeroManageButton );
			_goHeroManageButton	= null;
			UnityEngine.Object.Destroy( _viewportDummy );
			_viewportDummy		= null;
			
			fcSingleton<fcUIManager>.Instance.SetDefaultTutorialUICamera();
			fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<UnityEngine.Camera>() );
			
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
			// Re-enables every menu button after step 8 singled out one by name.
			fcUIManager.m_HeroUI.p_scManagerPanel.p_scHeroManageListDragPanel.SetEnableAllManagerMenuButton();
			
			m_iTutorialStep++;
		}
        else if( m_iTutorialStep == 11 )
        {
			UICamera.useInput = false;
			fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
		}
        else if( m_iTutorialStep == 12 )        // 수식언급 후 연출
        {
			m_iTutorialStep++;
		}
    }

	//////////////////////////////////////////////////////////////////////////////////////////
	// Private method
	//////////////////////////////////////////////////////////////////////////////////////////

	bool	_SelectedHero( int iCharacterKey, int iLevel )
	{
		// Scans hero rows in child order and selects the first whose character has the given key
		// and level, skipping rows with no character; returns false when none match.
		foreach( UnityEngine.Transform transChild in fcUIManager.m_HeroUI.p_scHeroListDragPanel.transform )
		{
			fcUIM_Hero_DragItemInfo		scHeroItem	= transChild.gameObject.GetComponent<fcUIM_Hero_DragItemInfo>();
			if( scHeroItem.p_co != null &&
				scHeroItem.p_co.p_iCharacterKey == iCharacterKey &&
				scHeroItem.p_co.p_iLevel == iLevel )
			{
				fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero( scHeroItem );
				return true;
			}
		}
		
		return false;
	}
    
    void	_FocusHeroLevelUpButton()
    {
		// Without a drag camera this call does nothing, and step 8 keeps calling.
		UnityEngine.GameObject	goDragCamera	= fcUIManager.m_HeroUI.p_scManagerPanel.p_scHeroManageListDragPanel.m_goDragCam;
		if( goDragCamera == null )
			return;

		if( _goHeroManageButton == null )        // 타겟을 못 찾은면 계속 할당하기 위하여
		{
			foreach( UnityEngine.Transform transChild in fcUIManager.m_HeroUI.p_scManagerPanel.p_scHeroManageListDragPanel.gameObject.transform )
			{
				// The first active row whose menu state is LevelUp is chosen.
				fcUIM_Hero_Manage_DragMenuInfo	scDragMenu	= transChild.gameObject.GetComponent<fcUIM_Hero_Manage_DragMenuInfo>();
				if( scDragMenu.p_Info._eMenuState == fcE_HERO_UPGRADE_STATE.LevelUp &&
					scDragMenu.gameObject.activeInHierarchy == true )
				{
					// The row's button is singled out by name, and the tutorial camera, panel
					// anchor and a viewport copy are set to match the drag camera.
					fcUIManager.m_HeroUI.p_scManagerPanel.p_scHeroManageListDragPanel.SetEnableFocuManageMenuButton( transChild.gameObject.name );
					fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( goDragCamera.GetComponent<UnityEngine.Camera>() );
					fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.TopLeft, UIAnchor.Side.TopLeft );

					UIViewport viewport				= goDragCamera.GetComponent<UIViewport>();
					_viewportDummy					= fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.AddComponent<UIViewport>();
					_viewportDummy.fullSize			= viewport.fullSize;
					_viewportDummy.topLeft			= viewport.topLeft;
					_viewportDummy.bottomRight		= viewport.bottomRight;
					_viewportDummy.sourceCamera		= viewport.sourceCamera;
					
					_goFindHeroManagerButton		= transChild.gameObject;
					// Unity's Instantiate gives the clone a name different from the original's, so
					// the FocusTutorialButton call below targets the clone by name rather than the
					// original row.
					_goHeroManageButton				= UnityEngine.Object.Instantiate<UnityEngine.GameObject>( _goFindHeroManagerButton );
					fcSingleton<fcUIManager>.Instance.ChangeParent( _goHeroManageButton, fcUIManager.m_HeroUI.p_scManagerPanel.p_scHeroManageListDragPanel.gameObject );
					_goHeroManageButton.transform.localScale		= _goFindHeroManagerButton.transform.localScale;
					_goHeroManageButton.transform.localRotation		= _goFindHeroManagerButton.transform.localRotation;
					_goHeroManageButton.transform.position			= _goFindHeroManagerButton.transform.position;
					
					// The clone gets the same menu info with true as the second argument, has its
					// collider enabled and its UIDragCamera disabled, and stays hidden until the
					// next call.
					_goHeroManageButton.GetComponent<fcUIM_Hero_Manage_DragMenuInfo>().SetData( scDragMenu.p_Info, true );
					_goHeroManageButton.GetComponent<UnityEngine.BoxCollider>().enabled	= true;
					_goHeroManageButton.GetComponent<UIDragCamera>().enabled			= false;
					_goHeroManageButton.SetActive( false );

					fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
					break;
				}
			}
		}
		else
		{
			// Each later call re-aligns the clone with the original row's current transform, hides
			// the original and focuses the clone with m_iTutorialStep + 1 (9 from step 8) as the
			// follow-up.
			_goHeroManageButton.SetActive( true );
			_goHeroManageButton.transform.localScale		= _goFindHeroManagerButton.transform.localScale;
			_goHeroManageButton.transform.localRotation		= _goFindHeroManagerButton.transform.localRotation;
			_goHeroManageButton.transform.position			= _goFindHeroManagerButton.transform.position;
			
			_goFindHeroManagerButton.SetActive( false );
			
			FocusTutorialButton( fcUIManager.m_HeroUI.p_scManagerPanel.p_scHeroManageListDragPanel.gameObject, _goHeroManageButton.name, m_iTutorialStep + 1, false, true );
			UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
		}
    }
}
