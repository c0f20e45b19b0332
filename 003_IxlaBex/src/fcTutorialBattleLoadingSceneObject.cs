/*
 * Shows the battle loading screen before the tutorial battle and moves to that battle when loading
 * ends. Start builds the loading UI and keeps its fcUILoadingBattle. The first Update then either
 * runs the Loading coroutine for asset bundles or starts the battle scene load directly and times
 * a one-second bar. Whichever path sets _bLoadComplete makes Update open the tutorial battle once
 * and drop the UI reference, which stops further updates.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;
using UnityEngine;

public class fcTutorialBattleLoadingSceneObject : MonoBehaviour
{
	private float _fLoadingTime = 0.0f;
	private bool _bLoadComplete = false;
	private fcUILoadingBattle _scBattleLoading = null;
	private bool _bLoadStart = false;
	/// <summary>
	/// Replaced in Loading by the preload list count before it is used.
	/// </summary>
	private float _fLoadingTotal = 0.2f;

	public fcTutorialBattleLoadingSceneObject()
	{
	}
	
	void Awake()
	{
		GC.Collect();
	}
	
	void Start()
	{
		GC.Collect();
		Resources.UnloadUnusedAssets();
		
		base.useGUILayout = false;
		fcSingleton<fcUIManager>.Instance.SetActive(fcSingleton<fcUIManager>.Instance.p_goCommonUI, false);
		fcSingleton<fcUIManager>.Instance.CreateUI("UI_Loading_Battle");
		// Posts the change-scene message for the current level index.
		fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_ChangeScene(Application.loadedLevel, 0, 0),  false);

		GameObject goBattleLoading = GameObject.Find("UI_Loading_Battle");
		_scBattleLoading = goBattleLoading.GetComponent<fcUILoadingBattle>();
		fcDebug.Log("TutorialBattleLoadingSceneObject - Start Complete!", "None");
	}
	
	void Update()
	{
		if(_scBattleLoading != null)
		{
			// Loading starts only once, on the first Update after the loading UI is found.
			if (! _bLoadStart)
			{
				_bLoadStart = true;
				_fLoadingTime = 0.0f;
				if (fcSingleton<fcResourceManager>.Instance.p_bIsAssetBundle)
				{
					StartCoroutine(Loading());
				}
				else
				{
					fcTutorialBattleManager.Instance.StartResourceLoadCreateBattleScene();
				}
			}

			// Without asset bundles the bar shows elapsed seconds, so loading counts as done after
			// about one second.
			if (! fcSingleton<fcResourceManager>.Instance.p_bIsAssetBundle)
			{
				_fLoadingTime += Time.deltaTime;
				_scBattleLoading.p_fProgress = _fLoadingTime;
		
				if(_scBattleLoading.p_fProgress >= 1.0f)
				{
					_bLoadComplete = true;
				}
			}                  						
	
			if (_bLoadComplete == true)
			{
                _bLoadComplete = false;
                fcDebug.Log("TutorialBattleLoadingSceneObject - Loading Complete !", "None");
                fcSingleton<fcGameManager>.Instance.GoToTutorialBattleScene();
                // Clearing the reference makes every later Update skip this block, so the battle
                // scene is opened only once.
                _scBattleLoading = null;
			}
			
			if(fcSingleton<fcUIManager>.Instance.p_bShowTutorialBox == true )
			{
				fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
			}
		}	
	}

	IEnumerator Loading()
	{
		List<string> listPreload = new List<string>();
		listPreload.Add("UI_Battle.prefab");
		listPreload.Add("InGameGaugeInfo.prefab");
		listPreload.Add("ConditionIconAtlas.prefab");
		listPreload.Add("DamageDisplay.prefab");
		if (fcTutorialBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Raid ||
		    fcTutorialBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid)
		{
			listPreload.Add("RaidCamera.prefab");
		}
		else if (fcTutorialBattleManager.Instance.p_IsPvpMap)
		{
			listPreload.Add("PvPCamera.prefab");
		}
		else
		{
			listPreload.Add("BattleCamera.prefab");
		}
		
		// Prefabs and battle sounds share the first 15% of the bar; with 5 prefabs and 3 sounds,
		// after the fourth item it reads 4 / 8 × 0.15 = 0.075.
		float fPreloadCount = listPreload.Count + fcSingleton<fcSoundManager>.Instance.p_listBattleSound.Count;
		Type type = typeof(GameObject);
		float fProcess = 0.0f;

		int iIndex = 0;
		for (iIndex = 0; iIndex < listPreload.Count; )
		{
			// Four items are queued per frame.
			for (int i = 0; i < 4; ++i)
			{
				if (iIndex >= listPreload.Count)
					break;

				string strFileName = System.IO.Path.GetFileNameWithoutExtension(listPreload[iIndex]);
				strFileName += ".prefab";
				fcSingleton<fcResourceManager>.Instance.AddPreloadObject(strFileName, type);
				iIndex++;

				fProcess++;
				_scBattleLoading.p_fProgress = fProcess / fPreloadCount * 0.15f;
			}
			yield return 0;
		}
		
		iIndex = 0;
		type = typeof(AudioClip);
		for (iIndex = 0; iIndex < fcSingleton<fcSoundManager>.Instance.p_listBattleSound.Count; )
		{
			for (int i = 0; i < 4; ++i)
			{
				if (iIndex >= fcSingleton<fcSoundManager>.Instance.p_listBattleSound.Count)
					break;
				
				fcSingleton<fcResourceManager>.Instance.AddPreloadObject(fcSingleton<fcSoundManager>.Instance.p_listBattleSound[iIndex], type);
				iIndex++;
				
				fProcess++;
				_scBattleLoading.p_fProgress = fProcess / fPreloadCount * 0.15f;
			}

			yield return 0;
		}
		
		fcTutorialBattleManager.Instance.StartResourceLoadCreateBattleScene();
		// Jumps the bar to 20% once the battle scene load has started.
		while (_scBattleLoading.p_fProgress < 0.2f)
		{
			_scBattleLoading.p_fProgress = 0.2f;
			yield return 0;
		}
		
		_fLoadingTotal = fcSingleton<fcResourceManager>.Instance.PreloadListCount();
		int iRenturnCount = 0;
		fProcess = 0.0f;

		// Each UpdatePreloading call that returns false adds one step of the remaining 80%, and
		// the coroutine yields every third call; with 30 preload entries, 15 calls give 0.2 + 15 /
		// 30 × 0.8 = 0.6.
		while (!fcSingleton<fcResourceManager>.Instance.UpdatePreloading())
		{
			fProcess++;
			_scBattleLoading.p_fProgress = 0.2f + fProcess / _fLoadingTotal * 0.8f;
			iRenturnCount++;
			
			if (3 > iRenturnCount)
				continue;
			
			iRenturnCount = 0;
			yield return 0;
		}
		
		_scBattleLoading.p_fProgress = 1.0f;
		_bLoadComplete = true;
	}
}
