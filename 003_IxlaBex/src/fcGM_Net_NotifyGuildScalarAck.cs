/*
 * Applies a guild event that arrives as one type code plus 16-, 32- and 64-bit scalars; SetData
 * only copies the packet, and Update decides by type what each scalar means. A level change
 * overwrites the guild level. A buff addition registers a buff and posts a chat line. A raid join
 * stores the raid planet and cooldown end, refreshes the raid panel if it is showing, and posts a
 * join message. Types not in the switch do nothing.
 */
using UnityEngine;
using System;
using IxlaBex;

public class fcGM_Net_NotifyGuildScalarAck : fcGameMessage
{
    /// <summary>
    /// The meaning depends on the type: CHANGE_LEVEL reads only the 32-bit value, ADD_BUFF the 32-
    /// and 64-bit ones, and JOIN_GUILD_RAID all three.
    /// </summary>
    short _iScalar16 = 0;
    int _iScalar32 = 0;
    long _lScalar64 = 0;
    int _ackType = 0;

    public fcGM_Net_NotifyGuildScalarAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyGuildScalarAck ", "None");
        NotifyGuildScalarAck packet = new NotifyGuildScalarAck();
        packet.ByteToPacket(pData);
        _iScalar16 = packet.scalar16;
        _iScalar32 = packet.scalar32;
        _lScalar64 = packet.scalar64;
        _ackType = packet.ack_type;
    }

    public override bool Update()
    {
        fcE_GUILD_NOTIFY_TYPE type = (fcE_GUILD_NOTIFY_TYPE)_ackType;
        switch (type)
        {
            case fcE_GUILD_NOTIFY_TYPE.CHANGE_LEVEL:
                fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel = _iScalar32;
                break;
            case fcE_GUILD_NOTIFY_TYPE.ADD_BUFF:
                {
                    // The buff is added only when the 32-bit value resolves to an event buff data
                    // entry; otherwise this type does nothing.
                    fcDataInfoEventBuff dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEventBuff>(_iScalar32, fcE_DATAINFO_TYPE.EventBuff);
                    if (dataInfo != null)
                    {
                        fcSingleton<fcGuildManager>.Instance.AddGuildBuff(new fcUIM_Guild_BuffList((int)_iScalar32, (int)_lScalar64, 0));
                        string strMsg = string.Empty;
                        // m_iGuildLevel is compared against the raid buff enum value to pick the
                        // raid template, whose {planet} comes from the planet named by m_Param2.
                        if (dataInfo.m_iGuildLevel == (int)fcE_GUILD_BUFF_TYPE.RAID_BUFF)
                        {
                            strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_NotifyMessage_RaidBuff");
                            fcDataInfoPlanet planet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(dataInfo.m_Param2, fcE_DATAINFO_TYPE.Planet);
                            // break leaves the switch here, so a missing planet means no chat line
                            // is posted, although the buff was already added above.
                            if (planet == null) break;
                            strMsg = strMsg.Replace("{planet}", planet.m_strName);
                        }
                        else
                        {
                            strMsg = "Guild_NotifyMessage_" + type.ToString();
                            strMsg = fcSingleton<fcGameText>.Instance.GetText(strMsg);
                        }
                        string strBuffEffect = fcGAME_TYPE.GetTimeAttackBuffTypeString(dataInfo.m_eBuffType);
                        strMsg = strMsg.Replace("{name}", strBuffEffect);

                        fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.GUILD_NOTIFY, strMsg, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
                    }
                }
                break;

            case fcE_GUILD_NOTIFY_TYPE.JOIN_GUILD_RAID:
                fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey(_iScalar32, (fcE_MISSION_GRADE_TYPE)_iScalar16);
                // The cooldown end is in local clock time, so a 64-bit value of 600 sets it ten
                // minutes after this Update runs.
                fcSingleton<fcGuildManager>.Instance.m_GuildRaidCoolTime = DateTime.Now.AddSeconds(_lScalar64);

                // Application.loadedLevel is cast to the scene enum, so this refresh happens only
                // in the mission scene and only while the raid panel is active in the hierarchy.
                if ((fcE_SCENE_TYPE)Application.loadedLevel == fcE_SCENE_TYPE.MISSION &&
                    fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid.gameObject.activeInHierarchy)
                {
                    fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid.SetRaidInfo();
                }

                // Looks up the planet key just stored; when it has no data entry, the guild still
                // records the raid but no chat line is posted.
                fcDataInfoPlanet dPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet, fcE_DATAINFO_TYPE.Planet);
                if (dPlanet != null)
                {
                    string strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_JoinMsg");
                    strMsg = strMsg.Replace("{name}", fcSingleton<fcGuildManager>.Instance._cGuildInfo._strName);
                    strMsg = strMsg.Replace("{planet}", dPlanet.m_strName);

                    fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.GUILD_NOTIFY, strMsg, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
                }
                break;
        }

        return false;
    }
}
