/*
 * Applies a hero transcendence result. SetData copies the result code, the transcended and
 * material hero ids, the new transcendence value, the gold total and the hero's experience. On
 * failure, Update shows a message and closes the result panel. On success it updates the hero,
 * deletes the material hero, stores gold and refreshes the hero UI. The refresh ends by
 * reselecting the transcended hero from the rebuilt list.
 */
using UnityEngine;

public class fcGM_Net_Packet_TranscendHeroAck : fcGameMessage {
	private int _result;
	private ulong _TranscendHero;
    private int _result_Transcend;
	private ulong _MaterialHero;
	private int _result_money;
	private int _current_hero_exp;

	public override void SetData( byte[] pData ) {
		fcDebug.Log( "_NET_RECV_ : fcGM_Net_Packet_TranscendHeroAck ", "None" );
		IxlaBex.TranscendHeroAck pkTranscendHeroAck = new IxlaBex.TranscendHeroAck();
		pkTranscendHeroAck.ByteToPacket( pData );

		this._result = pkTranscendHeroAck.result;
		this._TranscendHero = pkTranscendHeroAck.transcend_hero_no;
		this._MaterialHero = pkTranscendHeroAck.material_hero_no;
        this._result_Transcend = pkTranscendHeroAck.result_transcendence;
		this._result_money = (int)pkTranscendHeroAck.result_gold;
		this._current_hero_exp = (int)pkTranscendHeroAck.current_hero_exp;
	}

	public override bool Update() {
		if( 0 != this._result ) {
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "FailedMessage" ), fcE_MESSAGEBOX_TYPE.OK );
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.ClosePanel();
			return false;
		}

		fcCharacterObject pkCharacter = fcPlayerInfo.Instance.FindHaveHero( this._TranscendHero );
		// InitState runs after the new transcendence value is set. The level is then kept and only
		// the experience is replaced with the server's value.
		pkCharacter.p_iTranscendence = this._result_Transcend;
		pkCharacter.InitState();

        pkCharacter.SetLevelAndExp(pkCharacter.p_iLevel, this._current_hero_exp);

		// The material hero is consumed by id, and gold is overwritten with the server's total,
		// not reduced locally.
		fcPlayerInfo.Instance.DeleteCharacter( this._MaterialHero );

		fcPlayerInfo.Instance.m_BaseData.m_iGold = this._result_money;
		fcUIManager.m_InfoUI.SetGold( this._result_money );

		if( null != fcUIManager.m_HeroUI ) {
			fcUIManager.m_HeroUI.p_scTranscend.TranscendComplete();
			// The list is rebuilt before the hero's item is looked up, so the info panel and
			// selection use the refreshed entry.
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList( false );
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.SetResult( true , false);

			fcUIM_Hero_DragItemInfo pHeroItem = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem( pkCharacter.p_iUid );
			// If the rebuilt list has no item for this uid, the info panel and selection are left
			// as they were.
			if( null != pHeroItem ) {
				fcUIManager.m_HeroUI.p_scHeroInfo.SetData( pHeroItem.p_info );
				fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero( pkCharacter, false );
			}
		}

		return false;
	}
}//fcGM_Net_Packet_TranscendHeroAck
