/*
 * Handles the end of a dark dungeon season. SetData records the current local time as the season
 * finish time. Update resets the player's dark dungeon state and swaps an open failure result
 * screen for the season-end screen. When the dark dungeon panel is present, Update also requests
 * fresh season info and notifies the panel.
 */
using System;
using IxlaBex;

public class fcGM_Net_FinishDarkDungeonAck : fcGameMessage
{
	public fcGM_Net_FinishDarkDungeonAck( ) {}
	
	public override void SetData( byte[] pData )
	{
		FinishDarkDungeonAck ack = new FinishDarkDungeonAck();
		ack.ByteToPacket(pData);
		fcBattleManager.Instance.m_dtDarkDungeonSeasonFinishTime = DateTime.Now;
	}
	
	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_FinishDarkDungeonAck", "None");

		fcSingleton<fcPlayerInfo>.Instance.ResetDarkDungeon();
		if ((null != fcUIManager.m_BattleUI) && (null != fcUIManager.m_BattleUI.p_scResult) && fcUIManager.m_BattleUI.p_scResult.gameObject.activeInHierarchy)
		{
			// Only a result screen showing the failure type is swapped; any other open result type
			// stays as it is.
			if (fcE_RESULT_TYPE.DarkDungeon_Failed == fcUIManager.m_BattleUI.p_scResult.p_eActiveResultType)
			{
				fcUIManager.m_BattleUI.p_scResult.Close();
				fcUIManager.m_BattleUI.p_scResult.Run(fcE_RESULT_TYPE.DarkDungeon_SeasonEnd);
			}
		}
		fcUIM_DarkDungeon scDarkDungeon = fcSingleton<fcUIManager>.Instance.p_DarkDungeonPanel_IfInActive;
		if (null != scDarkDungeon)
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkDungeon.GetDarkDungeonSeasonInfoReq();
			scDarkDungeon.PacketHandle_FinishDarkDungeonAck();
		}
		return false;
	}
}
