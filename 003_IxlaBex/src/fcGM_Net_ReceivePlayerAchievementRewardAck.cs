/*
 * Applies an achievement reward the server has granted. SetData only stores the achievement key
 * and the resulting honor, gold and carat totals. Update marks the achievement as rewarded in the
 * player list and shows a message for the reward. It then rebuilds the collection's achievement
 * list and copies the totals into the player base data and the info bar.
 */
using System;

using UnityEngine;

public class fcGM_Net_ReceivePlayerAchievementRewardAck : fcGameMessage
{
	private int									_achievement_key;


	private int									_result_honor;
	private int									_result_gold;
	private int									_result_carat_paid;
	private int									_result_carat_reward;

	public fcGM_Net_ReceivePlayerAchievementRewardAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.ReceivePlayerAchievementRewardAck		kAck = new IxlaBex.ReceivePlayerAchievementRewardAck();

		kAck.ByteToPacket(pData);

		this._achievement_key	= kAck.achievement_key;

		this._result_honor		= kAck.result_honor;
		this._result_gold		= kAck.result_gold;
		this._result_carat_paid = kAck.result_carat_paid;
		this._result_carat_reward = kAck.result_carat_reward;
	}

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_ReceivePlayerAchievementRewardAck");

		// If the achievement is not yet in the list, a new entry is added that is already marked
		// complete and rewarded, with value 0. Either way the list holds the key afterward.
		fcAchievementInfo				kAchievementInfo = fcAchievementInfo.ListFind(fcSingleton<fcPlayerInfo>.Instance.m_AchievementList, this._achievement_key);

		if(null != kAchievementInfo)
		{
			//받았음을 기록
			kAchievementInfo.m_bRecvReward = true;
		}
		else
		{
			kAchievementInfo = new fcAchievementInfo();

			kAchievementInfo.m_iKey			= this._achievement_key;
			kAchievementInfo.m_iValue		= 0;
			kAchievementInfo.m_bComplete	= true;
			kAchievementInfo.m_bRecvReward	= true;

			fcSingleton<fcPlayerInfo>.Instance.m_AchievementList.Add(kAchievementInfo);
		}

		// The message uses the quest table's reward amounts, not the totals from the packet. Only
		// one reward kind is named, checked in the order carat, gold, honor. For example, a quest
		// with 50 carat and 1000 gold shows only the carat text, with {Value} replaced by 50. When
		// no amount is positive, the box gets an empty string.
		fcDataInfoQuest					kDataInfoQuest = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoQuest>(this._achievement_key, fcE_DATAINFO_TYPE.Quest);

		string							kParamValue = string.Empty;

		if(kDataInfoQuest.m_iRewardCarat > 0)
		{
			kParamValue = fcSingleton<fcGameText>.Instance.GetText("Carat_Obtain").Replace("{Value}", kDataInfoQuest.m_iRewardCarat.ToString());
		}
		else if(kDataInfoQuest.m_iRewardGold > 0)
		{
			kParamValue = fcSingleton<fcGameText>.Instance.GetText("Gold_Obtain").Replace("{Value}", kDataInfoQuest.m_iRewardGold.ToString());
		}
		else if(kDataInfoQuest.m_iRewardHonor > 0)
		{
			kParamValue = fcSingleton<fcGameText>.Instance.GetText("Honor_Obtain").Replace("{Value}", kDataInfoQuest.m_iRewardHonor.ToString());
		}

		fcSingleton<fcUIManager>.Instance.ShowMessageBox(kParamValue, fcE_MESSAGEBOX_TYPE.OK);

		// UI 갱신
		fcUIManager.m_Collection.p_scDragPanel.AllDeleteItem(true);
		// The drag panel's items are all deleted just before this call, then the achievement list
		// is rebuilt.
		fcUIManager.m_Collection.p_scAchievement.UpdateAchievement();

		// The packet values are totals, not increments: gold, honor and both carat kinds are
		// overwritten, and the info bar is refreshed from the stored values.
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = this._result_gold;
		fcUIManager.m_InfoUI.SetGold(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold);

		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor = this._result_honor;
		fcUIManager.m_InfoUI.SetHonor(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor);

		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = this._result_carat_paid;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = this._result_carat_reward;
		fcUIManager.m_InfoUI.SetCarat();

        return false;
    }

}
