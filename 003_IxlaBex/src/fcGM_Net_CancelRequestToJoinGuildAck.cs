/*
 * Reads the result of cancelling a join request. On result zero it clears the number in the guild
 * manager's m_cRequestGuildInfo. If the guild UI exists and the guild menu is on its Create or
 * Join part, it then calls SetCreateInfo to refresh that screen. Nonzero results change nothing,
 * and the receive log is written after this work rather than before.
 */
using UnityEngine;

public class fcGM_Net_CancelRequestToJoinGuildAck : fcGameMessage
{
	//

	private byte	_Reulst;

	//

	#region Constructor

	public fcGM_Net_CancelRequestToJoinGuildAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
		IxlaBex.CancelRequestToJoinGuildAck Get = new IxlaBex.CancelRequestToJoinGuildAck();
		Get.ByteToPacket(pData);

		_Reulst = Get.result;
	}

	#endregion

	#region Update

	public override bool Update()
	{
		if(_Reulst == 0) {
			fcSingleton<fcGuildManager>.Instance.m_cRequestGuildInfo._ulNo = 0;
			
			if(fcUIManager.m_GuildUI != null) {
				
				// Both parts qualify, so either the Create or the Join screen is refreshed; any
				// other part skips the call.
				if( Application.loadedLevel == (int)fcE_SCENE.StoryLevel 
					&& fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_MC.eGuild 
					&& (fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_GuildPart.Create 
						|| fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_GuildPart.Join)) {

					fcUIManager.m_GuildUI.SetCreateInfo();
				}
			}
		}

		fcDebug.Log ("_NET_RECV_ : fcGM_Net_CancelRequestToJoinGuildAck", "None");

		return false;
	}

	#endregion
}
