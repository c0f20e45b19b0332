/*
 * Introduces the time attack entry on the mission main screen and overrides SetRun to manage the
 * UI around the run. SetRun(true) resets the step and sets the default tutorial UI camera on first
 * activation, and hides chat and the world raid alarm on every call. SetRun(false) on a running
 * tutorial closes the tutorial focus and box, clears UI, resets battle speed on the battle scene
 * and refreshes the buff panel. CheckRun and Update follow the shared opening pattern: gate on
 * scene and data, start the enable action, request completion, then set the time attack focus once
 * it is recorded.
 */
using UnityEngine;

/// <summary>
/// 오픈시 보여줄 튜토리얼
/// 타임어택 창이 열리면
/// </summary>
public class fcTutorial_OpenTimeAttack : fcTutorial
{
	/// <summary>
	/// 배속 초기화를 요청할 씬 인덱스
	/// </summary>
	private const int BATTLE_SCENE_LEVEL = 4;

	public fcTutorial_OpenTimeAttack()
	{
		m_iTutorialIndex = (int)fcE_TUTORIAL.OpenTimeAttack;
	}

	/// <summary>
	/// 이름
	/// </summary>
	override public string GetName()
	{
		return ("OpenTimeAttack");
	}

	/// <summary>
	/// 실행 설정
	/// </summary>
	override public void SetRun(bool bRun)
	{
		// The delay is zeroed on every call, whether starting or stopping.
		fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0.0f);

		if (bRun == true)
		{
			// The m_bRun guard means repeated SetRun(true) calls leave the step and camera alone;
			// only the UI hiding below repeats.
			if (m_bRun == false)
			{
				m_bRun = true;
				m_iTutorialStep = 0;
                fcSingleton<fcUIManager>.Instance.SetDefaultTutorialUICamera();
            }

			// 사용할 것들 지우기
			fcUIManager.m_ChatUI.SetShow(false);
			fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.ShowWorldRaidAlarm(fcE_BATTLE_EFFECT.MAX, false);
		}
		else
		{
			// Stopping a tutorial that is already stopped does nothing beyond zeroing the delay.
			if (m_bRun == true)
			{
				m_bRun = false;
				m_iTutorialStep = 0;

				fcSingleton<fcUIManager>.Instance.CloseTutorialFocus(); // 완료시 finish 되면서 해결 됨
					fcSingleton<fcUIManager>.Instance.ClearOnlyUI();
				fcSingleton<fcUIManager>.Instance.CloseTutorialBox();

				// 다른 씬
				if (Application.loadedLevel == BATTLE_SCENE_LEVEL)
					fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Init);

				// The buff selection panel is refreshed only if it is active in the hierarchy; a
				// hidden panel is left untouched.
				if (fcUIManager.m_MissionUI.p_SelectTimeAttackBuff.gameObject.activeInHierarchy == true)
					fcUIManager.m_MissionUI.p_SelectTimeAttackBuff.ShowInfo(true);

                // 스타트를 가져가버리는 문제가 있음 체크 버튼 지우기
                m_strCheckButtonName = string.Empty;
				// Start is overridden empty in this class, so this call runs no base Start logic.
				this.Start();
			}
		}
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
			if (fcSingleton<fcDataManager>.Instance.p_DataTutorial.TryGetValue(m_iTutorialIndex, out data) == false)
			{
				fcDebug.LogError("fcTutorial_OpenTimeAttack - not found tutorial data : TutorialIndex(" + m_iTutorialIndex.ToString() + ")");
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
			if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == (int)fcE_LEVEL.MISSION &&
				fcTutorial.CheckRunCommon() == true &&
				fcSingleton<fcTutorialManager>.Instance.m_iSceneType == (int)fcE_CONTENT_TYPE.BATTLE &&
				fcSingleton<fcTutorialManager>.Instance.m_iScenePart == (int)fcE_MISSION_MAP.MAIN)
			{
				fcUIManager.m_MissionUI.p_StartButtons.p_scTimeAttackEnableAction.BeginAction();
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
				&& fcUIManager.m_MissionUI.p_StartButtons.p_scTimeAttackEnableAction.isPlayingAction == false)
			{
				// Focus is set only after the enable action stops, so the marker does not appear
				// mid-animation.
				fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();
				// 포커스
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusTimeAttack = true;
				fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusTimeAttackExplain = true;
				fcUIManager.m_MissionUI.p_StartButtons.p_goTimeAttackFocus.SetActive(true);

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
}
