/*
 * Applies the server's answer to combining two heroes into one. SetData copies the result, the new
 * hero's uid and key, and the two consumed heroes' ids. On failure, Update shows a message, closes
 * the result panel and ends the combine state. On success it queues the new hero as an AddHeroAck
 * message, deletes both material heroes, shows the result, and resets the combine panel and hero
 * info.
 */
using UnityEngine;

public class fcGM_Net_Packet_CombineHeroAck : fcGameMessage {
    private int _iResult;
    private ulong _newHeroUID;
    private int _newHeroKey;
	private ulong _OldFirstNo;
	private ulong _OldSecondNo;

    public override void SetData( byte[] pData ) {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_Packet_CombineHeroAck ", "None");
        IxlaBex.CombineHeroAck pkCombineHeroAck = new IxlaBex.CombineHeroAck();
        pkCombineHeroAck.ByteToPacket(pData);

        this._iResult = pkCombineHeroAck.result;
        this._newHeroUID = pkCombineHeroAck.new_hero_no;
        this._newHeroKey = pkCombineHeroAck.new_hero_key;
		this._OldFirstNo = pkCombineHeroAck.first_hero_no;
		this._OldSecondNo = pkCombineHeroAck.second_hero_no;
    }

    public override bool Update() {
        // A nonzero result leaves the player's heroes untouched and only unwinds the UI.
        if (0 != _iResult) {
            fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
            fcUIManager.m_HeroUI.p_scUpgradeShowPanel.ClosePanel();
            fcUIManager.m_HeroUI.p_scCombine.p_bStartCombine = false;
            return false;
        }

		// The new hero is added through a queued message, while both source heroes are removed
		// immediately by their ids.
		fcGameMessageManager.Instance.AddMessage(new fcGM_Net_AddHeroAck(this._newHeroKey, this._newHeroUID, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_COMBINE, 1, 0));//새 히어로 생성
		fcPlayerInfo.Instance.DeleteCharacter(this._OldFirstNo);
		fcPlayerInfo.Instance.DeleteCharacter(this._OldSecondNo);

		fcUIManager.m_HeroUI.p_scUpgradeShowPanel.SetResult(this._newHeroKey, this._newHeroUID);
        fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList(false);
        // p_bStartCombine is cleared on success as well as on failure, so a new combine can start
        // after either outcome.
        fcUIManager.m_HeroUI.p_scCombine.p_bStartCombine = false;
        fcUIManager.m_HeroUI.p_scHeroInfo.SetData(null);
        fcUIManager.m_HeroUI.p_scCombine.Reset();

        return false;
    }
}
