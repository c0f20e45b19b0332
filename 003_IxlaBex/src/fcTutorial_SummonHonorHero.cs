/*
 * Runs tutorial number 3. It leads the player from the main screen into the shop, points at the
 * hero item with the lowest m_iOrginalHonor, and guides them through its summon message box and
 * the effect notification after it. Progress lives in m_iTutorialStep: Update polls the UI each
 * frame for the current step, while ClickButton, ClosedMessageBox and ClosedEffectNotifyMessage
 * advance it when the player acts. Around each transition UICamera.useInput is switched off and
 * the manager's delay is reset, and Update turns input back on once the next UI is ready. The
 * clone, viewport and camera changes made in step 3 are undone when the summon box closes.
 */
using UnityEngine;

public class fcTutorial_SummonHonorHero : fcTutorial {
    /// <summary>
    /// Copy of the chosen honor hero item that takes the tutorial click; ClosedMessageBox destroys
    /// it.
    /// </summary>
    private GameObject _goHonorHeroSummon = null;
    /// <summary>
    /// Guards the one-time setup when a box appears. Step 5 or 6 sets it the first frame its box is
    /// open, and only the closing of the step 5 box clears it, which step 6 depends on.
    /// </summary>
    private bool _bShowMessageBox = false;
    private bool _bFocusShopButton = false;

    /// <summary>
    /// Viewport added to the tutorial UI camera to mirror DragCam's viewport; it is destroyed
    /// together with the clone.
    /// </summary>
    private UIViewport _viewportDummy = null;

    /// <summary>
    /// Reset only in step 0; _FocusOnHonorSummonItem reads it to hold off the item focus by 0.5 s.
    /// </summary>
    private fcElapsedTimer _scTimerSetCamera = new fcElapsedTimer();

    public fcTutorial_SummonHonorHero() {
        m_iTutorialIndex = 3;
    }

    public override string GetName() {
        return "SummonHonorHero";
    }

    /// <summary>
    /// True until the player record marks this tutorial's index as complete.
    /// </summary>
    public override bool CheckRun( bool bSetTutorial = false) {
        return !fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex );
    }

    #region Override
    public override bool Update() {
        switch( m_iTutorialStep ) {
            case 0:
                // Starts only on loaded level 2, in the main scene's Up part, with the common run
                // checks passing; until then the step stays 0 and these conditions are checked
                // again every frame.
                if( fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 &&
                    fcTutorial.CheckRunCommon() &&
                    fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_TUTORIAL_SCENE.Main &&
                    fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_TUTORIAL_SCENE_PART.Up ) {

                    fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>() );
                    SetTutorialBoxCutScene( 0, "Tutorial_SummonHonor_1" );
                    _scTimerSetCamera.Reset();
                }
                break;

            case 1: // Shop Tutorial
                if( _bFocusShopButton ) {
                    // Re-issued every frame once ClickButton has closed the intro box and lined up
                    // the tutorial camera; the focused button leads to step 2.
                    FocusTutorialButton( fcUIManager.m_MainUI.gameObject, "MainBtnShop", m_iTutorialStep + 1);
                }
                break;

            case 2:
                if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_TUTORIAL_SCENE.Shop ) {
                    // Shop으로 등장할때 처리
                    if( fcUIManager.m_ShopUI.gameObject.activeInHierarchy ) fcUIManager.m_ShopUI.DisableAllMenu();

                    // Waits until the drag list is visible and has children; with no children
                    // there is nothing to focus yet.
                    if( fcUIManager.m_ShopUI.p_scDragPanel.gameObject.activeInHierarchy &&
                        0 < fcUIManager.m_ShopUI.p_scDragPanel.gameObject.transform.childCount ) {
                        fcUIManager.m_ShopUI.FocusEnableDragItem();

                        // Honor 아이템으로 Focus 하는 것은 다른 Update에서 처리한다.
                        ++m_iTutorialStep;
                    }
                }
                else {
                    // Outside the shop, input stays on so the player can press the focused shop
                    // button.
                    UICamera.useInput = true;
                }
                break;
            case 3: //FocusOnHonorHero
                _FocusOnHonorSummonItem();
                break;

            case 4:
                // HonorItem 블록 안에서 Camera를 활용해 Click 하면 처리가 함수로 처리할 수 없는 부분이 있었다. 
                // 그 Focus를 맞춰채 UI를 Show 할때까지 다음 Tutorial로 넘어가지 않게 막는다.
                UICamera.useInput = true;
                break;

            case 5: //SummonMessageBox
                fcSingleton<fcTutorialManager>.Instance.SetDelayTime();

                // The input unlock and cancel-button removal run once, on the first frame the
                // summon box is reported open.
                if( !_bShowMessageBox && fcSingleton<fcUIManager>.Instance.p_bShowMessageBox ) {
                    UICamera.useInput = true;

                    fcSingleton<fcUIManager>.Instance.p_MessageBox.DisableCancelButton();
                    _bShowMessageBox = true;
                }
                break;

            case 6: //CloseSummonMessageBox
                fcSingleton<fcTutorialManager>.Instance.SetDelayTime();

                if( !_bShowMessageBox && fcSingleton<fcUIManager>.Instance.p_bShowEffectNofityMessage ) {
                    UICamera.useInput = true;

                    fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.DisablePrideButton();
                    _bShowMessageBox = true;
                }
                break;

            case 7:
                // Step 7 only waits for the completion flag; this is the only path on which Update
                // returns false.
                if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) ) {
                    UICamera.useInput = true;
                    return false;
                }
                break;
        }

        return true;
    }

    public override void ClickButton() {
        switch( m_iTutorialStep ) {
            case 1:
                fcSingleton<fcUIManager>.Instance.CloseTutorialBox();

                // Focusing, Main에서 Tutorial Focus 할 UI를 뽑아내는 방식으로 Focus UI Camera를 Update 한다.
                fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.BottomLeft, UIAnchor.Side.BottomLeft, true );
                // Copies the main UI camera's rect, size and position onto the tutorial UI camera,
                // so the focused shop button is drawn in the same place.
                fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.GetComponent<Camera>().rect = fcUIManager.m_MainUI.transform.parent.gameObject.GetComponent<Camera>().rect;
                fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.GetComponent<Camera>().orthographicSize = fcUIManager.m_MainUI.transform.parent.gameObject.GetComponent<Camera>().orthographicSize;
                fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.GetComponent<Camera>().transform.position = fcUIManager.m_MainUI.transform.parent.gameObject.GetComponent<Camera>().transform.position;
                _bFocusShopButton = true;
                UICamera.useInput = false;
                fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
                break;
            case 2:// Shop에서 첫화면만 도착한 상태..
                UICamera.useInput = false;
                fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
                break;
            case 3: //Honor Click
                break;
            case 4: // Summon Click, 여기서 처리가 되면 문제가 될 수 있을테니 Summon Click 눌렀을 때 Input 상황을 강제로 처리한다.
                UICamera.useInput = false;
                fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
                ++m_iTutorialStep; // ++하지 않으면 다음 프레임에 Summon Message Box 가 열린 것으로 인식,,,, 한 프레임에 처리하려니 ㄷㄷ
                break;
        }
    }
    #endregion

    #region Step관련
    /// <summary>
    /// Shows a cut scene's speech only when iStep matches the current step and the data exists, and
    /// then advances the step; it returns false in every case.
    /// </summary>
    private bool _ShowTutorialBox(string strCutSceneName, int iStep ) {
        if( iStep != m_iTutorialStep ) return false;

        fcDataInfoCutScene scCutSceneData = fcSingleton<fcDataManager>.Instance.GetCutSceneData(strCutSceneName);
        if( null != scCutSceneData ) {
            fcSingleton<fcUIManager>.Instance.ShowTutorialBox(scCutSceneData.p_strSpeech, true, null, false, scCutSceneData.p_strFaceImage );

            ++m_iTutorialStep;
        }

        return false;
    }

    private bool _FocusOnHonorSummonItem() {
        GameObject goDragCam = fcSingleton<fcUIManager>.Instance.FindChild(fcUIManager.m_ShopUI.p_DraggableUI.gameObject, "DragCam");

        //HonorSummonScrollItem 을 찾아 ㅡ.ㅡ; ㅋ
        GameObject goHonorHero = null;
        // Picks the hero item with the smallest positive m_iOrginalHonor. The strict comparison
        // keeps the first one on ties, so honors 30, 10, 10 select the first 10.
        foreach( Transform transChild in fcUIManager.m_ShopUI.p_scDragPanel.gameObject.transform ) {
            fcUIM_Shop_DragItemInfo scItem = transChild.gameObject.GetComponent<fcUIM_Shop_DragItemInfo>();
            if( null == scItem ) continue;
            if( fcE_SHOPITEM_TYPE.Hero != scItem.p_info.m_eType ) continue;
            if( 0 >= scItem.p_info.m_iOrginalHonor ) continue;

            if( null == goHonorHero ) {
                goHonorHero = transChild.gameObject;
            }
            else if( goHonorHero.GetComponent<fcUIM_Shop_DragItemInfo>().p_info.m_iOrginalHonor > scItem.p_info.m_iOrginalHonor ) {
                goHonorHero = transChild.gameObject;
            }
        }

        if( null != goHonorHero ) {

            // Nothing happens until the timer passes 0.5 s; until then step 3 keeps calling this
            // method every frame.
            if( _scTimerSetCamera.CheckElapsedTime( 0.5f ) == true ) {
                //Scrol List Focus List
                fcUIManager.m_ShopUI.p_scDragPanel.SetCameraTarget( goHonorHero.transform.position, true );

                //ItemFocusing
                fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( goDragCam.GetComponent<Camera>() );

                // goDragCam must exist and carry a UIViewport; neither lookup is null-checked.
                UIViewport viewportOrginal = goDragCam.GetComponent<UIViewport>();
                _viewportDummy = fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.AddComponent<UIViewport>();
                _viewportDummy.fullSize = viewportOrginal.fullSize;
                _viewportDummy.topLeft = viewportOrginal.topLeft;
                _viewportDummy.bottomRight = viewportOrginal.bottomRight;
                _viewportDummy.sourceCamera = viewportOrginal.sourceCamera;

                // Honor 소환하기 ScrollItem 을 복제해서 Honor Item의 위치를 Dummy로 대체한다.
                _goHonorHeroSummon = GameObject.Instantiate( goHonorHero );
                fcSingleton<fcUIManager>.Instance.ChangeParent( _goHonorHeroSummon, fcUIManager.m_ShopUI.p_scDragPanel.gameObject );
                _goHonorHeroSummon.transform.localScale = goHonorHero.transform.localScale;
                _goHonorHeroSummon.transform.localRotation = goHonorHero.transform.localRotation;
                // World position is copied after reparenting, so the copy sits exactly over the
                // original.
                _goHonorHeroSummon.transform.position = goHonorHero.transform.position;

                // The copy gets the same item info as the original, and its collider is switched
                // on so it can take the click.
                _goHonorHeroSummon.GetComponent<fcUIM_Shop_DragItemInfo>().SetData( goHonorHero.GetComponent<fcUIM_Shop_DragItemInfo>().p_info );
                _goHonorHeroSummon.GetComponent<BoxCollider>().enabled = true;

                // 원래 아이템은 DragItemScroll 의 Camera를 켜두고 있는 상황에서는 작동하지 않아서 Dummy를 활용하는 방식으로.. 처리..
                _goHonorHeroSummon.GetComponent<UIDragCamera>().enabled = false; // 하나의 인스턴스에도 처리되니까 하나만 막아본다

                FocusTutorialButton(fcUIManager.m_ShopUI.p_scDragPanel.gameObject, _goHonorHeroSummon.name, m_iTutorialStep + 1, false, true);

                UICamera.useInput = false;
                fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();

                return true;
            }
        }

        return false;
    }

    public override void ClosedEffectNotifyMessage() {
        switch( m_iTutorialStep ) {
            case 6: // EffetNofityMessageBox End
                // Advances only once the notification is really gone; input is then locked and
                // step 7 waits for completion.
                if( !fcSingleton<fcUIManager>.Instance.p_bShowEffectNofityMessage ) {
                    UICamera.useInput = false;
                    fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
                    ++m_iTutorialStep;
                }
                break;
        }
    }

    public override void ClosedMessageBox() {
        switch( m_iTutorialStep ) {
            case 5: // SummonMessageBox 가 닫힌 이후 턔
                // Undoes step 3: removes the clone and the extra viewport, restores the default
                // tutorial camera, and clears the box flag for step 6.
                if( false == fcSingleton<fcUIManager>.Instance.p_bShowMessageBox ) {
                    GameObject.Destroy( _goHonorHeroSummon );
                    _goHonorHeroSummon = null;
                    GameObject.Destroy( _viewportDummy );
                    _viewportDummy = null;
                    fcSingleton<fcUIManager>.Instance.SetDefaultTutorialUICamera();

                    UICamera.useInput = false;
                    fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
                    _bShowMessageBox = false;


                    ++m_iTutorialStep;
                }
                break;
        }
    }

    public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart) {
        // Entering the shop scene on level 2 at step 2 locks input until Update finds the
        // populated drag list.
        if( 2 == iLoadedLevel &&
            (int)fcE_TUTORIAL_SCENE.Shop == iSceneType &&
            2 == m_iTutorialStep ) {
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
        }
    }
    #endregion
}
