/// <summary>
/// Checks the grade promotion reply. Only IxlaBex.ResultGuildGrade.MAX_OVER gets a message box,
/// showing the staff grade change failure text. Every other result, zero included, only logs.
/// </summary>
public class fcGM_Net_PromoteGuildGradeAck : fcGameMessage
{
	//

	private byte	_Result;
	
	//

	#region Constructor

	public fcGM_Net_PromoteGuildGradeAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.PromoteGuildGradeAck Get = new IxlaBex.PromoteGuildGradeAck();
		Get.ByteToPacket(pData);
		_Result = Get.result;
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_PromoteGuildGradeAck", "None");

		if(_Result == (int)IxlaBex.ResultGuildGrade.MAX_OVER) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_Change_Grade_Staff_Failed"), fcE_MESSAGEBOX_TYPE.OK);
		}

		return false;
	}

	#endregion
}
