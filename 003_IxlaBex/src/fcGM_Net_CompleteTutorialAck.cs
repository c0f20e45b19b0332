/*
 * Marks a tutorial complete once the server accepts it. SetData takes the result and tutorial key
 * from the packet. Update records the key as complete and reinitializes the tutorial manager, but
 * only when the result is 0.
 */
using UnityEngine;

public class fcGM_Net_CompleteTutorialAck : fcGameMessage
{
	private int _iResult;

	private int _iTutorialKey;

	public fcGM_Net_CompleteTutorialAck()
	{
	}

	/// <summary>
	/// This constructor sets the key directly and the inherited _fDelayTime to 0.1. _iResult stays
	/// 0, so Update completes the tutorial without any packet.
	/// </summary>
	public fcGM_Net_CompleteTutorialAck(int iLevel)
	{
		this._iTutorialKey = iLevel;
		this._fDelayTime = 0.1f;
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.CompleteTutorialAck completeTutorialAck = new IxlaBex.CompleteTutorialAck();
		completeTutorialAck.ByteToPacket(pData);
		this._iResult = completeTutorialAck.result;
		this._iTutorialKey = completeTutorialAck.tutorial_key;
		fcDebug.Log("_NET_RECV_ : fcGM_Net_CompleteTutorialAck result(" + this._iResult.ToString() + ")tutorialKey(" + this._iTutorialKey.ToString() + ")", "None");
	}

	public override bool Update()
	{
		if (this._iResult == 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.SetTutorialComplete(this._iTutorialKey);
			fcSingleton<fcTutorialManager>.Instance.Init(false);
		}
		return false;
	}
}
