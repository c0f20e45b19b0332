/*
 * Starts a hero's resurrection timer. SetData copies the hero id, its new state, the remaining
 * seconds and the gold total. Update applies the state, converts the remaining seconds into an
 * absolute time for the notification manager, stores gold, and redraws the hero when the hero UI
 * exists. fcGM_Net_CompleteResurrectionAck later removes the same revive entry.
 */
using UnityEngine;

public class fcGM_Net_ResurrectHeroAck : fcGameMessage {
    private ulong _iID;
    private fcE_HERO_STATE _eHeroState;
    private int _iResultGold;
    /// <summary>
    /// The -1 default is always overwritten by SetData before Update reads it.
    /// </summary>
    private int _iRemainTime = -1;

    public override void SetData( byte[] pData ) {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_ResurrectHeroAck ", "None");
        IxlaBex.ResurrectHeroAck pkResurrectHeroAck = new IxlaBex.ResurrectHeroAck();
        pkResurrectHeroAck.ByteToPacket(pData);

        this._iID = pkResurrectHeroAck.hero_id;
        this._eHeroState = (fcE_HERO_STATE) pkResurrectHeroAck.state;
        this._iRemainTime = (int)pkResurrectHeroAck.resurrection_time;
        this._iResultGold = (int)pkResurrectHeroAck.result_gold;
    }

    public override bool Update() {
        fcPlayerInfo.Instance.SetHeroState(this._iID, this._eHeroState);

        // The remaining seconds are added to the current local time, and the absolute time is
        // stored as ticks (100-nanosecond units). For example, 3600 seconds becomes a moment one
        // hour from now.
        System.DateTime pRemainTime = System.DateTime.Now.AddSeconds( this._iRemainTime );
        fcNotificationManager.Instance.AddHeroReviveInfo( this._iID, pRemainTime.Ticks );

        fcPlayerInfo.Instance.m_BaseData.m_iGold = this._iResultGold;
        fcUIManager.m_InfoUI.SetGold( this._iResultGold );

        if( null != fcUIManager.m_HeroUI )
        {
            fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHero();
        }

        return false;
    }
}
