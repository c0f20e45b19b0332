/*
 * Runs the loading screen shown before a battle and switches to the battle scene once loading
 * ends. Start frees memory, hides the common UI, creates the battle loading UI and keeps its
 * component. Update starts loading on the first frame that component is set. With asset bundles,
 * the Loading coroutine queues preload objects, starts battle creation and drives the progress
 * bar; otherwise progress is just elapsed seconds. Either path sets _bLoadComplete, which Update
 * handles once before calling GoToBattleScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class fcBattleLoadingSceneObject : MonoBehaviour
{
	private float _fLoadingTime;

	private bool _bLoadComplete;

	private fcUILoadingBattle _scBattleLoading;

	private bool _bLoadStart;

	/// <summary>
	/// This start value is replaced in Loading by the preload list count, which then divides the
	/// last 80% of the bar.
	/// </summary>
	private float _fLoadingTotal = 0.2f;

	private void Awake()
	{
		System.GC.Collect();
	}

	private void Start()
	{
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		base.useGUILayout = false;
		fcSingleton<fcUIManager>.Instance.SetActive(fcSingleton<fcUIManager>.Instance.p_goCommonUI, false);
		fcSingleton<fcUIManager>.Instance.CloseTutorialFocus();
		fcSingleton<fcUIManager>.Instance.CreateUI("UI_Loading_Battle");
		fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_ChangeScene(Application.loadedLevel, 0, 0), false);
		GameObject gameObject = GameObject.Find("UI_Loading_Battle");
		// Update does nothing until this is set, and clearing it after the scene change keeps the
		// completion branch from running twice.
		this._scBattleLoading = gameObject.GetComponent<fcUILoadingBattle>();
		fcDebug.Log("BattleLoadingSceneObject - Start Complete!", "None");
	}

	private void Update()
	{
		if (this._scBattleLoading != null)
		{
			if (!this._bLoadStart)
			{
				this._bLoadStart = true;
				this._fLoadingTime = 0f;
				if (fcSingleton<fcResourceManager>.Instance.p_bIsAssetBundle)
				{
					base.StartCoroutine(this.Loading());
				}
				else
				{
					fcBattleManager.Instance.StartResourceLoadCreateBattleScene();
				}
			}
			if (!fcSingleton<fcResourceManager>.Instance.p_bIsAssetBundle)
			{
				// Without asset bundles, progress equals elapsed seconds, so completion fires
				// after about one second.
				this._fLoadingTime += Time.deltaTime;
				this._scBattleLoading.p_fProgress = this._fLoadingTime;
				if (this._scBattleLoading.p_fProgress >= 1f)
				{
					this._bLoadComplete = true;
				}
			}
			if (this._bLoadComplete)
			{
				this._bLoadComplete = false;
				fcDebug.Log("BattleLoadingSceneObject - Loading Complete !", "None");
				fcSingleton<fcGameManager>.Instance.GoToBattleScene();
				this._scBattleLoading = null;
			}
			if (fcSingleton<fcUIManager>.Instance.p_bShowTutorialBox)
			{
				fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
			}
		}
	}

	private IEnumerator Loading()
	{
		List<string> listPreload = new List<string>();
		listPreload.Add("UI_Battle.prefab");
		listPreload.Add("InGameGaugeInfo.prefab");
		listPreload.Add("ConditionIconAtlas.prefab");
		listPreload.Add("DamageDisplay.prefab");
		if (fcBattleManager.Instance.p_MissionModeTypeIsRaid)
		{
			listPreload.Add("RaidCamera.prefab");
		}
		else if (fcBattleManager.Instance.p_IsPvpMap)
		{
			listPreload.Add("PvPCamera.prefab");
		}
		else
		{
			listPreload.Add("BattleCamera.prefab");
		}
		// This is the denominator for the first 15% of the bar. It counts the five queued prefabs
		// plus every battle sound, so it is never zero. For example, 5 prefabs and 3 sounds give
		// 8, and after the first frame's four items progress is 4 / 8 * 0.15 = 0.075.
		float fPreloadCount = (float)(listPreload.Count + fcSingleton<fcSoundManager>.Instance.p_listBattleSound.Count);
		Type type = typeof(GameObject);
		float fProcess = 0f;
		int iIndex = 0;
		iIndex = 0;
		while (iIndex < listPreload.Count)
		{
			// At most four items are queued per frame before yielding.
			for (int iRenturnCount = 0; iRenturnCount < 4; iRenturnCount++)
			{
				if (iIndex < listPreload.Count)
				{
					// Only the file name is kept and .prefab is re-appended, so any folder part of
					// the entry is dropped.
					string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(listPreload[iIndex]);
					fileNameWithoutExtension += ".prefab";
					fcSingleton<fcResourceManager>.Instance.AddPreloadObject(fileNameWithoutExtension, type);
					iIndex++;
					fProcess += 1f;
					this._scBattleLoading.p_fProgress = fProcess / fPreloadCount * 0.15f;
				}
			}
			yield return 0;
		}
		iIndex = 0;
		type = typeof(AudioClip);
		iIndex = 0;
		while (iIndex < fcSingleton<fcSoundManager>.Instance.p_listBattleSound.Count)
		{
			for (int iRenturnCount = 0; iRenturnCount < 4; iRenturnCount++)
			{
				if (iIndex < fcSingleton<fcSoundManager>.Instance.p_listBattleSound.Count)
				{
					fcSingleton<fcResourceManager>.Instance.AddPreloadObject(fcSingleton<fcSoundManager>.Instance.p_listBattleSound[iIndex], type);
					iIndex++;
					fProcess += 1f;
					this._scBattleLoading.p_fProgress = fProcess / fPreloadCount * 0.15f;
				}
			}
			yield return 0;
		}
		fcBattleManager.Instance.StartResourceLoadCreateBattleScene();
		// Lifts the bar to 0.2 once battle creation has started, and yields a frame before the
		// preload count is read.
		while (this._scBattleLoading.p_fProgress < 0.2f)
		{
			this._scBattleLoading.p_fProgress = 0.2f;
			yield return 0;
		}
		this._fLoadingTotal = (float)fcSingleton<fcResourceManager>.Instance.PreloadListCount();
		int iReturnCount = 0;
		fProcess = 0f;
		// Each UpdatePreloading call that returns false advances the bar, three steps per frame.
		// With 10 queued items, each step adds 0.8 / 10 = 0.08 on top of 0.2.
		while (!fcSingleton<fcResourceManager>.Instance.UpdatePreloading())
		{
			fProcess += 1f;
			this._scBattleLoading.p_fProgress = 0.2f + fProcess / this._fLoadingTotal * 0.8f;
			iReturnCount++;
			if (iReturnCount >= 3)
			{
				iReturnCount = 0;
				yield return 0;
			}
		}
		this._scBattleLoading.p_fProgress = 1f;
		this._bLoadComplete = true;
		yield break;
	}
}
