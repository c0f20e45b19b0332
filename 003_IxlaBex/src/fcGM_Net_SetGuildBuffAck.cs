/*
 * Applies the reply to setting a guild buff. On result zero, Update stores the packet's guild
 * point as the cached total and adds the decoded buff to the manager. If the guild menu's buff
 * list part is open, it also refreshes the shop's point display and that buff slot.
 */
using UnityEngine;

public class fcGM_Net_SetGuildBuffAck : fcGameMessage
{
	//

	private byte	_bResult;
	private int		_iGuild_Point;

	private fcUIM_Guild_BuffList	_cBuffInfo;
	
	//

	#region Constructor

	public fcGM_Net_SetGuildBuffAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.SetGuildBuffAck Get = new IxlaBex.SetGuildBuffAck();
		Get.ByteToPacket(pData);

		_bResult = Get.result;
		_iGuild_Point = Get.guild_point;		
		_cBuffInfo = new fcUIM_Guild_BuffList(Get.buff_info.buff_key, Get.buff_info.remain_time_seconds, Get.buff_info.remain_cooltime_seconds);
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_SetGuildBuffAck", "None");
		
		// A nonzero result leaves points and buffs untouched.
		if(_bResult != 0) {
			return false;
		}

		// The point total is overwritten with the server's value, not adjusted by a cost.
		fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iPoint = _iGuild_Point;
		fcSingleton<fcGuildManager>.Instance.AddGuildBuff(_cBuffInfo);

		if(fcUIManager.m_GuildUI != null && Application.loadedLevel == (int)fcE_SCENE.StoryLevel  && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_MC.eGuild && fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_GuildPart.BuffList) {
			fcUIManager.m_GuildUI.p_scGuildShop.SetPoint();
			fcUIManager.m_GuildUI.p_scGuildShop.UpdateBuffSlot(_cBuffInfo);
		}

		return false;
	}

	#endregion
}
