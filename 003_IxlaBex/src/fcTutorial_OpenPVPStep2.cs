using UnityEngine;

/// <summary>
/// 오픈시 보여줄 튜토리얼
/// 아레나
/// </summary>
public class fcTutorial_OpenPVPStep2 : fcTutorial
{
	public fcTutorial_OpenPVPStep2()
	{
		m_iTutorialIndex = (int)fcE_TUTORIAL.OpenPVPStep2;
	}

	/// <summary>
	/// 이름
	/// </summary>
	override public string GetName()
	{
		return ("OpenPVPStep2");
	}

	/// <summary>
	/// 이벤트 타입
	/// </summary>
	override public bool CheckRun(bool bSetTutorial = false)
	{
		// There is no scene or level check; it runs whenever the tutorial is still incomplete.
		return (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false); 
	}

	/// <summary>
	/// 업데이트
	/// </summary>
	override public bool Update()
	{
		// 시작
		if (m_iTutorialStep == 0)
		{
			// Completion is requested at once with no animation or focus, and the tutorial ends
			// when the server confirms it.
			if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false)
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.CompleteTutorialReq(m_iTutorialIndex);
			m_iTutorialStep++;

		}
		// 튜토리얼 진행 가능상태(전투중엔 진행안함)
		else
		{
			// 완료 될때 어디를 가리킬지 걍 넣어주자
			if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == true)
			{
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
	{}
}
