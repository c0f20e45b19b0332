/*
 * Guides the player through placing up to three heroes into the deck, one after another, on the
 * hero screen. The constructor reads the three hero keys, or for the second slot possibly a grade,
 * from the first entry of three tutorial reward groups. Update is polled and acts on
 * m_iTutorialStep, ClickButton moves the step on after a focused button or tutorial box is
 * clicked, and ChangeScene moves it on when the hero screen is entered. Each hero stage first asks
 * _CheckSetDeckOnHero whether that hero is already on the team and jumps ahead if so. Otherwise it
 * selects the hero with _FocusOnCharacter and focuses the party button, then a deck slot. Steps 30
 * to 32 close the hero screen, send the completion request and wait until the player info reports
 * completion, at which point Update returns false.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcTutorial_NewSetDeck : fcTutorial
{
    /// <summary>
    /// Tutorial indexes whose reward groups supply the three heroes: honor for the first slot,
    /// carat for the second and free for the third.
    /// </summary>
    private const int _TUTORIAL_INDEX_SUMMON_HONOR = 3;
    private const int _TUTORIAL_INDEX_SUMMON_CARAT = 4;
    private const int _TUTORIAL_INDEX_SUMMON_FREE = 33;

    /// <summary>
    /// Set when the carat group rewards a hero grade instead of a hero; step 8 then resolves
    /// _iSetDeckHeroKey2 from _iSetDeckHeroGrade.
    /// </summary>
    bool                    _bSetDeckHeroRandomGrade;
    /// <summary>
    /// Set by ClickButton at step 1 in scene type 1, so that Update step 1 focuses the shop's close
    /// button instead of enabling input.
    /// </summary>
    bool                    _bFocusCloseButton;
    /// <summary>
    /// Guards the one-time copy of the main UI camera settings in step 2; after it is set, later
    /// frames focus the hero button.
    /// </summary>
    bool                    _bFocusHeroButton;
    /// <summary>
    /// Character keys of the heroes for the first, second and third deck stages; 0 means no key was
    /// read or resolved.
    /// </summary>
    int                     _iSetDeckHeroKey1;
    int                     _iSetDeckHeroKey2;
    int                     _iSetDeckHeroKey3;
    /// <summary>
    /// Grade value read from the carat group when its first reward type is HeroGrade; it is
    /// compared to the cast of p_eGrade in _FindHeroKey.
    /// </summary>
    int                     _iSetDeckHeroGrade;
    /// <summary>
    /// Last hero object returned by FindNoDeckHeroCharacterKey in _FocusOnCharacter.
    /// </summary>
    fcCharacterObject       _findObject;

    public fcTutorial_NewSetDeck()
    {
        m_iTutorialIndex = 5;

        // Only element 0 of each key list and reward 0 of group 0 are used; list problems are
        // logged under the tutorial index.
        List<int> TutorialHonorRewardGroupList = fcSingleton<fcDataManager>.Instance.GetTutorialRewardGroupKeyList(_TUTORIAL_INDEX_SUMMON_HONOR, 1);
        if (TutorialHonorRewardGroupList == null)
        {
            fcDebug.LogError("fcTutorial_NewSetDeck - not found TutorialRewardGroupKeyList : TutorialIndex (" + _TUTORIAL_INDEX_SUMMON_HONOR.ToString() + ")",fcE_DebugDetailLevel.None);
        }
        else if (TutorialHonorRewardGroupList.Count == 0)
        {
            fcDebug.LogError("fcTutorial_NewSetDeck - TutorialRewardGroupKeyList is count 0 : TutorialIndex( " + _TUTORIAL_INDEX_SUMMON_HONOR.ToString()+ ")" , fcE_DebugDetailLevel.None);
        }

        List<int> TutorialCaratRewardGroupList = fcSingleton<fcDataManager>.Instance.GetTutorialRewardGroupKeyList(_TUTORIAL_INDEX_SUMMON_CARAT, 1);
        if (TutorialCaratRewardGroupList == null)
        {
            fcDebug.LogError("fcTutorial_NewSetDeck - not found TutorialRewardGroupKeyList : TutorialIndex (" + _TUTORIAL_INDEX_SUMMON_CARAT.ToString() + ")", fcE_DebugDetailLevel.None);
        }
        else if (TutorialCaratRewardGroupList.Count == 0)
        {
            fcDebug.LogError("fcTutorial_NewSetDeck - TutorialRewardGroupKeyList is count 0 : TutorialIndex( " + _TUTORIAL_INDEX_SUMMON_CARAT.ToString()+ ")" , fcE_DebugDetailLevel.None);
        }
        
        List<int> TutorialFreeRewardGroupList = fcSingleton<fcDataManager>.Instance.GetTutorialRewardGroupKeyList(_TUTORIAL_INDEX_SUMMON_FREE, 1);
        if (TutorialFreeRewardGroupList == null)
        {
            fcDebug.LogError("fcTutorial_NewSetDeck - not found TutorialRewardGroupKeyList : TutorialIndex (" + _TUTORIAL_INDEX_SUMMON_FREE.ToString() + ")", fcE_DebugDetailLevel.None);
        }
        else if (TutorialFreeRewardGroupList.Count == 0)
        {
            fcDebug.LogError("fcTutorial_NewSetDeck - TutorialRewardGroupKeyList is count 0 : TutorialIndex( " + _TUTORIAL_INDEX_SUMMON_FREE.ToString()+ ")" , fcE_DebugDetailLevel.None);
        }

        // A reward group that is not found only logs, which leaves the hero key at 0.
        if (TutorialHonorRewardGroupList.Count > 0)
        {
            fcDataRewardGroup RewardGroup = fcSingleton<fcDataManager>.Instance.GetDataRewardGroup(TutorialHonorRewardGroupList[0]);
            if (RewardGroup == null)
            {
                fcDebug.LogError("fcTutorial_NewSetDeck - not found data. RewardGroup : iKey(" + TutorialHonorRewardGroupList[0] + ")", fcE_DebugDetailLevel.None);
            }
            else
            {
                _iSetDeckHeroKey1 = RewardGroup._RewardGroupList[0]._RewardList[0].m_iRewardKey;
            }
        }

		// The carat group may give a fixed hero or a grade. For a grade, key 2 is cleared so step
		// 8 looks for an undeployed hero of that grade. Any other first reward type leaves key 2
		// at 0 and the flag false, so step 8 skips straight to step 11.
		if( TutorialCaratRewardGroupList.Count > 0 )
		{
			fcDataRewardGroup RewardGroup = fcSingleton<fcDataManager>.Instance.GetDataRewardGroup( TutorialCaratRewardGroupList[ 0 ] );
	        if( RewardGroup == null )
			{
	            fcDebug.LogError("fcTutorial_NewSetDeck - not found data. RewardGroup : iKey(" + TutorialCaratRewardGroupList[0] + ")", fcE_DebugDetailLevel.None);
	        }
			else if( RewardGroup._RewardGroupList[ 0 ].p_eFirstRewardType == fcE_REWARD_TYPE.Hero )
			{
	            _iSetDeckHeroKey2 = RewardGroup._RewardGroupList[0]._RewardList[0].m_iRewardKey;
			}
			else if( RewardGroup._RewardGroupList[ 0 ].p_eFirstRewardType == fcE_REWARD_TYPE.HeroGrade )
			{
				_bSetDeckHeroRandomGrade = true;
				_iSetDeckHeroGrade = RewardGroup._RewardGroupList[ 0 ]._RewardList[ 0 ].m_iRewardKey;
				_iSetDeckHeroKey2 = 0;
			}
		}

        if (TutorialFreeRewardGroupList.Count > 0)
        {
            fcDataRewardGroup RewardGroup = fcSingleton<fcDataManager>.Instance.GetDataRewardGroup(TutorialFreeRewardGroupList[0]);
            if (RewardGroup == null)
            {
                fcDebug.LogError("fcTutorial_NewSetDeck - not found data. RewardGroup : iKey(" + TutorialFreeRewardGroupList[0] + ")", fcE_DebugDetailLevel.None);
            }
            else
            {
                _iSetDeckHeroKey3 = RewardGroup._RewardGroupList[0]._RewardList[0].m_iRewardKey;
            }
        }
    }
    //============================================================================
    public override string GetName()
    {
        return "NewSetDeck";
    }
    //-----------------------------------------------------------------------------
    public override bool CheckRun(bool bSetTutorial = false)
    {
        // Runs whenever tutorial 5 is not yet marked complete; the scene conditions are checked
        // inside Update step 0.
        return (!fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex));
    }
    //=============================================================================
    public override void Start()
    {}
    //=============================================================================
    public override bool Update()
    {
        switch (m_iTutorialStep)
        {
        case 0:
            // The first cut scene is shown only at loaded level 2, and only in scene type 0 part 0
            // or in scene type 1.
            if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && CheckRunCommon())
            {                
                if ((fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0 && fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0) ||
                    (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 1))
                {
                    // Points the tutorial camera parameters at the main UI camera before the box
                    // is shown.
                    fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam(fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>());
                    SetTutorialBoxCutScene(0, "Tutorial_SetDeckHero_1");
                }
            }
            break;
        case 1:
            // In scene type 1 the shop close button is focused, passing 2 as the step argument;
            // otherwise input is simply re-enabled.
            if (_bFocusCloseButton)
            {
                FocusTutorialButton(fcUIManager.m_ShopUI.gameObject, "CloseButton", 2, false, false);
            }
            else
            {
                UICamera.useInput = true;
            }
            break;
        case 2:
            // Scene type 1 re-enables the shop's drag items, menus and input. Scene type 0 waits
            // for the main UI to be active before focusing its hero button.
            if (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 1)
            {
                fcUIManager.m_ShopUI.EnableAllDragItem();
                fcUIManager.m_ShopUI.EnableAllMenu();
                UICamera.useInput = true;
            }
            else if (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0)
            {
                if (_bFocusHeroButton)
                {
                    FocusTutorialButton(fcUIManager.m_MainUI.gameObject, "MainBtnHero", 3, false, true);
                }
                else if (fcUIManager.m_MainUI.gameObject.activeInHierarchy)
                {
                    // The tutorial UI camera gets the rect, orthographic size and position of the
                    // camera the main UI sits under, so both view the same region before
                    // MainBtnHero is focused.
                    _bFocusHeroButton = true;
                    fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.GetComponent<Camera>().rect = fcUIManager.m_MainUI.transform.parent.gameObject.GetComponent<Camera>().rect;
                    fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.GetComponent<Camera>().orthographicSize = fcUIManager.m_MainUI.transform.parent.gameObject.GetComponent<Camera>().orthographicSize;
                    fcSingleton<fcUIManager>.Instance.p_TutorialUICamera.GetComponent<Camera>().transform.position = fcUIManager.m_MainUI.transform.parent.gameObject.GetComponent<Camera>().transform.position;
                    fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.BottomRight, UIAnchor.Side.BottomRight, true);
                }
            }
            break;
        case 3:
            UICamera.useInput = true;
            break;
        case 4:
            // Reached through ChangeScene on entering scene type 10; waits until the hero list
            // panel is active and has finished loading.
            if (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 10 &&
                fcUIManager.m_HeroUI.p_scHeroListDragPanel.gameObject.activeInHierarchy &&
                fcUIManager.m_HeroUI.p_scHeroListDragPanel.m_bEndLoading)
            {
                // If hero 1 is already on the team, the whole first stage is skipped and the
                // second stage at step 8 begins.
                if (_CheckSetDeckOnHero(_iSetDeckHeroKey1) == true)
                {
                    // A half-second delay follows a successful selection before step 5 confirms
                    // it.
                    m_iTutorialStep = 8;
                }
                else if (_FocusOnCharacter(_iSetDeckHeroKey1) == true)
                {
                    fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0.5f);
                    m_iTutorialStep++;
                }
            }
            break;
        case 5:
            // Selection is retried every frame until the list's selected item holds hero 1; then
            // Btn_Party is focused with step 6 as the argument.
            if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iCharacterKey != _iSetDeckHeroKey1)
            {
                _FocusOnCharacter(_iSetDeckHeroKey1);
            }
            else
            {
                FocusTutorialButton(fcUIManager.m_HeroUI.gameObject, "Btn_Party", 6, false, false);
            }
            break;
        case 6:
        case 7:
            UICamera.useInput = true;
            break;
        case 8:
            // A key of 0 means either no second hero or a grade that has not been resolved yet.
            if (_iSetDeckHeroKey2 != 0)
            {
                // For a fixed hero with no undeployed copy found, the highest-grade undeployed
                // hero is used instead. If none exists, _FindHeroKey returns 0, and the next frame
                // takes the else branch and goes to step 11.
                if (_bSetDeckHeroRandomGrade == false && 
                    FindNoDeckHeroCharacterKey(_iSetDeckHeroKey2,false) == null)
                {
                    _iSetDeckHeroKey2 = _FindHeroKey(-1);
                }

                // A second hero already on the team skips to the third stage.
                if (_CheckSetDeckOnHero(_iSetDeckHeroKey2) == true)
                {
                    m_iTutorialStep = 11;
                }
                else
                {
                    // Unlike steps 4 and 5, selection and the party-button focus happen in the
                    // same step, with a 0.5 s delay after each selection attempt.
                    if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iCharacterKey != _iSetDeckHeroKey2)
                    {
                        _FocusOnCharacter(_iSetDeckHeroKey2);
                        fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0.5f);
                    }
                    else
                    {
                        FocusTutorialButton(fcUIManager.m_HeroUI.gameObject, "Btn_Party", 9, false, false);

                    }
                }
            }
            else
            {
                // A key of 0 without the grade flag means no second hero, so the tutorial jumps to
                // step 11.
                if( _bSetDeckHeroRandomGrade == false ) 
				{
					m_iTutorialStep = 11;
				}
				else if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.m_bEndLoading == true)
                {
                    // Only after the list has loaded, the first undeployed hero of the read grade
                    // is used. If none exists, the highest-grade one is used. The following frame
                    // then takes the key-not-zero branch.
                    _iSetDeckHeroKey2 = _FindHeroKey(_iSetDeckHeroGrade);
                    if (_iSetDeckHeroKey2 == 0)
                    {
                        _iSetDeckHeroKey2 = _FindHeroKey(-1);
                    }
                }
            }
            break;
        case 9:
        case 10:
            UICamera.useInput = true;
            break;
        case 11:
            // Same pattern as step 4 for hero 3. If hero 3 is already on the team, the hero
            // screen's close button is focused with step 30 instead.
            if (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 10 &&
                fcUIManager.m_HeroUI.p_scHeroListDragPanel.gameObject.activeInHierarchy &&
                fcUIManager.m_HeroUI.p_scHeroListDragPanel.m_bEndLoading)
            {
                if (_CheckSetDeckOnHero(_iSetDeckHeroKey3) == true)
                {
                    FocusTutorialButton(fcUIManager.m_HeroUI.gameObject, "HeroMainCloseButton", 30, false, false);
                }
                else if (_FocusOnCharacter(_iSetDeckHeroKey3) == true)
                {
                    fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0.5f);
                    m_iTutorialStep++;
                }
            }
            break;
        case 12:
            // Same retry as step 5 for hero 3; Btn_Party is focused with 13 as the step argument.
            if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iCharacterKey != _iSetDeckHeroKey3)
            {
                _FocusOnCharacter(_iSetDeckHeroKey3);
            }
            else
            {
                FocusTutorialButton(fcUIManager.m_HeroUI.gameObject, "Btn_Party", m_iTutorialStep + 1, false, false);

            }
            break;
        case 13:
        case 14:
            UICamera.useInput = true;
            break;
        case 30:
            UICamera.useInput = true;
            break;
        case 31:
            // Sends the completion request only if the server has not already marked it, then
            // waits in step 32.
            if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false)
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.CompleteTutorialReq(m_iTutorialIndex);
            }
            m_iTutorialStep++;
            break;
        case 32:
            // Ends the tutorial, with input restored, only after the player info reports tutorial
            // 5 complete.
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
        // Every click closes the tutorial box before the step-specific handling.
        fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
        // Input is disabled and the delay reset here so the next focus is set up by Update. Scene
        // type 0 moves on to step 2; scene type 1 stays at step 1 with the close-button flag set.
        if (m_iTutorialStep == 1)
        {
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
            if (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0)
            {
                m_iTutorialStep = 2;
            }
            else if (fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 1)
            {
                _bFocusCloseButton = true;
            }
        }
        else if (m_iTutorialStep == 6)
        {
            // Steps 6, 9 and 13 follow a party-button click and focus deck slots DeckInfo4,
            // DeckInfo3 and DeckInfo1 for heroes 1, 2 and 3.
            FocusTutorialButton(fcUIManager.m_HeroUI.p_scDeckPanel.gameObject, "DeckInfo4", 7, false, false);
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
        }
        else if (m_iTutorialStep == 7)
        {
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
            // After each deck slot is clicked, the step moves to the next hero's stage: 7 goes to
            // 8, and 10 goes to 11.
            m_iTutorialStep++;
        }
        else if (m_iTutorialStep == 9)
        {
            FocusTutorialButton(fcUIManager.m_HeroUI.p_scDeckPanel.gameObject, "DeckInfo3", 10, false, false);
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
        }
        else if (m_iTutorialStep == 10)
        {
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
            m_iTutorialStep++;
        }
        else if (m_iTutorialStep == 13)
        {
            FocusTutorialButton(fcUIManager.m_HeroUI.p_scDeckPanel.gameObject, "DeckInfo1", 14, false, false);
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
        }
        else if (m_iTutorialStep == 14)
        {
            // The last deck slot click leads to the hero screen close button, focused with step 30
            // as the argument.
            FocusTutorialButton(fcUIManager.m_HeroUI.gameObject, "HeroMainCloseButton", 30, false, false);
            UICamera.useInput = false;
            fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
        }
        else if (m_iTutorialStep == 30)
        {
            // Clicking the close button moves to step 31, which sends the completion request.
            UICamera.useInput = false;
            m_iTutorialStep++;
        }
    }
    //==========================================================================
    bool _CheckSetDeckOnHero(int iCharacterKey)
    {
        // Scans team slots 0 to 4 and reports whether any occupied slot holds the given character
        // key. Empty slots return null and are skipped.
        for (int i = 0; i < 5; ++i)
        {
            fcCharacterObject Character = fcSingleton<fcPlayerInfo>.Instance.m_Team.GetCharacter(i);
            if (Character != null)
            {
                if (Character.p_iCharacterKey == iCharacterKey)
                {
                    return true;
                }
            }
        }

        return false;
    }
    //==========================================================================
    bool _FocusOnCharacter(int iCharacterKey)
    {
        // Does nothing and returns false until the hero list has finished loading.
        if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.m_bEndLoading)
        {
			// Passes true as the second argument, unlike _FocusOnCharacter in NewSetDeck2; no
			// undeployed match means false.
			_findObject = FindNoDeckHeroCharacterKey(iCharacterKey,true);
			if( _findObject == null ){ return false; }
			
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(_findObject, true);
			// Success means the list's selected item now holds the requested key. Callers retry on
			// later frames when this returns false.
			if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iCharacterKey == iCharacterKey)
			{
				return true;
			}
        }
        return false;
    }
    //============================================================================
    bool _FocusOnCharacterAnyone()
    {
        // Selects the first owned hero whose p_iTeamIndex is negative, storing its key in
        // _iSetDeckHeroKey2 first. If that selection did not take, it goes on to the next such
        // hero.
        if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.m_bEndLoading)
        {
            foreach (fcCharacterObject Character in fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Values)
            {
                if (Character.p_iTeamIndex >= 0)
                {
                    continue;
                }
				
                _iSetDeckHeroKey2 = Character.p_iCharacterKey;
                fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(Character, true);
                if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co.p_iCharacterKey == _iSetDeckHeroKey2)
                {
                    return true;
                }
            }
        }
        return false;
    }
    //=============================================================================
    public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
    {
        // Only scene changes at loaded level 2 are handled.
        if (iLoadedLevel == 2)
        {
            // Entering scene type 0 at step 2 keeps the step but disables input and resets the
            // delay, so Update step 2 can focus the main UI hero button.
            if (iSceneType == 0 && m_iTutorialStep == 2)
            {
                UICamera.useInput = false;
                fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
            }
            else if (iSceneType == 10 && m_iTutorialStep == 3)
            {
                // Entering scene type 10 at step 3 anchors the tutorial panel to the bottom and
                // starts the first hero stage at step 4.
                UICamera.useInput = false;
                fcSingleton<fcTutorialManager>.Instance.ResetDelayTime();
                fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor(UIAnchor.Side.Bottom, UIAnchor.Side.Bottom, true);
                m_iTutorialStep++;
            }
        }
    }
    //==========================================================================
    int _FindHeroKey(int iHeroGrade)
    {
        // With -1, returns the highest-grade hero not on the team; otherwise returns the first
        // such hero whose grade equals iHeroGrade. Both return 0 when the list has not loaded or
        // nothing matches.
        if (iHeroGrade == -1)
        {
            /// 최대 등급을 반환
            if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.m_bEndLoading == true)
            {
                // A key of 0 marks that nothing was found yet, so the first undeployed hero is
                // always taken. The comparison is strict, so the earliest hero wins a tie. For
                // example, undeployed grades that come up as Normal, then a higher grade twice,
                // give the key of the first higher-grade hero.
                int iFoundHeroKey = 0;
                fcE_GRADE_TYPE eFoundHeroGrade = fcE_GRADE_TYPE.Normal;
                foreach (fcCharacterObject Character in fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Values)
                {
                    if (Character.p_iTeamIndex >= 0)
                    {
                        continue;
                    }

                    if (iFoundHeroKey == 0 || eFoundHeroGrade < Character.p_eGrade)
                    {
                        eFoundHeroGrade = Character.p_eGrade;
                        iFoundHeroKey = Character.p_iCharacterKey;
                    }
                }
                return iFoundHeroKey;
            }
        }
        else
        {
            if( fcUIManager.m_HeroUI.p_scHeroListDragPanel.m_bEndLoading == true ) 
			{
	            foreach (fcCharacterObject Character in fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Values)
	            {
	                if (Character.p_iTeamIndex >= 0)
	                {
	                    continue;
	                }
	
	                // The grade enum is compared as an int against the raw grade value read from
	                // the reward data.
	                if( (int)Character.p_eGrade == iHeroGrade )
	                {
	                    return Character.p_iCharacterKey;	
	                }
	            }
			}
        }
        return 0;
    }
}
