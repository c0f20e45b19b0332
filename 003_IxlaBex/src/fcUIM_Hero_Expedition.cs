/*
 * Drives the hero expedition screen: a drag panel listing six expedition slots, plus a five-hero
 * party deck for the selected slot. Selecting a slot loads that slot's server-cached hero list
 * into the deck. The player then adds or removes heroes by clicking them. Pending deck edits go to
 * the server when the selection moves to another slot, when the screen is disabled, or before a
 * reset. Server replies arrive through the PacketHandle_ methods, which update the slot panel,
 * hero states and notification times, then rebuild the deck view if the reply concerns the
 * selected slot. Buttons go through Event_Click to confirmation boxes whose handlers send the
 * requests.
 */
using System;
using UnityEngine;
using IxlaBex;

public class fcUIM_Hero_Expedition : MonoBehaviour
{
    #region Local Variables

    /// <summary>
    /// Event_Click compares the clicked object's name against these four names to decide which
    /// action to run.
    /// </summary>
    const string _strButtonHelp = "Btn_Help";
    const string _strButtonStart = "BTN1";
    const string _strButtonReset = "BTN2";
    const string _strButtonEtc = "BTN3";
    /// <summary>
    /// Highlight on the help button; it is shown while the focus flag read in Awake and Show is
    /// set, and the help click clears that flag.
    /// </summary>
    GameObject _goHelpFocus;

    /// <summary>
    /// Shows the selected slot's map name, or the cooldown text while the slot is cooling down.
    /// </summary>
    UILabel _laMapName;

    UILabel _laDeckScore;
    UISprite _spDeckScoreGrade;

    /// <summary>
    /// Overlay on the deck that is shown for unable, running and reward states, so the party cannot
    /// be edited then.
    /// </summary>
    GameObject _goDeckDisablePanel;
    UILabel _laDeckDisablePanelDesc;

    GameObject _goExpeditionList;

    fcUIM_Hero_Expedition_DragPanel _scExpeditionPanel;
    /// <summary>
    /// Scene object found by name in Awake; it holds the slot drag panel and is shown and hidden
    /// along with the expedition list.
    /// </summary>
    GameObject _goDragExpedition;

    UIButton _btButtonStart;
    UIButton _btButtonReset;

    UILabel _laResetRemainTime;
    UISprite _spResetCaratOnIcon;
    UISprite _spResetCaratOffIcon;

    GameObject _goButtonEtc;

    /// <summary>
    /// Number of filled deck positions; positions 0 to this count minus one are always filled
    /// contiguously, and removals shift later heroes down.
    /// </summary>
    int _iHeroSelectedCount = 0;
    /// <summary>
    /// Hero-list entry for each deck position, parallel to _scDeckInfo; an entry can be null when
    /// the hero has no item in the hero list panel.
    /// </summary>
    fcUIM_Hero_DragItemInfo[] _scDeckItem = new fcUIM_Hero_DragItemInfo[5];
    /// <summary>
    /// Deck display for each of the five positions, bound to DeckInfo1 to DeckInfo5 in Awake; its
    /// p_co is the hero actually counted for score and sent to the server.
    /// </summary>
    fcUIM_Hero_DeckInfo[] _scDeckInfo = new fcUIM_Hero_DeckInfo[5];

    /// <summary>
    /// Slot whose deck is on screen; null until a slot is selected, and most actions return early
    /// while it is null.
    /// </summary>
    fcUIM_Hero_Expedition_DragItem _selectedExpedition = null;
    /// <summary>
    /// Gold cost worked out when the cooldown button is clicked and sent unchanged by the confirm
    /// handler, so the cost shown is the cost requested.
    /// </summary>
    int _iResetExpeditionCoolTimeCostGold = 0;
    /// <summary>
    /// Carat cost for a quick return, computed on click and reused by
    /// MessageBoxHandle_SetExpeditionComplete in the same way.
    /// </summary>
    int _iExpeditionCompleteCostCarat = 0;

    /// <summary>
    /// Hero whose info panel is open after a click; ShowExpeditionList clears its highlight when
    /// the list is shown again.
    /// </summary>
    fcUIM_Hero_DragItemInfo _selectedHero = null;
    #endregion Local Variables

    #region Properties
    /// <summary>
    /// Read-only views of the deck count, selected slot and clicked hero for other screens.
    /// </summary>
    public int p_iHeroSelectCount { get { return _iHeroSelectedCount; } }
    public fcUIM_Hero_Expedition_DragItem p_SelectedExpedition { get { return _selectedExpedition; } }
    public fcUIM_Hero_DragItemInfo p_selectedHero { get { return _selectedHero; } }
    #endregion Properties

    #region Unity UI Event
    void Awake()
    {
        // If the drag list object is missing, every other field stays unset, so the rest of this
        // component cannot work.
        _goDragExpedition = GameObject.Find("DragHeroExpeditionList");
        if (_goDragExpedition == null) {
            fcDebug.LogError("Failed find DragHeroExpeditionList", "None");
            return;
        }

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_Expedition_DragPanel>(_goDragExpedition, "DragUIPanel", ref _scExpeditionPanel);
        _scExpeditionPanel.m_DragUI = _goDragExpedition;

        // Must run while the drag list is still active, because GameObject.Find inside it does not
        // return inactive objects; the object is deactivated only after this call.
        SetHeroListCamera();

        _goDragExpedition.SetActive(false);

        GameObject goDeck = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "ExpeditionDeck");
        fcSingleton<fcUIManager>.Instance.SetUILabel(goDeck, "Title", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_Party"));
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goDeck, "Desc", ref _laMapName);
        _laMapName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_MapName");
        // Placeholder map name until UpdateUI_Deck puts in the selected slot's map.
        _laMapName.text = _laMapName.text.Replace("{MapName}", "??????");

        GameObject goDeckScore = fcSingleton<fcUIManager>.Instance.FindChild(goDeck, "DeckScore");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goDeckScore, "Score", ref _laDeckScore);
        _laDeckScore.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_DeckScore");
        _laDeckScore.text = _laDeckScore.text.Replace("{Score}", "?");
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(goDeckScore, "ActionPointGrade", ref _spDeckScoreGrade);

        GameObject gogoDeckInfo = fcSingleton<fcUIManager>.Instance.FindChild(goDeck, "DeckInfo");
        // Binds child objects DeckInfo1 to DeckInfo5 to array indices 0 to 4 and puts each into
        // expedition click mode.
        for (int ii = 0; ii < 5; ++ii) {
            fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DeckInfo>(gogoDeckInfo, "DeckInfo" + (ii + 1).ToString(), ref _scDeckInfo[ii]);
            _scDeckInfo[ii].SetClickMode_Expedition();
        }

        _goDeckDisablePanel = fcSingleton<fcUIManager>.Instance.FindChild(gogoDeckInfo, "Disable");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goDeckDisablePanel, "Desc", ref _laDeckDisablePanelDesc);
        _laDeckDisablePanelDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_Returned");
        // The disable overlay starts hidden; UpdateUI_Deck turns it on by slot state.
        fcSingleton<fcUIManager>.Instance.SetActive(_goDeckDisablePanel, false);

        _goExpeditionList = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "ExpeditionList");
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goExpeditionList, "Title", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_State"));

        var button = fcUIEventButtonClick.AddCompoent(this.gameObject, _strButtonHelp);
        fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goHelpFocus, button, new Vector3(-1.78f, 1.78f, 0f), Vector3.one);
        fcSingleton<fcUIManager>.Instance.SetActive(_goHelpFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusExpeditionExplain);

        // Start and reset buttons send their clicks to this object; their labels are set once
        // here, while enablement is decided later by slot state.
        fcSingleton<fcUIManager>.Instance.FindComponent<UIButton>(this.gameObject, _strButtonStart, ref _btButtonStart);
        fcUIEventButtonClick.AddCompoent(_btButtonStart.gameObject).SetEventReceiver(this.gameObject);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_btButtonStart.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_Button_Go"));

        fcSingleton<fcUIManager>.Instance.FindComponent<UIButton>(this.gameObject, _strButtonReset, ref _btButtonReset);
        fcUIEventButtonClick.AddCompoent(_btButtonReset.gameObject).SetEventReceiver(this.gameObject);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_btButtonReset.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_Button_Reset"));
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_btButtonReset.gameObject, "RemainTime", ref _laResetRemainTime);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_btButtonReset.gameObject, "ChargeON", ref _spResetCaratOnIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_btButtonReset.gameObject, "ChargeOFF", ref _spResetCaratOffIcon);
        // The charge-on icon starts visible; UpdateUI_Time switches the pair whenever the reset
        // timer starts or stops running.
        _spResetCaratOnIcon.gameObject.SetActive(true);
        _spResetCaratOffIcon.gameObject.SetActive(false);

        _goButtonEtc = fcUIEventButtonClick.AddCompoent(this.gameObject, _strButtonEtc);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goButtonEtc, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_Button_QuickReturn"));
        // The extra button stays hidden until UpdateUI_Deck shows it for running, reward or
        // cooldown slots, with a label for each state.
        _goButtonEtc.SetActive(false);

        GameObject goScroll = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Scroll Bar");
        fcSingleton<fcUIManager>.Instance.SetActive(goScroll, false);
    }

    /// <summary>
    /// Ties the separate drag-list view to the main UI: its anchor follows the camera found under
    /// Main, and its viewport uses that camera as source with this screen's TL and BR children as
    /// corners, so the list draws inside this window.
    /// </summary>
    void SetHeroListCamera()
    {
        GameObject goHero = GameObject.Find("DragHeroExpeditionList");
        GameObject goMain = GameObject.Find("Main");

        GameObject goAnchor = fcSingleton<fcUIManager>.Instance.FindChild(goHero, "DragAnchor");
        UIAnchor anchor = goAnchor.GetComponent<UIAnchor>();

        goAnchor = fcSingleton<fcUIManager>.Instance.FindChild(goMain, "Camera");
        UICamera uicam = goAnchor.GetComponent<UICamera>();
        anchor.uiCamera = uicam.GetComponent<Camera>();

        goAnchor = fcSingleton<fcUIManager>.Instance.FindChild(goHero, "DragCam");
        UICamera dragUICam = goAnchor.GetComponent<UICamera>();
        dragUICam.enabled = true;
        UIViewport vp = goAnchor.GetComponent<UIViewport>();
        vp.sourceCamera = uicam.GetComponent<Camera>();

        goAnchor = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "TL");
        vp.topLeft = goAnchor.transform;

        goAnchor = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "BR");
        vp.bottomRight = goAnchor.transform;
    }

    /// <summary>
    /// Refreshes the countdown labels every frame while the screen is enabled.
    /// </summary>
    void Update()
    {
        UpdateUI_Time();
    }

    /// <summary>
    /// Deck edits are sent before the selection is cleared, because
    /// CheckAndSendPacket_SetExpeditionHeroDeckReq does nothing once _selectedExpedition is null.
    /// </summary>
    void OnDisable()
    {
        if (null != _selectedExpedition) {
            UpdateExpeditionNotification();
            CheckAndSendPacket_SetExpeditionHeroDeckReq();
        }

        _selectedExpedition = null;
        ResetHeroList();
        fcSingleton<fcUIManager>.Instance.SetActive(_goDragExpedition, false);
    }
    #endregion

    #region Show
    /// <summary>
    /// Showing the screen clears any selection, rebuilds the slot items and asks the server for the
    /// slot list; PacketHandle_GetExpeditionListAck then selects slot 0 and fills the deck.
    /// </summary>
    public void Show(bool bShow)
    {
        this.gameObject.SetActive(bShow);

        ShowExpeditionList(bShow);
        if (bShow) {
            fcSingleton<fcUserConfig>.Instance.RemoveExpeditionEventTime();

            // Clearing the selection here lets SelectExpeditionSlot(0) in the list reply refresh
            // the deck, since that method does nothing when the same slot is already selected.
            _selectedExpedition = null;
            _selectedHero = null;
            _scExpeditionPanel.MakeDragItems();
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Expedition.GetExpeditionListReq();
            fcSingleton<fcUIManager>.Instance.SetActive(_goHelpFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusExpeditionExplain);
        }
    }

    /// <summary>
    /// Hiding the list also drops the clicked-hero highlight, so a later hero click starts from a
    /// clean state.
    /// </summary>
    public void ShowExpeditionList(bool bShow)
    {
        _goDragExpedition.SetActive(bShow);
        _goExpeditionList.SetActive(bShow);

        if (null != _selectedHero) {
            _selectedHero.SetSelectHero(false);
            _selectedHero = null;
        }
    }
    #endregion Show

    #region Public Function
    /// <summary>
    /// Runs the party rules for a user click, in order: not in the main deck, not in the PVP deck,
    /// no hero of the same character key already in this party, not out on another slot's
    /// expedition, and not in the dark dungeon attack party. The first failing rule shows its
    /// message box and returns false.
    /// </summary>
    private bool CanExpedition(fcCharacterObject co)
    {
        // A result of 0 or more from IsDeckHero is treated as the hero holding a main-deck
        // position.
        if (0 <= fcUIManager.m_HeroUI.IsDeckHero(co)) {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CanntExpeditionInDeck"), fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }

        if (fcUIManager.m_HeroUI.IsPVPDeckHero(co)) {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CanntExpeditionPVPDeck"), fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }

        // Compares character keys, not uids, so two copies of the same character can never share
        // one expedition party.
        foreach (fcUIM_Hero_DeckInfo item in _scDeckInfo) {
            if (item.p_co != null && item.p_co.p_iCharacterKey == co.p_iCharacterKey) {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CanntExpeditionSameCharacterKey"), fcE_MESSAGEBOX_TYPE.OK);
                return false;
            }
        }

        // A hero already in expedition state is allowed only if its uid is in the selected slot's
        // cached hero list; Array.Find returns 0 when nothing matches, which is also the
        // empty-position value.
        if (null != _selectedExpedition &&
            co.p_eHeroState == fcE_HERO_STATE.Expedition &&
            Array.Find(_selectedExpedition.p_expeditionInfo.hero_no, p => p == co.p_iUid) == 0) {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CanntExpeditionOtherDeck"), fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }

        if (0 <= fcSingleton<fcPlayerInfo>.Instance.IsDarkDungeonAttackPartyHero(co)) {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CanntExpeditionDarkDungeonAttackTeam"), fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Toggles a hero in the deck: a hero already in the deck is removed, otherwise it is appended
    /// at the next free position. User clicks also open the hero info panel and are checked against
    /// slot state and CanExpedition. UpdateUI_Deck calls this with fromUserClick false to rebuild
    /// the deck from server data without those checks.
    /// </summary>
    public void SetSelectHero(fcCharacterObject co, bool fromUserClick)
    {
        fcUIM_Hero_DragItemInfo item = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(co.p_iUid);
        // The info panel opens for any clicked hero, even when the selected slot's state blocks
        // deck edits.
        if (true == fromUserClick) {
            if (null != item) {
                fcUIManager.m_HeroUI.p_scHeroInfo.Show(true);
                fcUIManager.m_HeroUI.p_scHeroInfo.SetData(item.p_info);

                ShowExpeditionList(false);

                _selectedHero = item;
                item.SetSelectHero(true);
            }

            if (null == _selectedExpedition) {
                return;
            }

            // Deck edits are allowed only while the slot is ready or cooling down; running, reward
            // and unable slots keep their party.
            if (_selectedExpedition.p_expeditionState != fcE_EXPEDITION_STATE_TYPE.EST_ABLE &&
                _selectedExpedition.p_expeditionState != fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME) {
                return;
            }
        }

        // The pre-check is skipped because the user-click path already made the same state check
        // above.
        if (RemoveSelectedDeckHero(co, false)) {
            return;
        }

        if (true == fromUserClick && false == CanExpedition(co)) {
            return;
        }

        // With five heroes already placed, further additions are ignored without a message.
        if (5 <= _iHeroSelectedCount) {
            return;
        }

        _scDeckItem[_iHeroSelectedCount] = item;
        _scDeckInfo[_iHeroSelectedCount].SetData(co);

        if (null != item) {
            item.SetCheckHero(true);
        }

        ++_iHeroSelectedCount;
        UpdateUI_DeckScoreAndStartIcon();
    }

    /// <summary>
    /// Removes the hero with the matching uid and shifts later positions down. Example: deck A, B,
    /// C with count 3; removing A copies B to position 0 and C to position 1, clears position 2,
    /// and leaves a count of 2. It returns false when the hero is not found, or when needPreCheck
    /// is set and the slot state blocks edits.
    /// </summary>
    public bool RemoveSelectedDeckHero(fcCharacterObject co, bool needPreCheck)
    {
        if (needPreCheck) {
            if (null == _selectedExpedition) {
                return false;
            }

            if (_selectedExpedition.p_expeditionState != fcE_EXPEDITION_STATE_TYPE.EST_ABLE &&
                _selectedExpedition.p_expeditionState != fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME) {
                return false;
            }
        }

        // Only the filled positions are searched, so every p_co read here is set.
        for (int ii = 0; ii < _iHeroSelectedCount; ++ii) {
            if (_scDeckInfo[ii].p_co.p_iUid == co.p_iUid) {
                if (null != _scDeckItem[ii]) {
                    _scDeckItem[ii].SetCheckHero(false);
                    _scDeckItem[ii] = null;
                }

                for (int jj = ii; jj < (_iHeroSelectedCount - 1); ++jj) {
                    _scDeckItem[jj] = _scDeckItem[jj + 1];
                    _scDeckInfo[jj].SetData(_scDeckInfo[jj + 1].p_co);
                }
                // Decrements the count first, so the cleared position is the old last one.
                _scDeckInfo[--_iHeroSelectedCount].SetData(null);
                UpdateUI_DeckScoreAndStartIcon();

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Empties the deck display and unchecks hero-list items, but leaves the selected slot and the
    /// server cache alone; pending edits not yet sent are lost.
    /// </summary>
    public void ResetHeroList()
    {
        _iHeroSelectedCount = 0;
        for (int ii = 0; ii < 5; ++ii) {
            if (null != _scDeckItem[ii]) {
                _scDeckItem[ii].SetCheckHero(false);
            }
            _scDeckItem[ii] = null;

            if (null != _scDeckInfo[ii]) {
                _scDeckInfo[ii].SetData(null);
            }
        }
    }

    /// <summary>
    /// Re-applies the check marks of deck heroes, after the hero list has been rebuilt, then
    /// redraws the deck from the selected slot.
    /// </summary>
    public void UpdateHeroList()
    {
        for (int ii = 0; ii < _iHeroSelectedCount; ++ii) {
            if (null != _scDeckItem[ii]) {
                _scDeckItem[ii].SetCheckHero(true);
            }
        }

        UpdateUI_Deck();
    }

    /// <summary>
    /// Updates hero-list items after the server changes a party: unregistered uids go back to no
    /// state, then registered uids become expedition heroes, so a uid in both arrays ends up as
    /// expedition. Zero uids mark empty positions and are skipped, as are heroes with no list item.
    /// </summary>
    private void UpdateHeroList_HeroState(ulong[] registerArray, ulong[] unregisterArray)
    {
        foreach (ulong no in unregisterArray) {
            if (no == 0) {
                continue;
            }

            fcUIM_Hero_DragItemInfo item = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(no);
            if (null == item) {
                continue;
            }

            item.p_info.m_co.p_CharacterData.m_eHeroState = fcE_HERO_STATE.None;
            item.SetData(item.p_info, true);
        }

        foreach (ulong no in registerArray) {
            if (no == 0) {
                continue;
            }

            fcUIM_Hero_DragItemInfo item = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(no);
            if (null == item) {
                continue;
            }

            item.p_info.m_co.p_CharacterData.m_eHeroState = fcE_HERO_STATE.Expedition;
            item.SetData(item.p_info, true);
        }
    }

    /// <summary>
    /// Score is the slot's base action points plus each deck hero's arena point. The grade compares
    /// it with the slot's required action points: S at or above the requirement, then A from 0.67,
    /// B from 0.34, otherwise C. Example: requirement 1000 and score 700 gives 0.7, so grade A;
    /// score 340 gives B.
    /// </summary>
    public void UpdateUI_DeckScoreAndStartIcon()
    {
        if (null == _selectedExpedition) {
            _spDeckScoreGrade.gameObject.SetActive(false);
            _laDeckScore.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_DeckScore").Replace("{Score}", "0");
            _btButtonStart.isEnabled = false;
            return;
        }

        // Base points come from a per-slot table indexed by the slot number.
        int iPoint = fcSingleton<fcDataManager>.Instance.m_OtherData.m_ExpeditionSlotActionPointArray[_selectedExpedition.p_slotNo];
        for (int ii = 0; ii < 5; ++ii) {
            if (null != _scDeckInfo[ii] && _scDeckInfo[ii].p_co != null) {
                iPoint += _scDeckInfo[ii].p_co.GetArenaPoint();
            }
        }

        _laDeckScore.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_DeckScore").Replace("{Score}", iPoint.ToString());

        // The grade icon is hidden for an empty deck and for unable or cooling-down slots, though
        // the score text still updates.
        bool bAvailableGradeIcon = 0 < _iHeroSelectedCount &&
            fcE_EXPEDITION_STATE_TYPE.EST_UNABLE != _selectedExpedition.p_expeditionState &&
            fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME != _selectedExpedition.p_expeditionState;

        _spDeckScoreGrade.gameObject.gameObject.SetActive(bAvailableGradeIcon);

        // Math.Max keeps the divisor at least 1, so a requirement of 0 cannot divide by zero.
        float fraction = (float)iPoint / (float)Math.Max(_selectedExpedition.p_iActionPoint, 1);
        if (_selectedExpedition.p_iActionPoint <= iPoint) {
            _spDeckScoreGrade.spriteName = "UI_ActionPointGrade_S";
        }
        else if (0.67f <= fraction) {
            _spDeckScoreGrade.spriteName = "UI_ActionPointGrade_A";
        }
        else if (0.34f <= fraction) {
            _spDeckScoreGrade.spriteName = "UI_ActionPointGrade_B";
        }
        else {
            _spDeckScoreGrade.spriteName = "UI_ActionPointGrade_C";
        }

        // Start is enabled only for a ready slot with a full party of five.
        bool bAvailableStart = _selectedExpedition.p_expeditionState == fcE_EXPEDITION_STATE_TYPE.EST_ABLE &&
            _iHeroSelectedCount == 5;
        _btButtonStart.isEnabled = bAvailableStart;
    }

    /// <summary>
    /// Runs every frame: shows the reset countdown, toggles the charge icons, and for a running
    /// slot rewrites the overlay text with the remaining expedition time.
    /// </summary>
    private void UpdateUI_Time()
    {
        if (null == _selectedExpedition) {
            return;
        }

        TimeSpan ts = _selectedExpedition.p_tsReset;
        // A positive reset time is the same test Event_Click uses to charge carats for a reset, so
        // the charge-on icon appears exactly when a reset would cost carats.
        bool bReset = TimeSpan.Zero < ts;
        if (bReset) {
            _laResetRemainTime.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_TimeFormat"), ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        }
        else {
            _laResetRemainTime.text = string.Empty;
        }

        // Toggles only on a change, to avoid calling SetActive every frame.
        if (_spResetCaratOnIcon.gameObject.activeInHierarchy != bReset) {
            _spResetCaratOnIcon.gameObject.SetActive(bReset);
            _spResetCaratOffIcon.gameObject.SetActive(!bReset);
        }

        switch (_selectedExpedition.p_expeditionState) {
            case fcE_EXPEDITION_STATE_TYPE.EST_RUN:
                TimeSpan tsRun = _selectedExpedition.p_tsExpeditionEndOrCool;
                _laDeckDisablePanelDesc.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_StateRun"), tsRun.Days, tsRun.Hours, tsRun.Minutes, tsRun.Seconds);
                break;
        }
    }

    /// <summary>
    /// Rebuilds the whole deck view from the selected slot's server info: clears the deck, sets the
    /// map name and button layout for the slot state, refills the party from the cached uids, then
    /// refreshes score and timers. Any local deck edits not yet sent are dropped, which is why
    /// callers send them first.
    /// </summary>
    private void UpdateUI_Deck()
    {
        ResetHeroList();
        if (null == _selectedExpedition) {
            return;
        }

        ExpeditionInfo info = _selectedExpedition.p_expeditionInfo;
        // An expedition key of 0 means no map is assigned, so the placeholder name is kept.
        fcDataInfoExpedition dataInfo = 0 == info.expedition_key ? null : fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoExpedition>(info.expedition_key, fcE_DATAINFO_TYPE.Expedition);

        _laMapName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_MapName");
        _laMapName.text = _laMapName.text.Replace("{MapName}", null == dataInfo ? "??????" : dataInfo.m_strMapName);

        switch (_selectedExpedition.p_expeditionState) {
            case fcE_EXPEDITION_STATE_TYPE.EST_UNABLE:
                _goDeckDisablePanel.SetActive(true);
                _btButtonReset.isEnabled = false;
                _btButtonStart.gameObject.SetActive(true);
                _goButtonEtc.SetActive(false);
                break;
            case fcE_EXPEDITION_STATE_TYPE.EST_ABLE:
                _goDeckDisablePanel.SetActive(false);
                _btButtonReset.isEnabled = true;
                _btButtonStart.gameObject.SetActive(true);
                _goButtonEtc.SetActive(false);
                break;
            case fcE_EXPEDITION_STATE_TYPE.EST_RUN:
                _goDeckDisablePanel.SetActive(true);
                _btButtonReset.isEnabled = false;
                _btButtonStart.gameObject.SetActive(false);
                // Quick return is offered only while time remains on the run.
                _goButtonEtc.SetActive(TimeSpan.Zero < _selectedExpedition.p_tsExpeditionEndOrCool);
                fcSingleton<fcUIManager>.Instance.SetUILabel(_goButtonEtc, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_Button_QuickReturn"));
                break;
            case fcE_EXPEDITION_STATE_TYPE.EST_REWARD:
                _goDeckDisablePanel.SetActive(true);
                _laDeckDisablePanelDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_StateReward");
                _btButtonReset.isEnabled = false;
                _btButtonStart.gameObject.SetActive(false);
                _goButtonEtc.SetActive(true);
                fcSingleton<fcUIManager>.Instance.SetUILabel(_goButtonEtc, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_Button_Reward"));
                break;
            case fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME:
                _goDeckDisablePanel.SetActive(false);
                _btButtonReset.isEnabled = false;
                _btButtonStart.gameObject.SetActive(false);
                _goButtonEtc.SetActive(TimeSpan.Zero < _selectedExpedition.p_tsExpeditionEndOrCool);
                fcSingleton<fcUIManager>.Instance.SetUILabel(_goButtonEtc, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_Button_QuickReady"));
                // During cooldown the map-name label shows the cooldown text instead of a map.
                _laMapName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_StateCoolTime");
                break;
        }

        // Uids that are 0, or that FindHaveHero cannot resolve, are skipped, so the rebuilt deck
        // can hold fewer than five heroes.
        for (int ii = 0; ii < 5; ++ii) {
            ulong hero_no = info.hero_no[ii];
            if (0 != hero_no) {
                fcCharacterObject co = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(hero_no);
                if (null != co) {
                    SetSelectHero(co, false);
                }
            }
        }

        UpdateUI_DeckScoreAndStartIcon();
        UpdateUI_Time();
    }

    /// <summary>
    /// Selecting the slot already on screen does nothing; otherwise the old slot's edits are sent
    /// before the panel marks the new slot and the deck is rebuilt from it.
    /// </summary>
    public void SelectExpeditionSlot(short slotNo)
    {
        if (null == _selectedExpedition || _selectedExpedition.p_slotNo != slotNo) {
            CheckAndSendPacket_SetExpeditionHeroDeckReq();
            _selectedExpedition = _scExpeditionPanel.SetSelectedMark(slotNo);
            UpdateUI_Deck();
        }
    }

    /// <summary>
    /// Sends the deck only when the slot is ready or cooling down and the current uids differ from
    /// the cached ones at any position. Comparison is by position, so the same five heroes in a new
    /// order also count as a change.
    /// </summary>
    public void CheckAndSendPacket_SetExpeditionHeroDeckReq()
    {
        if (null == _selectedExpedition) {
            return;
        }

        if (_selectedExpedition.p_expeditionState != fcE_EXPEDITION_STATE_TYPE.EST_ABLE &&
            _selectedExpedition.p_expeditionState != fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME) {
            return;
        }

        ulong[] currentUidArray = GetCurrentHeroNoArray();
        ulong[] cachedUidArray = _selectedExpedition.p_expeditionInfo.hero_no;
        for (int ii = 0; ii < 5; ++ii) {
            if (cachedUidArray[ii] != currentUidArray[ii]) {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Expedition.SetExpeditionHeroDeckReq(_selectedExpedition.p_slotNo, currentUidArray);
                break;
            }
        }
    }

    /// <summary>
    /// Builds the five uids in deck order, with 0 for empty positions, matching the form of the
    /// cached hero_no array.
    /// </summary>
    public ulong[] GetCurrentHeroNoArray()
    {
        ulong[] uidArray = new ulong[5];
        for (int ii = 0; ii < 5; ++ii) {
            if (null != _scDeckInfo[ii] && _scDeckInfo[ii].p_co != null) {
                uidArray[ii] = _scDeckInfo[ii].p_co.p_CharacterData.m_iUid;
            }
        }

        return uidArray;
    }

    /// <summary>
    /// Scans the six slots for the earliest future end time among running slots and among cooling
    /// slots. Each result is stored as ticks, or 0 when none. The earlier of the two goes to the
    /// user config event time. Example: one run ending in 30 minutes and one cooldown ending in 10
    /// gives arrival in 30 and cool end in 10, and the event time is set 10 minutes ahead.
    /// </summary>
    public void UpdateExpeditionNotification()
    {
        DateTime tmArrive = DateTime.MaxValue;
        DateTime tmCool = DateTime.MaxValue;
        for (short slotNo = 0; slotNo < 6; ++slotNo) {
            ExpeditionInfo info = _scExpeditionPanel.GetExpeditionInfo(slotNo);
            DateTime opEndOrCool = _scExpeditionPanel.GetExpeditionDragItem(slotNo).p_dtExpeditionEndOrCool;

            // Times already past are ignored, so finished slots set no notification.
            if (DateTime.Now < opEndOrCool) {
                switch (info.p_expeditionState) {
                    case fcE_EXPEDITION_STATE_TYPE.EST_RUN:
                        if (opEndOrCool < tmArrive) {
                            tmArrive = opEndOrCool;
                        }
                        break;
                    case fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME:
                        if (opEndOrCool < tmCool) {
                            tmCool = opEndOrCool;
                        }
                        break;
                }
            }
        }

        fcSingleton<fcNotificationManager>.Instance.p_dbExpeditionArriveTime = tmArrive != DateTime.MaxValue ? tmArrive.Ticks : 0;
        fcSingleton<fcNotificationManager>.Instance.p_dbExpeditionCoolEndTime = tmCool != DateTime.MaxValue ? tmCool.Ticks : 0;

        if (tmArrive != DateTime.MaxValue || tmCool != DateTime.MaxValue) {
            fcSingleton<fcUserConfig>.Instance.SetExpeditionEventTime((tmArrive < tmCool) ? tmArrive : tmCool);
        }
    }

    /// <summary>
    /// Hides the extra button only when the given slot is the one on screen.
    /// </summary>
    public void DisableEtcButton(fcUIM_Hero_Expedition_DragItem dragItem)
    {
        if (_selectedExpedition == dragItem) {
            _goButtonEtc.SetActive(false);
        }
    }
    #endregion Public Function

    #region Packet
    /// <summary>
    /// Expects at least six entries. Each ready slot with no expedition key gets a reset request,
    /// so that slot is assigned a map; PacketHandle_ResetExpeditionAck then stores the key.
    /// Afterwards slot 0 is selected and notifications are recalculated.
    /// </summary>
    public void PacketHandle_GetExpeditionListAck(ExpeditionInfo[] expeditionInfoArray)
    {
        for (short slotNo = 0; slotNo < 6; ++slotNo) {
            ExpeditionInfo info = expeditionInfoArray[slotNo];
            _scExpeditionPanel.UpdateExpeditionSlot(info);
            if (fcE_EXPEDITION_STATE_TYPE.EST_ABLE == info.p_expeditionState && 0 == info.expedition_key) {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Expedition.ResetExpeditionReq(slotNo);
            }
        }
        _scExpeditionPanel.UpdateScrollDelay(0.2f, true);
        SelectExpeditionSlot(0);
        UpdateExpeditionNotification();
    }

    public void PacketHandle_ResetExpeditionAck(short slotNo, int expeditionKey, long resetTimeSec)
    {
        fcUIM_Hero_Expedition_DragItem item = _scExpeditionPanel.GetExpeditionDragItem(slotNo);
        if (null != item) {
            item.SetResetExpedition(expeditionKey, resetTimeSec);
        }

        // The deck is rebuilt only when the reply is for the slot on screen; other slots update
        // only their panel item.
        if (null != _selectedExpedition && _selectedExpedition.p_slotNo == slotNo) {
            UpdateUI_Deck();
        }
    }

    public void PacketHandle_SetExpeditionHeroDeckAck(short slotNo, ulong[] registerArray, ulong[] unregisterArray)
    {
        fcUIM_Hero_Expedition_DragItem item = _scExpeditionPanel.GetExpeditionDragItem(slotNo);
        // Clone keeps the slot's cached uids apart from the packet's array.
        item.p_expeditionInfo.hero_no = (ulong[])registerArray.Clone();

        UpdateHeroList_HeroState(registerArray, unregisterArray);

        if (null != _selectedExpedition && _selectedExpedition.p_slotNo == slotNo) {
            UpdateUI_Deck();
        }
    }

    public void PacketHandle_StartExpeditionAck(int result, ExpeditionInfo expeditionInfo, ulong[] unregisterArray)
    {
        _scExpeditionPanel.UpdateExpeditionSlot(expeditionInfo);
        UpdateExpeditionNotification();

        // The started slot's uids become expedition heroes, and heroes the server released return
        // to no state.
        UpdateHeroList_HeroState(expeditionInfo.hero_no, unregisterArray);

        if (null != _selectedExpedition && _selectedExpedition.p_slotNo == expeditionInfo.slot_no) {
            UpdateUI_Deck();
        }
    }

    public void PacketHandle_GetExpeditionRewardAck(ExpeditionInfo expeditionInfo, int[] rewardType, int[] rewardValue)
    {
        _scExpeditionPanel.UpdateExpeditionSlot(expeditionInfo);
        UpdateExpeditionNotification();

        if (null != _selectedExpedition && _selectedExpedition.p_slotNo == expeditionInfo.slot_no) {
            UpdateUI_Deck();
        }
        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Expedition_GetRewardMessage"), fcE_MESSAGEBOX_TYPE.OK);
    }

    public void PacketHandle_ExtendExpeditionSlotAck(ExpeditionInfo expeditionInfo)
    {
        _scExpeditionPanel.UpdateExpeditionSlot(expeditionInfo);
        UpdateExpeditionNotification();
        SelectExpeditionSlot(expeditionInfo.slot_no);
    }

    public void PacketHandle_SetExpeditionCompleteAck(ExpeditionInfo expeditionInfo)
    {
        _scExpeditionPanel.UpdateExpeditionSlot(expeditionInfo);
        UpdateExpeditionNotification();
        if (null != _selectedExpedition && _selectedExpedition.p_slotNo == expeditionInfo.slot_no) {
            UpdateUI_Deck();
        }
    }

    public void PacketHandle_ResetExpeditionCoolTimeAck(ExpeditionInfo expeditionInfo)
    {
        // Runs before the slot info is replaced, so the state check and the comparison use the
        // slot as it was before this reply.
        CheckAndSendPacket_SetExpeditionHeroDeckReq();
        _scExpeditionPanel.UpdateExpeditionSlot(expeditionInfo);
        UpdateExpeditionNotification();
        if (null != _selectedExpedition && _selectedExpedition.p_slotNo == expeditionInfo.slot_no) {
            UpdateUI_Deck();
        }
    }

    /// <summary>
    /// Builds a copy of the slot marked unable with every hero cleared. Heroes that were on it
    /// return to no state, and the copy replaces the slot. If the expired slot was on screen, the
    /// first slot that is not unable is selected; if every slot is unable, the selection stays on
    /// the expired slot.
    /// </summary>
    public void PacketHandle_ExpireExpeditionSlotAck(short slotNo)
    {
        ExpeditionInfo info = _scExpeditionPanel.GetExpeditionInfo(slotNo);
        ExpeditionInfo infoEmpty = new ExpeditionInfo();
        infoEmpty.DataCopy(info);
        infoEmpty.expedition_state = (int)fcE_EXPEDITION_STATE_TYPE.EST_UNABLE;
        Array.Clear(infoEmpty.hero_no, 0, infoEmpty.hero_no.Length);

        // The cleared array is all zeros, so only the unregister pass changes heroes.
        UpdateHeroList_HeroState(infoEmpty.hero_no, info.hero_no);
        _scExpeditionPanel.UpdateExpeditionSlot(infoEmpty);
        UpdateExpeditionNotification();

        if (null != _selectedExpedition && _selectedExpedition.p_slotNo == slotNo) {
            for (short ii = 0; ii < 6; ++ii) {
                ExpeditionInfo scanInfo = _scExpeditionPanel.GetExpeditionInfo(ii);
                if (null != scanInfo && fcE_EXPEDITION_STATE_TYPE.EST_UNABLE != scanInfo.p_expeditionState) {
                    SelectExpeditionSlot(ii);
                    break;
                }
            }
        }
    }
    #endregion Packet

    #region Event
    /// <summary>
    /// Any click, help included, is ignored while no slot is selected.
    /// </summary>
    void Event_Click(string strName)
    {
        if (null == _selectedExpedition) {
            return;
        }

        if (_strButtonHelp == strName) {
            // The help tooltip opens only when no tooltip window is already shown, and clearing
            // the focus flag keeps the highlight off on later Show calls.
            if (!fcSingleton<fcUIManager>.Instance.IsShowToolTipWindow()) {
                fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusExpeditionExplain = false;
                fcSingleton<fcUIManager>.Instance.SetActive(_goHelpFocus, false);
                fcSingleton<fcUIManager>.Instance.ShowToolTipWindow(fcSingleton<fcGameText>.Instance.GetText("Expedition_Help"), fcSingleton<fcGameText>.Instance.GetText("Expedition_Help_TITLE"));
            }
        }
        else if (_strButtonStart == strName) {
            if (_selectedExpedition.p_expeditionState != fcE_EXPEDITION_STATE_TYPE.EST_ABLE) {
                return;
            }

            // A start attempt with fewer than five heroes explains the party size instead of
            // asking to confirm.
            if (_iHeroSelectedCount < 5) {
                string messageExpedition = fcSingleton<fcGameText>.Instance.GetText("Expedition_NotEnoughPartyMember");
                messageExpedition = messageExpedition.Replace("{PartyMax}", 5.ToString());
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(messageExpedition, fcE_MESSAGEBOX_TYPE.OK);
                return;
            }

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Expedition_StartExpedition"), fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_StartExpedition);
        }
        else if (_strButtonReset == strName) {
            if (_selectedExpedition.p_expeditionState != fcE_EXPEDITION_STATE_TYPE.EST_ABLE) {
                return;
            }

            TimeSpan ts = _selectedExpedition.p_tsReset;
            // While the reset timer runs, a reset costs the configured carats and shows the cost
            // and the carats held; after it ends, the reset is confirmed without a cost.
            if (TimeSpan.Zero < ts) {
                // If the carat check fails, the click stops here with no confirm box.
                if (!fcPaymentConfirm.CheckCarat(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iExpeditionMapChangeCostCarat)) {
                    return;
                }

                string messageResetConfirm = fcSingleton<fcGameText>.Instance.GetText("Expedition_CostResetConfirm");
                messageResetConfirm = messageResetConfirm.Replace("{CostCarat}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iExpeditionMapChangeCostCarat));
                messageResetConfirm = messageResetConfirm.Replace("{HaveCarat}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat));
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(messageResetConfirm, fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_ResetExpedition);
            }
            else {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Expedition_NoCostResetConfirm"), fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_ResetExpedition);
            }
        }
        else if (_strButtonEtc == strName) {
            switch (_selectedExpedition.p_expeditionState) {
                case fcE_EXPEDITION_STATE_TYPE.EST_RUN:
                    // Quick return costs one carat plus the remaining minutes times the per-minute
                    // rate, truncated. Example: 90 seconds left at 2.0 per minute gives 1.5 × 2 =
                    // 3, so 4 carats.
                    _iExpeditionCompleteCostCarat = 1 + (int)(_selectedExpedition.p_tsExpeditionEndOrCool.TotalSeconds / 60.0 * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fExpeditionReturnCostCaratPerMin);
                    if (!fcPaymentConfirm.CheckCarat(_iExpeditionCompleteCostCarat)) {
                        return;
                    }

                    string messageRunConfirm = fcSingleton<fcGameText>.Instance.GetText("Expedition_QuickReturnConfirm");
                    messageRunConfirm = messageRunConfirm.Replace("{CostCarat}", fcGAME_TYPE.ConvertNumberToString(_iExpeditionCompleteCostCarat));
                    messageRunConfirm = messageRunConfirm.Replace("{HaveCarat}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat));
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(messageRunConfirm, fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_SetExpeditionComplete);
                    break;
                case fcE_EXPEDITION_STATE_TYPE.EST_REWARD:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Expedition_RewardConfirm"), fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_GetExpeditionReward);
                    break;
                case fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME:
                    // Cooldown skip costs the remaining minutes times the per-minute gold rate,
                    // truncated, with no added base. Example: 150 seconds at 10 per minute gives
                    // 25 gold; under 6 seconds at that rate gives 0.
                    _iResetExpeditionCoolTimeCostGold = (int)(_selectedExpedition.p_tsExpeditionEndOrCool.TotalSeconds / 60.0 * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iExpeditionCoolTimeResetCostGoldPerMin);
                    if (!fcPaymentConfirm.CheckGold(_iResetExpeditionCoolTimeCostGold)) {
                        return;
                    }

                    string messageCoolTimeConfirm = fcSingleton<fcGameText>.Instance.GetText("Expedition_QuickReadyConfirm");
                    messageCoolTimeConfirm = messageCoolTimeConfirm.Replace("{CostGold}", fcGAME_TYPE.ConvertNumberToString(_iResetExpeditionCoolTimeCostGold));
                    messageCoolTimeConfirm = messageCoolTimeConfirm.Replace("{HaveGold}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold));
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(messageCoolTimeConfirm, fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_ResetExpeditionCoolTime);
                    break;
            }
        }
    }

    /// <summary>
    /// Sends the deck as shown at the time of the confirm, in deck order.
    /// </summary>
    void MessageBoxHandle_StartExpedition(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (fcE_MESSAGEBOX_CONFIRM_TYPE.OK == eType) {
            ulong[] currentUidArray = GetCurrentHeroNoArray();
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Expedition.StartExpeditionReq(_selectedExpedition.p_slotNo, currentUidArray);
        }
    }

    void MessageBoxHandle_SetExpeditionComplete(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (fcE_MESSAGEBOX_CONFIRM_TYPE.OK == eType) {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Expedition.SetExpeditionCompleteReq(_selectedExpedition.p_slotNo, _iExpeditionCompleteCostCarat);
        }
    }

    void MessageBoxHandle_GetExpeditionReward(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (fcE_MESSAGEBOX_CONFIRM_TYPE.OK == eType) {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Expedition.GetExpeditionRewardReq(_selectedExpedition.p_slotNo);
        }
    }

    void MessageBoxHandle_ResetExpeditionCoolTime(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (fcE_MESSAGEBOX_CONFIRM_TYPE.OK == eType) {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Expedition.ResetExpeditionCoolTimeReq(_selectedExpedition.p_slotNo, _iResetExpeditionCoolTimeCostGold);
        }
    }

    /// <summary>
    /// Pending deck edits are sent before the reset request, so the party reaches the server before
    /// the slot changes.
    /// </summary>
    void MessageBoxHandle_ResetExpedition(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (fcE_MESSAGEBOX_CONFIRM_TYPE.OK == eType) {
            CheckAndSendPacket_SetExpeditionHeroDeckReq();
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Expedition.ResetExpeditionReq(_selectedExpedition.p_slotNo);
        }
    }
    #endregion Event

    #region Function For More
    /// <summary>
    /// Matches by character key or by uid, so it also reports a different copy of a character
    /// already in the party.
    /// </summary>
    public bool IsDeckHero(fcCharacterObject co)
    {
        foreach (fcUIM_Hero_DeckInfo deckInfo in _scDeckInfo)
        {
            if (deckInfo.p_co != null)
            {
                if (deckInfo.p_co.p_iCharacterKey == co.p_iCharacterKey || deckInfo.p_co.p_iUid == co.p_iUid)
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion Function For More
}
