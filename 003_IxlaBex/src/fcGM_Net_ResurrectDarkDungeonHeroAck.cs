/*
 * Applies a paid resurrection of one dark dungeon hero. SetData copies the hero id, the purchased
 * and reward carat totals, and the resurrect count. Update writes both carat totals and refreshes
 * the carat display. It then revives the hero at full vitality, stores the count, and refreshes
 * the hero list, deck panel and dark dungeon panel when present.
 */
using IxlaBex;

public class fcGM_Net_ResurrectDarkDungeonHeroAck : fcGameMessage
{
	private ulong	hero_no;
	private int		result_carat_paid;
	private int		result_carat_reward;
	private byte	resurrect_cnt;
	
	public fcGM_Net_ResurrectDarkDungeonHeroAck() { }
	
	public override void SetData( byte[] pData )
	{
		ResurrectDarkDungeonHeroAck ack = new ResurrectDarkDungeonHeroAck();
		ack.ByteToPacket(pData);
		this.hero_no = ack.hero_no;
		this.result_carat_paid = ack.result_carat_paid;
		this.result_carat_reward = ack.result_carat_reward;
		this.resurrect_cnt = ack.resurrect_cnt;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ResurrectDarkDungeonHeroAck", "None");
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = this.result_carat_paid;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = this.result_carat_reward;
		fcUIManager.m_InfoUI.SetCarat();
		fcCharacterObject characterObject = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(this.hero_no);
		// If FindHaveHero returns null, only the carat update above takes effect.
		if (characterObject != null)
		{
			// Unlike recovery, this also clears the dead flag, which the battle-finish handler
			// checks before healing unused heroes after a win.
			characterObject.p_bDarkDungeonDead = false;
			characterObject.p_iDarkDungeonVitality = 100;
			characterObject.p_iDarkDungeonResurrectCount = this.resurrect_cnt;
			if (null != fcUIManager.m_HeroUI)
			{
				// Panels are refreshed only when they exist and are active; the list is rebuilt
				// before the revived hero is selected again.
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
				scDarkDungeon.PacketHandle_ResurrectDarkDungeonHeroAck();
			}
		}

		return false;
	}
}
