/*
 * Decodes the point-add ack for wanted content and logs its result_point; neither SetData nor
 * Update changes any player state.
 */
using UnityEngine;

public class fcGM_Net_AddPointWantedAck : fcGameMessage
{
	public fcGM_Net_AddPointWantedAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.AddPointWantedAck				kAck = new IxlaBex.AddPointWantedAck();

		kAck.ByteToPacket(pData);

		fcDebug.Log("fcGM_Net_AddPointWantedAck : " + kAck.result_point.ToString());
	}

    public override bool Update()
    {
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AddPointWantedAck");
        return false;
    }
}
