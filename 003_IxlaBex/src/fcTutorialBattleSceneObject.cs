/*
 * Scene driver for the tutorial battle. Start chooses and instantiates the battle camera by
 * mission mode, builds the battle UI and fades in. Update waits 0.5 seconds of global delta time,
 * starts the battle once, and from then on passes every frame to fcTutorialBattleManager.Update.
 * Pausing the app opens the battle menu while a battle is running and otherwise hides it when no
 * message or tutorial box is shown.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class fcTutorialBattleSceneObject : MonoBehaviour {
    /* private instance variables */
    private float _fLoadBattleStart;                    // 전투시작 시간을 기다린다.
    private bool _bLoadBattleStart;                     // 전투시작 시간을 기다린다.

    /* finalizer */
    ~fcTutorialBattleSceneObject() {
    }

    // Awake is called when the script instance is being loaded.
    void Awake() {
        System.GC.Collect();
    }

    // Use this for initialization
    void Start () {
        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        useGUILayout = false;
        bool bActive = true;

        GameObject mainCamera;

        // Cameras are chosen in this order: Raid and GuildBossRaid use a prefab for each planet
        // (planet key 3 gives "RaidCamera_3"), then PvP maps, then Event mode. Every other mode
        // uses the stage's normal camera and, if one is set, an extended camera.
        if (fcTutorialBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Raid ||
            fcTutorialBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid) {
            mainCamera = fcResourceManager.Instance.LoadPrefab("RaidCamera_" + fcTutorialBattleManager.Instance.p_iPlanetKey);
        }
        else if ( fcTutorialBattleManager.Instance.p_IsPvpMap )
            mainCamera = fcResourceManager.Instance.LoadPrefab("PvPCamera");
        else if ( fcTutorialBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Event )
            mainCamera = fcResourceManager.Instance.LoadPrefab("BattleCamera");
        else {
            mainCamera = fcResourceManager.Instance.LoadPrefab(fcStageManager.Instance.p_strNormalCamera);

            // The extended camera is created inactive. It becomes the active one only with the
            // front view setting, and in that case the main camera below is created but disabled.
            if ( fcStageManager.Instance.p_strExtendCamera.Length > 0 ) {
                GameObject backCam = fcResourceManager.Instance.LoadPrefab(fcStageManager.Instance.p_strExtendCamera);

                if ( backCam != null ) {
                    fcUIManager.Instance.m_H_BattleCameraEx = (GameObject) GameObject.Instantiate(backCam);
                    fcUIManager.Instance.m_H_BattleCameraEx.name = backCam.name;
                    fcUIManager.Instance.m_H_BattleCameraEx.SetActive(false);
                }

                if ( fcUserConfig.Instance.m_eCameraViewType == fcE_CAMERA_VIEW_TYPE.fcECVT_FRONT && fcUIManager.Instance.m_H_BattleCameraEx != null ) {
                    bActive = false;
                    fcUIManager.Instance.m_H_BattleCameraEx.SetActive(true);
                }
            }
        }
        
        fcUIManager.Instance.m_H_BattleCamera = (GameObject) GameObject.Instantiate(mainCamera);
        // Copying the prefab name keeps Unity's "(Clone)" suffix off the instance.
        fcUIManager.Instance.m_H_BattleCamera.name = mainCamera.name;
        fcUIManager.Instance.m_H_BattleCamera.SetActive(bActive);
        fcUIManager.Instance.CreateUI("UI_Battle");
        fcUIManager.Instance.ChangeScene(0,0);

        fcUIManager.m_BattleUI.ShowCharacterGaugeInfo(false, false);

        _fLoadBattleStart = 0.0f;
        _bLoadBattleStart = false;

        fcUIManager.m_FadeUI.Run(false, 1.0f);
        fcUIManager.Instance.SetActive(fcUIManager.Instance.p_goCommonUI, true);
        
        fcUIManager.m_ChatUI.SceneInit();

        fcDebug.Log("TutorialBattleSceneObject - Start Complete!");
    }

    void _BattleStart() {
        fcTutorialBattleManager.Instance.StartBattle();

        // Fills ten skill button slots from the player's skill info. The last argument is true for
        // slots 0 to 4 and false for slots 5 to 9.
        for ( int i = 0 ; i < 10 ; ++i ) {
            fcDataInfoSkill dataSkill= fcTutorialBattleManager.Instance.p_PlayerSkillInfo.GetUseSkill(i);
            fcCharacterObject caster = fcTutorialBattleManager.Instance.p_PlayerSkillInfo.GetUseSkillHero(i);

			fcUIManager.m_BattleUI.SetSkillButton(caster, dataSkill, i, i < 5);
        }
        // Queues a scene change message for the level that is currently loaded.
        fcGameMessageManager.Instance.AddMessage(new fcGM_ChangeScene(Application.loadedLevel, 0,0), false);
        fcDebug.Log("TutorialBattleSceneObject - _BattleStart!");
    }

    // Update is called once per frame
    void Update () {
        // 전투시작.
        if ( _bLoadBattleStart == false ) {
            // Uses the global object's delta time, not Time.deltaTime. The return below keeps the
            // manager from updating before the battle has started.
            _fLoadBattleStart += fcGlobalObject.p_GlobalObject.p_fDeltaTime;
            if ( _fLoadBattleStart >= 0.5f ) {
                _BattleStart();
                _bLoadBattleStart = true;
            }

            return;
        }

        fcTutorialBattleManager.Instance.Update();
    }

    #region MonoBehaviour Member functions
    void OnApplicationPause(bool bPause) {
        if ( fcTutorialBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.Run )
            fcGameMessageManager.Instance.AddMessage(new fcGM_ShowBattleMenu(), false);
        else if ( !fcUIManager.Instance.p_bShowMessageBox && !fcUIManager.Instance.p_bShowTutorialBox && fcUIManager.m_BattleUI != null ) {
            fcUIManager.m_BattleUI.ShowMenu( false );
        }
    }
    #endregion



}
