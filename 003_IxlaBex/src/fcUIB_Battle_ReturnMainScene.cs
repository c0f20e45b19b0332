using UnityEngine;

/// <summary>
/// Closes the result window and sends a normal finish request with a false first argument to end
/// the battle.
/// </summary>
public class fcUIB_Battle_ReturnMainScene : MonoBehaviour
{
	/// <summary>
	/// 첫 시작 지점으로 이동
	/// </summary>
	void OnClick()
	{
		// 결과창 닫기
		fcUIManager.m_BattleUI.p_scResult.Close();

		// 강제로 클리어 처리
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle
			.Packet_FinishBattleReq(false, fcE_BATTLE_FINISH_TYPE.Normal);

		// Play Button Sound
		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
	}
}
