/*
 * Applies a guild level-up reply. On result zero, Update raises the cached guild level by one and
 * replaces the point total with guild_point. It then shows a completion message filled with the
 * name and new level, and refreshes the Option panel's points if that part of the guild menu is
 * open.
 */
using UnityEngine;

public class fcGM_Net_LevelUpGuildAck : fcGameMessage
{
	//

	private byte	_bResult;
	private int		_iGuild_Point;

	//

	#region Constructor

	public fcGM_Net_LevelUpGuildAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.LevelUpGuildAck Get = new IxlaBex.LevelUpGuildAck();
		Get.ByteToPacket(pData);
		
		_bResult = Get.result;
		_iGuild_Point = Get.guild_point;
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_LevelUpGuildAck", "None");
		if(_bResult != 0) {
			return false;
		}

		// The new level is derived locally as the cached value plus one; SetData reads no level
		// from the packet.
		fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel += 1;
		fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iPoint = _iGuild_Point;
		string szMessage = fcSingleton<fcGameText>.Instance.GetText("Guild_LevelUPComplete");
		// Example: a guild named "Alpha" now at level 4 turns "{Name} Lv.{Level}" into "Alpha
		// Lv.4".
		szMessage = szMessage.Replace("{Name}", fcSingleton<fcGuildManager>.Instance._cGuildInfo._strName);
		szMessage = szMessage.Replace("{Level}", fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel.ToString());
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(szMessage, fcE_MESSAGEBOX_TYPE.OK);

		if( Application.loadedLevel == (int)fcE_SCENE.StoryLevel && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_MC.eGuild && fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_GuildPart.Option) {
			fcUIManager.m_GuildUI.p_scGuildOption.UpdateGuildPoint();
		}

		return false;
	}

	#endregion
}
