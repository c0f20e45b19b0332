/*
 * Runs the hero inheritance screen, where one main hero is upgraded by consuming up to ten
 * material heroes picked from the hero list. List picks arrive through SetSelectHero, which checks
 * each material and may ask for confirmation. It fills _scDeclInfo and _scDragItemInfo in step,
 * and _iSelectCount marks how many leading slots are filled. After the gold and confirmation
 * checks in Event_Click, ConfirmUpgrade starts slot 0, and UpgradeResult schedules NextUpgrade
 * after each failure while slots remain. AutoUpgradeComplete then empties the consumed slots and
 * moves the rest to the front, and while bStartUpgrade is set, clicks and slot changes are
 * ignored.
 */
using UnityEngine;

/// <summary>
/// 계승 패널
/// </summary>
public class fcUIM_Hero_UpgradePanel : MonoBehaviour
{
    /// <summary>
    /// 계승 가능한 최대 리스트 수
    /// </summary>
    public const int MAX_HERO_UPGRADE_lIST = 10;

    /// <summary>
    /// 메인이 될 용사 정보
    /// </summary>
    private fcUIM_Hero_DeckInfo _scMainHero = null;

    /// <summary>
    /// 메인영웅의 정보
    /// </summary>
    private fcCharacterObject _coMainHero = null;

    /// <summary>
    /// 뒤로가기 버튼
    /// </summary>
    private const string _strBtnBack = "Btn_Back";

    /// <summary>
    /// 강화하기(계승) 버튼
    /// </summary>
    private const string _strBtnUpgrade = "Btn_Upgrade";

    /// <summary>
    /// 도움말 버튼
    /// </summary>
    private const string _strBtnHelp = "Btn_Help";

    /// <summary>
    /// 선택한 용사수
    /// </summary>
    private int _iSelectCount = 0;

    /// <summary>
    /// 계승 결과 값
    /// </summary>
    private int _iPoint = 0;

    /// <summary>
    /// 설명 텍스트
    /// </summary>
    private UILabel _scDescription;

    /// <summary>
    /// 설명텍스트
    /// </summary>
    private UILabel _scDescription2;

    /// <summary>
    /// Number of material slots already handed to the upgrade display in the current run;
    /// SetDescription sums points only from this index onward, and UpgradeResult marks slot
    /// _iUpdateCnt - 1.
    /// </summary>
    private int _iUpdateCnt = 0;

    /// <summary>
    /// Slot widgets for the materials, kept in step with _scDragItemInfo by index; only the first
    /// _iSelectCount entries are meant to hold a hero.
    /// </summary>
    private fcUIM_Hero_Upgrade_DeckInfo[] _scDeclInfo = new fcUIM_Hero_Upgrade_DeckInfo[MAX_HERO_UPGRADE_lIST];
    /// <summary>
    /// List items of the chosen materials, parallel to _scDeclInfo; entries past _iSelectCount can
    /// keep old references, which Reset still unchecks.
    /// </summary>
    private fcUIM_Hero_DragItemInfo[] _scDragItemInfo = new fcUIM_Hero_DragItemInfo[MAX_HERO_UPGRADE_lIST];
    /// <summary>
    /// Material waiting on a confirmation box or input box; ConfirmUpgrade_Comfirm appends it at
    /// the next free slot.
    /// </summary>
    private fcUIM_Hero_DragItemInfo _TempHero;
    /// <summary>
    /// Set from the upgrade confirmation until AutoUpgradeComplete or Reset clears it.
    /// </summary>
    private bool bStartUpgrade = false;

    public int p_iSelectCount { get { return _iSelectCount; } }
    public int p_iUpdateCnt { get { return _iUpdateCnt; } }

    /// <summary>
    /// 코루틴 시작여부 체크
    /// </summary>
    public bool p_bStartUpgrade { get { return bStartUpgrade; } }

    /// <summary>
    /// Finds the main slot named DeckInfo and the material slots DeckInfo1 to DeckInfo10, so array
    /// index i maps to child DeckInfo(i+1), then registers the three buttons and fills the static
    /// labels.
    /// </summary>
    private void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "DeckInfo", ref _scMainHero, false );
        for ( int i = 0; i < MAX_HERO_UPGRADE_lIST; ++i )
        {
            fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "DeckInfo" + ( i + 1 ).ToString(), ref _scDeclInfo[i], false );
        }

        fcUIEventButtonClick.AddCompoent( gameObject, _strBtnBack );
        fcUIEventButtonClick.AddCompoent( gameObject, _strBtnHelp );
        // Only the upgrade button's object is kept, so its caption can be set.
        GameObject goTemp = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnUpgrade);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goTemp, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_UpgradeStart"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title", fcSingleton<fcGameText>.Instance.GetText("HeroUpgrade"));

        fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "Description", ref _scDescription, false );
        fcSingleton<fcUIManager>.Instance.FindComponent( gameObject, "Description2", ref _scDescription2, false );
        //.. 성공 확률 : 
        _scDescription2.text = fcSingleton<fcGameText>.Instance.GetText( "HeroUpgradePoint" );
        // The starting second description is the point heading and the success text on separate
        // lines; SetDescription rebuilds it once a main hero is set.
        _scDescription2.text += "\n";
        _scDescription2.text += fcSingleton<fcGameText>.Instance.GetText( "HeroUpgradeSuccess" );
    }

    /// <summary>
    /// 강화받을 용사 설정
    /// </summary>
    public void SetData(fcCharacterObject co)
    {
        // Null is accepted and leaves the panel with no main hero; in every case the material
        // count, the run counter and all ten slot displays are cleared.
        _scMainHero.SetData( co );
        _coMainHero = co;
        _iSelectCount = 0;
        _iUpdateCnt = 0;
        for ( int i = 0; i < MAX_HERO_UPGRADE_lIST; ++i )
        {
            _scDeclInfo[i].SetData( null );
        }

        SetDescription();
    }

    /// <summary>
    /// When shown with isSkipSelectHero, the panel starts with no main hero; otherwise the hero
    /// list's current selection becomes the main hero, so that list needs a selected item.
    /// </summary>
    public void Show(bool bShow, bool isSkipSelectHero = false)
    {
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
        if ( bShow )
        {
            if(true == isSkipSelectHero)
                SetData(null);
            else
                SetData(fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co);
        }
    }

    //////////////////////////////////////////////////////////////////////////
    //
    // Event Func
    //
    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 버튼 클릭 이벤트 처리
    /// </summary>
    private void Event_Click(string strName)
    {
        // Back is ignored during a run; otherwise it returns to the manage view and refreshes the
        // info pane from the list's selection, if there is one.
        if ( strName == _strBtnBack )
        {
            if ( bStartUpgrade ) return;
            Show( false, false );
            fcUIManager.m_HeroUI.p_scManagerPanel.Show( true );
            fcUIManager.m_HeroUI.ChangeState( fcE_HEROUI_STATE.Manage );
            if ( fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem != null )
            {
                fcUIManager.m_HeroUI.p_scHeroInfo.SetData( fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_info );
            }
        }
        else if ( strName == _strBtnUpgrade )
        {
            // Upgrading needs a main hero and no active run.
            if ( bStartUpgrade || _coMainHero == null ) return;
            // Upgrade level 5 is the cap; a hero at or above it gets a message instead.
            if ( _coMainHero.p_iUpgradeLevel >= 5 )
            {
                string strMsg = fcSingleton<fcGameText>.Instance.GetText("NoMoreUpgrade");
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);
                return;
            }
            if ( _iSelectCount <= 0 )
            {
                string strMsg = fcSingleton<fcGameText>.Instance.GetText("HeroUpgradeNotSelect");
                fcSingleton<fcUIManager>.Instance.ShowMessageBox( strMsg, fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false );
                return;
            }

            //Check Gold;
            int iGold = fcFormula.UpgradeGold( _coMainHero.p_CharacterData.m_CharacterData.m_eGradeType, _coMainHero.p_iUpgradeLevel );
            // The cost scales with the material count: if UpgradeGold returns 2000 and three
            // materials are chosen, 6000 gold is checked and quoted.
            iGold *= _iSelectCount;
            // During tutorial step 12 the gold check is skipped, and a different confirmation text
            // is used that quotes only the current gold.
            if(false == (fcSingleton<fcTutorialManager>.Instance.IsRun() && fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.p_iTutorialIndex == 12))
            {
                if (fcPaymentConfirm.CheckGold(iGold) == false) return;
            }
            string strMessage = "";
            if(fcSingleton<fcTutorialManager>.Instance.IsRun() && fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.p_iTutorialIndex == 12)
            {
                strMessage = fcSingleton<fcGameText>.Instance.GetText("ConfirmUpgrade3");
                strMessage = strMessage.Replace("{possession}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold));
            }
            else
            {
                strMessage = fcSingleton<fcGameText>.Instance.GetText("ConfirmUpgrade2");
                strMessage = strMessage.Replace("{cnt}", _iSelectCount.ToString());
                strMessage = strMessage.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(iGold));
                strMessage = strMessage.Replace("{possession}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold));
            }

            // Nothing starts until OK is pressed in this box, which calls ConfirmUpgrade.
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmUpgrade, 0, false, false);
        }
        else if (strName == _strBtnHelp)
        {
            // Help is ignored during a run or while a tooltip is already open.
            if (p_bStartUpgrade) return;
            if (fcSingleton<fcUIManager>.Instance.IsShowToolTipWindow() == true) return;
            fcSingleton<fcUIManager>.Instance.ShowToolTipWindow(fcSingleton<fcGameText>.Instance.GetText("HeroUpgrade_DESC1"), fcSingleton<fcGameText>.Instance.GetText("HeroUpgrade_DESC_TITLE"));
        }
    }

    /// <summary>
    /// 강화 시작
    /// </summary>
    private void ConfirmUpgrade( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
    {
        if ( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
        {
            // Slot 0 is consumed by this first call, so the counter becomes 1 and NextUpgrade
            // continues from index 1.
            _iUpdateCnt = 1;
            fcUIManager.m_HeroUI.p_scUpgradeShowPanel.StartUpgrade( _coMainHero, _scDragItemInfo[0].p_co ,true);
            bStartUpgrade = true;
        }
    }

    //.. 돈 체크
    private void ConfirmGold( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
    {
        // OK sends the player to the shop scene's carat category.
        if ( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene( (int)fcE_UI_TYPE.Shop, (int)fcE_SHOPITEM_CATEGORY.Carat );
        }
    }


    /// <summary>
    /// OK on the not-master warning appends _TempHero through ConfirmUpgrade_Comfirm; cancel leaves
    /// the slots unchanged.
    /// </summary>
    private void ConfirmUpgrade_Master(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            ConfirmUpgrade_Comfirm(string.Empty);
        }
    }

    //////////////////////////////
    // 외부 제어
    //////////////////////////////
    //.. 클릭한넘이 메인이면

    public void SetSelectHero( fcUIM_Hero_DragItemInfo hero )
    {
        // List picks are ignored while a run is active.
        if ( bStartUpgrade ) return;

        // With no main hero yet, the pick is selected in the list, and it becomes the main hero
        // only when the manager panel is in upgrade mode.
        if ( _coMainHero == null )
        {
            //.. 용사 설정
            fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero( hero );
            if ( fcUIManager.m_HeroUI.p_scManagerPanel.IsUpgrade() )
            {
                hero.SetSelectHero( true );
                fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem = hero;
                SetData( fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co );
                fcUIManager.m_HeroUI.p_scHeroInfo.SetData( hero.p_info );
            }
        }
        else
        {
            // Picking the main hero again while no materials are chosen deselects it.
            if ( _coMainHero.p_iUid == hero.p_co.p_iUid && _iSelectCount == 0 )
            {
                UnSelectMainCo( _coMainHero );
                return;
            }
            // The main hero can never be its own material.
            if ( hero == null || hero.p_co == null || _coMainHero.p_iUid == hero.p_co.p_iUid )
                return;

            // Only results 1 and -1 go on; any other value from CheckUpgradeSubHero leaves the
            // pick unused, and -1 leads to the typed confirmation below.
            int iTemp = fcUIManager.m_HeroUI.CheckUpgradeSubHero( _coMainHero, hero.p_co, true);

            //.. 이미 들어 있는놈이면 지우기
            if (iTemp == 1 || iTemp == -1)
            {
                float fRateTemp = 0.0f;
                // A hero already in a slot is removed: later entries shift left one place in both
                // arrays with their rates recomputed, and the freed last slot is emptied. For
                // example, with slots A, B, C and B picked, C moves to index 1, the count drops to
                // 2 and slot 2 empties.
                for ( int i = 0; i < _iSelectCount; ++i )
                {
                    if ( _scDragItemInfo[i].p_co.p_iUid == hero.p_co.p_iUid )
                    {
                        for ( int j = i; j < _iSelectCount - 1; ++j )
                        {
                            _scDragItemInfo[j] = _scDragItemInfo[j + 1];
                            _scDeclInfo[j].SetData( _scDragItemInfo[j].p_co );
                            fRateTemp = fcFormula.UpgradeRate(_coMainHero.p_CharacterData.m_CharacterData.m_eGradeType, _scDeclInfo[j].p_co.p_CharacterData.m_CharacterData.m_eGradeType);
                            _scDeclInfo[j].SetRate( (int)fRateTemp );
                        }
                        --_iSelectCount;
                        hero.SetCheckHero( false );
                        _scDeclInfo[_iSelectCount].SetData( null );
                        SetDescription();
                        return;
                    }
                }   //.. for (_iSelectCount)

                //.. 최대 선택 수 초과
                if ( _iSelectCount >= MAX_HERO_UPGRADE_lIST ) return;

                //.. 선택 가능수 구하기
                float fRateTemp2 = 0.0f;
                // Only the last pass is kept, so fRateTemp2 ends as the rate of the last filled
                // slot, or 0 when no slot is filled.
                for ( int i = 0; i < _iSelectCount; ++i )
                {
                    fRateTemp2 = fcFormula.UpgradeRate( _coMainHero.p_CharacterData.m_CharacterData.m_eGradeType, _scDeclInfo[i].p_co.p_CharacterData.m_CharacterData.m_eGradeType );
                }

                // New materials are refused once the main hero's stored points plus the pending
                // _iPoint from SetDescription reach 100, or once the last slot's rate reaches 100.
                if ( _coMainHero.p_iUpgradePoint + _iPoint >= 100 )
                {
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "HeroUpgradeMaxPoint" ), fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false );
                    return;
                }
                if ( fRateTemp2 >= 100.0f )
                {
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "HeroUpgradeMaxRate" ), fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false );
                    return;
                }

                // Result -1 needs the player to submit the input box, whose callback
                // ConfirmUpgrade_Comfirm appends _TempHero.
                if(iTemp == -1)
                {
                    _TempHero = hero;
                    string strMessage = fcSingleton<fcGameText>.Instance.GetText("HeroUpgrade_CheckUpgrade");
                    fcSingleton<fcUIManager>.Instance.ShowInputUI(strMessage, ConfirmUpgrade_Comfirm, fcSingleton<fcGameText>.Instance.GetText("Keyward_Confirm"), null, 0);
                }
                else
                {
                    // 마스터가 아니면 강화할것인지 물음.
                    if (fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[hero.p_co.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag != (int)IxlaBex.CollectionInfo.COLLECTION_INFO.COLLECTION_INFO_MASTER)
                    {
                        // A material whose collection entry is not at the master flag needs
                        // confirmation; that entry is looked up one-based by player index. The
                        // tutorial adds the material without asking.
                        _TempHero = hero;
                        if(null != fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial && fcSingleton<fcTutorialManager>.Instance.IsRun())
                        {
                            // 튜토리얼에서는 물어보지 않는다.
                            ConfirmUpgrade_Comfirm(string.Empty);
                        }
                        else
                        {
                            string strMessage = fcSingleton<fcGameText>.Instance.GetText("HeroUpgradeNotMaster");
                            fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmUpgrade_Master, 0, false, false);
                        }
                        return;
                    }

                    //.. 슬롯에 넣기
                    hero.SetCheckHero( true );
                    // A master-level material goes straight into the next free slot with its rate
                    // shown, and then the description and the info pane are refreshed.
                    _scDragItemInfo[_iSelectCount] = hero;
                    _scDeclInfo[_iSelectCount].SetData( hero.p_co );
                    fRateTemp = fcFormula.UpgradeRate( _coMainHero.p_CharacterData.m_CharacterData.m_eGradeType, hero.p_co.p_CharacterData.m_CharacterData.m_eGradeType );
                    // The rate is truncated to an int for display, so 37.9 shows as 37%.
                    _scDeclInfo[_iSelectCount].SetRate((int)fRateTemp);
                    ++_iSelectCount;
                    SetDescription();

                    //.. 용사 설정
                    fcUIManager.m_HeroUI.p_scHeroInfo.SetData( hero.p_info );

                }  //.. if (iTemp - return -1)

            }  //.. End iTemp
        }
    }

    //.. 설명 설정
    private void SetDescription()
    {
        // Without a main hero, both labels fall back to the empty-state text.
        if ( _coMainHero == null )
        {
            _scDescription.text = fcSingleton<fcGameText>.Instance.GetText( "HeroupgradeDescEmpty" );
            _scDescription2.text = string.Empty;
        }
        else
        {
            _scDescription.text = fcSingleton<fcGameText>.Instance.GetText( "HeroUpgradeDescNew" );
            // The gold shown is the per-material cost times the count; until tutorial 12 is
            // completed, a tutorial cost text replaces it.
            if(true == fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(12))
            {
                int iGold = fcFormula.UpgradeGold( _coMainHero.p_CharacterData.m_CharacterData.m_eGradeType, _coMainHero.p_iUpgradeLevel );
                iGold *= _iSelectCount;
                _scDescription.text = _scDescription.text.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(iGold));
            }
            else
            {
                _scDescription.text = _scDescription.text.Replace("{gold}", fcSingleton<fcGameText>.Instance.GetText("TutorialCostText"));
            }
            // _iPoint is rebuilt from zero by summing GetUpgradeFailedRate over the slots not yet
            // consumed. For example, with 4 slots and _iUpdateCnt 1, slots 1 to 3 are summed;
            // SetSelectHero reads this total to cap further picks.
            _iPoint = 0;
            for ( int i = _iUpdateCnt; i < _iSelectCount; ++i )
            {
                _iPoint += fcSingleton<fcDataManager>.Instance.m_OtherData.GetUpgradeFailedRate( (int)_coMainHero.p_CharacterData.m_CharacterData.m_eGradeType, (int)_scDeclInfo[i].p_co.p_CharacterData.m_CharacterData.m_eGradeType );
            }
            
            _scDescription.text = _scDescription.text.Replace( "{gold2}", fcGAME_TYPE.ConvertNumberToString( fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold ) );

            _scDescription2.text = fcSingleton<fcGameText>.Instance.GetText( "HeroUpgradePoint" );
            float fRate = 0.0f;
            // fRate is taken from the last filled slot only.
            if ( _iSelectCount > 0 && _scDeclInfo[_iSelectCount - 1].p_co != null )
            {
                fRate = fcFormula.UpgradeRate( _coMainHero.p_CharacterData.m_CharacterData.m_eGradeType, _scDeclInfo[_iSelectCount - 1].p_co.p_CharacterData.m_CharacterData.m_eGradeType );    
            }

            // When 100 would be reached, a fixed text replaces the sum.
            if ( _coMainHero.p_iUpgradePoint + _iPoint >= 100 || fRate >= 100.0f )
            {
                _scDescription2.text += fcSingleton<fcGameText>.Instance.GetText( "HeroUpgradeDesc2New" );
            }
            else
            {
                // Otherwise the label shows current points plus pending points inside an NGUI
                // color tag, which [-] closes.
                _scDescription2.text += "[" + "4ae5ff" + "]" + _coMainHero.p_iUpgradePoint.ToString() + " + " + _iPoint.ToString() + "[-]";
            }
            _scDescription2.text += "\n" + fcSingleton<fcGameText>.Instance.GetText( "HeroUpgradeSuccess" );
        }
    }

    //.. 리스트에 있는놈 선택했을때 선택 해제
    public void SetSelectHero( fcCharacterObject hero )
    {
        // Called when a filled slot is pressed; ignored during a run.
        if ( bStartUpgrade ) return;

        // With no materials chosen, pressing the main hero deselects it.
        if ( _iSelectCount == 0 && _coMainHero != null )
        {
            if ( hero.p_iUid == _coMainHero.p_iUid )
                UnSelectMainCo( hero );
        }
        else
        {
            // Otherwise the matching material is unchecked in the list and removed, and later
            // slots shift left one place with their rates recomputed, as in the list-pick removal
            // path.
            for ( int i = 0; i < _iSelectCount; ++i )
            {
                if ( _scDragItemInfo[i].p_co.p_iUid == hero.p_iUid )
                {
                    _scDragItemInfo[i].SetCheckHero( false );

                    float fRateTemp = 0.0f;
                    for ( int j = i; j < _iSelectCount - 1; ++j )
                    {
                        _scDragItemInfo[j] = _scDragItemInfo[j + 1];
                        _scDeclInfo[j].SetData( _scDragItemInfo[j].p_co );
                        fRateTemp = fcFormula.UpgradeRate( _coMainHero.p_CharacterData.m_CharacterData.m_eGradeType, _scDeclInfo[j].p_co.p_CharacterData.m_CharacterData.m_eGradeType );
                        _scDeclInfo[j].SetRate( (int)fRateTemp );
                    }
                    --_iSelectCount;
                    _scDeclInfo[_iSelectCount].SetData( null );
                    SetDescription();
                    return;
                }
            }   //.. for (_iSelectCount)
        }
    }

    /// <summary>
    /// Disabling clears the materials and the run state through Reset; _coMainHero is kept.
    /// </summary>
    private void OnDisable()
    {
        Reset();
    }

    /// <summary>
    /// 리스트 갱신
    /// </summary>
    public void UpdateList()
    {
        // Rebinds to the current list items by uid after the list is rebuilt, so the selection and
        // check marks show on the new items; heroes missing from the new list keep their old
        // references.
        fcUIM_Hero_DragItemInfo hero = null;
        if ( _coMainHero != null )
        {
            hero = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem( _coMainHero.p_iUid );
            if ( hero != null )
            {
                hero.SetSelectHero( true );
                _coMainHero = hero.p_co;
            }
        }
        for ( int i = 0; i < _iSelectCount; ++i )
        {
            hero = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem( _scDragItemInfo[i].p_co.p_iUid );
            if ( hero != null )
            {
                _scDragItemInfo[i] = hero;
                _scDragItemInfo[i].SetCheckHero( true );
            }
        }
    }

    /// <summary>
    /// 강화 결과
    /// </summary>
    /// <param name="bSuccess"></param>
    public void UpgradeResult(bool bSuccess)
    {
        // Each failure with materials left schedules NextUpgrade 1.5 seconds later; a success or
        // the last failure schedules nothing.
        if ( !bSuccess && _iUpdateCnt < _iSelectCount )
        {
            Invoke( "NextUpgrade", 1.5f );
        }
        // The slot just consumed (_iUpdateCnt - 1) gets its result marker whatever bSuccess is,
        // and the point text is recomputed over the remaining slots.
        _scDeclInfo[_iUpdateCnt - 1].SetFaile( true );
        SetDescription();
    }

    /// <summary>
    /// 다음 업그레이드로..
    /// </summary>
    private void NextUpgrade()
    {
        // Closes the previous result display and starts the slot at _iUpdateCnt, then advances the
        // counter so that UpgradeResult marks that slot.
        fcUIManager.m_HeroUI.p_scUpgradeShowPanel.ClosePanel();

        fcUIManager.m_HeroUI.p_scUpgradeShowPanel.StartUpgrade( _coMainHero, _scDragItemInfo[_iUpdateCnt].p_co ,true);
        ++_iUpdateCnt;
    }

    /// <summary>
    /// 확인 눌렀을시 선택
    /// </summary>
    /// <param name="str"></param>
    private void ConfirmUpgrade_Comfirm(string str)
    {
        // Appends _TempHero at index _iSelectCount and ignores the input string; it also closes
        // the input UI, even when called directly from the master or tutorial paths.
        _TempHero.SetCheckHero(true);
        float fRateTemp = fcFormula.UpgradeRate(_coMainHero.p_CharacterData.m_CharacterData.m_eGradeType, _TempHero.p_co.p_CharacterData.m_CharacterData.m_eGradeType);
        _scDeclInfo[_iSelectCount].SetRate((int)fRateTemp);
        _scDragItemInfo[_iSelectCount] = _TempHero;
        _scDeclInfo[_iSelectCount].SetData(_TempHero.p_co);
        ++_iSelectCount;
        SetDescription();

        fcUIManager.m_HeroUI.p_scHeroInfo.SetData(_TempHero.p_info);
        fcSingleton<fcUIManager>.Instance.CloseInputUI();
    }

    public void AutoUpgradeComplete()
    {
        // At the upgrade cap everything is reset; otherwise the consumed slots are dropped and the
        // rest are kept.
        if ( _coMainHero.p_iUpgradeLevel >= 5 )
        {
            Reset();
        }
        else
        {
            // Slots 0 to _iUpdateCnt - 1 were consumed, so they are emptied and their list items
            // unchecked.
            for ( int i = 0; i < _iUpdateCnt; ++i )
            {
                if(_scDeclInfo!= null)
                    _scDeclInfo[i].SetData( null );
                if ( _scDragItemInfo[i] != null )
                {
                    _scDragItemInfo[i].SetCheckHero( false );
                }
            }

            fcUIManager.m_HeroUI.p_scUpgradeShowPanel.ClosePanel();

            _iPoint = 0;
            bStartUpgrade = false;

            //.. 새로 리스트 찾기
            int iIndexTemp = 0;
            // The remaining slots move to the front using fresh list items found by uid. For
            // example, 5 selected with 2 consumed moves slots 2, 3 and 4 to 0, 1 and 2, leaving a
            // count of 3 and a run counter of 0. A material no longer in the list leaves a null
            // entry but still takes its index.
            for ( int i = _iUpdateCnt; i < _iSelectCount; ++i )
            {
                if ( _scDeclInfo[i] != null )
                {
                    fcUIM_Hero_DragItemInfo item = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(_scDeclInfo[i].p_co.p_iUid);
                    _scDeclInfo[i].SetData(null);
                    if ( item != null )
                    {
                        _scDeclInfo[iIndexTemp].SetData( item.p_co );
                        float fRateTemp = fcFormula.UpgradeRate( _coMainHero.p_CharacterData.m_CharacterData.m_eGradeType, item.p_co.p_CharacterData.m_CharacterData.m_eGradeType );
                        _scDeclInfo[iIndexTemp].SetRate( (int)fRateTemp );
                    }
                    _scDragItemInfo[iIndexTemp] = item;
                    ++iIndexTemp;
                }
            }
            _iSelectCount -= _iUpdateCnt;
            _iUpdateCnt = 0;
        }

        SetDescription();

        {
            //.. 현재 짤려서 아래퍼 어차피 안보이니 현재꺼 디테일 보여주기.
            fcUIM_Hero_DragItemInfo item = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(_coMainHero.p_iUid);
            // Refreshes the main hero from the rebuilt list; if it is not there, the main slot
            // falls back to the player's hero data found by uid.
            if ( item != null )
            {
                _coMainHero = item.p_co;
                _scMainHero.SetData( _coMainHero );
                fcUIManager.m_HeroUI.p_scHeroInfo.SetData( item.p_info );
                fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero( item );
            }
            else
            {
                fcCharacterObject temp = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_coMainHero.p_iUid);
                if(temp != null)
                    _scMainHero.SetData(temp);
            }
        }
    }

    /// <summary>
    /// Clears all ten slots, not just the filled ones, and unchecks every list item still
    /// referenced; _coMainHero and the array references are left as they are.
    /// </summary>
    private void Reset()
    {
        for (int i = 0; i < MAX_HERO_UPGRADE_lIST; ++i)
        {
            if (_scDeclInfo[i] != null)
            {
                _scDeclInfo[i].SetData(null);
            }
            if (_scDragItemInfo[i] != null)
            {
                _scDragItemInfo[i].SetCheckHero(false);
            }
        }

        fcUIManager.m_HeroUI.p_scUpgradeShowPanel.ClosePanel();

        _iSelectCount = 0;
        _iUpdateCnt = 0;
        _iPoint = 0;
        bStartUpgrade = false;
    }

    /// <summary>
    /// 용사 선택 체크
    /// </summary>
    /// <param name="hero"></param>
    /// <returns></returns>
    public bool CheckSelectHero(fcCharacterObject hero)
    {
        // Matches by uid among the filled material slots only.
        for (int i = 0; i < _iSelectCount; ++i)
        {
            if (_scDragItemInfo[i].p_co.p_iUid == hero.p_iUid)
                return true;
        }
        return false;
    }

    /// <summary>
    /// MainCo를 선택해제한다.
    /// </summary>
    /// <param name="co"></param>
    private void UnSelectMainCo(fcCharacterObject co)
    {
        // Does nothing if the hero is no longer in the list; otherwise it clears the list
        // selection, the main hero, the slots and the info pane.
        fcUIM_Hero_DragItemInfo hero = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(co.p_iUid);
        if (hero == null) return;

        hero.SetSelectHero(false);
        _coMainHero = null;
        fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem = null;
        SetData(null);
        fcUIManager.m_HeroUI.p_scHeroInfo.SetData(null);
    }

    public void UpdateReserveUpgradeHero()
    {
        // Picks a default main hero from deck lists 0 to 4, taking in order the first hero below
        // upgrade level 5. If there is none, it takes the first list hero with m_iDecType 0 and
        // below level 5 that is in no dark dungeon attack or defense party, no dark raid and no
        // expedition.
        if ( fcUIManager.m_HeroUI.p_scHeroListDragPanel.heroList.Count == 0 ) return;
        for ( int i = 0; i < 5; ++i )
        {
            if ( fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i] == null ) continue;
            for ( int j = 0; j < fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i].Count; ++j )
            {
                // A zero id is skipped.
                if ( fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i][j] == 0 ) continue;
                fcCharacterObject co = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero( fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i][j] );
                if ( co != null && co.p_iUpgradeLevel < 5 )
                {
                    fcUIM_Hero_DragItemInfo item = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem( co.p_iUid );
                    fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero( item );
                    SetData( co );
                    // Input is turned back on and any pending Invoke of this method is cancelled
                    // once a hero is chosen or the search ends.
                    UICamera.useInput = true;
                    CancelInvoke( "UpdateReserveUpgradeHero" );
                    return;
                }
            }
        }
        foreach ( fcCharacterObject data in fcUIManager.m_HeroUI.p_scHeroListDragPanel.heroList )
        {
            // 던전에 파견 중인지 살펴봐야 한다.
            if ( data.m_iDecType == 0 && data.p_iUpgradeLevel < 5 && fcSingleton<fcPlayerInfo>.Instance.IsDarkDungeonAttackPartyHero( data ) == -1 && fcSingleton<fcPlayerInfo>.Instance.IsDarkDungeonDefensePartyHero( data ) == -1 && !fcUIManager.m_HeroUI.IsDarkRaidHero(data) && data.p_eHeroState != fcE_HERO_STATE.Expedition)
            {
                fcUIM_Hero_DragItemInfo item = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem( data.p_iUid );
                fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero( item );
                SetData( data );
                break;
            }
        }
        UICamera.useInput = true;
        CancelInvoke( "UpdateReserveUpgradeHero" );
    }
}
