/*
 * Removes the cancelled wanted entry, found by grade and planet, in SetData. Update then logs and
 * asks the mission panel to re-check its wanted display.
 */
using UnityEngine;

public class fcGM_Net_CancelWantedAck : fcGameMessage
{
	public fcGM_Net_CancelWantedAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.CancelWantedAck				kAck = new IxlaBex.CancelWantedAck();

		kAck.ByteToPacket(pData);

		fcSingleton<fcPlayerInfo>.Instance.RemoveWantedInfo((int)kAck.grade, (int)kAck.planet);
	}

    public override bool Update()
    {
		fcDebug.Log("_NET_RECV_ : fcGM_Net_CancelWantedAck");

		// This runs after the removal in SetData, so the panel checks a list that no longer holds
		// the cancelled entry.
		fcUIManager.m_MissionUI.p_MissionPanel.CheckWantedInfo();

        return false;
    }

}
