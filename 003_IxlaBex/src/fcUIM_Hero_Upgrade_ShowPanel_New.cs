/*
 * Drives the 3D result scene on the hero screen for upgrade and transcend, combination, hero
 * change, awakening, level-up and promotion. Each flow starts with a public Start method that
 * calls StartScene, loads hero models under spawn anchors and plays an effect. Chained Invoke
 * calls then show the popup and viewer, wait, and send the matching network request. The outcome
 * arrives through a public SetResult-style method, which stores its arguments and usually invokes
 * a private result method 0.2 seconds later to load the new model, play effects and show a message
 * box. The flows share _MainHero, _SubHero, _scEffect and the anchors, so starting a second flow
 * before the first ends overwrites them.
 */
using UnityEngine;

public class fcUIM_Hero_Upgrade_ShowPanel_New : MonoBehaviour {

    /// <summary>
    /// Root of the 3D viewer, found by name in Awake; the spawn anchors are its children, and it is
    /// shown and hidden around each flow.
    /// </summary>
    private GameObject  _go3DViewer;
    /// <summary>
    /// Spawn anchors under the viewer. _LoadCharacter parents models to them, and models are
    /// removed by destroying the anchors' children. The main anchor is moved by a tween, so its
    /// start position is cached in _MainSpawnPos.
    /// </summary>
    private GameObject _goMainSpawn;
    private GameObject _goSubSpawn;
    private GameObject _goNewSpawn;

    /// <summary>
    /// Holds only the most recently created UI effect. Each result method overwrites it, and
    /// ClosePanel or CloseResultCombineSelectMessage destroys whatever it points to.
    /// </summary>
    private fcEffectObject _scEffect;

    /// <summary>
    /// Main hero values captured in StartUpgrade before the request, so UpgradeResult can show how
    /// much each one changed.
    /// </summary>
    private int _iOldAttack;
    private int _iOldDefense;
    private int _iOldHP;
    private int _iOldUpgradePoint;

    /// <summary>
    /// Character table key and UID of the hero produced by combination or hero change; both flows
    /// write this same pair.
    /// </summary>
    private int _iNewHeroKey;
    private ulong _uCombinationNewHero;

    private fcCharacterObject _MainHero;
    private fcCharacterObject _SubHero;

    /// <summary>
    /// Outcome passed to SetResult(bool) and read by U_T_Result.
    /// </summary>
    private bool _bResult;

    /// <summary>
    /// Position in the player's awakening skill list; FinishHeroAwakening uses it to pick the skill
    /// ID it sends.
    /// </summary>
    private int _iAwakeningIndex;
    private int _iAwakeningSkillIndex;
    private int _iAwakeningStep;

    private int _iLevelUpReqNum;
    private ulong _uLevelUpHero;
    private int _iLevelUpStep;

    /// <summary>
    /// Local anchor positions captured in Awake. Upgrade and combination restore them, because
    /// UpgradeScene2 tweens the main anchor away.
    /// </summary>
    private Vector3 _MainSpawnPos = Vector3.zero;
    private Vector3 _SubSpawnPos = Vector3.zero;

    /// <summary>
    /// Chooses upgrade (true) or transcend (false) for the effects, the request and the result;
    /// StartUpgrade sets it.
    /// </summary>
    private bool _bUpgrade = true;

    /// <summary>
    /// Starts at Max, so no promotion branch matches until StartHeroPromotion stores a real type.
    /// </summary>
    private fcE_AWAKENING_MATERAIL_TYPE _ePromotionMaterialType = fcE_AWAKENING_MATERAIL_TYPE.Max;
    private int _iPromotionMaterialCount;

    /// <summary>
    /// Key and UID of the hero that results from promotion. ResultHeroPromotion checks the UID
    /// against owned heroes first.
    /// </summary>
    private int _iNewPromotionHeroKey;
    private ulong _uNewPromotionHeroUID;

    //--------------------------------------------------------------------------------    
    private void Awake()
    {
        // GameObject.Find returns only active objects, so the viewer must be active when this
        // component wakes. It is hidden at the end of Awake and shown again by each flow.
        _go3DViewer = GameObject.Find("CharacterCombination_New");
        _goMainSpawn = fcSingleton<fcUIManager>.Instance.FindChild(_go3DViewer, "HeroSpawn_Main");
        _goSubSpawn = fcSingleton<fcUIManager>.Instance.FindChild(_go3DViewer, "HeroSpawn_Sub");
        _goNewSpawn = fcSingleton<fcUIManager>.Instance.FindChild(_go3DViewer, "HeroSpawn_New");

        // Cached before any tween moves the anchors, so later flows can put them back.
        _MainSpawnPos = _goMainSpawn.transform.localPosition;
        _SubSpawnPos = _goSubSpawn.transform.localPosition;

        //Hide
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, false);
        // The panel hides itself right after setup; each flow shows it again through ShowPopupUI
        // in its first timed step.
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, false);
	}

    //--------------------------------------------------------------------------------  
    private void StartScene()
    {
        //Camera Resize
        GameObject camera = fcSingleton<fcUIManager>.Instance.FindChild(_go3DViewer, "Camera");
        // Points the viewer camera's UIViewport at the TL and BR markers of the state panel, with
        // the main UI camera as its source. The 3D view is then drawn inside that rectangle. If
        // the camera or the state panel is missing, the viewport is left unchanged.
        if (camera != null)
        {
            UIViewport ui = camera.GetComponent<UIViewport>();

            GameObject statePanel = fcSingleton<fcUIManager>.Instance.FindChild(fcUIManager.m_HeroUI.gameObject, "State_UpgradeShowPanel");
            if (statePanel != null)
            {
                GameObject temp = fcSingleton<fcUIManager>.Instance.FindChild(statePanel, "TL");
                ui.topLeft = temp.transform;
                temp = fcSingleton<fcUIManager>.Instance.FindChild(statePanel, "BR");
                ui.bottomRight = temp.transform;

                GameObject mainObj = GameObject.Find("Main");
                GameObject temp2 = fcSingleton<fcUIManager>.Instance.FindChild(mainObj, "Camera");

                UICamera ca = temp2.GetComponent<UICamera>();
                ui.sourceCamera = ca.GetComponent<Camera>();
            }
        }

        // Hides the hero list page and shows the hero screen's 3D view; ClosePanel reverses both.
        fcUIManager.m_HeroUI.p_scListPanel.ShowPage(false);
        fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_HeroUI.p_go3Dview, true);
    }

    //--------------------------------------------------------------------------------    
    public void StartUpgrade(fcCharacterObject mainHero, fcCharacterObject subHero, bool bUpgrade = true)
    {
        StartScene();
        // Puts the anchors back where Awake found them, undoing the move that UpgradeScene2 made
        // in an earlier run.
        _goMainSpawn.transform.localPosition = _MainSpawnPos;
        _goSubSpawn.transform.localPosition = _SubSpawnPos;

        _MainHero = mainHero;
        _SubHero = subHero;

        //create character
        _LoadCharacter(_MainHero, _goMainSpawn.transform);
        _LoadCharacter(_SubHero, _goSubSpawn.transform);
        _bUpgrade = bUpgrade;

        //battle effect play
        if (_bUpgrade)
        {
            _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UIUpgradeEffect1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            _SubHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UIUpgradeEffect3, fcE_CHARACTER_EFFECT_POSITION.BasePosition);

            // Snapshot taken before the reinforce request. UpgradeResult later subtracts these
            // values from the hero's current ones to show the gains. The transcend branch does not
            // take this snapshot.
            _iOldAttack = _MainHero.m_BaseStates.p_iAttack;
            _iOldDefense = _MainHero.m_BaseStates.p_iDefense;
            _iOldHP = _MainHero.m_BaseStates.p_iHP;
            _iOldUpgradePoint = _MainHero.p_iUpgradePoint;
        }
        else
        {
            _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UITranscendEffect1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            _SubHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UITranscendEffect3, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
        }

        // Invoke finds the method by its name string. Renaming UpgradeScene1, or any other step
        // chained this way, silently stops the flow at that point.
        Invoke("UpgradeScene1", 0.2f);
    }

    //--------------------------------------------------------------------------------    
    private void _LoadCharacter(fcCharacterObject co, Transform tfSpawn)
    {
        // Instantiates the model under the given anchor and binds it to the character object.
        // m_GameObject is set before the effect calls, and a new fcAnimationController is added to
        // the model; the result methods later call m_AnimationController.Play on it.
        GameObject go = fcSingleton<fcGameManager>.Instance.LoadCharacter(co.p_CharacterData.m_CharacterData, tfSpawn);
        co.m_GameObject = go;
        co.TranscendEffect(true);
        co.ClassEffect(true);

        co.m_AnimationController = go.AddComponent<fcAnimationController>();
    }


    //--------------------------------------------------------------------------------    
    private void UpgradeScene1()
    {
        // The popup and viewer appear only now, 0.2 seconds after the models were loaded.
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, true);

        // The 1.0 passed here matches the 1-second wait before UpgradeScene2 destroys the sub
        // hero's model.
        _SubHero.FadeAlpha(1.0f, 0.0f);

        Invoke("UpgradeScene2", 1.0f);
    }

    //--------------------------------------------------------------------------------    
    private void UpgradeScene2()
    {
        // Removes the sub hero's model. Unity destroys objects at the end of the frame, so
        // removing children does not disturb this loop.
        foreach (Transform tf in _goSubSpawn.transform)
        {
            Destroy(tf.gameObject);
        }
        TweenPosition tp = _goMainSpawn.GetComponent<TweenPosition>();
        // The tween is added once and reused. Its from and to values are set only when it is
        // created, so later runs rely on _MainSpawnPos and the new anchor's position staying the
        // same.
        if( tp == null)
        {
            tp = _goMainSpawn.AddComponent<TweenPosition>();
            tp.from = _MainSpawnPos;
            tp.to = _goNewSpawn.transform.localPosition;
            tp.duration = 0.5f;
            tp.method = UITweener.Method.EaseInOut;
        }
        // Rewinds before playing so a reused tween starts again from _MainSpawnPos.
        tp.ResetToBeginning();
        tp.Play();
        // Sends the request once the move ends, using the tween's own duration, which is 0.5
        // seconds when the tween is created here.
        Invoke("FinishUpgrade", tp.duration);
    }

    //--------------------------------------------------------------------------------    
    private void FinishUpgrade()
    {
        if (_bUpgrade)
        {
            // The failure rate is read from data tables by the grade of both heroes and is sent
            // with the request. Nothing here waits for a reply; the outcome is shown only when
            // SetResult is called.
            int iFailedRate = fcSingleton<fcDataManager>.Instance.m_OtherData.GetUpgradeFailedRate((int)_MainHero.p_CharacterData.m_CharacterData.m_eGradeType, (int)_SubHero.p_CharacterData.m_CharacterData.m_eGradeType);
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_ReinforceHeroReq(_MainHero.p_iUid, _SubHero.p_iUid, iFailedRate);
        }
        else
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_TranscendHeroReq(_MainHero.p_iUid, _SubHero.p_iUid);
        }        
    }

    //--------------------------------------------------------------------------------    
    public void SetResult(bool bSuccess = true, bool bUpgrade = true)
    {
        // Shows the result at once, without the 0.2-second Invoke the other result entry points
        // use. U_T_Result then picks upgrade or transcend from _bUpgrade.
        _bResult = bSuccess;
        U_T_Result();
    }

    //-------------------------------------------------------------   
    private void U_T_Result()
    {
        if (_bUpgrade)
        {
            UpgradeResult(_bResult);
        }
        else
        {
            TranscendResult(_bResult);
        }
        // Once the result is shown, it calls EnableUI(false) on the message box disable layer and
        // closes any open message box.
        fcSingleton<fcUIManager>.Instance.EnableUI(false, fcGAME_TYPE.iMessageBox_DisableLayer);
        fcSingleton<fcUIManager>.Instance.CloseMessageBox();
    }

    //--------------------------------------------------------------------------------    
    private void UpgradeResult(bool bSuccess)
    {
        // The effect defaults to success and is switched only on failure; it is created at the end
        // for both outcomes.
        fcE_BATTLE_EFFECT effect = fcE_BATTLE_EFFECT.UIUpgradeSuccess;

        if (!bSuccess)
        {
            effect = fcE_BATTLE_EFFECT.UIUpgradeFailed;
            _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UIUpgradeEffect2_1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            _MainHero.m_AnimationController.Play("Stun", "Idle", 0.3f);

            // On failure, the box appears only once the upgrade panel's update count reaches its
            // select count, so earlier failures in a run show no box. {n} is the points gained
            // since the snapshot: 10 then and 13 now gives 3.
            if (fcUIManager.m_HeroUI.p_scUpgradePanel.p_iUpdateCnt >= fcUIManager.m_HeroUI.p_scUpgradePanel.p_iSelectCount)
            {
                string strText = fcSingleton<fcGameText>.Instance.GetText("HeroUpgradeMessageFailed"); 
                strText = strText.Replace("{c}", _MainHero.p_iUpgradePoint.ToString());                
                strText = strText.Replace("{n}", (_MainHero.p_iUpgradePoint - _iOldUpgradePoint).ToString());
                fcSingleton<fcUIManager>.Instance.ShowTutorialBox(strText, false, AutoUpgradeComplete, false, null, null, fcE_Scenario_Image_Align.Right);
            }
        }
        else
        {
            _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UIUpgradeEffect2, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            _MainHero.m_AnimationController.Play("Win", "Idle", 0.3f);

            
            // Builds one line of stat gains in NGUI color markup, with [00ff00] opening green and
            // [-] closing it. For example, attack 120 before and 135 now adds "+15". The spaces
            // separate the three values, and two newlines separate them from the success text.
            string strText = fcSingleton<fcGameText>.Instance.GetText("Attack");
            strText += " [00ff00]+" + (_MainHero.m_BaseStates.p_iAttack - _iOldAttack).ToString() + "[-]          ";
            strText += fcSingleton<fcGameText>.Instance.GetText("Defense");
            strText += " [00ff00]+" + (_MainHero.m_BaseStates.p_iDefense - _iOldDefense).ToString() + "[-]          ";
            strText += fcSingleton<fcGameText>.Instance.GetText("HP");
            strText += " [00ff00]+" + (_MainHero.m_BaseStates.p_iHP - _iOldHP).ToString() + "[-]\n\n";

            string Temp = fcSingleton<fcGameText>.Instance.GetText("HeroUpgradeMessageSuccess"); 
            strText = strText + Temp;
            fcSingleton<fcUIManager>.Instance.ShowTutorialBox(strText, false, AutoUpgradeComplete, false, null, null, fcE_Scenario_Image_Align.Right);
            // During tutorial 12, a successful upgrade moves the tutorial to step 15.
            if(fcSingleton<fcTutorialManager>.Instance.IsRun() && fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.p_iTutorialIndex == 12)
            {
                fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.m_iTutorialStep = 15;

            }

        }

        _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(effect, gameObject);
        // Lets the upgrade panel react to the outcome, for both success and failure.
        fcUIManager.m_HeroUI.p_scUpgradePanel.UpgradeResult(bSuccess);
    }

    //--------------------------------------------------------------------------------    
    private void AutoUpgradeComplete()
    {
        // Callback for both upgrade message boxes; it forwards to the upgrade panel instead of
        // calling ClosePanel here.
        fcUIManager.m_HeroUI.p_scUpgradePanel.AutoUpgradeComplete();
    }

    //--------------------------------------------------------------------------------    
    private void TranscendResult(bool bSuccess)
    {        
        _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UITranscendEffect2, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
        _MainHero.m_AnimationController.Play("Win", "Idle", 0.3f);        

        // {hero} becomes grade color, grade name and character name, closed by [-]. {level} is 30
        // plus the per-transcendence bonus times the hero's transcendence count, followed by [-];
        // a bonus of 5 and a count of 2 give "40[-]".
        string strText = fcSingleton<fcGameText>.Instance.GetText("HeroTranscendMessage");
        strText = strText.Replace("{hero}",fcGAME_TYPE.GetColorForString(_MainHero.p_eGrade) + fcGAME_TYPE.GetGradeName(_MainHero.p_eGrade) + _MainHero.p_strCharacterName + "[-]");
        strText = strText.Replace("{level}", (30 +fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTranscendPlusMaxLevel * _MainHero.p_iTranscendence).ToString() + "[-]");

        // ClosePanel is the box callback and tears down the scene.
        fcSingleton<fcUIManager>.Instance.ShowTutorialBox(strText, false, ClosePanel, false, null, null, fcE_Scenario_Image_Align.Right);

        _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UITranscend, gameObject);
    }

    //--------------------------------------------------------    
    public void ClosePanel()
    {
        // The 3D side is cleared first, even when the panel is already hidden.
        fcUIManager.m_HeroUI.p_scListPanel.ShowPage(true);
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, false);

        // Destroying the children of all three anchors removes every model loaded by
        // _LoadCharacter, including new heroes added by the result methods.
        foreach (Transform tf in _goMainSpawn.transform)
        {
            Destroy(tf.gameObject);
        }
        foreach (Transform tf in _goSubSpawn.transform)
        {
            Destroy(tf.gameObject);
        }
        foreach (Transform tf in _goNewSpawn.transform)
        {
            Destroy(tf.gameObject);
        }
        if( _scEffect != null)
        {
            Destroy(_scEffect.gameObject);
        }

        // If the panel is already inactive, the popup, UI layer, tutorial box and hero screen
        // state are left as they are; only the models and effect above are removed.
        if (!gameObject.activeInHierarchy)
            return;

        // Hands the popup back to the hero UI, calls EnableUI(true) on the disable layer and
        // closes any open tutorial box.
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, false, false, fcUIManager.m_HeroUI.gameObject);
        fcSingleton<fcUIManager>.Instance.EnableUI(true, fcGAME_TYPE.iMessageBox_DisableLayer);
        fcSingleton<fcUIManager>.Instance.CloseTutorialBox();

        // Also clears awakening effects created through CreateEffect, and hides the hero screen 3D
        // view that StartScene showed.
        fcUIManager.m_HeroUI.p_scHeroAwakening.DestroyEffect();
        fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_HeroUI.p_go3Dview, false);

        fcUIManager.m_EffectNotifyMessage.UpdateNotify();

        // StartHeroPromotion hides the material list. It is shown again here only if the hero
        // screen is still in the promotion state.
        if (fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Promotion)
            fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.SetShowMaterialList(true);
    }

    //--------------------------------------------------------    
    public void StartCombination(fcCharacterObject mainHero, fcCharacterObject subHero)
    {
        StartScene();       
        // Same anchor reset as StartUpgrade; both heroes start in their own anchors and get the
        // same effect.
        _goMainSpawn.transform.localPosition = _MainSpawnPos;
        _goSubSpawn.transform.localPosition = _SubSpawnPos;

        _MainHero = mainHero;
        _SubHero = subHero;

        _LoadCharacter(_MainHero, _goMainSpawn.transform);
        _LoadCharacter(_SubHero, _goSubSpawn.transform);

        _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UICombination1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
        _SubHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UICombination1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);

        Invoke("CombinationScene1", 0.3f);        
    }

    //--------------------------------------------------------------------------------    
    private void CombinationScene1()
    {
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, true);

        // Both heroes get FadeAlpha with 2.0, which matches the 2-second wait before the combine
        // request.
        _MainHero.FadeAlpha(2.0f, 0.0f);
        _SubHero.FadeAlpha(2.0f, 0.0f);

        Invoke("FinishiCombination", 2.0f);
    }

    //--------------------------------------------------------------------------------    
    private void FinishiCombination()
    {
        // Sends both heroes' UIDs. The new hero is shown only when SetResult(int, ulong) is called
        // with its key and UID.
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_SetCombineHeroReq(_MainHero.p_iUid, _SubHero.p_iUid);
    }

    //--------------------------------------------------------    
    public void SetResult(int iKey, ulong uID)
    {        
        // Combination overload. It stores the result and waits 0.2 seconds before Result builds
        // the new model.
        _iNewHeroKey = iKey;
        _uCombinationNewHero = uID;
        Invoke("Result", 0.2f);      
    }

    //--------------------------------------------------------    
    private void Result()
    {
        // Builds a fresh record from the character table entry for the stored key: level 1, zero
        // exp, state None and upgrade level 0. fcPlayerInfo then creates the character object from
        // it.
        fcCharacterObjectData newdatd = new fcCharacterObjectData();
        newdatd.m_CharacterData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_iNewHeroKey, fcE_DATAINFO_TYPE.Character);
        newdatd.m_iUid = _uCombinationNewHero;
        newdatd.m_iLevel = 1;
        newdatd.m_iExp = 0;
        newdatd.m_eHeroState = fcE_HERO_STATE.None;
        newdatd.m_iUpgradeLevel = 0;

        fcCharacterObject co = fcSingleton<fcPlayerInfo>.Instance.CreateCharacter(newdatd);
        if (co != null)
        {
            // The new hero loads under the new anchor. The faded main and sub models stay in their
            // anchors until ClosePanel.
            _LoadCharacter(co, _goNewSpawn.transform);
            co.CreateBattleEffect(fcE_BATTLE_EFFECT.UICombination2, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            co.m_AnimationController.Play("Win", "Idle", 0.3f);
        }

        string Temp = fcSingleton<fcGameText>.Instance.GetText("HeroCombinationMessageSuccess");
        // {Name} is grade name, then grade color and character name, closed by [-]. This order
        // differs from the transcend message, which puts the color first.
        Temp = Temp.Replace("{Name}", fcGAME_TYPE.GetGradeName(co.p_eGrade) + fcGAME_TYPE.GetColorForString(co.p_eGrade) + co.p_strCharacterName + "[-]");

        fcSingleton<fcUIManager>.Instance.ShowTutorialBox(Temp, false, ClosePanel, false, null, null, fcE_Scenario_Image_Align.Right);
        fcSingleton<fcUIManager>.Instance.EnableUI(false, fcGAME_TYPE.iMessageBox_DisableLayer);
    }


    //---------------------- changer --------------------------------------

    //--------------------------------------------------------    
    public void StartHeroChange(fcCharacterObject mainHero)
    {
        StartScene();
       
        _MainHero = mainHero;

        // Only one hero is involved, and it loads straight into the new anchor, so no anchor reset
        // or tween is needed.
        _LoadCharacter(_MainHero, _goNewSpawn.transform);
       
        _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.ChangeHeroEffect1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
       
        Invoke("HeroChangeScene1", 0.3f);
    }

    //--------------------------------------------------------------------------------    
    private void HeroChangeScene1()
    {
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, true);
                
        _MainHero.FadeAlpha(2.0f, 0.0f);

        Invoke("FinishHeroChange", 2.0f);
    }

    //--------------------------------------------------------------------------------    
    private void FinishHeroChange()
    {
        // Grades from AncientEpic upward pay the change panel's carat cost and send 0 gold. Lower
        // grades pay its gold cost and send 0 carat.
        if (_MainHero.p_eGrade >= fcE_GRADE_TYPE.AncientEpic)
        {
            int iCarat = fcUIManager.m_HeroUI.p_scChangePanel.m_iHeroChangeCarat;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_ChangeHeroReq(_MainHero.p_iUid, 0, iCarat);
        }
        else
        {
            int iGold = fcUIManager.m_HeroUI.p_scChangePanel.m_iHeroChangeGold;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_ChangeHeroReq(_MainHero.p_iUid, iGold, 0);
        }
    }

    //--------------------------------------------------------------------------------    
    public void SetResultHeroChange(int iKey, ulong uID)
    {
        // Writes the same key and UID fields as combination, so a hero change and a combination
        // must not overlap.
        _iNewHeroKey = iKey;
        _uCombinationNewHero = uID;
        Invoke("ResultHeroChange", 0.2f);
    }

    //--------------------------------------------------------------------------------    
    private void ResultHeroChange()
    {
        // Builds the record the same way as Result but uses the change effects. The new model is
        // loaded into the new anchor alongside the original hero's model.
        fcCharacterObjectData newdatd = new fcCharacterObjectData();
        newdatd.m_CharacterData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_iNewHeroKey, fcE_DATAINFO_TYPE.Character);
        newdatd.m_iUid = _uCombinationNewHero;
        newdatd.m_iLevel = 1;
        newdatd.m_iExp = 0;
        newdatd.m_eHeroState = fcE_HERO_STATE.None;
        newdatd.m_iUpgradeLevel = 0;

        fcCharacterObject co = fcSingleton<fcPlayerInfo>.Instance.CreateCharacter(newdatd);
        if (co != null)
        {
            _LoadCharacter(co, _goNewSpawn.transform);
            co.CreateBattleEffect(fcE_BATTLE_EFFECT.ChangeHeroEffect2, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            co.m_AnimationController.Play("Win", "Idle", 0.3f);
        }

        string Temp = fcSingleton<fcGameText>.Instance.GetText("HeroChange_ResultMessage");
        Temp = Temp.Replace("{name}", fcGAME_TYPE.GetGradeName(co.p_eGrade) + fcGAME_TYPE.GetColorForString(co.p_eGrade) + co.p_strCharacterName + "[-]");
        
        fcSingleton<fcUIManager>.Instance.ShowTutorialBox(Temp, false, ClosePanel, false, null, null, fcE_Scenario_Image_Align.Right);
        // This flow also stores a UI effect in _scEffect, for ClosePanel to destroy.
        _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.ChangeHeroEffect3, gameObject);
        fcSingleton<fcUIManager>.Instance.EnableUI(false, fcGAME_TYPE.iMessageBox_DisableLayer);
    }

    
    //--------------------------------------------------------    
    public void StartHeroAwakening(fcCharacterObject mainHero, int iIndex)
    {
        StartScene();

        // The awakening list is hidden while the scene plays.
        fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_HeroUI.p_scHeroAwakening.p_goAwakeningList, false);

        _MainHero = mainHero;
        _iAwakeningIndex = iIndex;

        _LoadCharacter(_MainHero, _goNewSpawn.transform);

        fcEffectObject effectObj = _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.HeroAwakening, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
        // Raises the effect 0.5 units above its default spot on the hero.
        Vector3 vPos = effectObj.transform.localPosition;
        vPos.y += 0.5f;
        effectObj.transform.localPosition = vPos;

        Invoke("HeroAwakeningScene1", 0.3f);
    }

    //--------------------------------------------------------------------------------    
    private void HeroAwakeningScene1()
    {
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, true);
        
        // No fade in this flow; the hero stays visible for the 2-second wait before the request.
        Invoke("FinishHeroAwakening", 2.0f);
    }

    //--------------------------------------------------------------------------------    
    private void FinishHeroAwakening()
    {
        // The stored index selects an entry from the player's awakening skill list, and that entry
        // is what the request sends, so the index must be within that list.
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_HeroAwakeningSelectReq(_MainHero.p_iUid, fcSingleton<fcPlayerInfo>.Instance.m_iHeroAwakeningSkillList[_iAwakeningIndex]);
    }

    //--------------------------------------------------------------------------------    
    public void SetResultHeroAwakening(int SkillIndex, int Step)
    {
        // Stores the skill and step, then waits 0.2 seconds before ResultHeroAwakening shows them.
        _iAwakeningSkillIndex = SkillIndex;
        _iAwakeningStep = Step;
        Invoke("ResultHeroAwakening", 0.2f);
    }

    //--------------------------------------------------------------------------------    
    private void ResultHeroAwakening()
    {
        _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UITranscendEffect2, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
        _MainHero.m_AnimationController.Play("Win", "Idle", 0.3f);

        fcDataInfoSkill skillInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_iAwakeningSkillIndex, fcE_DATAINFO_TYPE.Skill);
        // If the skill is missing from the skill table, no box is shown, so ClosePanel is not
        // reached through a box callback.
        if (skillInfo != null)
        {
            string strText = fcSingleton<fcGameText>.Instance.GetText("GetAwakeningSkill");
            strText = strText.Replace("{name}", skillInfo.m_strName);
            fcSingleton<fcUIManager>.Instance.ShowTutorialBox(strText, false, ClosePanel, false, null, null, fcE_Scenario_Image_Align.Right);
        }

        // The awakening panel creates the step effect; ClosePanel later removes it through
        // DestroyEffect.
        fcUIManager.m_HeroUI.p_scHeroAwakening.CreateEffect(_iAwakeningStep);
        fcSingleton<fcUIManager>.Instance.EnableUI(false, fcGAME_TYPE.iMessageBox_DisableLayer);

        // Resets the awakening panel's in-progress flag once the result is shown.
        fcUIManager.m_HeroUI.p_scHeroAwakening.p_bStartAwakening = false;
    }

    //--------------------------------------------------------------------------------    
    public void StartHeroLevelUp(fcCharacterObject mainHero, int iReqLevel)
    {
        StartScene();

        _MainHero = mainHero;
        // The value passed as iReqLevel is kept for the request sent in FinishHeroLevelUp.
        _iLevelUpReqNum = iReqLevel;

        _LoadCharacter(_MainHero, _goNewSpawn.transform);

        fcEffectObject effectObj = _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.HeroAwakening, fcE_CHARACTER_EFFECT_POSITION.BasePosition);

        Vector3 vPos = effectObj.transform.localPosition;
        vPos.y += 0.5f;
        effectObj.transform.localPosition = vPos;

        Invoke("HeroLevelUpScene1", 0.3f);
    }

    //--------------------------------------------------------------------------------    
    private void HeroLevelUpScene1()
    {
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, true);

        Invoke("FinishHeroLevelUp", 2.0f);
    }

    //--------------------------------------------------------------------------------    
    private void FinishHeroLevelUp()
    {
        // This request goes through the system packet handler, not the hero handler the other
        // flows use.
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.HeroLevelUpReq(_MainHero.p_iUid, _iLevelUpReqNum);
    }

    //--------------------------------------------------------------------------------    
    public void SetResultHeroLevelUp(ulong heroUID)
    {
        // Stores the hero UID and waits 0.2 seconds before ResultHeroLevelUp reads it.
        _uLevelUpHero = heroUID;
        Invoke("ResultHeroLevelUp", 0.2f);
    }

    //--------------------------------------------------------------------------------    
    private void ResultHeroLevelUp()
    {
        _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UITranscendEffect2, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
        _MainHero.m_AnimationController.Play("Win", "Idle", 0.3f);

        // The name and level come from the owned hero found by the stored UID, not from _MainHero.
        // No box appears if that UID is not found.
        fcCharacterObject co = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_uLevelUpHero);
        if (co != null)
        {
            string strText = fcSingleton<fcGameText>.Instance.GetText("HeroLevelUpComplete");
            strText = strText.Replace("{Hero}", co.p_strCharacterName);
            strText = strText.Replace("{Level}", co.p_iLevel.ToString());
            fcSingleton<fcUIManager>.Instance.ShowTutorialBox(strText, false, ClosePanel, false, null, null, fcE_Scenario_Image_Align.Right);
        }

        // Resets the level-up panel's flag and refreshes the panel whether or not the hero was
        // found.
        fcUIManager.m_HeroUI.p_scHeroLevelUp.p_bStartLevelUp = false;
        fcUIManager.m_HeroUI.p_scHeroLevelUp.RefreshUI();

        _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIPlayerLevelUP, gameObject);
        fcSingleton<fcUIManager>.Instance.EnableUI(false, fcGAME_TYPE.iMessageBox_DisableLayer);

        // Pins the effect to world height 0.52 while keeping its x and z.
        _scEffect.transform.position = new Vector3(_scEffect.transform.position.x, 0.52f, _scEffect.transform.position.z);
   
        // During tutorial 24, the level-up result moves the tutorial to step 14.
        if (fcSingleton<fcTutorialManager>.Instance.IsRun() && fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.p_iTutorialIndex == 24)
        {
            fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.m_iTutorialStep = 14;

        }
    }   

    //--------------------------------------------------------
    public void StartHeroPromotion(fcCharacterObject mainHero, fcE_AWAKENING_MATERAIL_TYPE materialType, int materialCount)
    {
        StartScene();

        // The material list is hidden during the scene; ClosePanel shows it again if the hero
        // screen is still in the promotion state.
        fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.SetShowMaterialList(false);

        _MainHero = mainHero;
        _LoadCharacter(_MainHero, _goNewSpawn.transform);

        _ePromotionMaterialType = materialType;
        _iPromotionMaterialCount = materialCount;

        // Material7 takes the transcend look throughout: transcend effects, no fade and the
        // transcend message. Every other type uses the hero change effects.
        if( _ePromotionMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Material7)
        {
            _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UITranscendEffect1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
        }
        else
        {
            _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.ChangeHeroEffect1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
        }

        Invoke("HeroPromotionScene1", 0.3f);
    }

    void HeroPromotionScene1()
    {
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, true);

        if (_ePromotionMaterialType != fcE_AWAKENING_MATERAIL_TYPE.Material7)
        {
            // Only non-Material7 promotions fade the hero during the 2-second wait.
            _MainHero.FadeAlpha(2.0f, 0.0f);
        }
       
        Invoke("FinishHeroPromotion", 2.0f);
    }

    void FinishHeroPromotion()
    {
        // Material5, Material6 and Material7 each map to their own request, sent with the type as
        // an int and the count. Any other type sends nothing, so the flow stops after the viewer
        // appears.
        if (_ePromotionMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Material5)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_PromotionHeroReq(_MainHero.p_iUid, (int)_ePromotionMaterialType, _iPromotionMaterialCount);
        }
        else if (_ePromotionMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Material6)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_RandomPromotionHeroReq(_MainHero.p_iUid, (int)_ePromotionMaterialType, _iPromotionMaterialCount);
        }
        else if (_ePromotionMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Material7)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_TranscendHeroItemReq(_MainHero.p_iUid, (int)_ePromotionMaterialType, _iPromotionMaterialCount);
        }
    }

    public void SetResultHeroPromotion(int iKey, ulong uID)
    {
        // Stores the key and UID and waits 0.2 seconds before ResultHeroPromotion uses them.
        _iNewPromotionHeroKey = iKey;
        _uNewPromotionHeroUID = uID;
        Invoke("ResultHeroPromotion", 0.2f);
    }

    void ResultHeroPromotion()
    {
        // Promotion may keep the same hero. If the UID is already owned, that object is reused;
        // otherwise a level 1 record is built as in Result.
        fcCharacterObject co = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_uNewPromotionHeroUID);
        
        if (co == null)
        {
            fcCharacterObjectData newdatd = new fcCharacterObjectData();
            newdatd.m_CharacterData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_iNewPromotionHeroKey, fcE_DATAINFO_TYPE.Character);
            newdatd.m_iUid = _uNewPromotionHeroUID;
            newdatd.m_iLevel = 1;
            newdatd.m_iExp = 0;
            newdatd.m_eHeroState = fcE_HERO_STATE.None;
            newdatd.m_iUpgradeLevel = 0;

            co = fcSingleton<fcPlayerInfo>.Instance.CreateCharacter(newdatd);
        }

        if (co != null)
        {
            // The main hero's model is already in the new anchor, so it is removed before the
            // promoted model is loaded there.
            foreach (Transform tf in _goNewSpawn.transform)
            {
                Destroy(tf.gameObject);
            }

            _LoadCharacter(co, _goNewSpawn.transform);

            if (_ePromotionMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Material7)
            {
                co.CreateBattleEffect(fcE_BATTLE_EFFECT.UITranscendEffect2, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            }
            else
            {
                co.CreateBattleEffect(fcE_BATTLE_EFFECT.ChangeHeroEffect2, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            }
            co.m_AnimationController.Play("Win", "Idle", 0.3f);
        }

        string strText;
        // Material7 shows the same transcend message as TranscendResult, built from _MainHero's
        // grade and transcendence. Other types name the promoted hero with its own colored name.
        if (_ePromotionMaterialType == fcE_AWAKENING_MATERAIL_TYPE.Material7)
        {
            strText = fcSingleton<fcGameText>.Instance.GetText("HeroTranscendMessage");
            strText = strText.Replace("{hero}", fcGAME_TYPE.GetColorForString(_MainHero.p_eGrade) + fcGAME_TYPE.GetGradeName(_MainHero.p_eGrade) + _MainHero.p_strCharacterName + "[-]");
            strText = strText.Replace("{level}", (30 + fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTranscendPlusMaxLevel * _MainHero.p_iTranscendence).ToString() + "[-]");

            fcSingleton<fcUIManager>.Instance.ShowTutorialBox(strText, false, ClosePanel, false, null, null, fcE_Scenario_Image_Align.Right);
            
            _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UITranscend, gameObject);
        }
        else
        {
            strText = fcSingleton<fcGameText>.Instance.GetText("HeroPromotionResultMessage");
            strText = strText.Replace("{Name}", co.p_strCharacterName_LvUpgradeGradeColor);

            fcSingleton<fcUIManager>.Instance.ShowTutorialBox(strText, false, ClosePanel, false, null, null, fcE_Scenario_Image_Align.Right);

            _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIHeroPromotionResult, gameObject);
            // Same world height pin as the level-up effect.
            _scEffect.transform.position = new Vector3(_scEffect.transform.position.x, 0.52f, _scEffect.transform.position.z);
        }
        fcSingleton<fcUIManager>.Instance.EnableUI(false, fcGAME_TYPE.iMessageBox_DisableLayer);

        // Resets the advancement panel's in-progress flag after the result is shown.
        fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.p_bStartPromotion = false;
    }

    //--------------------------------------------------------------------------------
    public void SetReadyCombineResultView()
    {
        // Clears any earlier models and effect, then reopens the scene and shows the popup and
        // viewer at once, without the timed steps. ClosePanel shows the list page and StartScene
        // hides it again, so this order leaves the list hidden.
        ClosePanel();
        StartScene();
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, true);
    }

    //--------------------------------------------------------------------------------    
    public void SetResultCombineSelect()
    {
        // The effect is stored in _scEffect so the box callback can remove it.
        _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UICombination3, gameObject);

        fcSingleton<fcUIManager>.Instance.EnableUI(false, fcGAME_TYPE.iMessageBox_DisableLayer);
        // The callback only removes the effect and closes the box; the viewer and any models stay
        // until ClosePanel is called.
        fcSingleton<fcUIManager>.Instance.ShowTutorialBox(fcSingleton<fcGameText>.Instance.GetText("HeroCombineResultMessage"), false, CloseResultCombineSelectMessage, false, null, null, fcE_Scenario_Image_Align.Right);        
    }

    void CloseResultCombineSelectMessage()
    {
        // Removes the effect created by SetResultCombineSelect, then closes the tutorial box
        // without tearing down the scene.
        if (_scEffect != null)
        {
            Destroy(_scEffect.gameObject);
        }
        fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
    }
}
