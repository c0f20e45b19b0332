/*
 * After a half-second delay, closes the current UI scene, loads the given level, and queues a
 * post-change message for that level. A level of -1 does nothing.
 */
using UnityEngine;

public class fcGM_ExecuteSceneChange : fcGameMessage
{
	private int _iLoadedLevel = -1;

	public fcGM_ExecuteSceneChange(int iLoadedLevel)
	{
		_fDelayTime = 0.5f;
		_iLoadedLevel = iLoadedLevel;
	}
	public override bool Update()
	{
		if(_iLoadedLevel == -1)
			return false;

		fcSingleton<fcUIManager>.Instance.CloseScene();
		
		Application.LoadLevel(_iLoadedLevel);

		fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_ExecuteSceneChangePost(_iLoadedLevel), false);
		return false;
	}	
}
