/*
 * Handles the expedition replies from the server. In SetData, each class copies what it needs from
 * the parsed IxlaBex packet into private fields, so nothing refers back to the packet afterwards.
 * Update then applies currency totals to fcPlayerInfo and the info bar and forwards the stored
 * values to the hero expedition panel. The panel call is made only when both m_HeroUI and its
 * p_scHeroExpedtion exist, while player-side updates such as carats, gold and hero expedition
 * state happen even when the panel is closed. Every Update here returns false.
 */
using UnityEngine;

public class fcGM_Net_GetExpeditionListAck : fcGameMessage
{
    /// <summary>
    /// Six slots, matching the fixed loop in SetData that copies exactly six entries from the
    /// packet.
    /// </summary>
    private IxlaBex.ExpeditionInfo[] _expedition_info_array = new IxlaBex.ExpeditionInfo[6];

    public fcGM_Net_GetExpeditionListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.GetExpeditionListAck pExpedition = new IxlaBex.GetExpeditionListAck();
        pExpedition.ByteToPacket(pData);

        for (int i = 0; i < 6; i++ )
        {
            // Each entry is a new ExpeditionInfo built from the packet entry, not the packet's own
            // object.
            _expedition_info_array[i] = new IxlaBex.ExpeditionInfo(pExpedition.expedition_info_array[i]);
        }
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetExpeditionListAck");

        if (null != fcUIManager.m_HeroUI && null != fcUIManager.m_HeroUI.p_scHeroExpedtion)
        {
            fcUIManager.m_HeroUI.p_scHeroExpedtion.PacketHandle_GetExpeditionListAck(_expedition_info_array);
        }

        return false;
    }
}


public class fcGM_Net_ResetExpeditionAck : fcGameMessage
{
    private short   _slot_no             = 0;
    private int     _expedition_key      = 0;
    private long    _reset_remain_time_sec   = 0;
    private int     _result_carat_paid   = 0;
    private int     _result_carat_reward = 0;

    public fcGM_Net_ResetExpeditionAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.ResetExpeditionAck pExpedition = new IxlaBex.ResetExpeditionAck();
        pExpedition.ByteToPacket(pData);

        _slot_no               = pExpedition.slot_no;
        _expedition_key        = pExpedition.expedition_key;
        // Kept as the raw seconds value from the packet and passed to the panel unchanged.
        _reset_remain_time_sec = pExpedition.reset_remain_time_sec;

        _result_carat_paid     = pExpedition.result_carat_paid;
        _result_carat_reward   = pExpedition.result_carat_reward;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_ResetExpeditionAck");

        // The packet carries resulting balances, so purchased and reward carats are overwritten
        // rather than adjusted, and the info bar then redraws from them.
        fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = _result_carat_paid;
        fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _result_carat_reward;

        fcUIManager.m_InfoUI.SetCarat();

        if (null != fcUIManager.m_HeroUI && null != fcUIManager.m_HeroUI.p_scHeroExpedtion)
        {
            // Slot, expedition key and remaining reset seconds go to the panel only after the
            // carat balances are applied.
            fcUIManager.m_HeroUI.p_scHeroExpedtion.PacketHandle_ResetExpeditionAck(_slot_no, _expedition_key, _reset_remain_time_sec);
        }

        return false;
    }
}

public class fcGM_Net_SetExpeditionHeroDeckAck : fcGameMessage
{
    private short _slot_no                      = 0;
    /// <summary>
    /// These five-element starting arrays are replaced wholesale by clones in SetData, so their
    /// final length follows the packet.
    /// </summary>
    private ulong[] _hero_no                    = new ulong[5];
    private ulong[] _unregister_hero_no         = new ulong[5];

    public fcGM_Net_SetExpeditionHeroDeckAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.SetExpeditionHeroDeckAck pExpedition = new IxlaBex.SetExpeditionHeroDeckAck();
        pExpedition.ByteToPacket(pData);

        _slot_no                        = pExpedition.slot_no;
        // Clone gives this message its own arrays, so later changes to the packet's arrays do not
        // reach these fields.
        _hero_no                        = (ulong[])pExpedition.hero_no.Clone();
        _unregister_hero_no             = (ulong[])pExpedition.unregister_hero_no.Clone();
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_SetExpeditionHeroDeckAck");

        // Hero states change before the panel check, so they update even with the expedition panel
        // closed; the same two arrays are then passed to the panel.
        fcSingleton<fcPlayerInfo>.Instance.SetHeroState_Expedition(_hero_no, _unregister_hero_no);

        if (null != fcUIManager.m_HeroUI && null != fcUIManager.m_HeroUI.p_scHeroExpedtion)
        {
            fcUIManager.m_HeroUI.p_scHeroExpedtion.PacketHandle_SetExpeditionHeroDeckAck(_slot_no, _hero_no, _unregister_hero_no);
        }
        return false;
    }
}

public class fcGM_Net_StartExpeditionAck : fcGameMessage
{
    private int                             _result = 0;
    private IxlaBex.ExpeditionInfo           _expedition_info = new IxlaBex.ExpeditionInfo();
    private ulong[]                         _unregister_hero_no = new ulong[5];

    public fcGM_Net_StartExpeditionAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.StartExpeditionAck pExpedition = new IxlaBex.StartExpeditionAck();
        pExpedition.ByteToPacket(pData);

        _result = pExpedition.result;

        // DataCopy fills the existing _expedition_info object from the packet instead of replacing
        // it with a new one.
        _expedition_info.DataCopy(pExpedition.expedition_info);

        _unregister_hero_no = (ulong[])pExpedition.unregister_hero_no.Clone();
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_StartExpeditionAck");


        // The heroes placed on the expedition come from the copied expedition info, not from a
        // separate field, and this call runs whatever value _result holds.
        fcSingleton<fcPlayerInfo>.Instance.SetHeroState_Expedition(_expedition_info.hero_no, _unregister_hero_no);
        if (null != fcUIManager.m_HeroUI && null != fcUIManager.m_HeroUI.p_scHeroExpedtion)
        {
            fcUIManager.m_HeroUI.p_scHeroExpedtion.PacketHandle_StartExpeditionAck(_result, _expedition_info, _unregister_hero_no);
        }

        return false;
    }
}

public class fcGM_Net_GetExpeditionRewardAck : fcGameMessage
{
    private IxlaBex.ExpeditionInfo           _expedition_info = new IxlaBex.ExpeditionInfo();
    private int[]                           _reward_type = new int[3];
    private int[]                           _reward_value = new int[3];

    public fcGM_Net_GetExpeditionRewardAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.GetExpeditionRewardAck pExpedition = new IxlaBex.GetExpeditionRewardAck();
        pExpedition.ByteToPacket(pData);

        _expedition_info.DataCopy(pExpedition.expedition_info);

        // Reward types and values are cloned separately and always passed to the panel together.
        _reward_type = (int[])pExpedition.reward_type.Clone();
        _reward_value = (int[])pExpedition.reward_value.Clone();
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetExpeditionRewardAck");

        if (null != fcUIManager.m_HeroUI && null != fcUIManager.m_HeroUI.p_scHeroExpedtion)
        {
            fcUIManager.m_HeroUI.p_scHeroExpedtion.PacketHandle_GetExpeditionRewardAck(_expedition_info, _reward_type, _reward_value);
        }

        return false;
    }
}


public class fcGM_Net_ExtendExpeditionSlotAck : fcGameMessage
{
    private int _result_carat_paid = 0;
    private int _result_carat_reward = 0;
    private IxlaBex.ExpeditionInfo _expedition_info = new IxlaBex.ExpeditionInfo();

    public fcGM_Net_ExtendExpeditionSlotAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.ExtendExpeditionSlotAck pExpedition = new IxlaBex.ExtendExpeditionSlotAck();
        pExpedition.ByteToPacket(pData);

        _expedition_info.DataCopy(pExpedition.expedition_info);

        // These carat totals overwrite the player balances in Update, in the same way as the reset
        // message.
        _result_carat_paid = pExpedition._result_carat_paid;
        _result_carat_reward = pExpedition._result_carat_reward;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_ExtendExpeditionHeroSlotAck");

        fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = _result_carat_paid;
        fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _result_carat_reward;

        // The info bar is redrawn before the panel call, so it shows the new balance even when the
        // panel is closed.
        fcUIManager.m_InfoUI.SetCarat();

        if (null != fcUIManager.m_HeroUI && null != fcUIManager.m_HeroUI.p_scHeroExpedtion)
        {
            fcUIManager.m_HeroUI.p_scHeroExpedtion.PacketHandle_ExtendExpeditionSlotAck(_expedition_info);
        }

        return false;
    }
}

public class fcGM_Net_SetExpeditionCompleteAck : fcGameMessage
{
    private int _result_carat_paid = 0;
    private int _result_carat_reward = 0;
    private IxlaBex.ExpeditionInfo _expedition_info = new IxlaBex.ExpeditionInfo();

    public fcGM_Net_SetExpeditionCompleteAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.SetExpeditionCompleteAck pExpedition = new IxlaBex.SetExpeditionCompleteAck();
        pExpedition.ByteToPacket(pData);

        _expedition_info.DataCopy(pExpedition.expedition_info);

        _result_carat_paid = pExpedition._result_carat_paid;
        _result_carat_reward = pExpedition._result_carat_reward;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_SetExpeditionCompleteAck");

        fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = _result_carat_paid;
        fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _result_carat_reward;

        fcUIManager.m_InfoUI.SetCarat();

        if (null != fcUIManager.m_HeroUI && null != fcUIManager.m_HeroUI.p_scHeroExpedtion)
        {
            fcUIManager.m_HeroUI.p_scHeroExpedtion.PacketHandle_SetExpeditionCompleteAck(_expedition_info);
        }

        return false;
    }
}

public class fcGM_Net_ResetExpeditionCoolTimeAck : fcGameMessage
{
    private int _result_gold = 0;
    private IxlaBex.ExpeditionInfo _expedition_info = new IxlaBex.ExpeditionInfo();

    public fcGM_Net_ResetExpeditionCoolTimeAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.ResetExpeditionCoolTimeAck pExpedition = new IxlaBex.ResetExpeditionCoolTimeAck();
        pExpedition.ByteToPacket(pData);

        _expedition_info.DataCopy(pExpedition.expedition_info);

        _result_gold = pExpedition._result_gold;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_ResetExpeditionCoolTimeAck");

        // Gold is replaced by the server's resulting amount, and the info bar is then set from
        // that stored value.
        fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = _result_gold;
        fcUIManager.m_InfoUI.SetGold(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold);

        if (null != fcUIManager.m_HeroUI && null != fcUIManager.m_HeroUI.p_scHeroExpedtion)
        {
            fcUIManager.m_HeroUI.p_scHeroExpedtion.PacketHandle_ResetExpeditionCoolTimeAck(_expedition_info);
        }

        return false;
    }
}

public class fcGM_Net_ExpireExpeditionSlotAck : fcGameMessage
{
    private short _slot_no = 0;

    public fcGM_Net_ExpireExpeditionSlotAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        IxlaBex.ExpireExpeditionSlotAck pExpedition = new IxlaBex.ExpireExpeditionSlotAck();
        pExpedition.ByteToPacket(pData);

        // Only the slot number is kept; the panel is told which slot expired.
        _slot_no = pExpedition.slot_no;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_ExpireExpeditionSlotAck");

        if (null != fcUIManager.m_HeroUI && null != fcUIManager.m_HeroUI.p_scHeroExpedtion)
        {
            fcUIManager.m_HeroUI.p_scHeroExpedtion.PacketHandle_ExpireExpeditionSlotAck(_slot_no);
        }

        return false;
    }
}
