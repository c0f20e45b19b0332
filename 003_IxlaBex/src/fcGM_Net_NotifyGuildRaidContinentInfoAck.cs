/// <summary>
/// Applies a pushed update for one raid continent. SetData hands a new record to the guild
/// manager's UpdateRaidInfo and records the season for the guild raid buff info. Update only logs.
/// </summary>
public class fcGM_Net_NotifyGuildRaidContinentInfoAck : fcGameMessage
{
	//

	#region Constructor

	public fcGM_Net_NotifyGuildRaidContinentInfoAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.NotifyGuildRaidContinentInfoAck Get = new IxlaBex.NotifyGuildRaidContinentInfoAck();
		Get.ByteToPacket(pData);

		fcSingleton<fcGuildManager>.Instance.UpdateRaidInfo(new fcGuildRaidInfo((fcE_GUILD_RAID_STATE)Get.guild_raid_continent_info.state, Get.guild_raid_continent_info.continent_grade, Get.guild_raid_continent_info.continent, (ulong)Get.guild_raid_continent_info.guild_no, fcNetManager.ConvertString(Get.guild_raid_continent_info.guild_name), Get.guild_raid_continent_info.open_remain_sec, Get.guild_raid_continent_info.end_remain_sec, Get.guild_raid_continent_info.season_no));

		// The planet key comes from fcDataManager, using the continent and its grade cast to
		// fcE_MISSION_GRADE_TYPE, and is passed with season_no.
		fcSingleton<fcGuildManager>.Instance.SetUpdateGuildRaidBuffInfoSeason(fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey(Get.guild_raid_continent_info.continent, (fcE_MISSION_GRADE_TYPE)Get.guild_raid_continent_info.continent_grade), Get.guild_raid_continent_info.season_no);
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_NotifyGuildRaidContinentInfoAck", "None");
		return false;
	}

	#endregion
}
