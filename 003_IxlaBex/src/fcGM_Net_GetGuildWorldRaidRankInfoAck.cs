/*
 * Decodes the guild world-raid ranking reply, rebuilds the raid panel's ranking list for one part,
 * and later refreshes whichever screen shows it. SetData does all the parsing and list filling as
 * soon as the bytes arrive. It keeps only the result code and the chosen part for Update, which
 * then only triggers a redraw.
 */
using UnityEngine;
using IxlaBex;

public class fcGM_Net_GetGuildWorldRaidRankInfoAck : fcGameMessage
{
	private int _iResult = -1;
	private fcE_RAID_PART _eRaidPart = fcE_RAID_PART.Ranking_Guild;

	public fcGM_Net_GetGuildWorldRaidRankInfoAck() {}
	public override void SetData(byte[] pData)
	{
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetGuildWorldRaidRankInfoAck");

        IxlaBex.GetGuildWorldRaidRankInfoAck recv = new IxlaBex.GetGuildWorldRaidRankInfoAck();
		recv.ByteToPacket(pData);

		this._iResult = recv.result;
		int count = recv.guild_raid_data_count;

		// Type 0 selects the all-guild ranking, and any other value selects the player's own guild
		// ranking.
		_eRaidPart = (recv.guild_raid_data_type == 0 ? fcE_RAID_PART.Ranking_Guild : fcE_RAID_PART.Ranking_MyGuild);
		// The list is cleared even when the result is nonzero, so a failed reply leaves that part
		// empty rather than holding old entries.
		fcUIManager.m_MissionUI.p_RaidPanel.ClearRankingData(_eRaidPart);

		if (_iResult == 0)
		{
			for (int i = 0; i < count; ++i)
			{
                fcUIM_RankingData newRankData = new fcUIM_RankingData();
                newRankData.m_strGuildName = fcNetManager.ConvertString(recv.guild_raid_data[i].guild_info.guild_name);
                newRankData.m_iRanking = (int)recv.guild_raid_data[i].rank;
                newRankData.m_iScore = (int)recv.guild_raid_data[i].rating; 
                newRankData.m_ulGuildNo = (ulong)recv.guild_raid_data[i].guild_info.guild_no;
                newRankData.m_iGuildParticipant = recv.guild_raid_data[i].participant;
                newRankData.m_eRankingType = fcE_RANKINGTYPE.Raid_Guild;
                newRankData.m_iGuildRanking = recv.guild_raid_data[i].guild_info.guild_ranking;
                fcUIManager.m_MissionUI.p_RaidPanel.AddRankingData(_eRaidPart, newRankData);
			}
		}
	}

	public override bool Update()
	{
		// Result 0 redraws the guild ranking screen if the guild UI is current, and the raid panel
		// otherwise. Result 1 redraws only the raid panel, and any other result redraws nothing.
		switch(_iResult)
		{
			case 0:
                if (fcUIManager.Instance.m_iCurUI == (int)fcE_UI_TYPE.Guild)
                {
                    fcUIManager.m_GuildUI.p_scGuildRanking.UpdateRaidRanking();
                }
                else
                {
                    fcUIManager.m_MissionUI.p_RaidPanel.SetData(true);
                }
				break;
			case 1:
                fcUIManager.m_MissionUI.p_RaidPanel.SetData(true);
				break;
		}
		return false;
	}
}
