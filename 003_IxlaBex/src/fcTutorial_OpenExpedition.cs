/*
 * Introduces the expedition entry on the mission main screen after the expedition content flag
 * turns on. CheckRun gates on that flag, an uncompleted tutorial, the main battle map of the
 * mission level and CheckRunCommon, then applies IsTutorialPlayCondition to the tutorial's data
 * row. Update has two steps. Step 0 starts the expedition enable action and asks the server to
 * complete the tutorial. Step 1 waits for the recorded completion and the end of the action, then
 * sets the expedition and explain focus flags and shows the expedition marker.
 */
using UnityEngine;

/// <summary>
/// 오픈시 보여줄 튜토리얼
/// 원정대 오픈
/// </summary>
public class fcTutorial_OpenExpedition : fcTutorial
{
	public fcTutorial_OpenExpedition()
	{
		m_iTutorialIndex = (int)fcE_TUTORIAL.OpenExpedition;
	}

	/// <summary>
	/// 이름
	/// </summary>
	override public string GetName()
	{
		return ("OpenExpedition");
	}

	/// <summary>
	/// 이벤트 타입
	/// </summary>
	override public bool CheckRun(bool bSetTutorial = false)
	{
		// Returns false before any other check while expedition content is locked.
		if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bExpedition == false)
			return (false);

		if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false
			&& fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LEVEL.MISSION
			&& fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_CONTENT_TYPE.BATTLE
			&& fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_MISSION_MAP.MAIN
			&& fcTutorial.CheckRunCommon() == true)
		{
			fcDataInfoTutorial data = null;
			if (fcSingleton<fcDataManager>.Instance.p_DataTutorial.TryGetValue(m_iTutorialIndex, out data) == false)
			{
				fcDebug.LogError("fcTutorial_OpenEventDungeon - not found tutorial data : TutorialIndex(" + m_iTutorialIndex.ToString() + ")");
				return (false);
			}

			if (data != null)
				return (IsTutorialPlayCondition(data));
		}

		return (false);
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
				fcUIManager.m_MissionUI.p_StartButtons.p_scExpeditionEnableAction.BeginAction();
				fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();

				// Completion is requested when the action starts, not when it ends. Step 1 cannot
				// finish until the server's reply makes IsCompletedTutorial return true.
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
				&& fcUIManager.m_MissionUI.p_StartButtons.p_scExpeditionEnableAction.isPlayingAction == false)
			{
				// The notify state is refreshed once more after the action ends, before the focus
				// flags are set.
				fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();
				// 포커스
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusExpedition = true;
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusExpeditionExplain = true;
				fcUIManager.m_MissionUI.p_StartButtons.p_goExpeditionFocus.SetActive(true);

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
