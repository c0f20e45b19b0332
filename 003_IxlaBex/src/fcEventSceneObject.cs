/*
 * Creates the event UI, then either switches UI scene for the attendance UI or moves on to main
 * loading.
 */
using UnityEngine;

public class fcEventSceneObject : MonoBehaviour
{
	private void Start()
	{
		fcSingleton<fcUIManager>.Instance.CreateUI("UI_Event");
		if (fcSingleton<fcPlayerInfo>.Instance.m_bShowAttendanceUI)
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene(0, 0);
		}
		else
		{
			fcSingleton<fcGameManager>.Instance.GoToMainLoadingScene();
		}
	}
}
