/*
 * Runs a hero transcend panel: the player picks a main hero, then a second hero with the same
 * character key as material, and the panel shows the gold cost and transcend counts. Selection
 * comes from two places: the drag list calls SetSelectHero(fcUIM_Hero_DragItemInfo), and clicks
 * inside the panel call SetSelectHero(fcCharacterObject). Deck slot 0 mirrors _MainCo and slot 1
 * mirrors _SubCo. Confirming the dialog hands both heroes to the upgrade show panel and sets
 * _bStartTranscend, which blocks input until TranscendComplete or Reset clears it. Show and
 * OnDisable both call Reset, which unchecks the sub hero's list item before dropping references.
 */
using UnityEngine;

public class fcUIM_Hero_Transcend : MonoBehaviour {
    #region Definition
    const string _strBtnBack = "Btn_Back";
    const string _strBtnTranscend = "BtnTranscend";
    const string _strBtnHelp = "Btn_Help";
    #endregion

    #region Property
    /// <summary>
    /// Set in ConfirmTranscend right after StartUpgrade is called. While it is true, Back,
    /// Transcend and Help clicks and panel-side selection are ignored.
    /// </summary>
    bool _bStartTranscend = false;
    public bool p_bStartTranscend
    {
        get { return _bStartTranscend; }
        set { _bStartTranscend = value; }
    }

    UILabel _scDescription;
    UILabel _scDescription2;

    fcCharacterObject _MainCo;
    fcCharacterObject _SubCo;

    /// <summary>
    /// Index 0 is the main hero and index 1 the sub hero. Both are found by name in Awake, and
    /// Reset and SetData use them without null checks.
    /// </summary>
    fcUIM_Hero_DeckInfo[] _DeckInfo = new fcUIM_Hero_DeckInfo[2];
    #endregion

    #region Method

    void Awake()
    {
        fcUIEventButtonClick.AddCompoent(gameObject, _strBtnBack);
        fcUIEventButtonClick.AddCompoent(gameObject, _strBtnHelp);
        // AddCompoent returns the button object, so its label can be set here.
        GameObject btnTranscend = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnTranscend);
        fcSingleton<fcUIManager>.Instance.SetUILabel(btnTranscend, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_TranscendStart"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title", fcSingleton<fcGameText>.Instance.GetText("HeroTranscend"));
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DeckInfo>(gameObject, "DeckInfo", ref _DeckInfo[0]);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DeckInfo>(gameObject, "DeckInfo2", ref _DeckInfo[1]);

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Description", ref _scDescription);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Description2", ref _scDescription2);
        // Placeholder text only, because SetDescription overwrites this label whenever the panel
        // is shown or data is set.
        _scDescription.text = fcSingleton<fcGameText>.Instance.GetText("CombinationGradeUP");
    }

    void Start() { }

    public void Show(bool bShow)
    {
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
        // Reset nulls _MainCo before this call, so after Show the description always shows zero
        // values until SetData supplies a hero.
        Reset();
        SetDescription(_MainCo);
    }

    /// <summary>
    /// Reloads both templates on each call so the placeholders exist again. The gold cost is read
    /// from _MainCo's grade, not from co, so a caller passing a non-null co must set _MainCo first,
    /// as SetData does.
    /// </summary>
    public void SetDescription(fcCharacterObject co)
    {
        _scDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_GoldCost");
        _scDescription2.text = fcSingleton<fcGameText>.Instance.GetText("HeroTranscendDesc2");
        if (co == null)
        {
            // With no hero, every placeholder becomes "0", e.g. the cost line reads a gold value
            // of 0.
            _scDescription.text = _scDescription.text.Replace("{gold}", "0");
            _scDescription2.text = _scDescription2.text.Replace("{count}", "0");
            _scDescription2.text = _scDescription2.text.Replace("{max}", "0");
        }
        else
        {
            // 초월에 필요한 골드
            int nTranscendGold = fcFormula.TranscendGold(_MainCo.p_CharacterData.m_CharacterData.m_eGradeType);
            _scDescription.text = _scDescription.text.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(nTranscendGold));
            _scDescription2.text = _scDescription2.text.Replace("{count}", co.p_iTranscendence.ToString());
            _scDescription2.text = _scDescription2.text.Replace("{max}", fcSingleton<fcDataManager>.Instance.m_OtherData.GetMaxTranscendence(co.p_eGrade).ToString());
        }
        // The player's owned gold line and the help line are added in both branches.
        string str = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Possession");
        str = str.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold));
        _scDescription.text += "\n" + str;
        _scDescription2.text += "\n" + fcSingleton<fcGameText>.Instance.GetText("TranscendHelpDesc");

    }

    void Event_Click(string strName)
    {
        if (strName == _strBtnBack)
        {
            // Leaving during a transcend is refused. Otherwise the manage panel and state come
            // back.
            if (_bStartTranscend) return;
            Show(false);
            fcUIManager.m_HeroUI.p_scManagerPanel.Show(true);
            fcUIManager.m_HeroUI.ChangeState(fcE_HEROUI_STATE.Manage);
        }
        else if (strName == _strBtnTranscend)
        {
            // Order of checks: a main hero is required; the max-transcend message shows even
            // before a sub is picked; a missing sub returns silently; the gold check comes last.
            if (_bStartTranscend || _MainCo == null) return;

            if (_MainCo.p_iTranscendence >= _MainCo.p_iMaxTranscendence)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(
                    fcSingleton<fcGameText>.Instance.GetText("NoMoreTranscend"),
                    fcE_MESSAGEBOX_TYPE.OK,null);
                return;
            }
            
            if (_SubCo == null) return;

            // 초월에 필요한 골드
            int goldValue = fcFormula.TranscendGold(_MainCo.p_CharacterData.m_CharacterData.m_eGradeType);
            
            // When CheckGold returns false, no dialog opens.
            if (false == fcPaymentConfirm.CheckGold(goldValue))	return;

            string text = fcSingleton<fcGameText>.Instance.GetText("ConfirmTranscend");
            string colorCode = fcGAME_TYPE.GetColorForString(_SubCo.p_eGrade);
            string gradeName = fcGAME_TYPE.GetGradeName(_SubCo.p_eGrade);
            // The sub hero's name is coloured by grade, and "[-]" ends that colour in the NGUI
            // label markup.
            string str = gradeName + colorCode + _SubCo.p_strCharacterName + "[-]";
			
            text = text.Replace("{Name}", str);
            text = text.Replace("{Gold}", fcGAME_TYPE.ConvertNumberToString(goldValue));

            // A sub hero that has never been upgraded or transcended gets a plain OK/Cancel box.
            // Otherwise a warning is prepended and the player must use the input dialog.
            if (_SubCo.p_iUpgradeLevel == 0 && _SubCo.p_iTranscendence == 0)
            {
                // 기본 메세지
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(
                    text,
                    fcE_MESSAGEBOX_TYPE.OKCANCEL,
                    new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(ConfirmTranscend));
            }
            else
            {
                // 초월 서브 영웅이 강화 또는 초월 경험이 있을 경우 경고 메세지
                text = fcSingleton<fcGameText>.Instance.GetText("ConfirmTranscend_SubHeroUpgrade") + "\n" + text;

                // The input dialog's callback ignores the typed string and proceeds as a
                // confirmation.
                fcSingleton<fcUIManager>.Instance.ShowInputUI(
                    text,
                    new Callback<string>(ConfirmTranscend_Comfirm),
                    fcSingleton<fcGameText>.Instance.GetText("Keyward_Confirm"),
                    null, 0);
            }
        }
        else if (strName == _strBtnHelp)
        {
            // Help is also skipped while a tooltip window is already open.
            if (_bStartTranscend || fcSingleton<fcUIManager>.Instance.IsShowToolTipWindow()) return;
            // 설명
            string strDesc = fcSingleton<fcGameText>.Instance.GetText("HeroTranscend_DESC1");
            strDesc = strDesc.Replace("{TranscendLevel}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTranscendPlusMaxLevel.ToString());
            // 타이틀
            string strTitle = fcSingleton<fcGameText>.Instance.GetText("HeroTranscend_DESC_TITLE");
            fcSingleton<fcUIManager>.Instance.ShowToolTipWindow(strDesc, strTitle);
        }
    }

    /// <summary>
    /// Only OK starts the upgrade. Cancel leaves both selections and the flag unchanged.
    /// </summary>
    void ConfirmTranscend(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        // 확인
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.StartUpgrade(_MainCo, _SubCo ,false);
			_bStartTranscend = true;
        }
    }

    /// <summary>
    /// Any submission is treated as OK, and the input UI is closed after the upgrade starts.
    /// </summary>
    void ConfirmTranscend_Comfirm(string strInput)
    {
        ConfirmTranscend(fcE_MESSAGEBOX_CONFIRM_TYPE.OK);
        fcSingleton<fcUIManager>.Instance.CloseInputUI();
    }

    /// <summary>
    /// Sets only the main hero and slot 0; the sub selection is left as is.
    /// </summary>
    public void SetData(fcCharacterObject co)
    {
        _MainCo = co;
        _DeckInfo[0].SetData(co);
        SetDescription(co);
    }

    /// <summary>
    /// 이벤트 초기화.
    /// </summary>
    void Reset()
    {
        _bStartTranscend = false;

        // 하수인 체크 UI 취소.
        if (_SubCo != null)
        {
            // The check mark is cleared before _SubCo is nulled, because the list lookup needs its
            // uid.
            fcUIM_Hero_DragItemInfo scItem = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(_SubCo.p_iUid);
            if (scItem != null)
            {
                scItem.SetCheckHero(false);
            }
        }
        
        _DeckInfo[0].SetData(null);
        _DeckInfo[1].SetData(null);
        _MainCo = null;
        _SubCo = null;
    }

    /// <summary>
    /// 영웅 선택. 하수인인 선택 되었을 때 드래그로 선택하였을 경우에 대한 처리.
    /// </summary>
    /// <param name="hero"></param>
    public void SetSelectHero(fcUIM_Hero_DragItemInfo hero)
    {
        // The first pick becomes the main hero only if CheckTranscend allows it; otherwise the
        // drag panel's selection is cleared again.
        if (_MainCo == null)
        {
            fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem = hero;
            if (fcUIManager.m_HeroUI.CheckTranscend())
            {
                fcUIManager.m_HeroUI.p_scTranscend.SetData(fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co);
                fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.SetSelectHero(true);
                fcUIManager.m_HeroUI.p_scHeroInfo.SetData(hero.p_info);
            }
            else
            {
                // 선택 취소 처리.
                fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem = null;
            }
            return;
        }
        // 같은 영웅이 선택 되었는지..확인.
        if (hero.p_co.p_iCharacterKey != _MainCo.p_iCharacterKey)
        {
            // A hero with a different character key cannot be the material. Picking the main hero
            // itself is then ignored.
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(
                fcSingleton<fcGameText>.Instance.GetText("TranscendNotSameHero"),
                fcE_MESSAGEBOX_TYPE.OK,
                null);
            return;
        }

        // 중복 선택은 아무 변경 없음.
        if (hero.p_co.p_iUid == _MainCo.p_iUid) return;

        // 하수인 재선택인 경우..
        if (_SubCo != null && _SubCo.p_iUid == hero.p_co.p_iUid)
        {
            // Picking the current sub hero again toggles it off.
            _SubCo = null;
            _DeckInfo[1].SetData(_SubCo);
            hero.SetCheckHero(false);
            return;
        }

        // Heroes rejected by IsHeroUse are skipped without a message.
        if (fcUIManager.m_HeroUI.IsHeroUse(hero.p_co) == false)
            return;

        // 이전에 다른 영웅 선택했을 경우 선택 취소.
        if (_SubCo != null)
        {
            // Unchecks the previous sub hero so only one list item shows as the material.
            fcUIM_Hero_DragItemInfo scItem = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(_SubCo.p_iUid);
            if (scItem != null)
            {
                scItem.SetCheckHero(false);
            }
        }
        
        _SubCo = hero.p_co;
        _DeckInfo[1].SetData(_SubCo);
        hero.SetCheckHero(true);

        fcUIManager.m_HeroUI.p_scHeroInfo.SetData(hero.p_info);
    }

    /// <summary>
    /// 영웅 선택. 초월 UI에서 영웅을 선택햇을 경우.
    /// </summary>
    /// <param name="co"></param>
    public void SetSelectHero(fcCharacterObject co)
    {
        // No selection changes are allowed during a transcend.
        if (_bStartTranscend) return;

        // The main hero can be deselected only while no sub is chosen. Clicking it with a sub
        // present does nothing.
        if (_SubCo == null && _MainCo != null && co.p_iUid == _MainCo.p_iUid)
        {
            UnSelectMainCo(co);
        }
        else if (_SubCo != null && _SubCo.p_iUid == co.p_iUid)
        {
            // Clicking the sub hero removes it and unchecks its list item if the list has one.
            fcUIM_Hero_DragItemInfo scItem = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(co.p_iUid);
            if (scItem != null)
            {
                scItem.SetCheckHero(false);
            }
            _SubCo = null;
            _DeckInfo[1].SetData(_SubCo);
        }
    }

    /// <summary>
    /// 초월 완료.
    /// </summary>
    public void TranscendComplete()
    {
        // Needs a non-null _MainCo. It takes the list item's character object for that uid, so the
        // description reads the counts from that object.
        fcUIM_Hero_DragItemInfo scItem = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(_MainCo.p_iUid);
        if (scItem != null)
        {
            _MainCo = scItem.p_co;
        }

        SetDescription(_MainCo);
        _SubCo = null;
        _DeckInfo[1].SetData(_SubCo);
        // Clearing the flag here re-enables the buttons and selection after the upgrade panel
        // reports completion.
        _bStartTranscend = false;
    }

    /// <summary>
    /// Disabling the panel drops both selections and the flag, so reopening starts empty.
    /// </summary>
    void OnDisable()
    {
        Reset();
    }

    /// <summary>
    /// Re-applies the selection mark for the main hero and the check mark for the sub hero to the
    /// drag list; uids with no list item are skipped.
    /// </summary>
    public void UpdateList()
    {
        fcUIM_Hero_DragItemInfo scItem = null;
        if (_MainCo != null)
        {
            scItem = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(_MainCo.p_iUid);
            if (scItem != null)
            {
                scItem.SetSelectHero(true);
            }
        }
        
        if (_SubCo != null)
        {
            scItem = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(_SubCo.p_iUid);
            if (scItem != null)
            {
                scItem.SetCheckHero(true);
            }
        }
    }

    void UnSelectMainCo(fcCharacterObject co)
    {
        // If the list has no item for this uid, the main hero stays selected.
        fcUIM_Hero_DragItemInfo scItem = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(co.p_iUid);
        if (scItem == null)
            return;

        scItem.SetSelectHero(false);
        _MainCo = null;
        fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem = null;
        // SetData(null) clears slot 0 and resets the description to zeros.
        SetData(null);
        _DeckInfo[0].SetData(_MainCo);
        fcUIManager.m_HeroUI.p_scHeroInfo.SetData(null);
    }

    #endregion
}
