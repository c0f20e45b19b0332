/*
 * Reacts to the server's answer to a guild raid entry request. SetData keeps only the result code.
 * On NORMAL, Update refreshes the lobby raid panel. For an already cleared planet, an active cool
 * time or a guardian planet, it shows a message, filling the {planet} placeholder from planet
 * data. Any other result shows nothing.
 */
using UnityEngine;
using IxlaBex;
using System;

public class fcGM_Net_JoinGuildRaidAck : fcGameMessage
{
	ushort _Result;

	// Use this for initialization
	public fcGM_Net_JoinGuildRaidAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.JoinGuildRaidAck packet = new IxlaBex.JoinGuildRaidAck();
		packet.ByteToPacket(pData);

		_Result = packet.result;
	}

	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_JoinGuildRaidAck", "None");

		if (_Result == (int)JoinGuildRaidAck.EnterResult.NORMAL)
		{
			// 길드 레이드 입장에 성공 했으면 길드 레이드 패널을 새로고침 한다.
			if (Application.loadedLevel == (int)fcE_SCENE_INDEX.LOBBY && fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid.gameObject.activeInHierarchy == true)
				fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid.SetRaidInfo();
		}
		else if (_Result == (int)JoinGuildRaidAck.EnterResult.ALREADY_PERFECT)	// 클리어한 행성에는 들어갈 수 없습니다.
		{
			// The planet comes from fcGuildManager.m_GuildRaidPlanet, not from the packet. If no
			// planet data is found, the placeholder is removed.
			fcDataInfoPlanet stringId = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet, fcE_DATAINFO_TYPE.Planet);
			string sText = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Enter_Raid");

			if (stringId != null)
			{
				sText = sText.Replace("{planet}", stringId.m_strName);
			}
			else
			{
				sText = sText.Replace("{planet}", string.Empty);
			}

			fcSingleton<fcUIManager>.Instance.ShowMessageBox(sText , fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		}
		else if (_Result == (int)JoinGuildRaidAck.EnterResult.COOL_TIME)	// 입장제한시간입니다.
		{
			// Remaining wait: with 1 hour 5 minutes left, GetTimeString gets 0 days, 1 hour, 5
			// minutes and the leftover seconds.
			TimeSpan differenceTime = fcSingleton<fcGuildManager>.Instance.m_GuildRaidCoolTime - DateTime.Now;

			// If the local clock is already past the cool time, no message is shown.
			if (DateTime.Now < fcSingleton<fcGuildManager>.Instance.m_GuildRaidCoolTime)
			{
				string sText = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_CoolTime");
				sText = fcSingleton<fcGameText>.Instance.GetTimeString(sText, differenceTime.Days, differenceTime.Hours, differenceTime.Minutes, differenceTime.Seconds, false);
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(sText, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			}
		}
		else if (_Result == (int)JoinGuildRaidAck.EnterResult.GUARDIAN)						// 행성을 수호하고 있습니다.
		{
			// IsGuardian gives the guarded planet key for the guild's number. A result of 0 leaves
			// the placeholder empty.
			int GuildRaidPlanetKey = fcSingleton<fcGuildManager>.Instance.IsGuardian((long)fcSingleton<fcGuildManager>.Instance._ulGuildNo);
			string sText = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Guardian");

			if (GuildRaidPlanetKey != 0)
			{
				fcDataInfoPlanet stringId = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(GuildRaidPlanetKey, fcE_DATAINFO_TYPE.Planet);

				if (stringId != null)
				{
					sText = sText.Replace("{planet}", stringId.m_strName);
				}
				else
				{
					sText = sText.Replace("{planet}", string.Empty);
				}
			}
			else
			{
				sText = sText.Replace("{planet}", string.Empty);
			}

			fcSingleton<fcUIManager>.Instance.ShowMessageBox(sText, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		}

		return false;
	}


}
