/*
 * Carries a raid boss status update. SetData copies the boss key, HP and battle id from the
 * packet. Update pushes them into the battle manager and, during a raid battle, into the raid HP
 * display.
 */
using IxlaBex;
using UnityEngine;

public class fcGM_Net_RaidInfoAck : fcGameMessage
{
    private int _boss_key;      // 보스 key
    private int _current_hp;    // 보스 HP
    private int _battle_id;     // 보스 BattleID

    public fcGM_Net_RaidInfoAck() { }
    public override void SetData(byte[] pData)
    {
        IxlaBex.RaidInfoAck recv = new IxlaBex.RaidInfoAck();
        recv.ByteToPacket(pData);

        fcDebug.Log("_NET_RECV_ : fcGM_Net_RaidInfoAck");
        _boss_key = recv.boss_key;
        _current_hp = recv.current_hp;
        _battle_id = recv.battle_id;
    }

    public override bool Update()
    {
        fcBattleManager.Instance.SetRaidInfo(_boss_key, _current_hp, _battle_id);
        if (fcUIManager.m_BattleUI != null && fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Raid)
        {
            // The HP is divided by 100 before display, so for example 4500 becomes 45.0.
            fcUIManager.m_BattleUI.p_scRaid.SetData((float)_current_hp / 100f);
        }
        return false;
    }
}
