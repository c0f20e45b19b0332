/*
 * Applies the server's answer to setting the five-hero PvP deck. SetData copies the result and the
 * five hero ids. On result 0, Update stores the deck, updates the PvP reward panel, and redraws
 * every list item that was in the old deck or is in the new one. Result 10 shows a dedicated
 * message and any other value shows the generic failure text.
 */
using UnityEngine;

public class fcGM_Net_Packet_SetPvpHeroDeckAck : fcGameMessage {
    private int _iResult;
    /// <summary>
    /// The deck size is fixed at five. SetData copies exactly five ids and Update walks five
    /// positions of each deck list.
    /// </summary>
    private ulong[] _hero = new ulong[5];

    public override void SetData( byte[] pData ) {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_Packet_SetPvpHeroDeckAck ", "None");
        IxlaBex.SetPvpHeroDeckAck pkSetPvpHeroDeckAck = new IxlaBex.SetPvpHeroDeckAck();
        pkSetPvpHeroDeckAck.ByteToPacket(pData);

        this._iResult = pkSetPvpHeroDeckAck.result;
        for( int i = 0; i < 5; i++ )
        {
            this._hero[i] = pkSetPvpHeroDeckAck.hero_id[i];
        }
    }

    public override bool Update() {
        if ( 0 == _iResult) {
            // The player's deck is replaced first, so the new list read below already reflects the
            // server's deck.
            fcPlayerInfo.Instance.ChangePVPDeck(this._hero);

            // 참가 버튼 설정.
            fcUIManager.m_MissionUI.p_PVPPanel.p_scRewardPanel.SetPVPDeck();

            if (null != fcUIManager.m_HeroUI) {
                // The old deck is read from the hero UI's deck panel team, which nothing here has
                // refreshed, while the new deck comes from player info. Comparing the two covers
                // heroes that left the deck as well as heroes that joined it.
                ulong[] t_OldPVPDeck = fcUIManager.m_HeroUI.p_scDeckPanel.m_PVPTeam.GetTeamUidList();
                ulong[] t_NewPVPDeck = fcPlayerInfo.Instance.m_PVPTeam.GetTeamUidList();

                fcUIM_Hero_DragItemInfo pHeroItem;
                for (int i = 0; i < 5; i++) {
                    pHeroItem = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(t_OldPVPDeck[i]);
                    if (null != pHeroItem) {
                        // Each item is re-set with its own info so it redraws its deck marking. A
                        // uid with no list item returns null and is skipped.
                        pHeroItem.SetData(pHeroItem.p_info);
                    }

                    pHeroItem = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(t_NewPVPDeck[i]);
                    if (null != pHeroItem) {
                        pHeroItem.SetData(pHeroItem.p_info);
                    }
                }
            }
        } else if (10 == _iResult) {
            fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("EQUAL_ADVANCEMENT_HERO_IN_DECK"), fcE_MESSAGEBOX_TYPE.OK); // 동일 진화 영웅은 PVP대전 덱에 2명 등록 불가
        } else {
            fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
        }

        return false;
    }
}
