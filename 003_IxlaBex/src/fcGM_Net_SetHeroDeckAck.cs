/*
 * Handles the server's answer to saving a hero deck. SetData records the result code. Update shows
 * the matching text for an empty deck, a duplicated hero or a duplicated advancement hero; each
 * uses the result's name as its text key. Any other result, success included, closes the current
 * message box.
 */
using UnityEngine;
using IxlaBex;

public class fcGM_Net_SetHeroDeckAck : fcGameMessage
{
	int _iResult;

	// Use this for initialization
	public fcGM_Net_SetHeroDeckAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.SetHeroDeckAck packet = new IxlaBex.SetHeroDeckAck();
		packet.ByteToPacket(pData);

		_iResult = packet.result;
		fcDebug.Log("_NET_RECV_ : fcGM_Net_SetHeroDeckAck _iResult(" + _iResult + ")",  "None");		
	}

	public override bool Update()
	{
		if (_iResult == (int)SetHeroDeckAck.Result.NO_HERO_IN_DECK)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NO_HERO_IN_DECK"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		}
		else if(_iResult == (int)SetHeroDeckAck.Result.EQUAL_HERO_IN_DECK)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("EQUAL_HERO_IN_DECK"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		}
		else if(_iResult == (int)SetHeroDeckAck.Result.EQUAL_ADVANCEMENT_HERO_IN_DECK)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("EQUAL_ADVANCEMENT_HERO_IN_DECK"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		}		
		else
		{
			fcSingleton<fcUIManager>.Instance.CloseMessageBox();
		}

		return false;
	}


}
