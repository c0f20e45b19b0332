/*
 * Applies a level-up. Level, exp, energy and stamina come from the packet, or from the (level,
 * exp) constructor, which fills energy and stamina with the data table's maximums for that level.
 * Update writes them to fcPlayerInfo, recomputes the max values for the new level and refreshes
 * the info UI bars and nickname line. It then queues a level-up notice, clears the mission type
 * and clears the pending energy and stamina request flag.
 */
using IxlaBex;
using UnityEngine;

public class fcGM_Net_UpdatePlayerLevelAck : fcGameMessage
{
    private int _iLevel;

    private int _iExp;

    private int _iEnergy;

    private int _iStamina;

    public fcGM_Net_UpdatePlayerLevelAck()
    {
    }

    public fcGM_Net_UpdatePlayerLevelAck(int iLevel, int iExp)
    {
        this._iLevel = iLevel;
        this._iExp = iExp;
        this._iEnergy = fcSingleton<fcDataManager>.Instance.GetMaxEnergy(iLevel);
        this._iStamina = fcSingleton<fcDataManager>.Instance.GetMaxStamina(iLevel);
    }

    public override void SetData(byte[] pData)
    {
        UpdatePlayerLevelAck updatePlayerLevelAck = new UpdatePlayerLevelAck();
        updatePlayerLevelAck.ByteToPacket(pData);
        this._iLevel = updatePlayerLevelAck.level;
        this._iExp = (int)updatePlayerLevelAck.exp;
        this._iEnergy = updatePlayerLevelAck.result_energy;
        this._iStamina = updatePlayerLevelAck.result_stamina;
        fcDebug.Log(string.Concat(new string[]
        {
            "_NET_RECV_ : UpdatePlayerLevelAck level(",
            this._iLevel.ToString(),
            ") exp(",
            this._iExp.ToString(),
            ")"
        }), "None");
    }

    public override bool Update()
    {
        fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iLevel = this._iLevel;
        fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iExp = this._iExp;
        fcSingleton<fcPlayerInfo>.Instance.m_iEnergy = this._iEnergy;
        fcSingleton<fcPlayerInfo>.Instance.m_iStamina = this._iStamina;
        // The maximums depend on the new level, so they are computed after the level is stored.
        // m_iMaxExp is set before SetExp reads p_iMaxExp.
        fcSingleton<fcPlayerInfo>.Instance.ComputeMaxStaminaAndEnergy();
        fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxExp = fcSingleton<fcDataManager>.Instance.GetPlayerMaxExp(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iLevel);
        // Energy and stamina are shown exactly as received, with 0 as the second argument.
        fcUIManager.m_InfoUI.SetEnergy(this._iEnergy, 0);
        fcUIManager.m_InfoUI.SetStamina(this._iStamina, 0);
        fcUIManager.m_InfoUI.SetExp(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iExp, fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iMaxExp);
        fcUIManager.m_InfoUI.SetLevelNickName(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel, fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
        fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.PlayerLevelUp, 0);
        fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.None;
        fcSingleton<fcPlayerInfo>.Instance.m_isRequestUpdateEnergyStamina = false;
        return false;
    }
}
