/*
 * Rebuilds the guild manager's buff list from the reply. SetData clears the list, then adds one
 * record per non-null packet buff. Update only redraws the guild shop list, and only when the
 * guild menu's buff list part is visible.
 */
using UnityEngine;

public class fcGM_Net_GetGuildBuffListAck : fcGameMessage
{
	//

	private int _iGuildCount;

	//

	#region Constructor

	public fcGM_Net_GetGuildBuffListAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.GetGuildBuffListAck Get = new IxlaBex.GetGuildBuffListAck();
		Get.ByteToPacket(pData);
		
		// Clearing first means the list ends up holding only this packet's buffs, not a merge with
		// earlier ones.
		fcSingleton<fcGuildManager>.Instance.BuffListReset();

		_iGuildCount = Get.buff_count;

		// Runs to buff_count; null entries are skipped, so a count of 5 with one null slot adds 4
		// buffs.
		for(int i = 0; i < _iGuildCount; ++i) {
			if(Get.buffs[i] == null) {
				continue;
			}
			fcSingleton<fcGuildManager>.Instance.AddGuildBuff(new fcUIM_Guild_BuffList(Get.buffs[i].buff_key, Get.buffs[i].remain_time_seconds, Get.buffs[i].remain_cooltime_seconds));
		}			
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_GetGuildBuffListAck", "None");

		if(fcUIManager.m_GuildUI != null && Application.loadedLevel == (int)fcE_SCENE.StoryLevel && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_MC.eGuild && fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_GuildPart.BuffList) {
			fcUIManager.m_GuildUI.p_scGuildShop.UpdateGuildShopList();			
		}

		return false;
	}

	#endregion
}
