/// <summary>
/// Handles the reply to changing guild settings. On a nonzero result, SetData shows the failure
/// box. Otherwise it copies the join type and join limit level into the cached guild info. On zero,
/// and only when a guild UI exists, Update refreshes the option panel's auto-join UI.
/// </summary>
public class fcGM_Net_ModifyGuildInfoAck : fcGameMessage
{
	//

	private byte _result;

	//

	#region Constructor

	public fcGM_Net_ModifyGuildInfoAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.SetGuildInfoAck Get = new IxlaBex.SetGuildInfoAck();
		Get.ByteToPacket(pData);

		_result = Get.result;

		if(Get.result != 0) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
			return;
		}

		fcSingleton<fcGuildManager>.Instance._cGuildInfo._byJoinType = Get.join_type;
		fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iJoinLimitLevel = Get.limit_level;
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_ModifyGuildInfoAck", "None");

		if(_result == 0) {
			// The refresh runs after SetData has written the new values, so the UI reads the
			// updated settings.
			if(fcUIManager.m_GuildUI != null) {
				fcUIManager.m_GuildUI.p_scGuildOption.UpdateAutoJoinUI();
			}

			return false;
		}
		
		return false;
	}

	#endregion
}
