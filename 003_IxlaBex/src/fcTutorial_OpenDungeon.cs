/*
 * Introduces the dungeon entry on the mission main screen the first time its tutorial can play.
 * CheckRun requires an uncompleted tutorial, the main battle map of the mission level and
 * CheckRunCommon, then defers to IsTutorialPlayCondition with the row from p_DataTutorial. Update
 * moves m_iTutorialStep from 0 to 1 after starting the dungeon-main enable action and sending the
 * completion request. In step 1 it waits for the completion to be recorded and the action to stop,
 * then sets the dungeon focus flags and shows the dungeon-main marker.
 */
using UnityEngine;

/// <summary>
/// 오픈시 보여줄 튜토리얼
/// 의뢰
/// </summary>
public class fcTutorial_OpenDungeon : fcTutorial
{
	public fcTutorial_OpenDungeon()
	{
		m_iTutorialIndex = (int)fcE_TUTORIAL.OpenDungeon;
	}

	/// <summary>
	/// 이름
	/// </summary>
	override public string GetName()
	{
		return ("OpenDungeon");
	}

	/// <summary>
	/// 이벤트 타입
	/// </summary>
	override public bool CheckRun(bool bSetTutorial = false)
	{
		if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false
			&& fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LEVEL.MISSION
			&& fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_CONTENT_TYPE.BATTLE
			&& fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_MISSION_MAP.MAIN
			&& fcTutorial.CheckRunCommon() == true)
		{
			fcDataInfoTutorial data = null;
			// A missing row logs an error and blocks the tutorial rather than running it without
			// data.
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
			// Rechecks the same scene conditions as CheckRun, so step 0 stalls and returns true
			// whenever the player is off the main battle map.
			if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LEVEL.MISSION &&
				fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_CONTENT_TYPE.BATTLE &&
				fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_MISSION_MAP.MAIN &&
				fcTutorial.CheckRunCommon() == true)
			{
				fcUIManager.m_MissionUI.p_StartButtons.p_scDungeonMainEnableAction.BeginAction();
				fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();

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
				&& fcUIManager.m_MissionUI.p_StartButtons.p_scDungeonMainEnableAction.isPlayingAction == false)
			{
				fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();

				// 포커스
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonMain = true;
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonNormalExplain = true;
				fcUIManager.m_MissionUI.p_StartButtons.p_goDungeonMainFocus.SetActive(true);

				// 종료
				return (false);
			}
		}

		return (true);
	}

	/// <summary>
	/// 체크하는 버튼 이름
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
