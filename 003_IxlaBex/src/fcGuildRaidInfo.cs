/*
 * Stores one planet's guild raid status. The constructor turns the remaining-seconds values into
 * absolute local times; for example, iEndRemain 600 gives a moment ten minutes after construction.
 * fcGuildManager.Update compares that moment with DateTime.Now.
 */
using System;


public class fcGuildRaidInfo
{
    public fcE_GUILD_RAID_STATE     m_eState;
    public int                      m_iPlanet_Grade;
    public int                      m_iPlanet_Index;
    public ulong                    m_ulGuildNo;
    public string                   m_strGuildName;
    public DateTime                 m_dtOpenRemain;
    public DateTime                 m_dtEndRemain;
    public int                      m_iSeasonNo;

    public fcGuildRaidInfo(fcE_GUILD_RAID_STATE eState, int iPlanet_Grade, int iPlanet_Index, ulong ulGuildNo, string strGuildName, int iOpenRemain, int iEndRemain, int iSeasonNo)
    {
        m_eState = eState;
        m_iPlanet_Grade = iPlanet_Grade;
        m_iPlanet_Index = iPlanet_Index;
        m_ulGuildNo = ulGuildNo;
        m_strGuildName = strGuildName;
        m_dtOpenRemain = DateTime.Now.AddSeconds(iOpenRemain);
        m_dtEndRemain = DateTime.Now.AddSeconds(iEndRemain);
        m_iSeasonNo = iSeasonNo;
    }
}
