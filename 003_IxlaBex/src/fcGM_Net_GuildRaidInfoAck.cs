/// <summary>
/// Applies a guild raid boss status reply. SetData adds a rank record to the guild manager and
/// copies the planet grade, index, boss key, HP, battle ID and max HP into fcBattleManager. Update
/// looks up the character with that battle ID. If it finds one, it writes the HP into it and
/// refreshes the battle UI gauges.
/// </summary>
public class fcGM_Net_GuildRaidInfoAck : fcGameMessage
{
	//

	#region Constructor

	public fcGM_Net_GuildRaidInfoAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.GuildRaidInfoAck Get = new IxlaBex.GuildRaidInfoAck();
		Get.ByteToPacket(pData);

		fcSingleton<fcGuildManager>.Instance.AddGuildRaidRankInfo(new fcGuildRaidRankInfo((int)Get.planet_grade, (int)Get.planet_index, (int)Get.boss_key, Get.boss_hp));

		// 0612. 보스 체력
		fcBattleManager.Instance.m_GuildRaidPlanetGrade			= Get.planet_grade;
		fcBattleManager.Instance.m_GuildRaidPlanetIndex			= Get.planet_index;
		fcBattleManager.Instance.m_GuildRaidBossKey				= Get.boss_key;
		fcBattleManager.Instance.m_GuildRaidBossHP				= Get.boss_hp;
		fcBattleManager.Instance.m_GuildRaidBossBattleID		= Get.boss_battle_id;
		fcBattleManager.Instance.m_GuildRaidBossMaxHP			= Get.boss_max_hp;
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_GuildRaidInfoAck", "None");

		// 0612. 보스 체력
		fcCharacterObject _obj = fcBattleManager.Instance.FindCharacterByBattleUid(fcBattleManager.Instance.m_GuildRaidBossBattleID);
		
		// If no character matches the stored battle ID, neither the HP nor the UI changes.
		if(_obj != null)
		{
			_obj.p_iHP = fcBattleManager.Instance.m_GuildRaidBossHP;
			if (null != fcUIManager.m_BattleUI)
			{
				// The float cast keeps the division fractional: 2500 over 10000 gives 0.25.
				fcUIManager.m_BattleUI.p_scRaid.SetData((float)_obj.p_iHP / _obj.p_iMaxHP);
				
				// Refreshes five gauge entries on each side, indices 0 to 4.
				for (int i=0; i<5; ++i)
				{
					fcUIManager.m_BattleUI.p_scPlayerTeamGaugeInfo[i].UpdateHP();
					fcUIManager.m_BattleUI.p_scEnemyTeamGaugeInfo[i].UpdateHP();
				}
			}
		}
		
		return false;
	}

	#endregion
}
