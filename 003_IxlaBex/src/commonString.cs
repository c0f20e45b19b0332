/*
 * Builds the main lobby view from three parts: a backdrop prefab chosen by mission grade, a second
 * camera that draws only the hero layers, and up to five hero models posed at the backdrop's slot
 * markers. The heroes play a random reaction when clicked. Callers queue hero descriptions with
 * AddInfoPlayerHero and AddInfoFriendHero, then ReLoadMainHero or LoadMainHero turns the queue
 * into scene objects. LoadMainScene must run first, because the slot positions and the hero parent
 * come from its prefab. The remaining classes are plain holders for player state: base stats,
 * battle clear progress, achievements, content unlock limits, a timed wanted target, combine
 * results and time-limited shop purchases.
 */
using System;
using System.Collections.Generic;

public class fcMainSceneManager : fcSingleton<fcMainSceneManager> {
    /// <summary>
    /// Queued description of one hero to spawn; _listAddHero holds these until ReLoadMainHero
    /// consumes them. m_iIndex is the team slot and selects the position and rotation from the five
    /// slot arrays.
    /// </summary>
    private class Add_Hero_Info {
        public System.String m_strResName = System.String.Empty;
        public System.String m_strXmlName = System.String.Empty;
        public System.Int32 m_iIndex = -1;
        public System.UInt64 m_iUid;
        public System.Boolean m_bDeath;
        public fcCharacterFrameEvent m_CharFrameEvent;
        public System.Int32 m_iTranscend;
        public fcE_GRADE_TYPE m_eGrade;
        public Add_Hero_Info(System.String strResName, System.String strXmlName, System.Int32 iIndex, System.UInt64 iUid, System.Boolean bDeath, System.Int32 iTranscend, fcE_GRADE_TYPE eGrade) {
            this.m_strResName = strResName;
            this.m_strXmlName = strXmlName;
            this.m_iIndex = iIndex;
            this.m_iUid = iUid;
            this.m_bDeath = bDeath;
            this.m_iTranscend = iTranscend;
            this.m_eGrade = eGrade;
        }
    }
    /// <summary>
    /// Runtime record of one spawned hero: its scene object, its animation controller and attached
    /// effects, plus a countdown that returns a one-shot reaction to Idle.
    /// </summary>
    private class Main_Hero_Info {
        /// <summary>
        /// Only SetAction sets this, and only for a Once-wrap reaction; while it is true, Update
        /// counts m_fAccumTime down.
        /// </summary>
        private System.Boolean _bUpdate;
        public System.String m_ResName = System.String.Empty;
        public System.Int32 m_iIndex = -1;
        public UnityEngine.GameObject m_Hero;
        public System.UInt64 m_iUid;
        public System.Single m_fAccumTime;
        public fcEffectObject m_eo;
        public fcEffectObject m_classEffect;
        public fcAnimationController m_AnimControl;
        public System.Boolean m_bDeath;
        public Main_Hero_Info() {
        }
        /// <summary>
        /// Runs only while a one-shot reaction is armed. Once the 3-second countdown from SetAction
        /// drops below zero, it plays Idle and disarms, so Idle is started once rather than every
        /// frame.
        /// </summary>
        public void Update() {
            if (!this._bUpdate)
                return;
            this.m_fAccumTime -= UnityEngine.Time.deltaTime;
            if (this.m_fAccumTime < 0.0f && null != this.m_AnimControl) {
                this.m_AnimControl.Play("Idle", System.String.Empty, 0.3f);
                this._bUpdate = false;
            }
        }
        /// <summary>
        /// Reacts to a click only for a living hero that is currently in Idle, so clicks during a
        /// reaction are ignored. Random.Range(0, 100) yields 0 to 99, so values 0 to 29 (30
        /// percent) pick one of m_strActionNames at random; the other 70 percent play Win.
        /// </summary>
        public void SetAction() {
            if (this.m_bDeath)
                return;
            if (this.m_AnimControl.p_CurrentAnimationName != "Idle")
                return;
            System.Int32 iRnd = UnityEngine.Random.Range(0, 100);
            if (iRnd < 30) {
                System.Int32 iRndActionIndex = UnityEngine.Random.Range(0, fcMainSceneManager.Instance.m_strActionNames.Length);
                UnityEngine.AnimationState animationState = this.m_AnimControl.FindAnimation(fcMainSceneManager.Instance.m_strActionNames[iRndActionIndex]);
                // When the controller has no clip of the chosen name, Win is played instead, so
                // the click still gets a reaction.
                if (null == animationState) {
                    this.m_AnimControl.Play("Win", "Idle", 0.3f);
                    return;
                }
                animationState = this.m_AnimControl.Play(fcMainSceneManager.Instance.m_strActionNames[iRndActionIndex], "Idle", 0.3f);
                // Only a Once-wrap clip arms the 3-second timer that makes Update switch to Idle
                // afterwards; other wrap modes leave the timer off.
                if (animationState.wrapMode == UnityEngine.WrapMode.Once) {
                    this.m_fAccumTime = 3f;
                    this._bUpdate = true;
                }
            } else {
                this.m_AnimControl.Play("Win", "Idle", 0.3f);
            }
        }
    }
    /// <summary>
    /// Backdrop prefab names, indexed by the integer value of the mission grade. The three names
    /// repeat every three entries, giving 12 indices.
    /// </summary>
    private readonly System.String[] MAIN_SCENE_PREFAB_NAME = new System.String[] {
        "MainPrefab",
        "MainPrefab_Dark",
        "MainPrefab_Frozen",
        "MainPrefab",
        "MainPrefab_Dark",
        "MainPrefab_Frozen",
        "MainPrefab",
        "MainPrefab_Dark",
        "MainPrefab_Frozen",
        "MainPrefab",
        "MainPrefab_Dark",
        "MainPrefab_Frozen",
    };
    /// <summary>
    /// Count serves as the unset marker; in that case LoadMainScene falls back to the player's
    /// cleared planet grade.
    /// </summary>
    private fcE_MISSION_GRADE_TYPE _lastPlayedMissionGrade = fcE_MISSION_GRADE_TYPE.Count;
    private UnityEngine.GameObject _MainPrefab = null;
    private System.Collections.Generic.List<Main_Hero_Info> _listHero = new System.Collections.Generic.List<Main_Hero_Info>();
    /// <summary>
    /// Holds the heroes from before a reload only while ReLoadMainHero runs; both that method and
    /// DestroyMainHero leave it empty.
    /// </summary>
    private System.Collections.Generic.List<Main_Hero_Info> _listPrev = new System.Collections.Generic.List<Main_Hero_Info>();
    private System.Collections.Generic.List<Add_Hero_Info> _listAddHero = new System.Collections.Generic.List<Add_Hero_Info>();
    private System.Boolean _bReload;
    /// <summary>
    /// Slot transforms copied from the backdrop's Index_1 to Index_5 children. A hero's team index
    /// 0 to 4 selects its entry.
    /// </summary>
    private UnityEngine.Vector3[] _vHeroPosition = new UnityEngine.Vector3[5];
    private UnityEngine.Quaternion[] _qHeroRotation = new UnityEngine.Quaternion[5];
    private const System.String LAYER_NAME = "Main_Hero";
    /// <summary>
    /// True only during the ReLoadMainHero call made by LoadMainHero. It makes dead heroes play
    /// Death visibly instead of jumping to its last frame.
    /// </summary>
    private System.Boolean _bFirstStart;
    private System.Boolean _bPickHero = true;
    private UnityEngine.Camera _characterCamera;
    private fcLUT_Camera _scLutCamera;
    /// <summary>
    /// Names of the random reaction clips used by SetAction; ReAddLoadNamePrefab also adds them to
    /// each hero's frame-event list.
    /// </summary>
    public readonly System.String[] m_strActionNames = new System.String[] {
        "Stun",
        "Damage",
    };
    public fcE_MISSION_GRADE_TYPE p_lastPlayedMissionGrade {
        set {
            this._lastPlayedMissionGrade = value;
        }
    }
    /// <summary>
    /// Reading returns the flag and clears it, so a value of true is seen by exactly one get. Later
    /// reads return false until the flag is set again.
    /// </summary>
    public System.Boolean p_bReloadMainHero {
        get {
            System.Boolean bReload = this._bReload;
            this._bReload = false;
            return bReload;
        }
        set {
            this._bReload = value;
        }
    }
    public System.Boolean p_bPickHero {
        set {
            this._bPickHero = value;
        }
    }
    public UnityEngine.Camera p_CharacterCamera {
        get {
            return this._characterCamera;
        }
        set {
            this._characterCamera = value;
        }
    }
    public fcLUT_Camera p_scLutCamera {
        get {
            return this._scLutCamera;
        }
        set {
            this._scLutCamera = value;
        }
    }
    public void LoadMainScene() {
        // At first load no grade has been passed in, so the grade stored in the player's battle
        // clear info is used.
        if (this._lastPlayedMissionGrade == fcE_MISSION_GRADE_TYPE.Count) {
            this._lastPlayedMissionGrade = fcPlayerInfo.Instance.m_BattleClearInfo.p_eClearPlanetGrade;
        }
        System.Int32 missionGradeIndex = (System.Int32)this._lastPlayedMissionGrade;
        // The backdrop is rebuilt only when none exists or the loaded one has a different name.
        // Reloading the same grade keeps the current object and its slot positions, and so do
        // grades that map to the same name, such as 0 and 3.
        if (null == this._MainPrefab || this.MAIN_SCENE_PREFAB_NAME[missionGradeIndex] != this._MainPrefab.name) {
            if (null != this._MainPrefab) {
                UnityEngine.Object.Destroy(this._MainPrefab);
                this._MainPrefab = null;
            }
            // If the prefab cannot be loaded, the method returns here and skips the camera and LUT
            // setup. Any earlier backdrop has already been destroyed at that point.
            UnityEngine.GameObject LoadPrefab = fcResourceManager.Instance.LoadPrefab(this.MAIN_SCENE_PREFAB_NAME[missionGradeIndex]);
            if (LoadPrefab == null)
                return;
            this._MainPrefab = UnityEngine.Object.Instantiate(LoadPrefab) as UnityEngine.GameObject;
            // Instantiate adds "(Clone)" to the object's name; restoring the prefab name lets the
            // name comparison above match on the next call.
            this._MainPrefab.name = LoadPrefab.name;
            // Each backdrop must contain children named Index_1 through Index_5; the loop reads
            // their world position and rotation into slots 0 to 4.
            for (System.Int32 ipos = 0; ipos < 5; ipos++) {
                UnityEngine.GameObject posObject = fcUIManager.Instance.FindChild(this._MainPrefab, "Index_" + (ipos + 1).ToString());
                this._vHeroPosition[ipos] = posObject.transform.position;
                this._qHeroRotation[ipos] = posObject.transform.rotation;
            }
        }
        // The character camera is created once and kept across calls. It copies the main camera's
        // local transform and clears only the depth buffer, not the colour.
        if (null == this._characterCamera) {
            UnityEngine.GameObject characterCamera = new UnityEngine.GameObject("CharacterCamera");
            this._characterCamera = characterCamera.AddComponent<UnityEngine.Camera>();
            this._characterCamera.fieldOfView = 50.0f;
            this._characterCamera.farClipPlane = 50.0f;
            this._characterCamera.depth = 0;
            this._characterCamera.clearFlags = UnityEngine.CameraClearFlags.Depth;
            // The culling mask combines four layers, including Main_Hero, where heroes and their
            // effects are placed.
            this._characterCamera.cullingMask = (1 << UnityEngine.LayerMask.NameToLayer("TransparentFX") | 1 << UnityEngine.LayerMask.NameToLayer("Ignore Raycast") | 1 << UnityEngine.LayerMask.NameToLayer("Water") | 1 << UnityEngine.LayerMask.NameToLayer("Main_Hero"));
            characterCamera.AddComponent<fcmainSceneCamera>();
            this._characterCamera.transform.localPosition = new UnityEngine.Vector3(UnityEngine.Camera.main.transform.localPosition.x, UnityEngine.Camera.main.transform.localPosition.y, UnityEngine.Camera.main.transform.localPosition.z);
            this._characterCamera.transform.rotation = new UnityEngine.Quaternion(UnityEngine.Camera.main.transform.localRotation.x, UnityEngine.Camera.main.transform.localRotation.y, UnityEngine.Camera.main.transform.localRotation.z, UnityEngine.Camera.main.transform.localRotation.w);
            this._characterCamera.transform.localScale = new UnityEngine.Vector3(UnityEngine.Camera.main.transform.localScale.x, UnityEngine.Camera.main.transform.localScale.y, UnityEngine.Camera.main.transform.localScale.z);
        }
        if (null != UnityEngine.Camera.main) {
            // The main camera is limited to the Default layer, which leaves the hero layers to the
            // character camera.
            UnityEngine.Camera.main.cullingMask = (1 << UnityEngine.LayerMask.NameToLayer("Default"));
            // An existing LUT component on the main camera is reused; otherwise one is added.
            this._scLutCamera = UnityEngine.Camera.main.gameObject.GetComponent<fcLUT_Camera>();
            if (null == this._scLutCamera) {
                this._scLutCamera = UnityEngine.Camera.main.gameObject.AddComponent<fcLUT_Camera>();
            }
            if (null != this._scLutCamera) {
                // Takes the LUT texture of the first planet of this grade, in enumeration order,
                // whose continent index is above zero, and stops there. If no planet qualifies,
                // the camera keeps its current texture.
                foreach (fcDataInfoPlanet dp in fcDataManager.Instance.m_DataPlanetGrade[missionGradeIndex].Values) {
                    if (dp.m_iContinentIndex > 0) {
                        System.String PlanetLutTextureName = fcDataManager.Instance.GetPlanetLutTextureName(dp);
                        UnityEngine.Texture2D texture_Resource = (UnityEngine.Texture2D)fcResourceManager.Instance.Load(PlanetLutTextureName, typeof(UnityEngine.Texture2D));
                        this._scLutCamera._texture_lut = texture_Resource;
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Full rebuild: all heroes are destroyed first, so nothing is carried over, and the queued
    /// entries are spawned with _bFirstStart set. It passes false, so frame-event data is not
    /// rebuilt here, and each entry keeps whatever m_CharFrameEvent it already has.
    /// </summary>
    public void LoadMainHero() {
        this.DestroyMainHero();
        this._bFirstStart = true;
        this.ReLoadMainHero(false);
        this._bFirstStart = false;
    }
    /// <summary>
    /// Effects are parented to the hero object, so destroying the hero removes them as well.
    /// </summary>
    public void DestroyMainHero() {
        foreach (Main_Hero_Info mainHeroInfo in this._listHero) {
            if (null != mainHeroInfo.m_Hero) {
                UnityEngine.Object.Destroy(mainHeroInfo.m_Hero);
            }
        }
        this._listHero.Clear();
        this._listPrev.Clear();
    }
    /// <summary>
    /// Clearing the field makes the next LoadMainScene create a new CharacterCamera object.
    /// </summary>
    public void DestroyCharacterCamera() {
        if (null != this._characterCamera) {
            UnityEngine.Object.Destroy(this._characterCamera);
            this._characterCamera = null;
        }
    }
    /// <summary>
    /// Rebuilds the queue from the player's five team slots. The slot number becomes the position
    /// index, empty or non-fcCharacterObject slots are skipped, and player heroes are never marked
    /// dead.
    /// </summary>
    public void AddInfoPlayerHero() {
        this._listAddHero.Clear();
        for (System.Int32 i = 0; i < 5; ++i) {
            fcCharacterObject characterObject = fcPlayerInfo.Instance.m_Team.m_CharacterObjectList[i] as fcCharacterObject;
            if (null == characterObject)
                continue;
            this._listAddHero.Add(new Add_Hero_Info(characterObject.p_strResName, characterObject.p_strXmlDataName, i, characterObject.p_iUid, false, characterObject.p_iTranscendence, characterObject.p_eGrade));
        }
    }
    /// <summary>
    /// Appends without clearing, so call it after AddInfoPlayerHero, which clears the queue. The
    /// UID is fixed to 0, and iTeamIndex must be 0 to 4 because it indexes the slot arrays.
    /// </summary>
    public void AddInfoFriendHero(System.String strResName, System.String strXmlName, System.Int32 iTeamIndex, System.Boolean bDeath, System.Int32 iTranscend, fcE_GRADE_TYPE eGrade) {
        this._listAddHero.Add(new Add_Hero_Info(strResName, strXmlName, iTeamIndex, 0, bDeath, iTranscend, eGrade));
    }
    /// <summary>
    /// Builds frame-event data for each queued hero. The clip list is Stun, Damage, Idle, Win, in
    /// that order; Death is not in it.
    /// </summary>
    public void ReAddLoadNamePrefab() {
        System.Collections.Generic.List<System.String> addAnimName = new System.Collections.Generic.List<System.String>();
        foreach (System.String actionName in this.m_strActionNames) {
            addAnimName.Add(actionName);
        }
        addAnimName.Add("Idle");
        addAnimName.Add("Win");
        foreach (Add_Hero_Info info in this._listAddHero) {
            fcCharacterFrameEvent characterFrameEvent = new fcCharacterFrameEvent();
            // When loading fails, the entry keeps its previous m_CharFrameEvent.
            if (true == characterFrameEvent.LoadData(info.m_strXmlName)) {
                characterFrameEvent.MakeFrameList(addAnimName.ToArray());
                info.m_CharFrameEvent = characterFrameEvent;
            }
        }
    }
    /// <summary>
    /// Replaces the spawned heroes with the queued ones and empties the queue. Old heroes whose
    /// m_ResName is still non-empty are destroyed, with their effects, before any new hero is
    /// added, so _listPrev is already cleared when _AddMainHero searches it.
    /// </summary>
    public void ReLoadMainHero(System.Boolean bReAdd = true) {
        if (bReAdd) {
            this.ReAddLoadNamePrefab();
        }
        this._listPrev.Clear();
        foreach (Main_Hero_Info info in this._listHero) {
            this._listPrev.Add(info);
        }
        this._listHero.Clear();
        foreach (var info in this._listPrev) {
			// An empty m_ResName marks an entry whose object was taken over, so that object is not
			// destroyed.
			if (info.m_ResName != System.String.Empty) {
				UnityEngine.Object.Destroy(info.m_Hero);
				if (null != info.m_eo)
					UnityEngine.Object.Destroy(info.m_eo.gameObject);
				if (null != info.m_classEffect)
					UnityEngine.Object.Destroy(info.m_classEffect.gameObject);
            }
        }
        this._listPrev.Clear();

        foreach (var info in this._listAddHero) {
            this._AddMainHero(info.m_strResName, info.m_CharFrameEvent, info.m_iIndex, info.m_iUid, info.m_bDeath, info.m_iTranscend, info.m_eGrade);
        }
        // Because the queue is cleared here, a second reload without new AddInfo calls leaves the
        // scene with no heroes.
        this._listAddHero.Clear();
    }
    /// <summary>
    /// Hides or shows the backdrop and every hero together; it does nothing before LoadMainScene.
    /// </summary>
    public void SetMainPrefabActive(System.Boolean bActive) {
        if (null == this._MainPrefab)
            return;
        this._MainPrefab.SetActive(bActive);
        foreach (Main_Hero_Info mainHeroInfo in this._listHero) {
            if (null == mainHeroInfo.m_Hero)
                continue;
            mainHeroInfo.m_Hero.SetActive(bActive);
            // On reactivation, a dead hero's Death clip is restarted and its time set to the clip
            // length, so it shows the clip's final pose.
            if (true == bActive && mainHeroInfo.m_bDeath) {
                UnityEngine.AnimationState animationState = mainHeroInfo.m_AnimControl.Play("Death", System.String.Empty, 0f);
                animationState.time = animationState.length;
            }
        }
    }
    /// <summary>
    /// Casts a ray from the main camera through the mouse position, up to 100 units, against the
    /// Main_Hero layer only. A RaycastHit with no hit has a null transform.
    /// </summary>
    private void _PickHero() {
        UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
        UnityEngine.RaycastHit hit;
        System.Int32 layerMask = 1 << UnityEngine.LayerMask.NameToLayer("Main_Hero");
        UnityEngine.Physics.Raycast(ray, out hit, 100.0f, layerMask);
        if (null == hit.transform) {
            return;
        }
        Main_Hero_Info mainHeroInfo = null;
        // Only a hit whose transform is a hero's root object matches. A hit on any other object
        // logs its name and does nothing.
        foreach (Main_Hero_Info info in this._listHero) {
            if (info.m_Hero == hit.transform.gameObject) {
                mainHeroInfo = info;
                break;
            }
        }
        if (null == mainHeroInfo) {
            UnityEngine.Debug.Log(hit.transform.name);
            return;
        }
        mainHeroInfo.SetAction();
    }
    /// <summary>
    /// Ticks every hero's reaction timer, then handles picking on the frame the left button (index
    /// 0) goes down, if picking is enabled.
    /// </summary>
    public void Update() {
        foreach (Main_Hero_Info mainHeroInfo in this._listHero) {
            mainHeroInfo.Update();
        }
        if (this._bPickHero && UnityEngine.Input.GetMouseButtonDown(0)) {
            this._PickHero();
        }
    }
    /// <summary>
    /// Spawns one hero at slot iTeamIndex. If _listPrev has an entry with the same resource name,
    /// its object is taken and the entry's name blanked so ReLoadMainHero does not destroy it.
    /// Otherwise the prefab is instantiated and given a controller with the frame-event data and a
    /// shadow. It returns with an error log if the prefab is missing.
    /// </summary>
    private void _AddMainHero(System.String strResName, fcCharacterFrameEvent charFrameEvent, System.Int32 iTeamIndex, System.UInt64 iUID, System.Boolean bDeath,
            System.Int32 iTranscend, fcE_GRADE_TYPE eGrade) {
        UnityEngine.GameObject prefab = fcResourceManager.Instance.LoadPrefab(strResName);
        if (null == prefab) {
            fcDebug.LogError("Not found hero prefab! " + strResName);
            return;
        }
        Main_Hero_Info mainHeroInfo = new Main_Hero_Info();
        foreach (var info in this._listPrev) {
            if (info.m_ResName == strResName) {
                info.m_ResName = System.String.Empty;
                mainHeroInfo.m_Hero = info.m_Hero;
                break;
            }
        }
        if (null == mainHeroInfo.m_Hero) {
            mainHeroInfo.m_Hero = UnityEngine.Object.Instantiate(prefab) as UnityEngine.GameObject;
            mainHeroInfo.m_Hero.name = prefab.name;
            mainHeroInfo.m_AnimControl = mainHeroInfo.m_Hero.GetComponent<fcAnimationController>();
            if (null == mainHeroInfo.m_AnimControl) {
                mainHeroInfo.m_AnimControl = mainHeroInfo.m_Hero.AddComponent<fcAnimationController>();
            }
            mainHeroInfo.m_AnimControl.SetFrameEventData(charFrameEvent);
            g_EffectManager.CreateShadow(mainHeroInfo.m_Hero, mainHeroInfo.m_Hero.transform.localScale);
        }
        // Read again because a taken-over object skipped the branch above that sets m_AnimControl.
        mainHeroInfo.m_AnimControl = mainHeroInfo.m_Hero.GetComponent<fcAnimationController>();
        mainHeroInfo.m_bDeath = bDeath;
        if (mainHeroInfo.m_bDeath) {
            // During LoadMainHero the Death clip plays from the start. On later reloads it jumps
            // to the end, so an already-dead hero appears fallen at once.
            if (this._bFirstStart) {
                mainHeroInfo.m_AnimControl.Play("Death", System.String.Empty, 0.3f);
            } else {
                UnityEngine.AnimationState animationState = mainHeroInfo.m_AnimControl.Play("Death", System.String.Empty, 0f);
                animationState.time = animationState.length;
            }
        }
        else {
            mainHeroInfo.m_AnimControl.Play("Idle", System.String.Empty, 0.3f);
        }
        mainHeroInfo.m_ResName = strResName;
        mainHeroInfo.m_iIndex = iTeamIndex;
        mainHeroInfo.m_iUid = iUID;
        this._listHero.Add(mainHeroInfo);
        // Position and rotation are set in world space before parenting to the backdrop. An
        // iTeamIndex outside 0 to 4 throws, and parenting needs LoadMainScene to have created
        // _MainPrefab.
        mainHeroInfo.m_Hero.transform.position = this._vHeroPosition[mainHeroInfo.m_iIndex];
        mainHeroInfo.m_Hero.transform.rotation = this._qHeroRotation[mainHeroInfo.m_iIndex];
        mainHeroInfo.m_Hero.transform.parent = this._MainPrefab.transform;
        // A transcendence effect is added only for levels above 0, and MAX from the effect manager
        // means that level has no effect. Effects are parented to the hero and put on Main_Hero, a
        // layer the character camera draws.
        if(iTranscend > 0) {
            if(null != mainHeroInfo.m_eo) {
                UnityEngine.Object.Destroy(mainHeroInfo.m_eo.gameObject);
            }
            fcE_BATTLE_EFFECT transcendEffect = g_EffectManager.GetTranscendEffect(iTranscend);
            if(fcE_BATTLE_EFFECT.MAX != transcendEffect) {
                mainHeroInfo.m_eo = g_EffectManager.CreateBattleEffect(transcendEffect, mainHeroInfo.m_Hero.transform.position,
                    mainHeroInfo.m_Hero.transform.localRotation, mainHeroInfo.m_Hero.transform.localScale.x);
                mainHeroInfo.m_eo.gameObject.transform.parent = mainHeroInfo.m_Hero.transform;
                mainHeroInfo.m_eo.gameObject.layer = UnityEngine.LayerMask.NameToLayer("Main_Hero");
            }
        }
        // The grade effect is checked for every hero; MAX again means there is none.
        fcE_BATTLE_EFFECT heroGradeEffect = g_EffectManager.GetHeroGradeEffect(eGrade);
        if(fcE_BATTLE_EFFECT.MAX != heroGradeEffect) {
            mainHeroInfo.m_classEffect = g_EffectManager.CreateBattleEffect(heroGradeEffect, mainHeroInfo.m_Hero.transform.position,
                    mainHeroInfo.m_Hero.transform.localRotation, mainHeroInfo.m_Hero.transform.localScale.x);
            mainHeroInfo.m_classEffect.gameObject.transform.parent = mainHeroInfo.m_Hero.transform;
            mainHeroInfo.m_classEffect.gameObject.layer = UnityEngine.LayerMask.NameToLayer("Main_Hero");
        }
        // Puts the hero on the Main_Hero layer, which both the character camera mask and the pick
        // raycast use.
        fcUIManager.Instance.SetLayer(mainHeroInfo.m_Hero, UnityEngine.LayerMask.NameToLayer("Main_Hero"));
    }
    /// <summary>
    /// Wraps the data-manager lookup, logging the key and returning null when no setting exists.
    /// </summary>
    public fcDataInfoHeroCameraSetting GetHeroCameraData(System.Int32 iKey) {
        fcDataInfoHeroCameraSetting dataInfoHeroCameraSetting = fcDataManager.Instance.GetHeroCameraSettingInfo(iKey);
        if (null == dataInfoHeroCameraSetting) {
            fcDebug.Log("Not Found fcHeroCameraSettingData" + "[key : " + iKey + "]");
            return null;
        }
        return dataInfoHeroCameraSetting;
    }
}
public class fcPlayerBaseData {
    public System.Int32 m_iLevel = 1;
    public System.Int32 m_iExp = 0;
    public System.Int32 m_iGold = 0;
    public System.Int32 m_iCarat_Reward = 0;
    public System.Int32 m_iCarat_Purchase = 0;
    public System.Int32 m_iHonor = 0;
    /// <summary>
    /// Read from the data manager when the object is constructed, so that data must be loaded
    /// before any instance is made.
    /// </summary>
    public System.Int32 m_iMaxHonor = fcDataManager.Instance.m_OtherData.m_iStartMaxHonor;
    public System.Int32 m_iMaxExp = 0;
    public System.Int32[] m_iMaterial = new System.Int32[7];
    public System.Int32 m_iBuyDarkCoinCount;
    public System.Int64 m_lResetBuyDarkCoinRemainTime;
    public System.Int32 p_iMaxExp {
        get {
            return this.m_iMaxExp;
        }
    }
    /// <summary>
    /// Total carats are the sum of reward and purchased carats: 100 reward and 50 purchased give
    /// 150.
    /// </summary>
    public System.Int32 p_iCarat {
        get {
            return this.m_iCarat_Reward + this.m_iCarat_Purchase;
        }
    }
    /// <summary>
    /// MemberwiseClone is shallow: the copy shares the m_iMaterial array with the original, so
    /// changing a material count in one changes it in the other.
    /// </summary>
    public fcPlayerBaseData Copy() {
        return (fcPlayerBaseData)MemberwiseClone();
    }
}
public class fcPlayerTutorialTempData {
    public System.Boolean m_bStage10Fail = false;
    public void Reset() {
        this.m_bStage10Fail = false;
    }
}
public class fcAchievementInfo {
    public System.Int32 m_iKey;
    public System.Int32 m_iValue;
    public System.Boolean m_bComplete;
    public System.Boolean m_bRecvReward;
    /// <summary>
    /// Returns the first entry with a matching key, or null when there is none.
    /// </summary>
    public static fcAchievementInfo ListFind(System.Collections.Generic.List<fcAchievementInfo> list, System.Int32 iKey) {
        return list.Find(delegate(fcAchievementInfo info) { return info.m_iKey == iKey; });
    }
}
public class fcBattleClearInfo {
    public System.Boolean m_bInitialized = false;
    public System.Int32 m_iClearSpace = 0;
    public System.Int32 m_iClearDungeon = 0;
    public System.Int32 m_iClearDarkDungeon = 0;
    public System.Int32 m_iTimeAttackScore_HighScore;
    public System.Int32 m_iTimeAttackKillCount_HighScore;
    public System.Int32 m_iTimeAttackScore;
    public System.Int32 m_iTimeAttackKillCount;
    public System.Int32 m_iTimeAttackClearLevel_HighScore = 1;
    public System.Int32 m_iTimeAttackClearLevel = 1;
    private Int32 _iClearPlanet = 0;
    private fcE_MISSION_GRADE_TYPE _eClearPlanetGrade = fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL;
    private Int32 _iClearMission;
    private Int32 _iCurPlanet = -1;
    private Int32 _iRealClearPlanet;
    /// <summary>
    /// One row of 10 stage steps per mission grade, allocated in the constructor and indexed by
    /// grade value, then planet number.
    /// </summary>
    private Int16[][] _clearedStageStep = new Int16[(Int32)fcE_MISSION_GRADE_TYPE.Count][];
    public fcBattleClearInfo() {
        for(Int16 i = 0; i < (Int16)fcE_MISSION_GRADE_TYPE.Count; ++i) {
            _clearedStageStep[i] = new Int16[10];
        }
    }
    public Int32 p_iClearPlanet {
        get {
            return this._iClearPlanet;
        }
        set {
            this._iClearPlanet = value;
        }
    }
    public Int32 p_iClearPlanetMission {
        get {
            return this._iClearPlanet;
        }
    }
    /// <summary>
    /// When the current grade is below the cleared grade in the player's shared clear info, every
    /// continent counts and the grade's maximum is returned. Otherwise an out-of-range current
    /// grade is logged and reset to normal. It then returns the continent index of the planet in
    /// that grade whose key equals _iClearPlanet, or 0 when none matches.
    /// </summary>
    public Int32 p_iClearPlanetCount {
        get {
            if(fcPlayerInfo.Instance.m_eCurMissionGrade < fcPlayerInfo.Instance.m_BattleClearInfo.p_eClearPlanetGrade) {
                return fcGameManager.Instance.GetMaxContinent();
            } else {
                if(fcPlayerInfo.Instance.m_eCurMissionGrade < fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL || fcPlayerInfo.Instance.m_eCurMissionGrade >= fcE_MISSION_GRADE_TYPE.Count) {
                    fcDebug.LogError("invalid m_eCurMissionGrade!!!");
                    fcPlayerInfo.Instance.m_eCurMissionGrade = fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL;
                }
                foreach(var planetData in fcDataManager.Instance.m_DataPlanetGrade[(Int32)fcPlayerInfo.Instance.m_eCurMissionGrade].Values) {
                    if(planetData.m_iKey == this._iClearPlanet) {
                        return planetData.m_iContinentIndex;
                    }
                }
                return 0;
            }
        }
    }
    public fcE_MISSION_GRADE_TYPE p_eClearPlanetGrade {
        get {
            return this._eClearPlanetGrade;
        }
        set {
            this._eClearPlanetGrade = value;
        }
    }
    public Int32 p_iClearMission {
        get {
            return this._iClearMission;
        }
        set {
            this._iClearMission = value;
        }
    }
    /// <summary>
    /// True whenever the stored grade's underlying value is zero or more.
    /// </summary>
    public Boolean p_bNormalMissionAllClear {
        get { return (Int32)p_eClearPlanetGrade > -1; }
    }
    public Int32 p_iCurPlanet {
        get {
            return this._iCurPlanet;
        }
        set {
            this._iCurPlanet = value;
        }
    }
    /// <summary>
    /// Copies element by element into the existing rows instead of keeping the given arrays, so
    /// value needs at least Count rows of 10 entries each.
    /// </summary>
    public Int16[][] p_clearedStageStep {
        set {
            for(Int32 missions = 0; missions < (Int32)fcE_MISSION_GRADE_TYPE.Count; ++missions) {
                for(Int32 planets = 0; planets < 10; ++planets) {
                    this._clearedStageStep[missions][planets] = value[missions][planets];
                }
            }
        }
    }
    /// <summary>
    /// planetNo must be 0 to 9, the row length allocated in the constructor.
    /// </summary>
    public Int32 GetClearedStageStep(fcE_MISSION_GRADE_TYPE missionGrade, Int32 planetNo) {
        return this._clearedStageStep[(Int32)missionGrade][planetNo];
    }
    /// <summary>
    /// stageNo is truncated to Int16 when stored.
    /// </summary>
    public void SetClearedStageStep(fcE_MISSION_GRADE_TYPE missionGrade, Int32 planetNo, Int32 stageNo) {
        this._clearedStageStep[(Int32)missionGrade][planetNo] = (Int16)stageNo;
    }
    /// <summary>
    /// Shallow copy: _clearedStageStep is the same jagged array in both objects, so
    /// SetClearedStageStep on a copy also changes the original.
    /// </summary>
    public fcBattleClearInfo Copy() {
        return (fcBattleClearInfo)this.MemberwiseClone();
    }

    /// <summary>
    /// 실제로 클리어 한 플래닛
    /// </summary>
    public Int32 p_iRealClearPlanet {
        get { return this._iRealClearPlanet; }
        set { this._iRealClearPlanet = value; }
    }
}
public class fcHeroCollectionInfo {
    public byte m_collectionFlag;
    public bool m_bNew;

}
public class fcContentsDataLevel {
    public System.Int32 m_iSpace;
    public System.Int32 m_iContinent;
    public System.Int32 m_iDungeon;
    public System.Int32 m_iOpenStageGrade;

    public System.Boolean m_bTranscendence = true;
    public System.Boolean m_bAccessory = true;
    public System.Boolean m_bChangeHero = true;
    public System.Boolean m_bEventDungeon = true;
    public System.Boolean m_bDailyQuest = true;
    public System.Boolean m_bTradeItem = true;
    public System.Boolean m_bGuild = true;
    public bool m_GuildRaid = true;

    public System.Boolean m_bEventExpedition = true;
    public System.Boolean m_bExpedition = true;
    public System.Boolean m_bDarkDungeon = true;
    public System.Boolean m_bDarkRaid = true;
    public System.Boolean m_bPromotionHero = true;
    public System.Boolean m_bRandomPromotionHero = true;
    public System.Boolean m_bTranscendenceHeroUseItem = true;
    public System.Boolean m_bPromotionItem = true;
    public System.Boolean m_bRandomPromotionItem = true;
    /// <summary>
    /// Returns false only when a positive continent limit is set and iContinent's position within a
    /// cycle of GetMaxContinent() times m_iOpenStageGrade continents exceeds it. With 10 continents
    /// and m_iOpenStageGrade 2 the cycle is 20: iContinent 23 gives 3, which a limit of 5 allows,
    /// while 17 exceeds it. A limit of 0 or less allows everything. When the limit is positive, the
    /// product must be non-zero.
    /// </summary>
    public bool IsContinentLimit(int iContinent) {
        if (this.m_iContinent > 0) {
            int iTotalContinent = fcGameManager.Instance.GetMaxContinent() * this.m_iOpenStageGrade;
            int iCurContinentIndex = iContinent % iTotalContinent;

            if (iCurContinentIndex > this.m_iContinent) {
                return false;
            }
        }
        return true;
    }
}
public class fcWantedInfo {
    public int m_iDifficult = 0;
    public int m_iContinent = 0;
    public int m_iMissionIndex = 0;
    public int m_iCurWantedHP = 0;
    public System.DateTime m_dtRemainTime;

    int _iWantedMobKey = 0;
    fcDataInfoCharacter _WantedDC = null;
    fcCharacterStates _WantedMobStates = new fcCharacterStates();
    
    /// <summary>
    /// Setting 0 clears the character data. Any other key looks it up and, when found, fills the
    /// stats using the wanted level from other data. If the lookup fails, _WantedMobStates keeps
    /// its previous values.
    /// </summary>
    public int p_iWantedMobKey {
        get {
            return this._iWantedMobKey;
        }
        set {
            this._iWantedMobKey = value;
            this._WantedDC = (0 == value) ? null : fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(this._iWantedMobKey, fcE_DATAINFO_TYPE.Character);

            if (null != this._WantedDC) {
                this._WantedMobStates.SetStates(this._WantedDC, fcDataManager.Instance.m_OtherData.GetWantedInfoLevel(this._iWantedMobKey), 0);
            }
        }
    }
    public fcDataInfoCharacter p_WantedDC {
        get { return _WantedDC; }
    }
    /// <summary>
    /// Full HP taken from the stats filled in by the p_iWantedMobKey setter.
    /// </summary>
    public int p_iMaxWantedHP {
        get {
            return _WantedMobStates.p_iHP;
        }
    }

    /// <summary>
    /// True only while the deadline is still in the future and character data is loaded; a key of 0
    /// makes it false regardless of time.
    /// </summary>
    public bool Available() {
        if (((this.m_dtRemainTime - System.DateTime.Now).TotalSeconds > 0) && (this._WantedDC != null))
            return true;

        return false;
    }
}

/// <summary>
/// 합성 결과 정보.
/// </summary>
public class fcCombineResultInfo {
    /// <summary>
    /// 재료 캐릭터 UID(합성 베이스 캐릭터).
    /// </summary>
    public ulong _oldHeroNo1 = 0;
    /// <summary>
    /// 재료 캐릭터 UID(합성 재료 캐릭터).
    /// </summary>
    public ulong _oldHeroNo2 = 0;
    /// <summary>
    /// 결과 영웅 키 리스트.
    /// </summary>
    public List<int> _resultHeroKeys = new List<int>();
    /// <summary>
    /// 정보 초기화.
    /// </summary>
    public void Reset() {
        _oldHeroNo1 = 0;
        _oldHeroNo2 = 0;
        _resultHeroKeys.Clear();
    }
    /// <summary>
    /// 유효한 정보 인지.
    /// </summary>
    /// <returns>true 면 유효, false 면 유효하지 않음.</returns>
    public bool p_isValidInfo {
        get {
            // Both UIDs must be non-zero; one alone is not enough.
            return _oldHeroNo1 != 0 && _oldHeroNo2 != 0;
        }
    }
}

/// <summary>
/// 일정한 시간마다 리셋 되는 쇼핑 정보.
/// </summary>
public class fcShopProductTermRemainInfo {
    /// <summary>
    /// 상품 넘버.
    /// </summary>
    public int _productNo;
    /// <summary>
    /// 구입한 수량.
    /// </summary>
    public int _buyCount;
    /// <summary>
    /// 갱신 시간 도달여부 체크 여부.
    /// </summary>
    public bool _isCheckEndTime = false;
    /// <summary>
    /// 초기화 시간 예정시간.
    /// </summary>
	public System.DateTime _remainTime = System.DateTime.Now;
    /// <summary>
    /// 생성자.
    /// </summary>
    /// <param name="productNo">상품 넘버.</param>
    /// <param name="remainTime">남은 시간값.</param>
    /// <param name="buyCount">구입한 수량.</param>
    public fcShopProductTermRemainInfo(int productNo, long remainTime, int buyCount) {
        // remainTime counts seconds from now and is turned into an absolute local time; for 3600,
        // the reset time is one hour after construction.
        _productNo = productNo;
        _remainTime = System.DateTime.Now.AddSeconds(remainTime);
        _buyCount = buyCount;
        _isCheckEndTime = false;
    }
    /// <summary>
    /// 남은 시간.
    /// </summary>
    public double RemainTime {
        get {
            // Becomes negative once the reset time passes, so the sign shows whether it has been
            // reached.
            return (_remainTime - System.DateTime.Now).TotalSeconds;
        }
    }
}
