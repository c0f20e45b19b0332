/*
 * Applies the server's answer to a hero change request. SetData copies the result code, the
 * consumed hero's id, the new hero's key and id, and the new currency totals. Update first ends
 * the panel's in-progress state. On a nonzero result it shows a failure message and closes the
 * upgrade show panel. On success it queues the new hero as a combine-type add, deletes the old
 * hero, overwrites gold and both carat balances with the server totals, and refreshes the hero
 * screens.
 */
using UnityEngine;

public class fcGM_Net_ChangeHeroAck : fcGameMessage {
	private int _result;
	private ulong _changeHero;
	private int _newHeroKey;
	private ulong _newHero;
	private int _resultGold;
    private int _resultCarat_Purchase;
    private int _resultCarat_Reward;

	public override void SetData( byte[] pData ) {
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ChangeHeroAck ", "None");
		IxlaBex.ChangeHeroAck pkChangeHeroAck = new IxlaBex.ChangeHeroAck();
		pkChangeHeroAck.ByteToPacket(pData);

		this._result = pkChangeHeroAck.result;
		this._changeHero = pkChangeHeroAck.change_hero_no;
		this._newHeroKey = pkChangeHeroAck.result_hero_key;
		this._newHero = pkChangeHeroAck.new_hero_no;
		this._resultGold = (int)pkChangeHeroAck.result_gold;
        this._resultCarat_Purchase = (int)pkChangeHeroAck.result_carat_purchase;
        this._resultCarat_Reward = (int)pkChangeHeroAck.result_carat_reward;
    }

	public override bool Update() {
		// The start flag is cleared before the result is checked, so both the failure and success
		// paths leave the change panel idle.
		fcUIManager.m_HeroUI.p_scChangePanel.p_bStartChangae = false;
		if (0 != _result) {
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.ClosePanel();
			return false;
		}

		// The new hero is not created here. An AddHeroAck message is queued for the message
		// manager to process, while the old hero is deleted at once.
		fcGameMessageManager.Instance.AddMessage(new fcGM_Net_AddHeroAck(this._newHeroKey, this._newHero, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_COMBINE, 1, 0));//새 히어로 생성
		fcPlayerInfo.Instance.DeleteCharacter(this._changeHero);

		// The server sends final totals, not deltas, so the balances are assigned directly and the
		// info bar is redrawn from them.
		fcPlayerInfo.Instance.m_BaseData.m_iGold = this._resultGold;
        fcPlayerInfo.Instance.m_BaseData.m_iCarat_Purchase = this._resultCarat_Purchase;
        fcPlayerInfo.Instance.m_BaseData.m_iCarat_Reward = this._resultCarat_Reward;
        fcUIManager.m_InfoUI.SetGold(this._resultGold);
        fcUIManager.m_InfoUI.SetCarat();

        fcUIManager.m_HeroUI.p_scUpgradeShowPanel.SetResultHeroChange(this._newHeroKey, this._newHero);
		fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList(false);
		// After the result is shown and the list rebuilt, the change panel and hero info panel are
		// cleared by passing null.
		fcUIManager.m_HeroUI.p_scChangePanel.SetData(null);
		fcUIManager.m_HeroUI.p_scHeroInfo.SetData(null);

		return false;
	}
}
