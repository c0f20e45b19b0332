/*
 * Applies a hero reinforcement result. _result reports whether the request itself failed; _success
 * reports whether the reinforcement took, and is only passed to the result panel. On a nonzero
 * _result, Update shows a message and closes the panel. Otherwise it sets the hero's upgrade
 * level, deletes the material hero if there is one, stores gold and shows the outcome.
 */
using UnityEngine;

public class fcGM_Net_ReinforceHeroAck : fcGameMessage {
    private int _result;
    /// <summary>
    /// _success is separate from _result, so an attempt can return result 0 and still show an
    /// unsuccessful outcome.
    /// </summary>
    private bool _success;
    private ulong _master_hero_id;
    private int _result_reinforcement;
    private ulong _slave_hero_id;
    private int _result_money;

    public override void SetData( byte[] pData ) {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_ReinforceHeroAck ", "None");
        IxlaBex.ReinforceHeroAck pkReinforceHeroAck = new IxlaBex.ReinforceHeroAck();
        pkReinforceHeroAck.ByteToPacket(pData);

        this._result = pkReinforceHeroAck.result;
        this._success = pkReinforceHeroAck.success;
        this._master_hero_id = pkReinforceHeroAck.master_hero_id;
        this._result_reinforcement = pkReinforceHeroAck.result_reinforcement;
        this._slave_hero_id = pkReinforceHeroAck.slave_hero_id;
        this._result_money = (int)pkReinforceHeroAck.result_money;
    }

    public override bool Update() {
        if (0 != this._result) {
            fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
            fcUIManager.m_HeroUI.p_scUpgradeShowPanel.ClosePanel();
            return false;
        }

		fcCharacterObject pkCharacter = fcPlayerInfo.Instance.FindHaveHero( this._master_hero_id );
        // The server's reinforcement value is written before InitState is called.
        pkCharacter.p_iUpgradeLevel = this._result_reinforcement;
        pkCharacter.InitState();

        // A material id of 0 means no hero was consumed, so nothing is deleted.
        if (0 != this._slave_hero_id) {
            fcPlayerInfo.Instance.DeleteCharacter(this._slave_hero_id);
        }
        
        fcPlayerInfo.Instance.m_BaseData.m_iGold = this._result_money;
        fcUIManager.m_InfoUI.SetGold( this._result_money );

        if( null != fcUIManager.m_HeroUI ) {
            fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList(false);
            // The second argument is true here, while the transcend handler passes false.
            fcUIManager.m_HeroUI.p_scUpgradeShowPanel.SetResult(this._success, true);
        }

        return false;
    }
}
