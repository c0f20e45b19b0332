/*
 * Holds a level, scene type and part, and when run forwards them unchanged to the tutorial
 * manager's ChangeScene, returning false.
 */
using UnityEngine;

public class fcGM_ChangeScene : fcGameMessage
{
	private int _iLoadedLevel;
	private int _iSceneType;
	private int _iPart;
	public fcGM_ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
	{
		_iLoadedLevel = iLoadedLevel;
		_iSceneType = iSceneType;
		_iPart = iPart;
	}

	public override bool Update()
	{
		fcSingleton<fcTutorialManager>.Instance.ChangeScene(_iLoadedLevel, _iSceneType, _iPart);
		return false;
	}	
}
