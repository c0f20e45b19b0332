/*
 * Decodes the guild or faction arena ranking reply. SetData picks the panel part from the packet's
 * data type, clears that part, and adds entries only when the result is 0. Update then redraws
 * either the guild ranking screen or the PVP panel, depending on the result and on which UI is
 * open.
 */
using UnityEngine;
using IxlaBex;
/// <summary>
/// GetGuildArenaRankInfoAck
/// </summary>
public class fcGM_Net_GetGuildArenaRankInfoAck : fcGameMessage {
	int _iResult;
	fcE_PVP_PART _eArenaPart = fcE_PVP_PART.Ranking_Guild;

	public fcGM_Net_GetGuildArenaRankInfoAck() {
    }

    public override void SetData(byte[] pData) {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetGuildArenaRankInfoAck ");

		GetGuildArenaRankInfoAck pPacket = new GetGuildArenaRankInfoAck();
        pPacket.ByteToPacket(pData);

		_iResult = pPacket.result;
		
		int iDataCount = pPacket.guild_arena_data_count;
		// 0 : guild, 1 : faction
		_eArenaPart = (fcE_PVP_PART)(pPacket.guild_arena_data_type == 0 ? 2 : 3);
		// The part is cleared before the result is checked, so a failed reply leaves that list
		// empty.
		fcUIManager.m_MissionUI.p_PVPPanel.ClearRankingData(_eArenaPart);

		if (_iResult == 0)
		{
			for (int i = 0; i < iDataCount; i++)
			{
				fcUIM_RankingData	uiRankingData = new fcUIM_RankingData();
				uiRankingData.m_strGuildName = fcNetManager.ConvertString(pPacket.guild_arena_data[i].guild_info.guild_name);
				uiRankingData.m_iRanking = (int)pPacket.guild_arena_data[i].rank;
				uiRankingData.m_iScore = (int)pPacket.guild_arena_data[i].rating;
				uiRankingData.m_ulGuildNo = (ulong)pPacket.guild_arena_data[i].guild_info.guild_no;
				uiRankingData.m_iGuildParticipant = pPacket.guild_arena_data[i].participant;
				uiRankingData.m_eRankingType = fcE_RANKINGTYPE.PVP_Guild;
				uiRankingData.m_iGuildRanking = pPacket.guild_arena_data[i].guild_info.guild_ranking;

				fcUIManager.m_MissionUI.p_PVPPanel.AddRankingData(_eArenaPart, uiRankingData);
			}
		}
    }
    
    public override bool Update() {
		// Result 0 refreshes the guild screen's ranking when the guild UI is current, and
		// otherwise the PVP panel. Result 1 redraws the PVP panel from its cleared list. Any other
		// result does nothing.
		switch (_iResult)
		{
		case 0:
			if (fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_UI_TYPE.Guild) {
				fcUIManager.m_GuildUI.p_scGuildRanking.UpdatePVPRanking();
			} else {
				fcUIManager.m_MissionUI.p_PVPPanel.SetData();
			}
			break;
		case 1:
			fcUIManager.m_MissionUI.p_PVPPanel.SetData();
			break;
		}

		return false;
    }
};
