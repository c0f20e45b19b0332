/// <summary>
/// Loads the player's achievements from one or more packets. Each SetData call appends one
/// fcAchievementInfo per entry, marking it complete when its completion time is nonzero.
/// _bEndPacket is set only when the sequence number is 100. Update refreshes the collection UI's
/// achievement view only for that end packet. The bool constructor lets a caller set the end flag
/// directly.
/// </summary>
public class fcGM_Net_GetPlayerAchievementAck : fcGameMessage
{
	private bool _bEndPacket;

	public fcGM_Net_GetPlayerAchievementAck()
	{
	}

	public fcGM_Net_GetPlayerAchievementAck(bool bEnd)
	{
		this._bEndPacket = bEnd;
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.GetPlayerAchievementAck getPlayerAchievementAck = new IxlaBex.GetPlayerAchievementAck();
		getPlayerAchievementAck.ByteToPacket(pData);
		for (int i = 0; i < getPlayerAchievementAck.count; i++)
		{
			fcAchievementInfo fcAchievementInfo = new fcAchievementInfo();
			fcAchievementInfo.m_iKey = getPlayerAchievementAck.achievement_data[i].key;
			fcAchievementInfo.m_iValue = (int)getPlayerAchievementAck.achievement_data[i].value;
			fcAchievementInfo.m_bComplete = (getPlayerAchievementAck.achievement_data[i].complete_time != 0L);
			fcAchievementInfo.m_bRecvReward = getPlayerAchievementAck.achievement_data[i].complete_reward;
			fcSingleton<fcPlayerInfo>.Instance.m_AchievementList.Add(fcAchievementInfo);
		}
		this._bEndPacket = (getPlayerAchievementAck.sequence == 100);
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetPlayerAchievementAck", "None");
	}

	public override bool Update()
	{
		if (this._bEndPacket)
		{
			fcUIManager.m_Collection.p_scAchievement.UpdateAchievement();
		}
		return false;
	}
}
