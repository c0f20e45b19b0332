/*
 * Syncs dark dungeon battle state from a server notification. SetData writes the buff grades,
 * season finish time, remaining battle time, monster-enemy flag and retry count straight to the
 * player and battle manager singletons. Update only re-initialises the battle screen's dark
 * dungeon widget.
 */
using System;
using IxlaBex;

public class fcGM_Net_NotifyDarkDungeonBattleInfoAck : fcGameMessage
{
	public fcGM_Net_NotifyDarkDungeonBattleInfoAck() { }
	
	public override void SetData( byte[] pData )
	{
		NotifyDarkDungeonBattleInfoAck ack = new NotifyDarkDungeonBattleInfoAck();
		ack.ByteToPacket(pData);
		
		fcSingleton<fcPlayerInfo>.Instance.p_DarkDungeonBuffGrade_ByteArray = ack.buffGrade;//버프단계
		fcBattleManager.Instance.m_dtDarkDungeonSeasonFinishTime = DateTime.Now.Add(TimeSpan.FromSeconds((double)ack.season_remain_time));//남은 시즌남은시간
		fcBattleManager.Instance.m_fDarkDungeonBattleTime = ack.battle_remain_time;//배틀 남은시간
		fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonEnemyIsMonster = ack.is_monster;//몬스터 인가이기는 인가.
		fcBattleManager.Instance.m_iDarkDungeonRetryCount = ack.dark_dungeon_retry_cnt;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyDarkDungeonBattleInfoAck", "None");
		
		// The widget is re-initialised only when the battle UI exists, the widget exists and the
		// widget is active; otherwise the new values are just stored.
		if ((null != fcUIManager.m_BattleUI) && (null != fcUIManager.m_BattleUI.p_scDarkDungeon) && fcUIManager.m_BattleUI.p_scDarkDungeon.gameObject.activeInHierarchy)
		{
			fcUIManager.m_BattleUI.p_scDarkDungeon.Init();
		}
		return false;
	}
}
