/*
 * Opens the arena entry on the mission main screen as a single-play tutorial. Its CheckRun differs
 * from the other opening tutorials. Instead of IsTutorialPlayCondition, it compares the data row's
 * level with the player's level and requires the tutorial at REQUIRED_TUTORIAL_INDEX to be
 * complete. Update follows the same two steps as the others: start the arena enable action and
 * request completion, then wait for the recorded completion and the action's end before setting
 * the arena focus flags and marker.
 */
using UnityEngine;

/// <summary>
/// 오픈시 보여줄 튜토리얼
/// 아레나
/// </summary>
public class fcTutorial_OpenPVPStep1 : fcTutorial
{
	/// <summary>
	/// 먼저 완료되어 있어야 하는 튜토리얼 인덱스
	/// </summary>
	private const int REQUIRED_TUTORIAL_INDEX = 14;

	/// <summary>
	/// Sets m_bSinglePlay; none of the other opening tutorials shown here set it.
	/// </summary>
	public fcTutorial_OpenPVPStep1() : base()
	{
		m_bSinglePlay = true;
		m_iTutorialIndex = (int)fcE_TUTORIAL.OpenPVPStep1;
	}

	/// <summary>
	/// 이름
	/// </summary>
	override public string GetName()
	{
        return ("OpenPVPStep1");
	}

	/// <summary>
	/// 이벤트 타입
	/// </summary>
	override public bool CheckRun(bool bSetTutorial = false)
	{
		if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false
			&& fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LEVEL.MISSION
			&& fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_CONTENT_TYPE.BATTLE
			&& fcTutorial.CheckRunCommon() == true
			&& fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_MISSION_MAP.MAIN)
		{
			fcDataInfoTutorial data = null;
			if (fcSingleton<fcDataManager>.Instance.p_DataTutorial.TryGetValue(m_iTutorialIndex, out data) == false)
			{
				fcDebug.LogError("fcTutorial_OpenEventDungeon - not found tutorial data : TutorialIndex(" + m_iTutorialIndex.ToString() + ")");
				return (false);
			}

			// The row's p_iLevel acts as a minimum. With p_iLevel 20, a level 19 player gets false
			// and a level 20 player passes, provided the required tutorial is also complete.
			if (data != null && data.p_iLevel <= fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iLevel 
				&& fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(REQUIRED_TUTORIAL_INDEX) == true)
				return (true);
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
			// CheckRunCommon is tested before the map part here. Because && short-circuits and the
			// other checks have no side effects, the result is the same as in the other tutorials.
			if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LEVEL.MISSION &&
				fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_CONTENT_TYPE.BATTLE &&
				fcTutorial.CheckRunCommon() == true && fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_MISSION_MAP.MAIN)
			{
				fcUIManager.m_MissionUI.p_StartButtons.p_scArenaEnableAction.BeginAction();
				fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();

				// The step advances even when the tutorial is already complete, so a second
				// request is never sent from step 0.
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
				&& fcUIManager.m_MissionUI.p_StartButtons.p_scArenaEnableAction.isPlayingAction == false)
			{
				fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();
				// 포커스
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusArena = true;
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusArenaExplain = true;
				fcUIManager.m_MissionUI.p_StartButtons.p_goArenaFocus.SetActive(true);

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
