/*
 * Applies a paid recovery of one dark dungeon hero. SetData copies the hero id, the new purchased
 * and reward carat totals, and the recovery count. Update writes both carat totals and refreshes
 * the carat display. It then restores the hero's vitality to 100, stores the count, and refreshes
 * the hero list, deck panel and dark dungeon panel when they are present.
 */
using IxlaBex;

public class fcGM_Net_RecoveryDarkDungeonHeroAck : fcGameMessage
{
	private ulong	hero_no;
	private int		result_carat_paid;
	private int		result_carat_reward;
	private byte	recovery_cnt;
	
	public fcGM_Net_RecoveryDarkDungeonHeroAck() { }
	
	public override void SetData( byte[] pData )
	{
		RecoveryDarkDungeonHeroAck ack = new RecoveryDarkDungeonHeroAck();
		ack.ByteToPacket(pData);
		this.hero_no = ack.hero_no;
		this.result_carat_paid = ack.result_carat_paid;
		this.result_carat_reward = ack.result_carat_reward;
		this.recovery_cnt = ack.recovery_cnt;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RecoveryDarkDungeonHeroAck", "None");
		// Carat balances are replaced with the server's totals, not adjusted locally, and this
		// happens before the hero lookup, even if that lookup fails.
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = this.result_carat_paid;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = this.result_carat_reward;
		fcUIManager.m_InfoUI.SetCarat();
		fcCharacterObject characterObject = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(this.hero_no);
		// If FindHaveHero returns null, all hero and panel updates are skipped.
		if (characterObject != null)
		{
			characterObject.p_iDarkDungeonVitality = 100;
			characterObject.p_iDarkDungeonRecoveryCount = this.recovery_cnt;
			if (null != fcUIManager.m_HeroUI)
			{
				// Each hero UI panel is refreshed only when it exists and is active in the
				// hierarchy. The list is rebuilt before the recovered hero is selected again.
				if ((null != fcUIManager.m_HeroUI.p_scHeroListDragPanel) && fcUIManager.m_HeroUI.p_scHeroListDragPanel.gameObject.activeInHierarchy)
				{
					fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList();
					fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(characterObject, false);
				}
				if ((null != fcUIManager.m_HeroUI.p_scDeckPanel) && fcUIManager.m_HeroUI.p_scDeckPanel.gameObject.activeInHierarchy)
				{
					fcUIManager.m_HeroUI.p_scDeckPanel.ChangeDeckInfo();
				}
			}
			fcUIM_DarkDungeon scDarkDungeon = fcSingleton<fcUIManager>.Instance.p_DarkDungeonPanel_IfInActive;
			if (null != scDarkDungeon)
			{
				scDarkDungeon.PacketHandle_RecoveryDarkDungeonHeroAck();
			}
		}

		return false;
	}
}
