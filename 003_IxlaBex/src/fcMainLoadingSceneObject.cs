/*
 * Shows the loading screen before the main scene and switches to it once loading ends. Start
 * clears the previous preload list and frees memory, and Update starts loading once the loading UI
 * component is found. With asset bundles, the Loading coroutine preloads the team's character
 * prefabs and then registers player heroes. Otherwise the same registration runs at once and the
 * bar fills over about one second. Completion is handled once, then the UI reference is cleared.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class fcMainLoadingSceneObject : MonoBehaviour
{
	private float _fLoadingTime;

	private bool _bLoadComplete;

	private fcUILoadingBattle _scBattleLoading;

	private bool _bLoadStart;

	private void Awake()
	{
		System.GC.Collect();
	}

	private void Start()
	{
		fcSingleton<fcUIManager>.Instance.SetActive(fcSingleton<fcUIManager>.Instance.p_goCommonUI, false);
		fcSingleton<fcUIManager>.Instance.CreateUI("UI_Loading_Battle");
		fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_ChangeScene(Application.loadedLevel, 0, 0), false);
		GameObject gameObject = GameObject.Find("UI_Loading_Battle");
		this._scBattleLoading = gameObject.GetComponent<fcUILoadingBattle>();
		// Clearing the old preload list before collecting lets the assets it held be released.
		fcSingleton<fcResourceManager>.Instance.PreloadListClear(false);
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		fcDebug.Log("MainLoadingSceneObject - Start Complete!", "None");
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
					fcSingleton<fcMainSceneManager>.Instance.AddInfoPlayerHero();
					fcSingleton<fcMainSceneManager>.Instance.ReAddLoadNamePrefab();
				}
			}
			if (!fcSingleton<fcResourceManager>.Instance.p_bIsAssetBundle)
			{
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
				fcDebug.Log("MainLoadingSceneObject - Loading Complete !", "None");
				fcSingleton<fcGameManager>.Instance.GoToMainScene();
				this._scBattleLoading = null;
			}
		}
	}

	private IEnumerator Loading()
	{
		int iTotalCount = 0;
		Type type = typeof(GameObject);
		// Checks five team slots; empty slots are skipped and not counted.
		for (int i = 0; i < 5; i++)
		{
			fcCharacterObject fcCharacterObject = fcSingleton<fcPlayerInfo>.Instance.m_Team.m_CharacterObjectList[i];
			if (!(fcCharacterObject == null))
			{
				string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fcCharacterObject.p_strResName);
				fileNameWithoutExtension += ".prefab";
				fcSingleton<fcResourceManager>.Instance.AddPreloadObject(fileNameWithoutExtension, type);
				iTotalCount++;
			}
		}
		float fTotal = (float)iTotalCount;
		float fProcess = 0f;
		// One preload step runs per frame. With 4 queued heroes, each step adds 1 / 4 = 0.25 to
		// the bar.
		while (!fcSingleton<fcResourceManager>.Instance.UpdatePreloading())
		{
			fProcess += 1f;
			this._scBattleLoading.p_fProgress = fProcess / fTotal;
			yield return 0;
		}
		// Heroes are registered only after preloading, with the same two calls the
		// non-asset-bundle branch in Update makes at once.
		fcSingleton<fcMainSceneManager>.Instance.AddInfoPlayerHero();
		fcSingleton<fcMainSceneManager>.Instance.ReAddLoadNamePrefab();
		this._scBattleLoading.p_fProgress = 1f;
		this._bLoadComplete = true;
		yield break;
	}
}
