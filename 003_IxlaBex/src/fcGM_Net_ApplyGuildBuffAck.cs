/*
 * Turns the reply to applying a guild buff into a result byte and a buff record holding a key,
 * remaining time and remaining cooldown. Update returns early on any nonzero result. On zero it
 * refreshes the buff in the guild manager and, if the guild menu's buff list part is showing, that
 * buff's slot in the guild shop.
 */
using UnityEngine;

public class fcGM_Net_ApplyGuildBuffAck : fcGameMessage
{
	//

	private byte				_bResult;
	private fcUIM_Guild_BuffList	_cBuffInfo;

	//

	#region Constructor

	public fcGM_Net_ApplyGuildBuffAck()
	{
	}

	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.ApplyGuildBuffAck Get = new IxlaBex.ApplyGuildBuffAck();
		Get.ByteToPacket(pData);

		_bResult = Get.result;
		_cBuffInfo = new fcUIM_Guild_BuffList(Get.buff_info.buff_key, Get.buff_info.remain_time_seconds, Get.buff_info.remain_cooltime_seconds);
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_ApplyGuildBuffAck", "None");

		if(_bResult != 0) {
			return false;
		}
		
		fcSingleton<fcGuildManager>.Instance.UpdateBuff(_cBuffInfo);

		// m_GuildUI is null-checked first, so the scene and menu tests never run when no guild UI
		// exists.
		if(fcUIManager.m_GuildUI != null && Application.loadedLevel == (int)fcE_SCENE.StoryLevel  && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_MC.eGuild && fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_GuildPart.BuffList) {
			fcUIManager.m_GuildUI.p_scGuildShop.UpdateBuffSlot(_cBuffInfo);
		}

		return false;
	}

	#endregion
}
