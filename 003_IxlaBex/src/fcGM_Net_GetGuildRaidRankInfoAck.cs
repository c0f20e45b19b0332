/*
 * Adds a raid rank record, built from the whole decoded packet, to the guild manager. In Update it
 * closes any open message box. It shows the guild raid panel only when the story level has the
 * mission menu on its guild raid entry.
 */
using UnityEngine;

public class fcGM_Net_GetGuildRaidRankInfoAck : fcGameMessage
{
	//

	#region Constructor

	public fcGM_Net_GetGuildRaidRankInfoAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.GetGuildRaidRankInfoAck Get = new IxlaBex.GetGuildRaidRankInfoAck();
		Get.ByteToPacket(pData);

		fcSingleton<fcGuildManager>.Instance.AddGuildRaidRankInfo(new fcGuildRaidRankInfo(Get));
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_GetGuildRaidRankInfoAck", "None");

		// The box is closed on every call, even when the panel condition below fails.
		fcSingleton<fcUIManager>.Instance.CloseMessageBox();

		if(Application.loadedLevel == (int)fcE_SCENE.StoryLevel && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_MC.eMission && fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_Mission_Entry.eGuildRaid) {
			fcUIManager.m_MissionUI.p_MissionPanel.p_scGuildRaid.Show(true);
		}

		return false;
	}

	#endregion
}
