/*
 * Receives the guild raid buff state. SetData always stores it in fcGuildManager. Update asks the
 * guild raid panel to refresh its buff purchase info when the mission panel is active and the
 * panel object exists.
 */
using UnityEngine;
using IxlaBex;

public class fcGM_Net_GuildRaidBuffInfoAck : fcGameMessage
{
	// Use this for initialization
	public fcGM_Net_GuildRaidBuffInfoAck()
	{

	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.GuildRaidBuffInfoAck packet = new IxlaBex.GuildRaidBuffInfoAck();
		packet.ByteToPacket(pData);

		fcSingleton<fcGuildManager>.Instance.SetGuildRaidBuffInfo (new fcGuildRaidBuffInfo (packet));
	}

	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GuildRaidBuffInfoAck", "None");

		if (fcUIManager.m_MissionUI != null)
		{
			if (fcUIManager.m_MissionUI.p_MissionPanel != null)
			{
				if (fcUIManager.m_MissionUI.p_MissionPanel.gameObject.activeInHierarchy == true)
				{
					if (fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid != null)
					{
						// Unity's implicit bool on the GameObject checks only that it still
						// exists, not that it is active.
						if (fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid.gameObject)
						{
							fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid.UpdateGuildRaidBuffBuyInfo ();
						}
					}
				}
			}
		}


		return false;
	}


}
