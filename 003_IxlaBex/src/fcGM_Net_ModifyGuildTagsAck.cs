/// <summary>
/// Maps the tag edit result to a message box. 0 shows the registered text, 20 shows the wrong-tag
/// text, and every other code shows the generic failure text. SetData only stores the result.
/// </summary>
public class fcGM_Net_ModifyGuildTagsAck : fcGameMessage
{
	//

	private byte _result;
	
	//

	#region Constructor

	public fcGM_Net_ModifyGuildTagsAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.SetGuildTagsAck Get = new IxlaBex.SetGuildTagsAck();
		Get.ByteToPacket(pData);

		_result = Get.result;
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_ModifyGuildTagsAck", "None");
		
		if(_result == 0) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("SuccessRegistMsg"), fcE_MESSAGEBOX_TYPE.OK);
		} else if(_result == 20) {
			string message = fcSingleton<fcGameText>.Instance.GetText("Guild_Tag_Wrong");
			// Removes the literal "({no})", parentheses included: "Tag ({no}) invalid" becomes
			// "Tag  invalid".
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(message.Replace("({no})", string.Empty), fcE_MESSAGEBOX_TYPE.OK);
		} else {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
		}

		return false;
	}

	#endregion
}
