/*
 * Unlocks the world boss raid button on the mission main screen once. CheckRun passes while the
 * tutorial is not yet complete and the mission level is loaded, and then defers to the shared play
 * condition from tutorial data. Update runs two steps on m_iTutorialStep. Step 0 plays the
 * raid-main enable action and asks the server to mark the tutorial complete. Step 1 waits for that
 * completion and for the action to end, then raises the raid focus flags and markers; Update
 * returns true while waiting and false once the focus is set.
 */
using UnityEngine;

/// <summary>
/// 오픈시 보여줄 튜토리얼
/// 월드 보스가 열리면
/// </summary>
public class fcTutorial_FirstWorldBoss : fcTutorial
{
	public fcTutorial_FirstWorldBoss()
	{
		m_iTutorialIndex = (int)fcE_TUTORIAL.FirstWorldBoss;
	}

	/// <summary>
	/// 이름
	/// </summary>
	override public string GetName()
	{
        return ("FirstWorldBoss");
	}

	/// <summary>
	/// 이벤트 타입
	/// </summary>
	override public bool CheckRun(bool bSetTutorial = false)
	{
		// Only the loaded level is tested here. Scene type, map part and CheckRunCommon are first
		// required in Update's step 0, which keeps returning true until the player is on the main
		// battle map.
		if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false
			&& fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LEVEL.MISSION)
		{
			fcDataInfoTutorial data = null;
			if (fcSingleton<fcDataManager>.Instance.p_DataTutorial.TryGetValue(m_iTutorialIndex, out data) == false)
			{
				fcDebug.LogError("fcTutorial_FirstWorldBoss - not found tutorial data : TutorialIndex(" + m_iTutorialIndex.ToString() + ")");
				return (false);
			}

			// A key that is present but holds a null entry falls through to the final false.
			if (data != null)
				return (IsTutorialPlayCondition(data));
		}

		return (false);
	}

	override public void Start() // base.Start 를 안 불러오므로 꼭 이벤트 쓸때 잘 봐야합니다!
	{
	}

	/// <summary>
	/// 업데이트
	/// </summary>
	override public bool Update()
	{
		// 시작
		if (m_iTutorialStep == 0)
		{
			if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LEVEL.MISSION &&
				fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_CONTENT_TYPE.BATTLE &&
				fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_MISSION_MAP.MAIN &&
				fcTutorial.CheckRunCommon() == true)
			{
				fcUIManager.m_MissionUI.p_StartButtons.p_scRaidMainEnableAction.BeginAction();
				fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();

				// The guard skips the request when completion is already recorded. The step
				// advances either way, so step 0 is not entered again.
				if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false)
					fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.CompleteTutorialReq(m_iTutorialIndex);
				m_iTutorialStep++;
			}

		}
		// 튜토리얼 진행 가능상태(전투중엔 진행안함)
		else if (m_iTutorialStep == 1)
		{
			// 완료 될때 어디를 가리킬지 걍 넣어주자
			if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == true
				&& fcUIManager.m_MissionUI.p_StartButtons.p_scRaidMainEnableAction.isPlayingAction == false)
			{
				fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();
				// 포커스
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidMain = true;
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidNormal = true;
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidNormalExplain = true;

				fcUIManager.m_MissionUI.p_StartButtons.p_goRaidMainFocus.SetActive(true);
				fcUIManager.m_MissionUI.p_StartButtons.p_goNormalRaidFocus.SetActive(true);

				// 종료
				return (false);
			}
		}

		return (true);
	}

	/// <summary>
	/// 체크하는 버튼
	/// </summary>
	override public void ClickButton()
	{
	}

	/// <summary>
	/// 씬체크
	/// </summary>
	override public void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
	{
	}

}
