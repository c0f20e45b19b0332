/*
 * Holds a planet's guild raid boss state and a four-slot ranking table. Slots 0 to 2 take the top
 * three guilds from the server acknowledgement, and slot 3 describes the player's own guild. Slot
 * 3 reads fcGuildManager._cGuildInfo at construction, so that info must already be loaded, and its
 * score comes from ack.raid_score.
 */
using IxlaBex;

public class fcGuildRaidRankInfo
{
    public int   m_iPlanet_Grade;
    public int   m_iPlanet_Index;
    public int   m_iBossKey;
    public int   m_iBossHP;          // 보스 현재 HP : 현재 체력 % 는 (BossHP / BossMaxHP * 100)
    public int   m_iGuildCount;
    public int   m_iMyGuildRank;
    public int   m_iBossMaxHP;
    public int   m_iIncreaseDamage;  // 보스 공격 데미지를 올려주는 %
    public int   m_iMyAttendMemberCount;

    /// <summary>
    /// Four slots: three ranked guilds plus the player's own guild at index 3.
    /// </summary>
    public sGuildRankInfo[] m_sRankInfo = new sGuildRankInfo[4];

    public fcGuildRaidRankInfo(IxlaBex.GetGuildRaidRankInfoAck ack)
    {
        m_iPlanet_Grade          = ack.planet_grade;
        m_iPlanet_Index          = ack.planet_index;
        m_iBossKey               = ack.boss_key;
        m_iBossHP                = ack.boss_hp;
        m_iGuildCount            = ack.attend_guild_cnt;
        m_iBossMaxHP             = ack.boss_max_hp;
        m_iMyAttendMemberCount   = ack.attend_member_cnt;
        m_iIncreaseDamage        = ack.damage_increase_rate;

        // Each slot is first set to a default struct, so a null entry leaves zero values and a
        // null name. The acknowledgement list must still hold at least three entries.
        for (int i = 0; i < 3; ++i)
        {
            m_sRankInfo[i] = new sGuildRankInfo();

            if (ack.guild_raid_rank_infos[i] == null)
            {
                continue;
            }

            // sGuildRankInfo is a struct, and indexing the array yields the element itself, so
            // these field writes change the stored entry.
            m_sRankInfo[i].m_iScore                 = ack.guild_raid_rank_infos[i].score;
            m_sRankInfo[i].m_iGuildLevel            = ack.guild_raid_rank_infos[i].guild_level;

            m_sRankInfo[i].m_lGuildNo               = ack.guild_raid_rank_infos[i].guild_info.guild_no;
            m_sRankInfo[i].m_strGuildName           = fcNetManager.ConvertString(ack.guild_raid_rank_infos[i].guild_info.guild_name);
            m_sRankInfo[i].m_iGuildRank             = ack.guild_raid_rank_infos[i].total_rank;
            m_sRankInfo[i].m_iGuildRaidRank         = ack.guild_raid_rank_infos[i].guild_info.guild_ranking;
            m_sRankInfo[i].m_iAttendMemberCount     = ack.guild_raid_rank_infos[i].attend_member_cnt;
        }

        m_sRankInfo[3] = new sGuildRankInfo();
        m_sRankInfo[3].m_iScore                 = ack.raid_score;

        m_sRankInfo[3].m_iGuildLevel            = fcGuildManager.Instance._cGuildInfo._iLevel;
        m_sRankInfo[3].m_lGuildNo               = (long)fcGuildManager.Instance._cGuildInfo._ulNo;
        m_sRankInfo[3].m_strGuildName           = fcGuildManager.Instance._cGuildInfo._strName;
        m_sRankInfo[3].m_iGuildRank             = (int)fcGuildManager.Instance._cGuildInfo.m_iRanking;
        m_sRankInfo[3].m_iAttendMemberCount     = ack.attend_member_cnt;

        m_iMyGuildRank = ack.raid_rank;
    }

    /// <summary>
    /// Builds an empty table for a planet: four default slots, with the guild counts, max HP and
    /// rank left at 0.
    /// </summary>
    public fcGuildRaidRankInfo(int iPlanet_Grade, int iContinent, int iBossKey, int iBossHP)
    {
        m_iPlanet_Grade = iPlanet_Grade;
        m_iPlanet_Index = iContinent;
        m_iBossKey = iBossKey;
        m_iBossHP = iBossHP;

        for (int i = 0; i < 4; ++i)
        {
            m_sRankInfo[i] = new sGuildRankInfo();
        }
    }

    public struct sGuildRankInfo
    {
        public int m_iScore;
        public int m_iGuildLevel;
        public long m_lGuildNo;
        public string m_strGuildName;
        public int m_iGuildRank;
        public int m_iGuildRaidRank;
        public int m_iAttendMemberCount;
    }
}
