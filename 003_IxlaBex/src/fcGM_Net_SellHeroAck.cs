/*
 * Applies a hero sale. SetData copies the hero id, the result code and the gold total. On failure,
 * Update only shows a message. On success it deletes the hero, stores the server's gold total and
 * rebuilds the hero list if the hero UI exists.
 */
using UnityEngine;

public class fcGM_Net_SellHeroAck : fcGameMessage {
    private ulong _id;
    private int _result;
    private int _resultMoney;

    public override void SetData(byte[] pData) {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_SellHeroAck ", "None");
        IxlaBex.SellHeroAck pkSellHeroAck = new IxlaBex.SellHeroAck();
        pkSellHeroAck.ByteToPacket(pData);

        this._id = pkSellHeroAck.hero_id;
        this._result = pkSellHeroAck.result;
        this._resultMoney = (int)pkSellHeroAck.result_money;
    }

    public override bool Update() {
        // Unlike the upgrade handlers, failure here closes no panel and leaves the hero in place.
        if (0 != this._result) {
            fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }

        fcPlayerInfo.Instance.DeleteCharacter(this._id);

        fcPlayerInfo.Instance.m_BaseData.m_iGold = this._resultMoney;
        fcUIManager.m_InfoUI.SetGold(this._resultMoney);

        if( null != fcUIManager.m_HeroUI ) {
            fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList(false);
        }

        return false;
    }
}
