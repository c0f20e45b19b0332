/*
 * Reacts to a raid boss power-up notice that carries no packet payload. In guild boss raid mode,
 * Update takes the boss battle id and key from the guild-raid fields, and otherwise from the world
 * raid fields. It then plays the boss's win animation and shows the fury message for that key.
 */
using UnityEngine;

public class fcGM_Net_WorldRaidBossPowerUpAck : fcGameMessage
{
    public fcGM_Net_WorldRaidBossPowerUpAck() { }
	public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : WorldRaidBossPowerUpAck");

        int battleid = 0, key = 0;

        if (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid)
        {
            battleid = fcBattleManager.Instance.m_GuildRaidBossBattleID;
            key = fcBattleManager.Instance.m_GuildRaidBossKey;
        }
        else
        {
            battleid = fcBattleManager.Instance.p_iRaidBossBattleID;
            key = fcBattleManager.Instance.p_iRaidBossKey;
        }

        fcCharacterObject boss = fcBattleManager.Instance.FindCharacterByBattleUid(battleid);
        // Nothing happens when no character with that battle id is found, so the fury message
        // appears only together with the boss animation.
        if (boss != null)
        {
            boss.m_AnimationController.Play("Win", "Idle", 0.3f);
            if (fcUIManager.m_BattleUI != null)
            {
                fcUIManager.m_BattleUI.p_scRaid.ShowFuryMessage(key);
            }
        }
        return false;
    }
}
