/*
 * Applies a server update to one wanted entry's current HP. SetData looks up the entry in the
 * player info by grade and planet and overwrites m_iCurWantedHP, and Update only logs receipt.
 */
using UnityEngine;

public class fcGM_Net_AddHpWantedAck : fcGameMessage
{
	public fcGM_Net_AddHpWantedAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.AddHpWantedAck				kAck = new IxlaBex.AddHpWantedAck();

		kAck.ByteToPacket(pData);
		fcWantedInfo kWantedInfo = fcSingleton<fcPlayerInfo>.Instance.GetWantedInfo((int)kAck.grade, (int)kAck.planet);
		// If the player has no entry for that grade and planet, the ack is dropped and no entry is
		// created.
		if (kWantedInfo == null)
		{
			return;
		}
		kWantedInfo.m_iCurWantedHP = (int)kAck.result_hp;
	}

    public override bool Update()
    {
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AddHpWantedAck");

        return false;
    }
}
