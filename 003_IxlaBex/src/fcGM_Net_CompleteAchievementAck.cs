/// <summary>
/// Records an achievement the server reports as completed. SetData keeps only its key. Update
/// appends an entry marked complete, with value 0 and no reward received, posts an
/// achievement-complete battle notice and raises the achievement notify flag. An existing entry
/// with the same key is not replaced; another is added.
/// </summary>
public class fcGM_Net_CompleteAchievementAck : fcGameMessage
{
	private int _iKey;

	public override void SetData(byte[] pData)
	{
		IxlaBex.CompleteAchievementAck completeAchievementAck = new IxlaBex.CompleteAchievementAck();
		completeAchievementAck.ByteToPacket(pData);
		this._iKey = completeAchievementAck.key;
		fcDebug.Log("_NET_RECV_ : fcGM_Net_CompleteAchievementAck", "None");
	}

	public override bool Update()
	{
		fcAchievementInfo fcAchievementInfo = new fcAchievementInfo();
		fcAchievementInfo.m_iKey = this._iKey;
		fcAchievementInfo.m_iValue = 0;
		fcAchievementInfo.m_bComplete = true;
		fcAchievementInfo.m_bRecvReward = false;
		fcSingleton<fcPlayerInfo>.Instance.m_AchievementList.Add(fcAchievementInfo);
		fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.AchievementComplete, this._iKey);
		fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Achievement, true);
		return false;
	}
}
