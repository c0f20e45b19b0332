/*
 * Runs half a second after a level load. It records the level as the message manager's process
 * type, clears the notify UI's scene-change flag, and on the Login scene also clears chat and
 * resets the mission mode. It then sets the frame rate and screen sleep for the new scene.
 */
using UnityEngine;

public class fcGM_ExecuteSceneChangePost : fcGameMessage
{
	private int _iLoadedLevel = -1;
	public fcGM_ExecuteSceneChangePost(int iLoadedLevel)
	{
		_fDelayTime = 0.5f;
		_iLoadedLevel = iLoadedLevel;
	}
	public override bool Update()
	{
		if(_iLoadedLevel == -1)
			return false;

		fcSingleton<fcGameMessageManager>.Instance.p_iProcessType = _iLoadedLevel;
		
		if((bool)fcUIManager.m_GameNotifyUI)
			fcUIManager.m_GameNotifyUI.p_bChangeScene = false;
		
		if(_iLoadedLevel == (int)fcE_SCENE_TYPE.Login)
		{
			if(fcUIManager.m_ChatUI != null)
				fcUIManager.m_ChatUI.ClearTextList();
			fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.None;
		}

		//30 프레임
		if (_iLoadedLevel == (int)fcE_SCENE_TYPE.Normal ||
			_iLoadedLevel == (int)fcE_SCENE_TYPE.Battle ||
			_iLoadedLevel == (int)fcE_SCENE_TYPE.Temple)
		{
			// vSync is turned off in both branches so that targetFrameRate takes effect. Normal,
			// Battle and Temple use the user's configured rate; every other scene gets 60.
			QualitySettings.vSyncCount = 0;
			Application.targetFrameRate = fcSingleton<fcUserConfig>.Instance.m_iFrameRate;
		}
		//60프레임
		else
		{
			QualitySettings.vSyncCount = 0;
			Application.targetFrameRate = 60;
		}

		// ios백그라운드 일때도 흑화면이 동작하는 문제로 유니티 초기화를 미리해둔다...
		Screen.sleepTimeout = (int)UnityEngine.SleepTimeout.NeverSleep;

		// Sleep stays at never by default. It reverts to the system setting only for levels
		// numbered above Login that are not Battle, Temple, Pvp or Raid, and only when the user's
		// screen saver option is on.
		if (_iLoadedLevel > (int)fcE_SCENE_TYPE.Login &&
		    _iLoadedLevel != (int)fcE_SCENE_TYPE.Battle &&
		    _iLoadedLevel != (int)fcE_SCENE_TYPE.Temple &&
		    _iLoadedLevel != (int)fcE_SCENE_TYPE.Pvp &&
		    _iLoadedLevel != (int)fcE_SCENE_TYPE.Raid &&
		    fcSingleton<fcUserConfig>.Instance.m_bScreenSaver == true)
		{
			Screen.sleepTimeout = (int)UnityEngine.SleepTimeout.SystemSetting;
		}
		
		return false;
	}	
}
