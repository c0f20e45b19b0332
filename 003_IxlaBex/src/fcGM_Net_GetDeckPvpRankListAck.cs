/// <summary>
/// Builds the PVP world ranking list from packets that arrive in sequence. Each SetData call turns
/// every rank entry in its packet into a fcUIM_RankingData and appends it to the panel's ranking
/// part. It clears that part first when the sequence number is 0. Update refreshes the panel only
/// for sequence 255, so a list split over packets is shown once that packet is handled.
/// </summary>
public class fcGM_Net_GetDeckPvpRankListAck : fcGameMessage
{
	private int _iSequence;

	public override void SetData(byte[] pData)
	{
		IxlaBex.GetDeckPvpRankListAck getDeckPvpRankListAck = new IxlaBex.GetDeckPvpRankListAck();
		getDeckPvpRankListAck.ByteToPacket(pData);
		this._iSequence = getDeckPvpRankListAck.sequence;
		if (this._iSequence == 0)
		{
			fcUIManager.m_MissionUI.p_PVPPanel.ClearRankingData(fcE_PVP_PART.Ranking);
		}
		for (int i = 0; i < getDeckPvpRankListAck.pvp_rank_data_count; i++)
		{
			fcUIM_RankingData fcUIM_RankingData = new fcUIM_RankingData();
			IxlaBex.DecPvpRankInfo decPvpRankInfo = getDeckPvpRankListAck.pvp_rank_data[i];
			fcUIM_RankingData.m_iLevel = decPvpRankInfo.level;
			fcUIM_RankingData.m_strName = fcNetManager.ConvertString(decPvpRankInfo.name);
			fcUIM_RankingData.m_iRanking = decPvpRankInfo.rank;
			fcUIM_RankingData.m_iScore = (int)decPvpRankInfo.rating;
			fcUIM_RankingData.m_eRankingType = fcE_RANKINGTYPE.PVP_World;
			fcUIM_RankingData.m_strGuildName = fcNetManager.ConvertString(decPvpRankInfo.guild_info.guild_name);
			fcUIM_RankingData.m_iGuildRanking = decPvpRankInfo.guild_info.guild_ranking;
			fcUIM_RankingData.m_ulGuildNo = (ulong)decPvpRankInfo.guild_info.guild_no;
			fcUIM_RankingData.m_eDarkRaidRewardGrade = (fcE_GRADE_TYPE)decPvpRankInfo.dark_raid_reward_grade;
			// The icon comes from the character data for the entry's image key; with no matching
			// character, m_strIcon is left unset.
			fcDataInfoCharacter fcDataInfoCharacter = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(decPvpRankInfo.image, fcE_DATAINFO_TYPE.Character);
			if (fcDataInfoCharacter != null)
			{
				fcUIM_RankingData.m_strIcon = fcDataInfoCharacter.m_strIconName;
			}
			fcUIManager.m_MissionUI.p_PVPPanel.AddRankingData(fcE_PVP_PART.Ranking, fcUIM_RankingData);
		}
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetDeckPvpRankListAck", "None");
	}

	public override bool Update()
	{
		if (this._iSequence == 255)
		{
			fcUIManager.m_MissionUI.p_PVPPanel.SetData();
		}
		return false;
	}
}
