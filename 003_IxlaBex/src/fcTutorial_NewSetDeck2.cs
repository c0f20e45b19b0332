/*
 * Guides the player to put one specific hero, read from the first reward of tutorial 6's reward
 * group, into deck slot DeckInfo5. Update is polled on m_iTutorialStep. ClickButton sets the flags
 * and steps that choose which button Update focuses next. After an opening cut scene the player is
 * routed to the hero screen: from the main UI through the hero button, from the inventory through
 * the item button, or straight to step 2. Once the hero is selected and the party button and deck
 * slot are clicked, the completion request is sent and the hero screen is closed. Update returns
 * false when the player info reports the tutorial complete.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcTutorial_NewSetDeck2 : fcTutorial
{
    /// <summary>
    /// Tutorial index whose reward group supplies the hero key for this tutorial.
    /// </summary>
    const int _CHECK_CHARACTER_KEY_TUTORIAL_INDEX = 6;
    int                 _iCharacterKey;
    fcCharacterObject	_findObject;
    /// <summary>
    /// Set by ClickButton at step 1 to pick which button Update step 1 focuses: Btn_Item in the
    /// hero UI or MainBtnHero in the main UI.
    /// </summary>
    bool                _bFocusBtnItem;
    bool                _bFocusBtnHero;

    public fcTutorial_NewSetDeck2()
    {
        // Only list element 0, group 0 and reward 0 are read to obtain _iCharacterKey.
        m_iTutorialIndex = 31;

        List<int> TutorialRewardGroupList = fcSingleton<fcDataManager>.Instance.GetTutorialRewardGroupKeyList(_CHECK_CHARACTER_KEY_TUTORIAL_INDEX, 1);
        if (TutorialRewardGroupList == null)
        {
            fcDebug.LogError("fcTutorial_NewSetDeck2 - not found tutorialCharacterKeyRewardList : TutorialIndex(" + _CHECK_CHARACTER_KEY_TUTORIAL_INDEX.ToString() + ")", fcE_DebugDetailLevel.None);
        }
        else if (TutorialRewardGroupList.Count == 0)
        {
            fcDebug.LogError("fcTutorial_NewSetDeck2 - tutorialCharacterKeyRewardList : TutorialIndex(" + _CHECK_CHARACTER_KEY_TUTORIAL_INDEX.ToString()+ ")" , fcE_DebugDetailLevel.None);
        }

        fcDataRewardGroup dataCharacterKeyRewardGroup = fcSingleton<fcDataManager>.Instance.GetDataRewardGroup(TutorialRewardGroupList[0]);
        if (dataCharacterKeyRewardGroup == null)
        {
            fcDebug.LogError("fcTutorial_NewSetDeck2 - not found dataCharacterKeyRewardGroup : GroupKey(" + TutorialRewardGroupList[0] + ")", fcE_DebugDetailLevel.None);
        }

        _iCharacterKey = dataCharacterKeyRewardGroup._RewardGroupList[0]._RewardList[0].m_iRewardKey;
    }
    //============================================================================
    public override string GetName()
    {
        return "NewSetDeck2";
    }
    //-----------------------------------------------------------------------------
    public override bool CheckRun(bool bSetTutorial = false)
    {
        // Runs while tutorial 31 is not complete; scene conditions are checked in Update step 0.
        return (!fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex));
    }
    //=============================================================================
    public override void Start()
    {
      
    }
    //=============================================================================
    public override bool Update()
    {
        switch (m_iTutorialStep)
        {
        case 0:
            if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && CheckRunCommon())
            {                
                // The cut scene is shown from scene type 0 part 0 or directly from scene type 10.
                if ((fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0 && fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0) ||
                    (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 10))
                {
                    fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam(fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>());
                    SetTutorialBoxCutScene(m_iTutorialStep, "Tutorial_SecondStage_4");
                }
            }
            break;
        case 1:
            // MainBtnHero takes priority over Btn_Item; both pass 2 as the step argument. With
            // neither flag set, input is re-enabled.
            if (_bFocusBtnHero)
            {
                FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnHero", 2, false, false);
            }
            else if (_bFocusBtnItem)
            {
                FocusTutorialButton(fcUIManager.m_HeroUI.gameObject, "Btn_Item", 2, false, false);
            }
            else
            {
                UICamera.useInput = true;
            }
            break;
        case 2:
            // Selection starts only in scene type 10 with the deck panel active. Until then input
            // stays enabled so the player can get there.
            if (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 10 &&
                fcUIManager.m_HeroUI.p_scDeckPanel.gameObject.activeInHierarchy)
            {
                UICamera.useInput = false;
                if (_FocusOnCharacter(_iCharacterKey) == true)
                {
                    // On a successful selection, the step moves to 3, the panel is anchored to the
                    // bottom and a 0.5 s delay follows.
                    m_iTutorialStep++;
                    fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.Bottom, UIAnchor.Side.Bottom, true);
                    fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0.5f);
                }
            }
            else
            {
                UICamera.useInput = true;
            }
            break;
        case 3:
            // Retries selection until the selected item holds the hero, then focuses Btn_Party
            // with step 4 as the argument.
            if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iCharacterKey != _iCharacterKey)
            {
                _FocusOnCharacter(_iCharacterKey);
            }
            else
            {
                FocusTutorialButton(fcUIManager.m_HeroUI.gameObject, "Btn_Party", m_iTutorialStep + 1, false, false);
            }
            break;
        case 4:
        case 5:
        case 6:
            UICamera.useInput = true;
            break;
        case 7:
            // Ends the tutorial, with input restored, once completion is reported; the request
            // itself is sent in ClickButton at step 5.
            if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == true)
            {
                UICamera.useInput = true;
                return false;
            }
            break;
        }
        return true;
    }
    //==========================================================================
    public override void ClickButton()
    {
        fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
        if (m_iTutorialStep == 1)
        {
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
            // Scene type 0 routes through the main UI hero button, and scene type 10 with the
            // inventory open routes through Btn_Item. Any other case jumps straight to step 2.
            if (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0)
            {
				_bFocusBtnHero = true;
                fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.BottomRight, UIAnchor.Side.BottomRight, true);
            }
			else if (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 10 &&
                fcUIManager.m_HeroUI.p_scInventoryPanel.gameObject.activeInHierarchy)
            {
                _bFocusBtnItem = true;
                fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.Bottom, UIAnchor.Side.Bottom, true);
            }
            else
            {
                m_iTutorialStep = 2;
            }
        }
        else if (m_iTutorialStep == 2)
        {
            // A click at step 2 keeps the step but disables input and resets the delay.
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
        }
        else if (m_iTutorialStep == 4)
        {
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
            // After the party button, deck slot DeckInfo5 is focused, passing 5 as the step
            // argument.
            FocusTutorialButton(fcUIManager.m_HeroUI.p_scDeckPanel.gameObject, "DeckInfo5", m_iTutorialStep + 1, false, true);
        }
        else if (m_iTutorialStep == 5)
        {
		    // The completion request and the saved recommend flag for the player's ID hash happen
		    // together, and only if the tutorial is not already complete.
		    if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false)
		    {
		        fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.CompleteTutorialReq(m_iTutorialIndex);
                fcSingleton<fcUserConfig>.Instance.SaveRecommend30CaratShopProduct(fcSingleton<fcPlayerInfo>.Instance.p_strIDHash, true);
            }
			// Whether or not the request was sent, the hero screen close button is focused next,
			// with step 6 as the argument.
			FocusTutorialButton(fcUIManager.m_HeroUI.gameObject, "HeroMainCloseButton", m_iTutorialStep + 1, false, false);
            
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
        }
        else if (m_iTutorialStep == 6)
        {
            UICamera.useInput = false;
            // Clicking the close button moves to step 7, which waits for completion.
            m_iTutorialStep++;
        }
    }
    //============================================================================
    bool _FocusOnCharacter(int iHeroKey)
    {
        if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.m_bEndLoading)
        {
			// Passes false as the second argument. Only a found hero whose selection actually
			// takes returns true, and only after the list has loaded.
			_findObject = FindNoDeckHeroCharacterKey(iHeroKey,false);
			if( _findObject == null ){ return false; }
			
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(_findObject, true);
			if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iCharacterKey == iHeroKey)
			{
				return true;
			}
        }
        return false;
    }
}
