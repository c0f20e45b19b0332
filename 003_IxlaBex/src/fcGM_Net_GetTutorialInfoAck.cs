/*
 * Replaces the client's tutorial completion state with the server's list and restarts the tutorial
 * manager. SetData collects the completed indices. Update clears the completion flags, marks each
 * collected index complete, then calls Reset, Init(true) and StartTutorial in that order.
 */
using System.Collections.Generic;

using UnityEngine;

public class fcGM_Net_GetTutorialInfoAck : fcGameMessage
{
	private List<short>							_CompletedTutorialIndex = new List<short>();

	public fcGM_Net_GetTutorialInfoAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.GetTutorialInfoAck			kAck = new IxlaBex.GetTutorialInfoAck();

		kAck.ByteToPacket(pData);

        short _iIndex;
        foreach (ushort iData in kAck.tutorial_index)
        {
            _iIndex = (short)iData;

            // A zero index ends the scan, so entries after the first zero are ignored; for example
            // 3, 7, 0, 9 yields 3 and 7. Each ushort is cast to short, so values above 32767
            // become negative.
            if (_iIndex == 0) break;

            this._CompletedTutorialIndex.Add(_iIndex);
        }
	}

	public override bool Update()
	{
        // 튜토리얼 초기화
        fcSingleton<fcPlayerInfo>.Instance.m_TutorialCompleteFlags.Clear();

        // 완료된 튜토리얼로 설정.
        foreach (short iData in this._CompletedTutorialIndex)
        {
            fcSingleton<fcPlayerInfo>.Instance.SetTutorialComplete(iData);
        }
        // The manager is reset and initialized only after all completion flags are set, so Init
        // runs against the refreshed flags.
        fcSingleton<fcTutorialManager>.Instance.Reset();
        fcSingleton<fcTutorialManager>.Instance.Init(true);
        fcSingleton<fcTutorialManager>.Instance.StartTutorial();

		return false;
	}

}
