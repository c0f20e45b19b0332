/// <summary>
/// On a zero result, Update changes scene with ChangeScene(0, 0), shows the leave message and
/// resets the guild manager. Any other result only logs. SetData just keeps the result byte.
/// </summary>
public class fcGM_Net_LeaveGuildAck : fcGameMessage
{
	//

	private byte _result;

	//

	#region Constructor

	public fcGM_Net_LeaveGuildAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.LeaveGuildAck Get = new IxlaBex.LeaveGuildAck();
		Get.ByteToPacket(pData);

		_result = Get.result;
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_LeaveGuildAck", "None");

		if(_result == 0) {
			fcSingleton<fcUIManager>.Instance.ChangeScene(0, 0);

			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_Leaved_Msg"), fcE_MESSAGEBOX_TYPE.OK);
			fcSingleton<fcGuildManager>.Instance.Reset();
		}
		return false;
	}

	#endregion
}
