/*
 * Handles the server's answer to buying a guild raid buff. SetData unpacks the result code and
 * carat balances, and stores buff info in fcGuildManager only when the result is 0. Update then
 * either reports the error or applies the new carat totals. On failure, an active battle result
 * panel has its buy-again flag cleared. On success with that flag still set, the mission restarts
 * at once; otherwise the lobby's guild raid panel refreshes its buff purchase info.
 */
using UnityEngine;
using IxlaBex;

public class fcGM_Net_BuyGuildRaidBuffAck : fcGameMessage
{
	int _result;
	int _carat_purchase;
	int _carat_reward;

	// Use this for initialization
	public fcGM_Net_BuyGuildRaidBuffAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.BuyGuildRaidBuffAck packet = new IxlaBex.BuyGuildRaidBuffAck();
		packet.ByteToPacket(pData);

		_result = packet.result;

		if(_result == 0)
		{
			// 정상 구매 했을때만.
			fcSingleton<fcGuildManager>.Instance.SetGuildRaidBuffInfo (new fcGuildRaidBuffInfo (packet));
		}

		// Carat totals are stored even on failure, but Update applies them only when the result is
		// 0.
		_carat_purchase = packet.carat_purchase;
		_carat_reward = packet.carat_reward;
	}

	public override bool Update()
	{
		if (_result != 0)
		{
			// Each code maps to one of four error texts with the code appended, e.g. 102 shows the
			// Error3 text followed by "(102)". A nonzero code not listed here shows no box.
			switch (_result)
			{
				case 101:
				case 103:
				case 1:
				case 2:
				case 3:
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossBattle_BuyBuffError1") + "(" + _result.ToString() + ")", fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
					break;
				case 100:
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossBattle_BuyBuffError2") + "(" + _result.ToString() + ")", fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
					break;
				case 102:
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossBattle_BuyBuffError3") + "(" + _result.ToString() + ")", fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
					break;
				case 104:
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossBattle_BuyBuffError4") + "(" + _result.ToString() + ")", fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
					break;
			}

			if (Application.loadedLevel == (int)fcE_SCENE_INDEX.BATTLE)
			{
				if (fcUIManager.m_BattleUI != null)
				{
					if (fcUIManager.m_BattleUI.gameObject.activeInHierarchy == true)
					{
						if (fcUIManager.m_BattleUI.p_scResult != null)
						{
							if (fcUIManager.m_BattleUI.p_scResult.gameObject.activeInHierarchy == true)
							{
								// With the flag cleared, a later successful answer does not
								// restart the mission through the success path below.
								fcUIManager.m_BattleUI.p_scResult.p_EnableAgaingGuildRaid_BuffBuy = false;
							}
						}
					}
				}
			}

			return false;
		}

		// Both carat balances are overwritten with the server's totals, then the info bar redraws
		// its carat.
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = _carat_purchase;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _carat_reward;

		fcUIManager.m_InfoUI.SetCarat();

		if (Application.loadedLevel == (int)fcE_SCENE_INDEX.BATTLE)
		{
			if (fcUIManager.m_BattleUI != null)
			{
				if (fcUIManager.m_BattleUI.gameObject.activeInHierarchy == true)
				{
					if (fcUIManager.m_BattleUI.p_scResult != null)
					{
						if (fcUIManager.m_BattleUI.p_scResult.gameObject.activeInHierarchy == true)
						{
							if (fcUIManager.m_BattleUI.p_scResult.p_EnableAgaingGuildRaid_BuffBuy == true)
							{
								// Restarting returns at once, so the lobby refresh below does not
								// run.
								fcBattleManager.Instance.RestartMission ();
								return false;
							}
						}
					}
				}
			}
		}

		if (Application.loadedLevel == (int)fcE_SCENE_INDEX.LOBBY)
		{
			if (fcUIManager.m_MissionUI != null)
			{
				if (fcUIManager.m_MissionUI.p_MissionPanel != null)
				{
					if (fcUIManager.m_MissionUI.p_MissionPanel.gameObject.activeInHierarchy == true)
					{
						if (fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid != null)
						{
							// Unity's implicit bool on a GameObject is true while it has not been
							// destroyed; it does not test whether the object is active.
							if (fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid.gameObject)
							{
								fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid.UpdateGuildRaidBuffBuyInfo();
							}
						}
					}
				}
			}
		}

		return false;
	}


}
