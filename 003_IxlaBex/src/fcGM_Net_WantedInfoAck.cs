/*
 * Decodes a WantedInfoAck packet in SetData without storing any of it; Update only logs receipt
 * and returns false.
 */
using UnityEngine;

public class fcGM_Net_WantedInfoAck : fcGameMessage
{
	public fcGM_Net_WantedInfoAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.WantedInfoAck				kAck = new IxlaBex.WantedInfoAck();

		kAck.ByteToPacket(pData);
	}

    public override bool Update()
    {
		fcDebug.Log("_NET_RECV_ : fcGM_Net_WantedInfoAck");
        return false;
    }
}
