/// <summary>
/// Loads raid continent states into the guild manager: SetData adds one fcGuildRaidInfo per
/// non-null slot, and Update only logs.
/// </summary>
public class fcGM_Net_GuildRaidContinentInfoAck : fcGameMessage
{
	//

	#region Constructor

	public fcGM_Net_GuildRaidContinentInfoAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.GuildRaidContinentInfoAck Get = new IxlaBex.GuildRaidContinentInfoAck();
		Get.ByteToPacket(pData);

		// Always reads ten slots of guild_raid_continent_infos, skipping any null slot.
		for(int i = 0; i < 10; ++i) {
			if(Get.guild_raid_continent_infos[i] == null) {
				continue;
			}
			
			// Each record takes the state cast to fcE_GUILD_RAID_STATE, the grade, continent,
			// guild number as ulong, converted guild name, open and end remaining seconds, and
			// season.
			fcSingleton<fcGuildManager>.Instance.AddRaidInfo(new fcGuildRaidInfo((fcE_GUILD_RAID_STATE)Get.guild_raid_continent_infos[i].state, Get.guild_raid_continent_infos[i].continent_grade, Get.guild_raid_continent_infos[i].continent, (ulong)Get.guild_raid_continent_infos[i].guild_no, fcNetManager.ConvertString(Get.guild_raid_continent_infos[i].guild_name), Get.guild_raid_continent_infos[i].open_remain_sec, Get.guild_raid_continent_infos[i].end_remain_sec, Get.guild_raid_continent_infos[i].season_no));
		}
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_GuildRaidContinentInfoAck", "None");
		return false;
	}

	#endregion
}
