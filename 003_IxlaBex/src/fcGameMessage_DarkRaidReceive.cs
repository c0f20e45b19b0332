/*
 * Turns dark-raid server packets into client state and UI refreshes. Each message class parses its
 * bytes in SetData with the matching IxlaBex packet type and writes raid state straight into the
 * fcBattleManager and fcPlayerInfo singletons. Update then reacts on the UI side and, on every
 * path but one, returns false. The classes share that singleton state rather than fields of their
 * own: the boss key and battle id stored by the battle-info message are what the power-up message
 * later reads, and the attend count that the start, player and info messages set is what the
 * finish message turns into the reward flag. Several handlers pick one UI target in turn: the open
 * dark-raid panel first, then the screen with m_iCurUI 0, then 2.
 */
using System;
using UnityEngine;

public class fcGM_Net_DarkRaidPlayerAck : fcGameMessage
{
    public fcGM_Net_DarkRaidPlayerAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.DarkRaidPlayerAck pDarkRaid = new IxlaBex.DarkRaidPlayerAck();
        pDarkRaid.ByteToPacket(pData);

        // Marks the local player as taking part; the finish message clears this again and the info
        // message overwrites it with is_dark_raid.
        fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer = true;

        // A started raid begins with zero attendance; the finish handler later reads this count to
        // decide whether a reward is due.
        fcBattleManager.Instance.m_usDarkRaidAttendCount = 0;
        fcBattleManager.Instance.m_ulDarkRaidSeasonNo = pDarkRaid.dark_raid_no;
        fcBattleManager.Instance.m_eDarkRaidState = DarkRaidState.DARK_RAID_STATE_STARTED;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_DarkRaidPlayerAck");

        fcSingleton<fcPlayerInfo>.Instance.ResetHeroDarkRaidResurrectionTime();

        // With the dark-raid panel present, fresh raid info is requested from the server instead
        // of redrawing now. Otherwise only the notify marker of the current screen is refreshed,
        // and m_iCurUI values other than 0 and 2 get no refresh at all.
        fcUIM_DarkRaid p_DarkRaidPanel = fcSingleton<fcUIManager>.Instance.p_DarkRaidPanel_IfInActive;
        if (null != p_DarkRaidPanel)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkRaid.GetDarkRaidInfoReq();
        }
        else if (fcSingleton<fcUIManager>.Instance.m_iCurUI == 0)
        {
            fcUIManager.m_MainUI.NotifyUI();
        }
        else if (fcSingleton<fcUIManager>.Instance.m_iCurUI == 2)
        {
            fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();
        }

        return false;
    }
}

public class fcGM_Net_DarkRaidBattleInfoAck : fcGameMessage
{
    public fcGM_Net_DarkRaidBattleInfoAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.DarkRaidBattleInfoAck pDarkRaid = new IxlaBex.DarkRaidBattleInfoAck();
        pDarkRaid.ByteToPacket(pData);

        // These four values are the shared boss state. The power-up message finds the boss by
        // m_iDarkRaidBattleID and shows the message for m_usDarkRaidBossKey, so it depends on this
        // message having been handled first.
        fcBattleManager.Instance.m_usDarkRaidBossKey = pDarkRaid.dark_raid_boss_key;
        fcBattleManager.Instance.m_ulDarkRaidBossCurrentHP = pDarkRaid.dark_raid_current_hp;
        fcBattleManager.Instance.m_ulDarkRaidBossMaxHP = pDarkRaid.dark_raid_max_hp;
        fcBattleManager.Instance.m_iDarkRaidBattleID = pDarkRaid.dark_raid_battle_id;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_DarkRaidBattleInfoAck");
        return false;
    }
}

public class fcGM_Net_DarkRaidBossPowerUpAck : fcGameMessage
{
    public fcGM_Net_DarkRaidBossPowerUpAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.DarkRaidBossPowerUpAck pDarkRaid = new IxlaBex.DarkRaidBossPowerUpAck();
        pDarkRaid.ByteToPacket(pData);
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_DarkRaidBossPowerUpAck");

        // The character is looked up by the battle id saved from the battle-info message; if none
        // matches, neither the animation nor the fury message is shown.
        fcCharacterObject pMainCharacter = fcBattleManager.Instance.FindCharacterByBattleUid(fcBattleManager.Instance.m_iDarkRaidBattleID);
        if (null != pMainCharacter)
        {
            pMainCharacter.m_AnimationController.Play("Win", "Idle", 0.3f);

            // The fury message needs m_BattleUI, but the animation above still plays without it.
            if (null != fcUIManager.m_BattleUI)
            {
                fcUIManager.m_BattleUI.p_scRaid.ShowFuryMessage(fcBattleManager.Instance.m_usDarkRaidBossKey);
            }
        }

        return false;
    }
}

public class fcGM_Net_NotifyFinishDarkRaidAck : fcGameMessage
{
    public fcGM_Net_NotifyFinishDarkRaidAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.NotifyFinishDarkRaidAck pDarkRaid = new IxlaBex.NotifyFinishDarkRaidAck();
        pDarkRaid.ByteToPacket(pData);

        fcBattleManager.Instance.m_eDarkRaidState = DarkRaidState.DARK_RAID_STATE_FINISHED;
        // Reads the attend count before it is zeroed below. For example, 3 attends gives true and
        // 0 gives false, so a player with no attendance in this raid is not flagged for a reward.
        fcBattleManager.Instance.m_bDarkRaidRewardCanReceive = (0 == fcBattleManager.Instance.m_usDarkRaidAttendCount) ? false : true;

        // Season number and next start time come from the finish packet and replace whatever the
        // start or player message stored.
        fcBattleManager.Instance.m_ulDarkRaidSeasonNo = pDarkRaid.dark_raid_no;
        fcBattleManager.Instance.m_lDarkRaidNextStartTime = pDarkRaid.next_dark_raid_start_time;

        fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer = false;
        fcBattleManager.Instance.m_usDarkRaidAttendCount = 0;
    }

    public override bool Update()
    {
        // While a cutscene runs this returns true without touching the UI, unlike every other path
        // in this file, which returns false. The state changes made in SetData are already applied
        // by then.
        if (fcBattleManager.Instance.p_IsRunCutScene)
        {
            return true;
        }

        fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyFinishDarkRaidAck");

        fcUIM_DarkRaid p_DarkRaidPanel = fcSingleton<fcUIManager>.Instance.p_DarkRaidPanel_IfInActive;
        if (null != p_DarkRaidPanel)
        {
            p_DarkRaidPanel.PacketHandle_NotifyFinishDarkRaidAck();
        }

        // The finish notice is added to chat whether or not the dark-raid panel was found.
        fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.NOTICE, fcSingleton<fcGameText>.Instance.GetText("Finish_DarkRaid"), string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);

        if (null != fcUIManager.m_BattleUI && fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.DarkRaid)
        {
            // Only in the dark-raid battle screen, the boss is shown as empty: the stored HP is
            // set to zero and the raid gauge is set to 0.0.
            fcBattleManager.Instance.m_ulDarkRaidBossCurrentHP = 0x00;
            fcUIManager.m_BattleUI.p_scRaid.SetData(0.0f);
        }

        return false;
    }
}

public class fcGM_Net_GetDarkRaidInfoAck : fcGameMessage
{
    /// <summary>
    /// These values are copied out of the packet in SetData and handed to the panel in Update,
    /// because they are not kept in any singleton.
    /// </summary>
    IxlaBex.MiniGuildInfo last_winner_guild_info = new IxlaBex.MiniGuildInfo();
    private int player_rank = 0;
    private ulong damage = 0;
    private ushort attend_count = 0;

    public fcGM_Net_GetDarkRaidInfoAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.GetDarkRaidInfoAck pDarkRaid = new IxlaBex.GetDarkRaidInfoAck();
        pDarkRaid.ByteToPacket(pData);

        // Only a rewarded byte of exactly 0x01 counts as true; any other value clears the flag.
        fcBattleManager.Instance.m_bDarkRaidRewardCanReceive = (0x01 == pDarkRaid.rewarded) ? true : false;
        fcBattleManager.Instance.m_ulDarkRaidBossCurrentHP = pDarkRaid.dark_raid_boss_hp;
        fcBattleManager.Instance.m_ulDarkRaidBossMaxHP = pDarkRaid.dark_raid_boss_max_hp;
        fcBattleManager.Instance.m_strDarkRaidWinnerName = fcNetManager.ConvertString(pDarkRaid.last_winner_name);

        // Converts the remaining seconds into a local end time at the moment SetData runs. For
        // example, 3600 gives one hour from then, and a later Update does not shift it.
        fcSingleton<fcPlayerInfo>.Instance.m_dtDarkRaidSeasonEndTime
            = System.DateTime.Now + System.TimeSpan.FromSeconds(pDarkRaid.season_remain_time);

        player_rank = pDarkRaid.player_rank;
        damage = pDarkRaid.damage;
        attend_count = pDarkRaid.attend_count;
        last_winner_guild_info.DataCopy(pDarkRaid.last_winner_guild_info);

        fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer = pDarkRaid.is_dark_raid;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetDarkRaidInfoAck");

        // Unlike the other fields, the attend count reaches fcBattleManager only here in Update,
        // not in SetData.
        fcBattleManager.Instance.m_usDarkRaidAttendCount = attend_count;

        fcUIM_DarkRaid p_DarkRaidPanel = fcSingleton<fcUIManager>.Instance.p_DarkRaidPanel_IfInActive;
        if (null != p_DarkRaidPanel)
        {
            p_DarkRaidPanel.PacketHandle_GetDarkRaidInfoAck(player_rank, damage, attend_count, last_winner_guild_info);
        }
        else if (fcSingleton<fcUIManager>.Instance.m_iCurUI == 0)
        {
            fcUIManager.m_MainUI.NotifyUI();
        }
        else if (fcSingleton<fcUIManager>.Instance.m_iCurUI == 2)
        {
            fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();
        }

        return false;
    }
}

public class fcGM_Net_GetDarkRaidRankInfoAck : fcGameMessage
{
    /// <summary>
    /// Holds a fixed 20 slots. SetData fills every one of them from the packet whatever the count,
    /// and dark_raid_data_count is passed to the panel alongside them.
    /// </summary>
    private IxlaBex.DarkRaidRankInfo[] dark_raid_data = new IxlaBex.DarkRaidRankInfo[20];
    private byte dark_raid_data_count = 0x00;
    private byte sequence = 0x00;

    public fcGM_Net_GetDarkRaidRankInfoAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.GetDarkRaidRankInfoAck pDarkRaid = new IxlaBex.GetDarkRaidRankInfoAck();
        pDarkRaid.ByteToPacket(pData);

        for (int iLoop = 0; iLoop < dark_raid_data.Length; ++iLoop)
        {
            // Each entry is a new DarkRaidRankInfo built from the packet entry, so the stored
            // array holds its own objects.
            dark_raid_data[iLoop] = new IxlaBex.DarkRaidRankInfo(pDarkRaid.dark_raid_data[iLoop]);
        }

        dark_raid_data_count = pDarkRaid.dark_raid_data_count;
        sequence = pDarkRaid.sequence;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetDarkRaidRankInfoAck");

        fcUIM_DarkRaid p_DarkRaidPanel = fcSingleton<fcUIManager>.Instance.p_DarkRaidPanel_IfInActive;
        if (null != p_DarkRaidPanel)
        {
            // A sequence of 0xFF is passed as true and any other value as false.
            p_DarkRaidPanel.PacketHandle_GetDarkRaidRankInfoAck(dark_raid_data, dark_raid_data_count, (0xFF == sequence));
        }

        return false;
    }
}

public class fcGM_Net_RequestDarkRaidRewardAck : fcGameMessage
{
    byte result = 0;
    int result_material_value = 0;
    
    public fcGM_Net_RequestDarkRaidRewardAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.RequestDarkRaidRewardAck pDarkRaid = new IxlaBex.RequestDarkRaidRewardAck();
        pDarkRaid.ByteToPacket(pData);

        // Reward grade and expiry are stored before the result is checked, so they change even
        // when the request failed.
        fcSingleton<fcPlayerInfo>.Instance.m_eDarkRaidRewardGrade = (fcE_GRADE_TYPE)pDarkRaid.dark_raid_reward_grade;
        // The expiry arrives as seconds from now and is turned into a local DateTime at the moment
        // of parsing.
        fcSingleton<fcPlayerInfo>.Instance.m_dtDarkRaidRewardExpireTime
            = System.DateTime.Now.Add(System.TimeSpan.FromSeconds(pDarkRaid.dark_raid_reward_expire_time));

        result = pDarkRaid.result;

        result_material_value = pDarkRaid.result_material_value;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_RequestDarkRaidRewardAck");

        // Any nonzero result shows an error box, except 0x01, which shows none. It then returns
        // before the success path, so the reward flag and coin count stay as they were.
        if (0x00 != result)
        {
            switch (result)
            {
                case 0x01:  // Dark_Raid 진행중. 거짓으로 버튼을 누르지 않는 이상개발단에서일어나지 않는다.
                    break;
                case 0x02: // 보상 받을 데이터 없음. 거짓으로 버튼을 누르지 않는 이상개발단에서일어나지 않는다.
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Reward_Error_NotAttend"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);
                    break;
                case 0x03: // 보상받은 기록이있음. 거짓으로 버튼을 누르지 않는 이상개발단에서일어나지 않는다.
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("AlreadyReward"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);
                    break;
                case 0x08:
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Reward_Error_Failed"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);
                    break;
                default:                
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);
                    break;
            }

            return false;
        }

        fcBattleManager.Instance.m_bDarkRaidRewardCanReceive = false;

        // Set to the total sent by the server, not added to the current amount.
        fcSingleton<fcPlayerInfo>.Instance.p_Material_DarkCoint = result_material_value;

        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Reward_Receive"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);

        fcUIM_DarkRaid p_DarkRaidPanel = fcSingleton<fcUIManager>.Instance.p_DarkRaidPanel_IfInActive;
        if (null != p_DarkRaidPanel)
        {
            p_DarkRaidPanel.PacketHandle_RequestDarkRaidRewardAck();
        }

        return false;
    }
}


public class fcGM_Net_NotifyStartDarkRaidAck : fcGameMessage
{
    public fcGM_Net_NotifyStartDarkRaidAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.NotifyStartDarkRaidAck pDarkRaid = new IxlaBex.NotifyStartDarkRaidAck();
        pDarkRaid.ByteToPacket(pData);

        // Same state reset as the player ack, except that m_bDarkRaidPlayer is left unchanged.
        fcBattleManager.Instance.m_usDarkRaidAttendCount = 0;
        fcBattleManager.Instance.m_ulDarkRaidSeasonNo = pDarkRaid.dark_raid_no;
        fcBattleManager.Instance.m_eDarkRaidState = DarkRaidState.DARK_RAID_STATE_STARTED;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyStartDarkRaidAck");

        fcSingleton<fcPlayerInfo>.Instance.ResetHeroDarkRaidResurrectionTime();

        // The UI is refreshed only when the loaded level index is 2; the state from SetData and
        // the resurrection-time reset apply regardless.
        if (Application.loadedLevel == 2)
        {
            fcUIM_DarkRaid p_DarkRaidPanel = fcSingleton<fcUIManager>.Instance.p_DarkRaidPanel_IfInActive;
            if (null != p_DarkRaidPanel)
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkRaid.GetDarkRaidInfoReq();
            }
            else if (fcSingleton<fcUIManager>.Instance.m_iCurUI == 0)
            {
                fcUIManager.m_MainUI.NotifyUI();
            }
            else if (fcSingleton<fcUIManager>.Instance.m_iCurUI == 2)
            {
                fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();
            }
        }
        return false;
    }
}
