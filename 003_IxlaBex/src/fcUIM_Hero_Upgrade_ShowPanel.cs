/*
 * Plays the staged 3D scenes in the "CharacterCombination" viewer for three hero operations:
 * upgrade or transcend, combination, and hero change. Each one then sends a server request and
 * shows the result. A public Start method loads the heroes under spawn points and adds effects,
 * then a chain of Invoke calls shows the popup, fades the heroes and finally sends the packet. The
 * reply comes back through SetResult, SetResult(int, ulong) or SetResultHeroChange, which show
 * effects and a message box whose close callback is ClosePanel. All flows share the hero, flag and
 * result fields, so starting another flow before ClosePanel overwrites them.
 */
using UnityEngine;

public class fcUIM_Hero_Upgrade_ShowPanel : MonoBehaviour
{
    /// <summary>
    /// Found by name in Awake and kept hidden except while a scene is playing.
    /// </summary>
    GameObject  _go3DViewer     = null;
    GameObject  _goMainSpawn    = null;
    /// <summary>
    /// Cached in Awake because UpgradeScene2 tweens the main spawn away, and each Start method puts
    /// it back from here.
    /// </summary>
    Vector3     _MainSpawnPos   = Vector3.zero;
    GameObject  _goSubSpawn     = null;
    Vector3     _SubSpawnPos    = Vector3.zero;
    /// <summary>
    /// Tween target for the main spawn and parent for heroes created by combination or hero change;
    /// ClosePanel empties it.
    /// </summary>
    GameObject  _goNewSpawn     = null;    

    /// <summary>
    /// The result UI effect, which ClosePanel destroys.
    /// </summary>
    fcEffectObject      _scEffect       = null;

    /// <summary>
    /// Snapshot taken only on the upgrade path before the request; UpgradeResult subtracts these
    /// from the hero's values at result time, so attack 120 then 135 shows +15.
    /// </summary>
    int     _iOldAttack         = 0;
    int     _iOldDefense        = 0;
    int     _iOldHP             = 0;
    int     _iOldUpgradePoint   = 0;

    /// <summary>
    /// Set by SetResult(int, ulong) or SetResultHeroChange and read 0.2 s later by Result or
    /// ResultHeroChange.
    /// </summary>
    int     _iNewHeroKey        = 0;
    ulong   _uCombinationNewHero = 0;

    fcCharacterObject   _MainHero   = null;
    fcCharacterObject   _SubHero    = null;

    /// <summary>
    /// Set by StartUpgrade; FinishUpgrade uses it to pick the packet and U_T_Result uses it to pick
    /// the result scene.
    /// </summary>
    bool    _bUpgrade   = true;
    bool    _bResult    = false;


    void    Awake()
    {
        // GameObject.Find only returns active objects, so the viewer must be active when this
        // runs; it is deactivated just below.
        _go3DViewer = GameObject.Find("CharacterCombination");

        _goMainSpawn    = fcSingleton<fcUIManager>.Instance.FindChild(_go3DViewer, "HeroSpawn_Main");
        _goSubSpawn     = fcSingleton<fcUIManager>.Instance.FindChild(_go3DViewer, "HeroSpawn_Sub");
        _goNewSpawn     = fcSingleton<fcUIManager>.Instance.FindChild(_go3DViewer, "HeroSpawn_New");

        // Read before any tween has moved the spawns, so these are the resting positions.
        _MainSpawnPos   = _goMainSpawn.transform.localPosition;
        _SubSpawnPos    = _goSubSpawn.transform.localPosition;

        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, false);
        fcSingleton<fcUIManager>.Instance.SetActive(this.gameObject, false);
    }

    void    StartScene()
    {
        // Hides the list page; ClosePanel shows it again.
        fcUIManager.m_HeroNewUI.p_scListPanel.ShowPage(false);
    }

    public void StartUpgrade(fcCharacterObject mainHero, fcCharacterObject subHero, bool bUpgrade = true)
    {
        this.StartScene();
        fcUIManager.m_HeroNewUI.SetShowHeroList(false);

        // An earlier upgrade tween leaves the main spawn at the new-spawn position, so both spawns
        // are reset first.
        _goMainSpawn.transform.localPosition    = _MainSpawnPos;
        _goSubSpawn.transform.localPosition     = _SubSpawnPos;

        _MainHero   = mainHero;
        _SubHero    = subHero;

        // Heroes are loaded first so that each has the m_AnimationController that the result
        // scenes later play through.
        _LoadCharacter(_MainHero, _goMainSpawn.transform);
        _LoadCharacter(_SubHero, _goSubSpawn.transform);

        _bUpgrade   = bUpgrade;
        if(_bUpgrade)
        {
            _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UIUpgradeEffect1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            _SubHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UIUpgradeEffect3, fcE_CHARACTER_EFFECT_POSITION.BasePosition);

            // Stats and upgrade point are captured before the request so the result can show the
            // change.
            _iOldAttack         = _MainHero.m_BaseStates.p_iAttack;
            _iOldDefense        = _MainHero.m_BaseStates.p_iDefense;
            _iOldHP             = _MainHero.m_BaseStates.p_iHP;
            _iOldUpgradePoint   = _MainHero.p_iUpgradePoint;
        }
        else
        {
            _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UITranscendEffect1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            _SubHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UITranscendEffect3, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
        }

        // Invoke calls by method name as a string, so renaming UpgradeScene1 breaks the chain
        // without a compile error. Timeline: 0.3 s to scene 1, 2.0 s more to scene 2, then the 0.5
        // s tween before FinishUpgrade.
        this.Invoke("UpgradeScene1", 0.3f);
    }

    void    _LoadCharacter(fcCharacterObject co, Transform tfSpawn)
    {
        // Spawns the model under the given spawn and stores it on the hero. Each load adds a fresh
        // fcAnimationController to the new model.
        GameObject goChar   = fcSingleton<fcGameManager>.Instance.LoadCharacter(co.p_CharacterData.m_CharacterData, tfSpawn);
        co.m_GameObject     = goChar;

        co.TranscendEffect(true);

        co.m_AnimationController    = goChar.AddComponent<fcAnimationController>();
    }

    void    UpgradeScene1()
    {
        // The popup and 3D viewer become visible only now, 0.3 s after the models were loaded.
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, true, false, null);
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, true);

        // The 2-second wait below equals the first argument passed to FadeAlpha here.
        _SubHero.FadeAlpha(2.0f, 0.0f);

        this.Invoke("UpgradeScene2", 2.0f);
    }

    void    UpgradeScene2()
    {
        // Only the sub hero's model is destroyed; _SubHero stays set because its uid goes into the
        // request.
        foreach(Transform tfChild in _goSubSpawn.transform)
            GameObject.Destroy(tfChild.gameObject);

        // The tween is added once and reused. Its from and to are set only when it is created, so
        // later runs replay the same path after Reset.
        TweenPosition scTween = _goMainSpawn.GetComponent<TweenPosition>();
        if(scTween == null)
        {
            scTween         = _goMainSpawn.AddComponent<TweenPosition>();
            scTween.from    = _MainSpawnPos;
            scTween.to      = _goNewSpawn.transform.localPosition;
            scTween.duration= 0.5f;
            scTween.method  = UITweener.Method.EaseInOut;
        }
        scTween.Reset();
        scTween.Play(true);

        // The request is sent when the tween ends, since the delay equals its duration of 0.5 s.
        this.Invoke("FinishUpgrade", scTween.duration);
    }
    
    void    FinishUpgrade()
    {
        if(_bUpgrade)
        {
            // The failure rate comes from both heroes' grade types cast to int and is sent with
            // their uids.
            int iFailedRate = fcSingleton<fcDataManager>.Instance.m_OtherData.GetUpgradeFailedRate((int)_MainHero.p_CharacterData.m_CharacterData.m_eGradeType,
                                                                                                    (int)_SubHero.p_CharacterData.m_CharacterData.m_eGradeType);
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_ReinforceHeroReq(_MainHero.p_iUid, _SubHero.p_iUid, iFailedRate);
        }
        else
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_TranscendHeroReq(_MainHero.p_iUid, _SubHero.p_iUid);
        }
    }

    /// <summary>
    /// Entry point for the upgrade or transcend reply; U_T_Result chooses the scene from _bUpgrade,
    /// which StartUpgrade set.
    /// </summary>
    public void SetResult(bool bSuccess = true)
    {
        _bResult    = bSuccess;
        this.U_T_Result();
    }

    void    U_T_Result()
    {
        if(_bUpgrade)
        {
            this.UpgradeResult(_bResult);
        }
        else
        {
            this.TranscendResult(_bResult);
        }

        // Disables the message-box layer; ClosePanel enables it again.
        fcSingleton<fcUIManager>.Instance.EnableUI(false, fcGAME_TYPE.iMessageBox_DisableLayer);
        fcSingleton<fcUIManager>.Instance.CloseMessageBox();    //< 이미 열려 있어도 무시
    }

    void    UpgradeResult(bool bSuccess)
    {
        fcE_BATTLE_EFFECT eResultEffect = fcE_BATTLE_EFFECT.UIUpgradeSuccess;
        string  str;
        // Failure: stun then idle, with {c} set to the current upgrade point and {n} to the gain
        // since the snapshot, e.g. old 4 and now 6 gives {c}=6, {n}=2.
        if(!bSuccess)
        {
            eResultEffect   = fcE_BATTLE_EFFECT.UIUpgradeFailed;

            _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UIUpgradeEffect2_1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            _MainHero.m_AnimationController.Play("Stun", "Idle", 0.3f);

            str = fcSingleton<fcGameText>.Instance.GetText("HeroUpgradeMessageFailed");
            str = str.Replace("{c}", _MainHero.p_iUpgradePoint.ToString());
            str = str.Replace("{n}", (_MainHero.p_iUpgradePoint - _iOldUpgradePoint).ToString());
            fcSingleton<fcUIManager>.Instance.ShowTutorialBox(str, false, ClosePanel, false);
        }
        else
        {
            _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UIUpgradeEffect2, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            _MainHero.m_AnimationController.Play("Win", "Idle", 0.3f);

            // Success lists the three stat gains, each wrapped in a [00ff00]…[-] colour tag,
            // followed by two blank lines.
            str = fcSingleton<fcGameText>.Instance.GetText("Attack") + " [00ff00]+" + (_MainHero.m_BaseStates.p_iAttack - _iOldAttack).ToString()
                + "[-]          "
                + fcSingleton<fcGameText>.Instance.GetText("Defense") + " [00ff00]+" + (_MainHero.m_BaseStates.p_iDefense - _iOldDefense).ToString()
                + "[-]          "
                + fcSingleton<fcGameText>.Instance.GetText("HP") + " [00ff00]+" + (_MainHero.m_BaseStates.p_iHP - _iOldHP).ToString()
                + "[-]\n\n";
            string  str2    = fcSingleton<fcGameText>.Instance.GetText("HeroUpgradeMessageSuccess");
            str2    = str2.Replace("{Name}", "[00ff00]" + fcSingleton<fcPlayerInfo>.Instance.m_strNickName + "[-]");
            fcSingleton<fcUIManager>.Instance.ShowTutorialBox(str + str2, false, ClosePanel, false);
        }
        // Created on both branches and kept so ClosePanel can destroy it.
        _scEffect   = fcSingleton<fcUIManager>.Instance.CreateUIEffect(eResultEffect, this.gameObject);
    }

    void    TranscendResult(bool bSuccess)
    {
        _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UITranscendEffect2, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
        _MainHero.m_AnimationController.Play("Win", "Idle", 0.3f);
        string  str     = fcSingleton<fcGameText>.Instance.GetText("HeroTranscendMessage");
        str     = str.Replace("{hero}", fcGAME_TYPE.GetColorForString(_MainHero.p_eGrade) + fcGAME_TYPE.GetGradeName(_MainHero.p_eGrade) + _MainHero.p_strCharacterName + "[-]");
        // {level} becomes 30 + 3 × p_iTranscendence; for example, transcendence 2 gives 36.
        str     = str.Replace("{level}", (30 + 3 * _MainHero.p_iTranscendence).ToString() + "[-]");
        fcSingleton<fcUIManager>.Instance.ShowTutorialBox(str, false, ClosePanel, false);

        _scEffect   = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UITranscend, this.gameObject);
    }
    
    /// <summary>
    /// Close callback for every result box here. It restores the list, hides the viewer, destroys
    /// all models under the three spawns and the result effect, and only then checks whether the
    /// panel is still shown.
    /// </summary>
    public void     ClosePanel()
    {
        fcUIManager.m_HeroNewUI.p_scListPanel.ShowPage(true);
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, false);
        fcUIManager.m_HeroNewUI.SetShowHeroList(true);

        foreach(Transform tfChild in _goMainSpawn.transform)    GameObject.Destroy(tfChild.gameObject);
        foreach(Transform tfChild in _goSubSpawn.transform) GameObject.Destroy(tfChild.gameObject);
        foreach(Transform tfChild in _goNewSpawn.transform) GameObject.Destroy(tfChild.gameObject);

        if(_scEffect != null)   GameObject.Destroy(_scEffect.gameObject);

		// When the panel is inactive, the popup close, layer enable, top-panel refresh and
		// tutorial-box close below are all skipped.
		if(!this.gameObject.activeInHierarchy)	return;		// 연출 스킵

        // This undoes the EnableUI(false) made by U_T_Result, Result or ResultHeroChange.
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, false, false, this.gameObject.transform.parent.gameObject);
        fcSingleton<fcUIManager>.Instance.EnableUI(true, fcGAME_TYPE.iMessageBox_DisableLayer);

        fcUIManager.m_HeroNewUI.p_scUpgradeTopPanel.SetMainHero(_MainHero, fcUIManager.m_HeroNewUI.p_eState);

        fcUIManager.m_EffectNotifyMessage.UpdateNotify();

        fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
    }

    // 합성
    public void StartCombination(fcCharacterObject mainHero, fcCharacterObject subHero)
    {
        // Combination uses no tween: both heroes get the same effect and fade in scene 1, and the
        // packet goes out about 2.3 s after this call.
        this.StartScene();
        fcUIManager.m_HeroNewUI.SetShowHeroList(false);

        _goMainSpawn.transform.localPosition    = _MainSpawnPos;
        _goSubSpawn.transform.localPosition     = _SubSpawnPos;

        _MainHero   = mainHero;
        _SubHero    = subHero;

        _LoadCharacter(_MainHero, _goMainSpawn.transform);
        _LoadCharacter(_SubHero, _goSubSpawn.transform);

        _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UICombination1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
        _SubHero.CreateBattleEffect(fcE_BATTLE_EFFECT.UICombination1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);

        this.Invoke("CombinationScene1", 0.3f);
    }

    void    CombinationScene1()
    {
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, true, false, null);
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, true);

        // Both source heroes fade here, unlike the upgrade path, where only the sub hero fades.
        _MainHero.FadeAlpha(2.0f, 0.0f);
        _SubHero.FadeAlpha(2.0f, 0.0f);

        this.Invoke("FinishiCombination", 2.0f);
    }

    void    FinishiCombination()
    {
        // SetResult(int, ulong) is the public entry that continues this flow.
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_CombineHeroReq(_MainHero.p_iUid, _SubHero.p_iUid);
    }

    /// <summary>
    /// Stores the new hero's data key and uid; Result builds the hero 0.2 s later.
    /// </summary>
    public void SetResult(int iKey, ulong uID)
    {
        _iNewHeroKey    = iKey;
        _uCombinationNewHero    = uID;

        this.Invoke("Result", 0.2f);
    }

    void    Result()
    {
        // Builds a fresh record for the new hero at level 1 with 0 exp, alive and upgrade level 0.
        // The model is loaded at the new spawn only when CreateCharacter returns non-null.
        fcCharacterObjectData   cData   = new fcCharacterObjectData();
        cData.m_CharacterData   = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_iNewHeroKey, fcE_DATAINFO_TYPE.Character);
        cData.m_iUid            = _uCombinationNewHero;
        cData.m_iLevel          = 1;
        cData.m_iExp            = 0;
        cData.m_eAliveState     = fcE_HERO_ALIVE_STATE.Alive;
        cData.m_iUpgradeLevel   = 0;

        fcCharacterObject newCo = fcSingleton<fcPlayerInfo>.Instance.CreateCharacter(cData);
        if(newCo != null)
        {
            _LoadCharacter(newCo, _goNewSpawn.transform);
            newCo.CreateBattleEffect(fcE_BATTLE_EFFECT.UICombination2, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            newCo.m_AnimationController.Play("Win", "Idle", 0.3f);
        }

        // {Name} becomes the grade name, then the grade colour tag, then the character name,
        // closed by [-].
        string  str = fcSingleton<fcGameText>.Instance.GetText("HeroCombinationMessageSuccess");

        // 메세지 아이템명 텍스트 컬러 변경		// 등급 수정
        str     = str.Replace("{Name}", fcGAME_TYPE.GetGradeName(newCo.p_eGrade) + fcGAME_TYPE.GetColorForString(newCo.p_eGrade) + newCo.p_strCharacterName + "[-]");
        fcSingleton<fcUIManager>.Instance.ShowTutorialBox(str, false, ClosePanel, false);

        _scEffect   = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UICombination3, this.gameObject);

        // The layer is re-enabled by ClosePanel when the box is closed.
        fcSingleton<fcUIManager>.Instance.EnableUI(false, fcGAME_TYPE.iMessageBox_DisableLayer);
    }

    /// <summary>
    /// Hero change loads a single hero directly at the new spawn and does not reset spawn
    /// positions.
    /// </summary>
    public void StartHeroChange(fcCharacterObject mainHero)
    {
        this.StartScene();
        fcUIManager.m_HeroNewUI.SetShowHeroList(false);
        
        _MainHero   = mainHero;
        _LoadCharacter(_MainHero, _goNewSpawn.transform);

        _MainHero.CreateBattleEffect(fcE_BATTLE_EFFECT.ChangeHeroEffect1, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
        
        this.Invoke("HeroChangeScene1", 0.3f);
    }

    void HeroChangeScene1()
    {
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, true, false, null);
        fcSingleton<fcUIManager>.Instance.SetActive(_go3DViewer, true);

        // ClosePanel later destroys this model with the rest of the new spawn's children.
        _MainHero.FadeAlpha(2.0f, 0.0f);

        this.Invoke("FinishHeroChange", 2.0f);
    }

    void FinishHeroChange()
    {
        // The gold cost is read from the managing panel when the request is sent, not when the
        // flow starts.
        int iHeroChangeGold = fcUIManager.m_HeroNewUI.p_scManagingPanel.m_iHeroChangeGold;
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_ChangeHeroReq(_MainHero.p_iUid, iHeroChangeGold);
    }

    public void SetResultHeroChange(int iKey, ulong uID)
    {
        // Same pattern as SetResult(int, ulong): the values are stored and the build follows 0.2 s
        // later.
        _iNewHeroKey = iKey;
        _uCombinationNewHero = uID;
        
        this.Invoke("ResultHeroChange", 0.2f);
    }

    void ResultHeroChange()
    {
        // The same fresh record as in Result: level 1, 0 exp, alive, upgrade level 0.
        fcCharacterObjectData cData = new fcCharacterObjectData();
        cData.m_CharacterData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_iNewHeroKey, fcE_DATAINFO_TYPE.Character);
        cData.m_iUid = _uCombinationNewHero;
        cData.m_iLevel = 1;
        cData.m_iExp = 0;
        cData.m_eAliveState = fcE_HERO_ALIVE_STATE.Alive;
        cData.m_iUpgradeLevel = 0;

        fcCharacterObject newCo = fcSingleton<fcPlayerInfo>.Instance.CreateCharacter(cData);
        if (newCo != null)
        {
            _LoadCharacter(newCo, _goNewSpawn.transform);
            newCo.CreateBattleEffect(fcE_BATTLE_EFFECT.ChangeHeroEffect2, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
            newCo.m_AnimationController.Play("Win", "Idle", 0.3f);
        }

        // This text uses the lowercase {name} placeholder, while Result uses {Name}.
        string str = fcSingleton<fcGameText>.Instance.GetText("HeroChange_ResultMessage");

        // 메세지 아이템명 텍스트 컬러 변경
        // 등급 수정
        str = str.Replace("{name}", fcGAME_TYPE.GetGradeName(newCo.p_eGrade) + fcGAME_TYPE.GetColorForString(newCo.p_eGrade) + newCo.p_strCharacterName+ "[-]");
        fcSingleton<fcUIManager>.Instance.ShowTutorialBox(str, false, ClosePanel, false);



        // Kept in _scEffect so ClosePanel destroys it along with the spawned models.
        _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.ChangeHeroEffect3, this.gameObject);

        fcSingleton<fcUIManager>.Instance.EnableUI(false, fcGAME_TYPE.iMessageBox_DisableLayer);
    }
}
