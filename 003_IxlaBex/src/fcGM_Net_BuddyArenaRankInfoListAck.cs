/*
 * Decodes the friend arena ranking list and fills the PVP panel's FriendRanking part with one
 * ranking entry per packet record. SetData rebuilds the list in the panel, and Update only asks
 * the panel to redraw from the data SetData left there.
 */
using UnityEngine;
using IxlaBex;
/// <summary>
/// BuddyArenaRankInfoListAck
/// </summary>
public class fcGM_Net_BuddyArenaRankInfoListAck : fcGameMessage
{
	public fcGM_Net_BuddyArenaRankInfoListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : Packet_BuddyArenaRankInfoListAck ");

        BuddyArenaRankInfoListAck pPacket = new BuddyArenaRankInfoListAck();

        pPacket.ByteToPacket(pData);

		// The part is cleared before adding, so each reply replaces the friend list instead of
		// appending to it, and a count of 0 leaves it empty.
		fcUIManager.m_MissionUI.p_PVPPanel.ClearRankingData(fcE_PVP_PART.FriendRanking);
		for (int i = 0; i < pPacket.buddy_pvp_rank_data_count; i++)
        {
            fcUIM_RankingData uiData = new fcUIM_RankingData();
			
			DecPvpRankInfo data = pPacket.buddy_pvp_rank_data[i];
			uiData.m_iLevel = data.level;
			uiData.m_strName = fcNetManager.ConvertString(data.name);
			uiData.m_iRanking = (int)data.arena_rank;
			uiData.m_iScore = (int)data.rating;
			uiData.m_eRankingType = fcE_RANKINGTYPE.PVP_Friend;
			// For friend entries, the world ranking is set to the same arena rank as m_iRanking.
			uiData.m_iWorldRanking = (int)data.arena_rank;
			uiData.m_strGuildName = fcNetManager.ConvertString(data.guild_info.guild_name);
			uiData.m_iGuildRanking = data.guild_info.guild_ranking;
			uiData.m_ulGuildNo = (ulong)data.guild_info.guild_no;
			uiData.m_eDarkRaidRewardGrade = (fcE_GRADE_TYPE)data.dark_raid_reward_grade;

			fcDataInfoCharacter characterDataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(data.image, fcE_DATAINFO_TYPE.Character);
			// If no character data matches the image id, m_strIcon keeps its default value and the
			// entry is still added.
			if (characterDataInfo != null)
			{
				uiData.m_strIcon = characterDataInfo.m_strIconName;
			}
			fcUIManager.m_MissionUI.p_PVPPanel.AddRankingData(fcE_PVP_PART.FriendRanking, uiData);
        }
    }
    
    public override bool Update()
    {
		// Redraws the panel from the entries that SetData added.
		fcUIManager.m_MissionUI.p_PVPPanel.SetData();
        return false;
    }
};
