/*
 * Waits 0.1 seconds. While the battle status is NONE it returns true without touching the UI.
 * Otherwise it shows the battle menu when neither a message box nor a tutorial box is open, and
 * returns false.
 */
using UnityEngine;

public class fcGM_ShowBattleMenu : fcGameMessage
{
	public fcGM_ShowBattleMenu()
	{
		_fDelayTime = 0.1f;
	}
	
	public override bool Update()
	{
		if(fcBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.NONE)
			return true;

		if(fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == false && fcSingleton<fcUIManager>.Instance.p_bShowTutorialBox == false)
		{
			if(fcUIManager.m_BattleUI != null)
				fcUIManager.m_BattleUI.ShowMenu(true);
		}
		return false;
	}
}
