/*
 * Starts the tutorial the server names. SetData stores tutorial_key, and Update logs it and passes
 * it to the tutorial manager's StartTutorial.
 */
using UnityEngine;

public class fcGM_Net_StartTutorialAck : fcGameMessage
{
	private int								_iTutorialIndex;

	public fcGM_Net_StartTutorialAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.StartTutorialAck			kAck = new IxlaBex.StartTutorialAck();

		kAck.ByteToPacket(pData);

        this._iTutorialIndex = kAck.tutorial_key;
	}

	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_StartTutorialAck (" + this._iTutorialIndex.ToString() + ")");

		fcSingleton<fcTutorialManager>.Instance.StartTutorial(this._iTutorialIndex);

		return false;
	}

}
