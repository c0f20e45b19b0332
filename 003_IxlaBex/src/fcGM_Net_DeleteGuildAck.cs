/// <summary>
/// Handles the guild deletion reply in two stages. SetData already acts on the result: a nonzero
/// code shows the generic failure box, and zero resets the guild manager. For zero, Update then
/// changes scene, shows the dissolution success text and backdates the mission update timestamps.
/// For code 1, it shows the dissolution tip text instead.
/// </summary>
public class fcGM_Net_DeleteGuildAck : fcGameMessage
{
	//

	private byte _result;

	//

	#region Constructor

	public fcGM_Net_DeleteGuildAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.DeleteGuildAck Get = new IxlaBex.DeleteGuildAck();
		Get.ByteToPacket(pData);

		_result = Get.result;

		if(Get.result != 0) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
			return;
		}
			
		fcSingleton<fcGuildManager>.Instance.Reset();
	}
	
	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_DeleteGuildAck", "None");
		
		if(_result == 0) {
			fcSingleton<fcUIManager>.Instance.ChangeScene(0, 0);

			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_Dissolution_Success"), fcE_MESSAGEBOX_TYPE.OK);

			// Walks every menu index below fcE_MC.eMax and every mission entry below
			// fcE_Mission_Entry.eMax, so each stamp in the grid ends up sixty seconds before now.
			for(int i = 0; i < (int)fcE_MC.eMax; ++i) {
				for(int j = 0; j < (int)fcE_Mission_Entry.eMax; ++j) {
					fcUIManager.m_MissionUI.p_MissionPanel.m_dtUpdateTime[i][j] = System.DateTime.Now.AddSeconds(-60);
				}
			}
			return false;
		}
		
		if(_result == 1) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_Tip_Dissolution"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		return false;
	}

	#endregion
}
