/*
 * Handles the completion ack for wanted content by removing the entry for the packet's grade and
 * planet from the player info; Update only logs.
 */
using UnityEngine;

public class fcGM_Net_CompleteWantedAck : fcGameMessage
{
	public fcGM_Net_CompleteWantedAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.CompleteWantedAck				kAck = new IxlaBex.CompleteWantedAck();

		kAck.ByteToPacket(pData);

		fcSingleton<fcPlayerInfo>.Instance.RemoveWantedInfo((int)kAck.grade, (int)kAck.planet);
	}

    public override bool Update()
    {
		fcDebug.Log("_NET_RECV_ : fcGM_Net_CompleteWantedAck");
        return false;
    }

}
