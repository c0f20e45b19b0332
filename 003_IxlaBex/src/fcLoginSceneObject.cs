/*
 * Prepares the login scene. It starts the periodic memory check, fits the clause UI in wide mode,
 * creates the login UI, attaches the sign-in component for the current service type, resets guild
 * raid data and frees unused assets. Escape asks for confirmation and exits the game on OK.
 */
using System;
using UnityEngine;

public class fcLoginSceneObject : MonoBehaviour
{
	private void Awake()
	{
		// Needs the fcGlobalObject singleton to exist already, since p_GlobalObject is set only in
		// its Start.
		fcGlobalObject.p_GlobalObject.UpdateMemory();
	}

	private void Start()
	{
		base.useGUILayout = false;
		fcUIM_Main.s_bEventShowWebview = true;
		if (fcSingleton<fcUserConfig>.Instance.m_bWideMode)
		{
			GameObject gameObject = GameObject.Find("ClauseUI");
			if (gameObject != null)
			{
				// Every fcScreenRateSize under the clause UI is resized before the camera rect is
				// set.
				fcScreenRateSize[] componentsInChildren = gameObject.GetComponentsInChildren<fcScreenRateSize>();
				fcScreenRateSize[] array = componentsInChildren;
				for (int i = 0; i < array.Length; i++)
				{
					fcScreenRateSize fcScreenRateSize = array[i];
					fcScreenRateSize.Resize();
				}
				fcSingleton<fcUIManager>.Instance.SetCameraRect(gameObject);
			}
		}
		fcSingleton<fcUIManager>.Instance.CreateUI("UI_Login_Root");
		fcSingleton<fcUIManager>.Instance.SetActive(fcSingleton<fcUIManager>.Instance.p_goCommonUI, false);
		fcSingleton<fcUIManager>.Instance.m_iCurUI = 0;
		GameObject gameObject2 = GameObject.Find("GlobalObject");
		// The platform sign-in component is attached to the persistent GlobalObject, so it
		// survives scene changes. VALREVO adds nothing.
		switch (fcGameServiceInfo.SERVICE_TYPE)
		{
		case fcE_SERVICE_TYPE.GLOBAL:
			gameObject2.AddComponent<fcFacebookManager>();
			fcFacebookManager.Instance.Init();
			break;
		case fcE_SERVICE_TYPE.SELTENOR:
			gameObject2.AddComponent<fcSeltenorAndroid>();
			fcSeltenorManager.Instance.Init();
			break;
		case fcE_SERVICE_TYPE.LORDATO:
			gameObject2.AddComponent<fcLordatoAndroid>();
			fcLordatoManager.Instance.Init();
			break;
		case fcE_SERVICE_TYPE.VALREVO:
			break;
		}
		fcSingleton<fcGuildManager>.Instance.GuildRaidInfoReset();
		fcSingleton<fcGuildManager>.Instance.GuildRaidRankInfoReset();
		fcSingleton<fcGuildManager>.Instance.GuildRaidBuffInfoReset();
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// No exit prompt appears while the clause UI or the exit ad web view is showing.
			if (!fcSingleton<fcUIManager>.Instance.p_ShowClauseUI && !fcSingleton<fcWebViewManager>.Instance.p_bAdExitUrl)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GAME_EXIT"), fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(this._GameExit), 0f, false, false);
			}
			return;
		}
	}

	private void _GameExit(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			// This flag is set before GameExit, so the quit is flagged as coming from this message
			// box.
			fcGlobalObject.p_GlobalObject.p_bQuitOnMsgBox = true;
			fcSingleton<fcGameManager>.Instance.GameExit(true);
		}
	}
}
