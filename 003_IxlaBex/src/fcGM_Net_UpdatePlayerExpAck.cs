/*
 * Replaces the player's experience total, with _iExp coming from the packet or the int
 * constructor. Update writes it to fcPlayerInfo's base data and refreshes the info bar against
 * p_iMaxExp, finishing in one call.
 */
using IxlaBex;

public class fcGM_Net_UpdatePlayerExpAck : fcGameMessage
{
    private int _iExp;

    public fcGM_Net_UpdatePlayerExpAck()
    {
    }

    public fcGM_Net_UpdatePlayerExpAck(int iExp)
    {
        this._iExp = iExp;
    }

    public override void SetData(byte[] pData)
    {
        UpdatePlayerExpAck updatePlayerExpAck = new UpdatePlayerExpAck();
        updatePlayerExpAck.ByteToPacket(pData);
        this._iExp = (int)updatePlayerExpAck.exp;
        fcDebug.Log("_NET_RECV_ : fcGM_Net_UpdatePlayerExpAck exp (" + this._iExp.ToString() + ")", "None");
    }

    public override bool Update()
    {
        fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iExp = this._iExp;
        fcUIManager.m_InfoUI.SetExp(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iExp, fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iMaxExp);
        return false;
    }
}
