/*
 * Receives world raid ranking rows, possibly over several packets, and feeds them to the raid
 * panel. kind_rank_info picks the list: 0 is Ranking, 1 is Ranking_Total and 10 is Ranking_Best,
 * and any other value adds nothing. A packet with sequence 0 clears the chosen list before adding.
 * Update redraws the panel only when the sequence is 255.
 */
using System;

using UnityEngine;

public class fcGM_Net_GetWorldRaidRankInfoAck : fcGameMessage
{
	private int							_raid_data_count = 0;
	private int							_sequence = 0;

	public fcGM_Net_GetWorldRaidRankInfoAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.GetWorldRaidRankInfoAck		kAck = new IxlaBex.GetWorldRaidRankInfoAck();

		kAck.ByteToPacket(pData);

		this._raid_data_count = kAck.raid_data_count;
		this._sequence = kAck.sequence;

		// Convert.ToInt32 turns kind_rank_info into an int so it can be compared against 0, 1 and
		// 10.
		int type = System.Convert.ToInt32(kAck.kind_rank_info);
		if (this._sequence == 0)
		{
			if(type == 0)
			{
				fcUIManager.m_MissionUI.p_RaidPanel.ClearRankingData(fcE_RAID_PART.Ranking);
			}
			else if (type == 1)
			{
				fcUIManager.m_MissionUI.p_RaidPanel.ClearRankingData(fcE_RAID_PART.Ranking_Total);
			}
			else if (type == 10)
			{
				fcUIManager.m_MissionUI.p_RaidPanel.ClearRankingData(fcE_RAID_PART.Ranking_Best);
			}
		}

		// Only the first raid_data_count entries of raid_data are read.
		for (int i = 0; i < this._raid_data_count; i++)
		{
			fcUIM_RankingData					kData = new fcUIM_RankingData();
			IxlaBex.WorldRaidRankInfo			_data = kAck.raid_data[i];

			kData.m_iLevel = _data.level;
			kData.m_iRanking = _data.rank;
			kData.m_iScore = (int)_data.damage;
			kData.m_strName = fcNetManager.ConvertString(_data.name);
			
			kData.m_strGuildName = fcNetManager.ConvertString(_data.guild_info.guild_name);
			kData.m_iGuildRanking = _data.guild_info.guild_ranking;
			kData.m_ulGuildNo = (ulong)_data.guild_info.guild_no;

			kData.m_eDarkRaidRewardGrade = (fcE_GRADE_TYPE)_data.dark_raid_reward_grade;

			// The icon comes from the character data table, looked up by the row's image key. If
			// the key is not found, m_strIcon keeps its default.
			fcDataInfoCharacter data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(kAck.raid_data[i].image, fcE_DATAINFO_TYPE.Character);
			if (data != null)
			{
				kData.m_strIcon = data.m_strIconName;
			}

			if (type == 0)
			{
				fcUIManager.m_MissionUI.p_RaidPanel.AddRankingData(fcE_RAID_PART.Ranking, kData);
			}
			else if (type == 1)
			{
				fcUIManager.m_MissionUI.p_RaidPanel.AddRankingData(fcE_RAID_PART.Ranking_Total, kData);
			}
			else if (type == 10)
			{
				fcUIManager.m_MissionUI.p_RaidPanel.AddRankingData(fcE_RAID_PART.Ranking_Best, kData);
			}
		}
	}

    public override bool Update()
    {
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetWorldRaidRankInfoAck");

		// Until a packet with sequence 255 arrives, rows are added but the panel is not redrawn.
		// For example, sequences 0, 1, 255 clear the list once, add three batches and redraw once.
		if(this._sequence == 255)
		{
			fcUIManager.m_MissionUI.p_RaidPanel.SetData(true);
		}
        return false;
    }
}
