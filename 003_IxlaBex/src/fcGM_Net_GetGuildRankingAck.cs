/*
 * Replaces the guild manager's ranking list with the one in the reply. SetData clears the list,
 * stores the total guild count and adds each non-null ranking entry. Update redraws the level
 * ranking only while the guild menu's Ranking part is open.
 */
using UnityEngine;

public class fcGM_Net_GetGuildRankingAck : fcGameMessage
{
	//

	#region Constructor

	public fcGM_Net_GetGuildRankingAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.GetGuildRankingAck Get = new IxlaBex.GetGuildRankingAck();
		Get.ByteToPacket(pData);

		fcSingleton<fcGuildManager>.Instance.GuildRankingListReset();

		fcSingleton<fcGuildManager>.Instance.m_iTotalGuildCount = Get.total_guild_count;

		// Iterates guild_ranking_count entries. total_guild_count is stored separately and does
		// not bound this loop.
		for(int i = 0; i < Get.guild_ranking_count; ++i) {
			if(Get.guild_rankings[i] == null) {
				continue;
			}
			
			fcSingleton<fcGuildManager>.Instance.AddGuildRankingData(Get.guild_rankings[i]);
		}
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_GetGuildRankingAck", "None");

		if(fcUIManager.m_GuildUI != null && Application.loadedLevel == (int)fcE_SCENE.StoryLevel && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_MC.eGuild && fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_GuildPart.Ranking) {
			fcUIManager.m_GuildUI.p_scGuildRanking.UpdateLevelRanking();
		}

		return false;
	}

	#endregion
}
