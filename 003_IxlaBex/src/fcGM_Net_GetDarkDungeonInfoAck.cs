/*
 * Loads the state of the current dark dungeon match. SetData writes the retry count, season
 * number, buff grade, season total time, season finish time and monster-enemy flag straight to the
 * battle manager and player singletons. It then copies the opponent's details (dungeon info,
 * level, leader id, guild, nickname, name key and five hero summaries) and the gold total into
 * fields. Update sets the player's gold and the gold display, then gives the opponent details to
 * the dark dungeon panel when it is present.
 */
using System;
using IxlaBex;

public class fcGM_Net_GetDarkDungeonInfoAck : fcGameMessage
{
	private DarkDungeonInfo		dark_dungeon_info = new DarkDungeonInfo();
	private int					level;
	private ulong				leaderID;
	private MiniGuildInfo 		guild_info = new MiniGuildInfo();
	private string				nick_name = string.Empty;
	private ushort				name_key;
	private MiniHeroInfo[]		mini_hero_info = new MiniHeroInfo[5];
	private int					result_gold;
	
	public fcGM_Net_GetDarkDungeonInfoAck( ) {}
	
	public override void SetData( byte[] pData )
	{
		GetDarkDungeonInfoAck ack = new GetDarkDungeonInfoAck();
		ack.ByteToPacket(pData);
		fcBattleManager.Instance.m_iDarkDungeonRetryCount = (int)ack.dark_dungeon_retry_cnt;
		fcBattleManager.Instance.m_iDarkDungeonSeasonNo = ack.dark_dungeon_info._season_no;
		fcSingleton<fcPlayerInfo>.Instance.p_DarkDungeonBuffGrade = ack.buffGrade;
		
		// Durations arrive in seconds, and the finish time is made absolute from the local clock;
		// for example, a remaining time of 3600 read at 12:00 gives a finish time of 13:00.
		fcBattleManager.Instance.m_tsDarkDungeonSeasonTotalTime = TimeSpan.FromSeconds((double)ack.dark_dungeon_info._total_time);
		fcBattleManager.Instance.m_dtDarkDungeonSeasonFinishTime = DateTime.Now + TimeSpan.FromSeconds((double)ack.dark_dungeon_info._remain_time);
		
		fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonEnemyIsMonster = ack.is_monster;
		
		this.dark_dungeon_info.DataCopy(ack.dark_dungeon_info);
		this.level = ack.level;
		this.leaderID = ack.leaderID;
		this.guild_info.DataCopy(ack.guild_info);
		// The packet's raw nickname goes through fcNetManager.ConvertString before it is stored.
		this.nick_name = fcNetManager.ConvertString(ack.nick_name);
		this.name_key = ack.name_key;
		for (int res_i = 0; res_i < 5; ++res_i)
		{
			// Each of the five hero summaries becomes a new MiniHeroInfo built from the packet's
			// entry.
			this.mini_hero_info[res_i] = new MiniHeroInfo(ack.mini_hero_info[res_i]);
		}
		this.result_gold = ack.result_gold;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetDarkDungeonInfoAck", "None");
		
		// Gold and its display are updated whether or not the panel is present.
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = this.result_gold;
		fcUIManager.m_InfoUI.SetGold(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold);
		
		fcUIM_DarkDungeon scDarkDungeon = fcSingleton<fcUIManager>.Instance.p_DarkDungeonPanel_IfInActive;
		if (null != scDarkDungeon)
		{
			scDarkDungeon.PacketHandle_GetDarkDungeonInfoAck(
				this.dark_dungeon_info, this.level, this.guild_info, this.nick_name, this.name_key, this.leaderID, this.mini_hero_info);
		}
		return false;
	}
}
