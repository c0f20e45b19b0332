/*
 * Walks the player through equipping a reward item on a specific hero, one step per frame. The
 * constructor takes the item key from another tutorial's reward data. `Update` runs a step counter
 * from 0 to 13, focusing one UI control at a time and locking or unlocking `UICamera` input.
 * `ClickButton`, `ChangeScene` and `ClosedMessageBox` move the counter forward or set flags that
 * `Update` reads on the next frame. The tutorial finishes only when step 13 sees the completion
 * recorded in player info.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcTutorial_NewEquipItem : fcTutorial
{
    // CONST DEFINE ////////////////////////////////////////////////////////////
    const int _CHECK_HEROKEY_TUTORIAL_INDEX	= 6;
    /// <summary>
    /// Tutorial index whose reward group supplies the item this tutorial asks the player to equip.
    /// </summary>
    const int _CHECK_ITEMKEY_TUTORIAL_INDEX	= 7;
    /// <summary>
    /// Key of the hero the item must be equipped on; used for the hero-list focus and the equipped
    /// check.
    /// </summary>
    const int _CHARACTER_KEY_HAROLD	        = 239;
    //private attribute /////////////////////////////////////////////////////
    bool _bUpdateFocus;
    /// <summary>
    /// Set by `ClickButton` in step 1 when the scene type is 4, so `Update` step 1 then focuses the
    /// mail UI close button.
    /// </summary>
    bool _bEnableFocusCloseButton;
    /// <summary>
    /// Set in step 1 (scene type 0) or by `ChangeScene` on entering the lobby at step 2; until then
    /// step 2 leaves input free.
    /// </summary>
    bool _bEnableFocusMainBtnHero;
    /// <summary>
    /// Set once step 9 has handed selection back to the real inventory slot; from the next frame
    /// step 9 focuses the "EquipItem" button.
    /// </summary>
    bool _bEnableFocusEquipItemButton;
    /// <summary>
    /// Item key resolved in the constructor; matched against inventory slots, the selected item and
    /// the hero's equipped slot.
    /// </summary>
    int _iEquipItemKey;
    fcCharacterObject _findObject;
    /// <summary>
    /// Original inventory slot holding the tutorial item; the overlay clone copies its transform
    /// and receives the selection in step 9.
    /// </summary>
    GameObject _goFindEquipItem;
    /// <summary>
    /// Overlay clone of that slot, made in step 7 and destroyed in step 9.
    /// </summary>
    GameObject _goEquipItem;
    /// <summary>
    /// `UIViewport` added to the tutorial UI camera in step 7 and destroyed in step 9.
    /// </summary>
    UIViewport _viewportDummy;

    public fcTutorial_NewEquipItem()	{
        // Index 9 is the one checked by `CheckRun` and sent in the completion request. The item
        // itself comes from index 7.
        m_iTutorialIndex = 9;

        // Asks for the reward group keys of tutorial index 7 with a second argument of 1. The
        // first key in the list names the group used below.
        List<int> tutorialEquipItemRewardList = fcSingleton<fcDataManager>.Instance.GetTutorialRewardGroupKeyList( _CHECK_ITEMKEY_TUTORIAL_INDEX, 1 );
        if (tutorialEquipItemRewardList == null)
	    {
		    fcDebug.LogError("fcTutorial_NewEquipItem - not found tutorialEquipItemRewardList : TutorialIndex(" + _CHECK_ITEMKEY_TUTORIAL_INDEX.ToString() + ")");
	    }
	    else if(tutorialEquipItemRewardList.Count == 0)
	    {
		    fcDebug.LogError("fcTutorial_NewEquipItem - tutorialEquipItemRewardList count is 0 : TutorialIndex(" + _CHECK_ITEMKEY_TUTORIAL_INDEX.ToString() + ")");
	    }

	    fcDataRewardGroup dataEquipItemRewardGroup = fcSingleton<fcDataManager>.Instance.GetDataRewardGroup(tutorialEquipItemRewardList[0]);
        if (dataEquipItemRewardGroup == null)
	    {
	        fcDebug.LogError("fcTutorial_NewEquipItem - not found dataEquipItemRewardGroup : GroupKey(" + tutorialEquipItemRewardList[0].ToString() + ")");
	    }

        // Reads the first reward of the first reward group, so extra groups or rewards are never
        // considered.
        _iEquipItemKey = dataEquipItemRewardGroup._RewardGroupList[0]._RewardList[0].m_iRewardKey;
    }

    public override string GetName()	{
        return "NewEquipItem";
    }

    public override bool CheckRun(bool bSetTutorial = false)	{
        // Ignores `bSetTutorial`; the tutorial stays runnable until player info marks index 9 as
        // completed.
        return fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false;
    }

    public override void Start()	{
    }

    public override bool Update()	{
        switch (m_iTutorialStep)
	    {
	        case 0:
                // Step 0 waits until loaded level 2 is active and the shared run check passes.
                if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && fcTutorial.CheckRunCommon())
                {
                    // `&&` binds tighter than `||`, so this is (scene type 0 and part 0) or scene
                    // type 4.
                    if (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0 && fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0 || fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 4)
                    {
                        // 장비한거 체크
                        if (_CheckEquipOnItem())
                        {
                            // 대화끝 처리.
                            m_iTutorialStep = 12;
                            // The hero already wears the item, so every guided step is skipped and
                            // step 12 sends the completion request.
                            UICamera.useInput = true;
                        }
                        else
                        {
                            // Points the tutorial camera at the main UI camera before showing the
                            // cut-scene box for the current step.
                            fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam( fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>() );
		                    SetTutorialBoxCutScene( m_iTutorialStep, "Tutorial_SecondStage_3");
	                    }
                    }
                }
                break;
	        case 1:
                // In step 1 input is locked only while the close button is being focused;
                // otherwise the player can act freely.
                if (_bEnableFocusCloseButton)
                {
                    FocusTutorialButton(fcUIManager.m_MailUI.gameObject, "CloseButton", 2);
                    UICamera.useInput = false;
                }
                else
                {
                    UICamera.useInput = true;
                }
                break;
	        case 2:
                // Step 2 waits for the lobby and then focuses the main hero button, passing 3 as
                // the step argument.
                if (_bEnableFocusMainBtnHero == true)
                {
                    FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnHero", 3);
                    UICamera.useInput = false;
                }
                else
                {
                    UICamera.useInput = true;
                }
                break;
		    case 3:
                // Step 3 only waits; `ChangeScene` moves to step 4 when scene type 10 loads.
                UICamera.useInput = true;
		        break;
	        case 4:
                // Waits until the hero list panel is active and reports it has finished loading,
                // so the search for the hero can succeed.
                if (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 10 && fcUIManager.m_HeroUI.p_scHeroListDragPanel.gameObject.activeInHierarchy && fcUIManager.m_HeroUI.p_scHeroListDragPanel.m_bEndLoading == true)
                {
                    // 해럴드에게 포커스
                    if(_FocusOnCharacter(_CHARACTER_KEY_HAROLD))
                        m_iTutorialStep++;
                }
		        break;
	        case 5:
                // If the selection moved away from the hero, selects him again. Once he is
                // selected, focuses "Btn_Item" with step 6.
                if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iCharacterKey != _CHARACTER_KEY_HAROLD)
                {
                    _FocusOnCharacter(_CHARACTER_KEY_HAROLD);
                }
                else
                {
                    FocusTutorialButton(fcUIManager.m_HeroUI.gameObject, "Btn_Item", m_iTutorialStep + 1);
                }
		        break;
            case 6:
                // Step 6 waits for `ClickButton`, which reanchors the panel and moves to step 7.
                UICamera.useInput = true;
                break;
	        case 7:
                // Runs over two or more frames: the first call with a visible inventory creates
                // the hidden clone, and later calls show it and focus it.
                _FocusOnEquipItem();
                break;
            case 8:
                if (_bUpdateFocus == true)
                {
                    fcDebug.Log ("Tutorial_NewEquipItem - UpdateFocus");
                    // Focuses the clone by its object name inside the inventory panel, keeping the
                    // current step number.
                    FocusTutorialButton(fcUIManager.m_HeroUI.p_scDragInventoryPanel.gameObject, _goEquipItem.name, m_iTutorialStep);
                    fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
                    UICamera.useInput = false;
                    _bUpdateFocus = false;
                }
		        else
		        {
                    UICamera.useInput = true;
                    break;
		        }
                break;
	        case 9:
                if (_bEnableFocusEquipItemButton == true)
                {
                    FocusTutorialButton(fcUIManager.m_HeroUI.gameObject, "EquipItem", m_iTutorialStep + 1);
                }
                else if (fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem != null && fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_iKey == _iEquipItemKey)
                {
		            // The selected item matches, so selection moves to the original slot's item
		            // object before the clone is destroyed. This leaves selection pointing at the
		            // live slot rather than the copy.
		            fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem = _goFindEquipItem.GetComponent<fcUIM_Hero_InventoryDragItemInfo>().p_itemObject;
                    _goFindEquipItem.GetComponent<fcUIM_Hero_InventoryDragItemInfo>().OnSelectItem();
                    GameObject.Destroy(_goEquipItem);
                    _goEquipItem = null;
                    // Restores the default tutorial camera and main-camera parameters, because the
                    // clone and dummy viewport were tied to the inventory's drag camera.
                    fcSingleton<fcUIManager>.Instance.SetDefaultTutorialUICamera();
                    fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam(fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>());
                    fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.Bottom, UIAnchor.Side.Bottom, true);
                    GameObject.Destroy(_viewportDummy);
                    _viewportDummy = null;
                    _bEnableFocusEquipItemButton = true;
                }
                break;
            case 10:
                // Step 10 waits for a message box and disables its cancel button, so the box can
                // only be confirmed; this moves to step 11.
                if (fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == true)
		        {
                    fcSingleton<fcUIManager>.Instance.p_MessageBox.DisableCancelButton();
                    fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
                    UICamera.useInput = false;
                    m_iTutorialStep++;
                }
                else
                {
                    UICamera.useInput = true;
                }
                break;
            case 11:
                // Step 11 waits for `ClosedMessageBox`, which sets step 12.
                UICamera.useInput = true;
                break;
	        case 12:
		        // The completion request is sent only if not already recorded, including when step
		        // 0 skipped straight here.
		        if(fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false)
		        {
			        fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.CompleteTutorialReq(m_iTutorialIndex);
		        }
                UICamera.useInput = false;
                m_iTutorialStep++;
                break;
	        case 13:
		        // Polls each frame until player info records completion; returning false is the
		        // only way `Update` ends the tutorial.
		        if(fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == true)
		        {
                    UICamera.useInput = true;
			        return false;
		        }
		        break;
	    }

	    return true;
    }

    public override void ClickButton()	{
        // The tutorial box is closed on any click during steps 1 to 10, before the step-specific
        // handling below.
        if (m_iTutorialStep > 0 && m_iTutorialStep < 11)
        {
            fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
        }

        if (m_iTutorialStep == 1)
	    {
		    // In the lobby, step 1 jumps to step 2 and enables the hero-button focus at once. In
		    // the shop, only the close-button focus is enabled.
		    if(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0) //OutGame, Lobby
		    {
			    m_iTutorialStep = 2;
                fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.BottomRight, UIAnchor.Side.BottomRight, true);
                _bEnableFocusMainBtnHero = true;
                UICamera.useInput = false;
                fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
            }
		    else if(fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 4) //Shop
		    {
                fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.Bottom, UIAnchor.Side.Bottom, true);
                _bEnableFocusCloseButton = true;
            }
	    }
        else if (m_iTutorialStep == 6)
        {
            fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.Center, UIAnchor.Side.Bottom, true);
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
            m_iTutorialStep++;
        }
	    else if(m_iTutorialStep == 8)
	    {
            // Hides the overlay clone and moves to step 9, where `Update` waits for the matching
            // item to be selected.
            _goEquipItem.SetActive(false);
            UICamera.useInput = false;
            m_iTutorialStep++;
	    }
	    else if(m_iTutorialStep == 9)
	    {
            UICamera.useInput = false;
            m_iTutorialStep++;
	    }
	    else if(m_iTutorialStep == 10)
	    {
            // Step 10 does not advance here; `Update` moves to step 11 when the message box
            // appears.
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
        }
    }

    /// <summary>
    /// Returns true only when the hero was found outside the deck, selected, and the panel's
    /// selection then reports his key. It needs an existing selection and at least one child in the
    /// list panel.
    /// </summary>
    private bool _FocusOnCharacter( int iHeroKey)
	{
	    if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem != null && fcUIManager.m_HeroUI.p_scHeroListDragPanel.transform.childCount > 0)
        {
            _findObject = FindNoDeckHeroCharacterKey(iHeroKey, false);
	        if (_findObject == null)
	        {
	            return false;
	        }

            fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(_findObject, true);
	        if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iCharacterKey == iHeroKey)
	        {
		        return true;
	        }
	    }

	    return false;
    }

    private bool _FocusOnEquipItem()
	{
        // Returns false and does nothing until the draggable inventory UI is active.
        if (fcUIManager.m_HeroUI.p_goInventoryDraggableUI.gameObject.activeInHierarchy == false)
	    {
	        return false;
	    }

        // 대상 아이템 중에 1번째 아이템 가져와서 활성화시킴, 위치 갖고옴
        var viewportCamera = fcSingleton<fcUIManager>.Instance.FindChild(fcUIManager.m_HeroUI.p_goInventoryDraggableUI.gameObject, "DragCam");
        if (viewportCamera == null)
	    {
	        return false;
	    }

        // First pass, while no clone exists: scans the panel's children for an active slot whose
        // item key matches, and stops at the first hit.
        if (_goEquipItem == null)
        {
            if (fcUIManager.m_HeroUI.p_scDragInventoryPanel.gameObject.transform.childCount > 0)
            {
                foreach (Transform item in fcUIManager.m_HeroUI.p_scDragInventoryPanel.transform)
                {
                    var inventoryItem = item.gameObject.GetComponent<fcUIM_Hero_InventoryDragItemInfo>();
                    if (inventoryItem.p_itemObject.m_DataItem.m_iKey == _iEquipItemKey && item.gameObject.activeInHierarchy == true)
                    {
                        // Copies the drag camera's viewport settings onto a new `UIViewport` on
                        // the tutorial UI camera, so the focus overlay covers the same screen area
                        // as the inventory.
                        fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam(viewportCamera.GetComponent<Camera>());
                        UIViewport viewport = viewportCamera.GetComponent<UIViewport>();
                        _viewportDummy = fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.AddComponent<UIViewport>();
                        _viewportDummy.fullSize = viewport.fullSize;
                        _viewportDummy.topLeft = viewport.topLeft;
                        _viewportDummy.bottomRight = viewport.bottomRight;
                        _viewportDummy.sourceCamera = viewport.sourceCamera;
                        _goFindEquipItem = item.gameObject;
                        _goEquipItem = GameObject.Instantiate(item.gameObject) as GameObject;

		                fcSingleton<fcUIManager>.Instance.ChangeParent(_goEquipItem, fcUIManager.m_HeroUI.p_scDragInventoryPanel.gameObject, false);
	                    _goEquipItem.transform.localScale = item.gameObject.transform.localScale; // 이거 안해주면 보정이 안됨
		                _goEquipItem.transform.localRotation = item.gameObject.transform.localRotation;
		                _goEquipItem.transform.position = item.gameObject.transform.position;
                        // The clone gets the same item data as the original. Its collider is
                        // enabled so it can take the tap, and `UIDragCamera` is disabled so the
                        // tap does not drag the list.
                        _goEquipItem.GetComponent<fcUIM_Hero_InventoryDragItemInfo>().SetData(item.gameObject.GetComponent<fcUIM_Hero_InventoryDragItemInfo>().p_itemObject);
                        _goEquipItem.GetComponent<BoxCollider>().enabled = true;
                        _goEquipItem.GetComponent<UIDragCamera>().enabled = false;
		                _goEquipItem.SetActive(false); // 생성되서 보이지 않음
                        fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
                        UICamera.useInput = false;
                        break;
                    }
                }
            }
        }
        else
        {
            // Later passes show the clone and copy the original slot's scale, rotation and
            // position again each call. The focus is then set with step 8.
            _goEquipItem.SetActive(true);
            _goEquipItem.transform.localScale = _goFindEquipItem.transform.localScale;
            _goEquipItem.transform.localRotation = _goFindEquipItem.transform.localRotation;
            _goEquipItem.transform.position = _goFindEquipItem.transform.position;
            FocusTutorialButton(fcUIManager.m_HeroUI.p_scDragInventoryPanel.gameObject, _goEquipItem.name, m_iTutorialStep + 1);
        }

	    // Always returns false; `Update` ignores the result.
	    return false;
    }

    /// <summary>
    /// Returns false when the player does not own the hero. Otherwise it uses the item's type as an
    /// index into the hero's equipped-item keys.
    /// </summary>
    private bool _CheckEquipOnItem()
	{
        var characterObject = fcSingleton<fcPlayerInfo>.Instance.FindHaveHeroCharacterData(_CHARACTER_KEY_HAROLD);
	    if (characterObject == null)
	    {
	        return false;
	    }

        var dataInfoItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_iEquipItemKey, fcE_DATAINFO_TYPE.Item);
        // For example, if the item type converts to 2, only `m_ItemKey[2]` is compared with the
        // tutorial item key.
        if (characterObject.p_CharacterData.m_ItemKey[(int)dataInfoItem.m_eItemType] == _iEquipItemKey)
        {
            return true;
        }

	    return false;
    }

    public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)	{
	    if(iLoadedLevel == 2) // Game 씬으로 바뀜
	    {
		    if(iSceneType == 0) // Lobby
		    {
			    // Covers the shop path: after the close button led to step 2, returning to the
			    // lobby turns on the hero-button focus.
			    if(m_iTutorialStep == 2)
			    {
                    fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.BottomRight, UIAnchor.Side.BottomRight, true);
                    _bEnableFocusMainBtnHero = true;
                    UICamera.useInput = false;
                    fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
                }
		    }
		    else if(iSceneType == 10) // Chief
		    {
			    // Entering scene type 10 at step 3 locks input and starts the hero search in step
			    // 4.
			    if(m_iTutorialStep == 3)
			    {
                    fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.Bottom, UIAnchor.Side.Bottom, true);
                    UICamera.useInput = false;
                    m_iTutorialStep = 4;
                }
		    }
	    }
    }

    public override void ClosedMessageBox()	{
	    if(m_iTutorialStep == 11)
	    {
		    // Confirming the message box in step 11 leads to the completion request, and the
		    // manager's delay time is set to zero.
		    m_iTutorialStep = 12;
		    fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0.0f);
	    }
    }
}
