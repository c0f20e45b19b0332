/*
 * Reveals the dark raid entry on the mission main screen once the dark raid content flag is on and
 * the first world boss tutorial is done. CheckRun requires both of these, an uncompleted tutorial,
 * the main battle map of the mission level and CheckRunCommon, and then applies the shared play
 * condition from tutorial data. In step 0, Update activates the dark raid enable action, starts it
 * in its invisible mode and requests completion from the server. Step 1 waits for the recorded
 * completion and the end of that action, then sets the raid main and dark raid focus flags and
 * markers and returns false to finish.
 */
using UnityEngine;

/// <summary>
/// 오픈시 보여줄 튜토리얼
/// 다크 레이드 오픈
/// </summary>
public class fcTutorial_OpenDarkRaidBoss : fcTutorial
{
	public fcTutorial_OpenDarkRaidBoss()
	{
		m_iTutorialIndex = (int)fcE_TUTORIAL.OpenDarkRaidBoss;
	}

	/// <summary>
	/// 이름
	/// </summary>
	override public string GetName()
	{
		return ("OpenDarkRaidBoss");
	}

	/// <summary>
	/// 이벤트 타입
	/// </summary>
	override public bool CheckRun(bool bSetTutorial = false)
	{
		// Checked first, so a locked dark raid returns false before any other lookup.
		if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bDarkRaid == false)
			return (false);

		// Chains this tutorial after FirstWorldBoss: it cannot start until that index is recorded
		// complete.
		if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false &&
			fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial((int)fcE_TUTORIAL.FirstWorldBoss) == true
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
				// Unlike the other opening tutorials, this one switches the action's GameObject on
				// before starting it, and starts it with BeginActionInvisible rather than
				// BeginAction.
				fcUIManager.m_MissionUI.p_StartButtons.p_scDarkRaidEnableAction.gameObject.SetActive(true);
				fcUIManager.m_MissionUI.p_StartButtons.p_scDarkRaidEnableAction.BeginActionInvisible();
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
			if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == true && fcUIManager.m_MissionUI.p_StartButtons.p_scDarkRaidEnableAction.isPlayingAction == false)
			{
				fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();

				// 포커스
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidMain = true;
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidDark = true;
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidDarkExplain = true;

				fcUIManager.m_MissionUI.p_StartButtons.p_goRaidMainFocus.SetActive(true);
				fcUIManager.m_MissionUI.p_StartButtons.p_goDarkRaidFocus.SetActive(true);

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
