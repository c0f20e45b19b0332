/*
 * Sets up the battle scene and then drives the battle each frame. Start frees memory, instantiates
 * the camera prefab that fits the mission mode, creates the battle UI and fades it in. Update
 * waits half a second of fcGlobalObject's real-time delta and calls _BattleStart once. From then
 * on it forwards every frame to fcBattleManager.Update and handles Escape. OnApplicationPause
 * shows or closes the battle menu depending on battle status.
 */
using System;
using UnityEngine;

public class fcBattleSceneObject : MonoBehaviour
{
	private float _fLoadBattleStart;

	private bool _bLoadBattleStart;

	~fcBattleSceneObject()
	{
	}

	private void Awake()
	{
		System.GC.Collect();
	}

	private void Start()
	{
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		base.useGUILayout = false;
		UICamera.useInput = true;
		// Stays true unless the extend camera takes over in front view, in which case the normal
		// camera is created inactive.
		bool bActive = true;
		GameObject go;
		if (fcBattleManager.Instance.p_MissionModeTypeIsRaid)
		{
			// Raid cameras are looked up per planet, so planet key 3 loads RaidCamera_3. Raid is
			// checked before PvP and event.
			go = fcSingleton<fcResourceManager>.Instance.LoadPrefab("RaidCamera_" + fcBattleManager.Instance.p_iPlanetKey.ToString());
		}
		else if (fcBattleManager.Instance.p_IsPvpMap)
		{
			go = fcSingleton<fcResourceManager>.Instance.LoadPrefab("PvPCamera");
		}
		else if (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Event)
		{
			go = fcSingleton<fcResourceManager>.Instance.LoadPrefab("BattleCamera");
		}
		else
		{
			go = fcSingleton<fcResourceManager>.Instance.LoadPrefab(fcSingleton<fcStageManager>.Instance.p_strNormalCamera);
			// Only normal missions can add an extend camera, and an empty name skips it.
			if (fcSingleton<fcStageManager>.Instance.p_strExtendCamera.Length > 0)
			{
				GameObject gameObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab(fcSingleton<fcStageManager>.Instance.p_strExtendCamera);
				if (gameObject != null)
				{
					// Created inactive and kept on fcUIManager next to the normal camera.
					fcSingleton<fcUIManager>.Instance.m_H_BattleCameraEx = (GameObject)UnityEngine.Object.Instantiate(gameObject);
					fcSingleton<fcUIManager>.Instance.m_H_BattleCameraEx.name = gameObject.name;
					fcSingleton<fcUIManager>.Instance.m_H_BattleCameraEx.SetActive(false);
				}
				if (fcSingleton<fcUserConfig>.Instance.m_eCameraViewType == fcE_CAMERA_VIEW_TYPE.fcECVT_FRONT && fcSingleton<fcUIManager>.Instance.m_H_BattleCameraEx != null)
				{
					bActive = false;
					fcSingleton<fcUIManager>.Instance.m_H_BattleCameraEx.SetActive(true);
				}
			}
		}
		fcSingleton<fcUIManager>.Instance.m_H_BattleCamera = (GameObject)UnityEngine.Object.Instantiate(go);
		fcSingleton<fcUIManager>.Instance.m_H_BattleCamera.name = go.name;
		fcSingleton<fcUIManager>.Instance.m_H_BattleCamera.SetActive(bActive);
		fcSingleton<fcUIManager>.Instance.CreateUI("UI_Battle");
		fcSingleton<fcUIManager>.Instance.ChangeScene(0, 0);
		fcUIManager.m_BattleUI.ShowCharacterGaugeInfo(false, false);
		this._fLoadBattleStart = 0f;
		this._bLoadBattleStart = false;
		fcUIManager.m_FadeUI.Run(false, 1f);
		fcSingleton<fcUIManager>.Instance.SetActive(fcSingleton<fcUIManager>.Instance.p_goCommonUI, true);
		fcUIManager.m_ChatUI.SceneInit();
		fcDebug.Log("BattleSceneObject - Start Complete!", "None");
	}

	private void _BattleStart()
	{
		fcBattleManager.Instance.StartBattle();
		// Binds ten skill slots; the last argument is true for slots 0 to 4 and false for 5 to 9.
		for (int i = 0; i < 10; i++)
		{
			fcDataInfoSkill useSkill = fcBattleManager.Instance.p_PlayerSkillInfo.GetUseSkill(i);
			fcCharacterObject useSkillHero = fcBattleManager.Instance.p_PlayerSkillInfo.GetUseSkillHero(i);
			fcUIManager.m_BattleUI.SetSkillButton(useSkillHero, useSkill, i, i < 5);
		}
		fcDebug.Log("BattleSceneObject - _BattleStart!", "None");
	}

	private void Update()
	{
		if (this._bLoadBattleStart)
		{
			// Escape is ignored while a message box or tutorial box is open. It first closes an
			// open option UI, saving options and resetting game speed, and only otherwise calls
			// ShowMenu(false).
			if (!fcSingleton<fcUIManager>.Instance.p_bShowMessageBox && !fcSingleton<fcUIManager>.Instance.p_bShowTutorialBox && Input.GetKeyUp(KeyCode.Escape))
			{
				if (fcSingleton<fcUIManager>.Instance.p_scOptionUI != null && fcSingleton<fcUIManager>.Instance.p_scOptionUI.p_IsShow)
				{
					fcSingleton<fcUIManager>.Instance.p_scOptionUI.SetShow(false);
					fcSingleton<fcUserConfig>.Instance.SaveOption();
					fcUIManager.m_BattleUI.p_scMenu.GameSpeedInit();
				}
				else if (fcUIManager.m_BattleUI != null)
				{
					fcUIManager.m_BattleUI.ShowMenu(false);
				}
			}
			fcBattleManager.Instance.Update();
			return;
		}
		// fcBattleManager.Update is not called until the battle starts. This timer uses real time,
		// so 0.5 means half a real second.
		this._fLoadBattleStart += fcGlobalObject.p_GlobalObject.p_fDeltaTime;
		if (this._fLoadBattleStart >= 0.5f)
		{
			this._BattleStart();
			this._bLoadBattleStart = true;
		}
	}

	private void OnApplicationPause(bool bPause)
	{
		// Unity calls this on both pause and resume. A running battle queues a message to show the
		// battle menu; otherwise ShowMenu(false) runs when no other overlay is open.
		if (fcBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.Run)
		{
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_ShowBattleMenu(), false);
		}
		else if (!fcSingleton<fcUIManager>.Instance.p_bShowMessageBox && !fcSingleton<fcUIManager>.Instance.p_bShowTutorialBox && !fcSingleton<fcUIManager>.Instance.p_scOptionUI.p_IsShow && fcUIManager.m_BattleUI != null)
		{
			fcUIManager.m_BattleUI.ShowMenu(false);
		}
	}
}
