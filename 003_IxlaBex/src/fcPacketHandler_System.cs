/*
 * Turns system-level server replies into game message objects and builds the matching outgoing
 * system requests. FindPaketMessage is the receive side: given a packet type, it creates a new
 * fcGM_Net_ message and sets m_bCloseBox on it. The request methods are the send side: each fills
 * an IxlaBex packet struct, serializes it with PacketToByte and hands the bytes plus a bool to the
 * fcNetManager singleton. The only instance state is the pending tutorial nickname.
 * Packet_TutorialChangeNickNameReq stores it and ConfirmTutorialNickName reads it when the confirm
 * box returns, so those two must run in that order.
 */
using UnityEngine;

public class fcPacketHandler_System : fcPacketHandler
{
    /// <summary>
    /// Holds the nickname waiting on the player's confirm answer. Packet_TutorialChangeNickNameReq
    /// sets it and the ConfirmTutorialNickName callback reads it, so a second request before the
    /// answer replaces it and a later OK sends the newer name.
    /// </summary>
    string _strTutorialNickName = string.Empty;

    #region fcPacketHandler implements
    /// <summary>
    /// Returns a freshly allocated message object for each packet type listed and null for any type
    /// not listed. No message instance is reused between packets.
    /// </summary>
    public override fcGameMessage FindPaketMessage( IxlaBex.PacketType eType )
    {
        fcGameMessage pPacketMessage = null;
        // Defaults to false, so only the cases that set it true create their message with
        // m_bCloseBox true. In this file every request sent with true as Send's second argument
        // has its Ack set true here, e.g. GetPlayerAchievementReq and
        // Packet_GetPlayerAchievementAck. CreatePlayerAck is also true although
        // Packet_CreatePlayerReq sends false.
        bool bClose = false;
        switch( eType )
        {
            case IxlaBex.PacketType.Packet_GetPlayerBasicInfoAck:           pPacketMessage = new fcGM_Net_PlayerBasicInfoAck();          break;
            case IxlaBex.PacketType.Packet_CreatePlayerAck:                 pPacketMessage = new fcGM_Net_CreatePlayerAck();             bClose = true; break;
            case IxlaBex.PacketType.Packet_GetPlayerAdditoryInfoAck:        pPacketMessage = new fcGM_Net_GetPlayerAdditoryInfoAck();    break;
            case IxlaBex.PacketType.Packet_GetPlayerBattleRecordAck:        pPacketMessage = new fcGM_Net_GetPlayerBattleRecordAck();    break;
            case IxlaBex.PacketType.Packet_GetPlayerExpandableInfoAck:      pPacketMessage = new fcGM_Net_GetPlayerExpandableInfoAck();  break;
            case IxlaBex.PacketType.Packet_PlayerInfoFinishAck:             pPacketMessage = new fcGM_Net_PlayerInfoFinishAck();         bClose = true; break;
            case IxlaBex.PacketType.Packet_RewardAck:                       pPacketMessage = new fcGM_Net_RewardAck();                   break;
            case IxlaBex.PacketType.Packet_UpdatePlayerExpAck:              pPacketMessage = new fcGM_Net_UpdatePlayerExpAck();          break;
            case IxlaBex.PacketType.Packet_UpdatePlayerLevelAck:            pPacketMessage = new fcGM_Net_UpdatePlayerLevelAck();        break;
            case IxlaBex.PacketType.Packet_ActiveMainSceneAck:              pPacketMessage = new fcGM_Net_ActiveMainSceneAck();          break;
            case IxlaBex.PacketType.Packet_GetLatestEnergyStaminaAck:       pPacketMessage = new fcGM_Net_GetLatestEnergyStaminaAck();   break;
            case IxlaBex.PacketType.Packet_NotEnoughEnergyStaminaAck:       pPacketMessage = new fcGM_Net_NotEnoughEnergyStaminaAck();   break;
            case IxlaBex.PacketType.Packet_ConsumeEnergyAck:                pPacketMessage = new fcGM_Net_ConsumeEnergyAck();            break;
            case IxlaBex.PacketType.Packet_ConsumeStaminaAck:               pPacketMessage = new fcGM_Net_ConsumeStaminaAck();           break;
            case IxlaBex.PacketType.Packet_CompleteTutorialAck:             pPacketMessage = new fcGM_Net_CompleteTutorialAck();         break;
            case IxlaBex.PacketType.Packet_PrepareHeroTutorialAck:          pPacketMessage = new fcGM_Net_PrepareHeroTutorialAck();      break;
            case IxlaBex.PacketType.Packet_CollectionInfoAck:               pPacketMessage = new fcGM_Net_CollectionInfoAck();           break;
            case IxlaBex.PacketType.Packet_GetPlayerAchievementAck:         pPacketMessage = new fcGM_Net_GetPlayerAchievementAck();     bClose = true; break;
            case IxlaBex.PacketType.Packet_CompleteAchievementAck:          pPacketMessage = new fcGM_Net_CompleteAchievementAck();      break;
            case IxlaBex.PacketType.Packet_SetPlayerMessageAck:             pPacketMessage = new fcGM_Net_SetPlayerMessageAck();         bClose = true; break;
            case IxlaBex.PacketType.Packet_SetRepresentativeHeroAck:        pPacketMessage = new fcGM_Net_SetRepresentativeHeroAck();    bClose = true; break;
            case IxlaBex.PacketType.Packet_GetDeckPvpRankInfoAck:           pPacketMessage = new fcGM_Net_GetDeckPvpRankInfoAck();       bClose = true; break;
            case IxlaBex.PacketType.Packet_GetDeckPvpRankListAck:           pPacketMessage = new fcGM_Net_GetDeckPvpRankListAck();       bClose = true; break;
            case IxlaBex.PacketType.Packet_ReceiveCaratAck:                 pPacketMessage = new fcGM_Net_ReceiveCaratAck();             bClose = true; break;
            case IxlaBex.PacketType.Packet_RecommendPlayerAck:              pPacketMessage = new fcGM_Net_Packet_RecommendPlayerAck();   bClose = true; break;
            case IxlaBex.PacketType.Packet_SyncTimeAck:                     pPacketMessage = new fcGM_Net_SyncTimeAck();                 break;
            case IxlaBex.PacketType.Packet_GetTimeAttackBuffAck:            pPacketMessage = new fcGM_Net_GetTimeAttackBuffAck();        break;
            case IxlaBex.PacketType.Packet_ChangeHeroDeckAck:               pPacketMessage = new fcGM_Net_ChangeHeroDeckAck();           bClose = true; break;
            case IxlaBex.PacketType.Packet_ContentsDataLevelAck:            pPacketMessage = new fcGM_Net_ContentsDataLevelAck();        break;
            case IxlaBex.PacketType.Packet_CheckAttendanceInfoAck:          pPacketMessage = new fcGM_Net_CheckAttendanceInfoAck();      break;
            case IxlaBex.PacketType.Packet_ExtraDataInfoAck:                pPacketMessage = new fcGM_Net_ExtraDataInfoAck();            break;
            case IxlaBex.PacketType.Packet_GetWeeklyAck:                    pPacketMessage = new fcGM_Net_GetWeeklyAck();                bClose = true; break;
            case IxlaBex.PacketType.Packet_WeeklyCompleteAck:               pPacketMessage = new fcGM_Net_WeeklyCompleteAck();           break;
            case IxlaBex.PacketType.Packet_ResultPvpScoreAck:               pPacketMessage = new fcGM_Net_ResultPvpScoreAck();           break;
            case IxlaBex.PacketType.Packet_NotifyNotAvailableHeroesAck:     pPacketMessage = new fcGM_Net_NotifyNotAvailableHeroesAck(); break;
            case IxlaBex.PacketType.Packet_NotifyOutOfSyncAck:              pPacketMessage = new fcGM_Net_NotifyOutOfSyncAck();          break;
            case IxlaBex.PacketType.Packet_RefreshMessageAck:               pPacketMessage = new fcGM_Net_RefreshMessageAck();           break;
            case IxlaBex.PacketType.Packet_ChangeHeroCareInfoAck:           pPacketMessage = new fcGM_Net_ChangeHeroCareInfoAck();       break;
            case IxlaBex.PacketType.Packet_ReviewAck:                       pPacketMessage = new fcGM_Net_ReviewAck();                   break;
            case IxlaBex.PacketType.Packet_RewardReviewAck:                 pPacketMessage = new fcGM_Net_RewardReviewAck();             break;
            case IxlaBex.PacketType.Packet_RecommendMineInfoAck:            pPacketMessage = new fcGM_Net_RecommendMineInfoAck();        bClose = true; break;
            case IxlaBex.PacketType.Packet_ReceiveRecommendMineCaratAck:    pPacketMessage = new fcGM_Net_ReceiveRecommendMineCaratAck();bClose = true; break;
            case IxlaBex.PacketType.Packet_GetSpecialShopInfoAck:           pPacketMessage = new fcGM_Net_GetSpecialShopInfoAck();       break;
            // ErrorNak is mapped the same way as the Acks and keeps m_bCloseBox false.
            case IxlaBex.PacketType.Packet_ErrorNak:                        pPacketMessage = new fcGM_Net_ErrorNak();                    break;
            case IxlaBex.PacketType.Packet_TimeAttackRewardSelectAck:       pPacketMessage = new fcGM_Net_TimeAttackRewardSelectAck();   bClose = true; break;
            case IxlaBex.PacketType.Packet_GetPlayerStageInfoAck:           pPacketMessage = new fcGM_Net_GetPlayerStageInfoAck();       bClose = true; break;
            case IxlaBex.PacketType.Packet_SetPlayerStageInfoAck:           pPacketMessage = new fcGM_Net_SetPlayerStageInfoAck();       bClose = true; break;
            case IxlaBex.PacketType.Packet_ReSetPlayerStageInfoAck:         pPacketMessage = new fcGM_Net_ReSetPlayerStageInfoAck();     bClose = true; break;
            case IxlaBex.PacketType.Packet_ReceivePlayerAchievementRewardAck:pPacketMessage = new fcGM_Net_ReceivePlayerAchievementRewardAck();bClose=true;break;
            case IxlaBex.PacketType.Packet_StartTutorialAck:                pPacketMessage = new fcGM_Net_StartTutorialAck();            break;
            case IxlaBex.PacketType.Packet_GetTutorialInfoAck:              pPacketMessage = new fcGM_Net_GetTutorialInfoAck();          break;
            case IxlaBex.PacketType.Packet_TutorialHeroRewardAck:           pPacketMessage = new fcGM_Net_TutorialHeroRewardAck();       break;
            case IxlaBex.PacketType.Packet_TutorialChangeNickNameAck:       pPacketMessage = new fcGM_Net_TutorialChangeNickNameAck();   break;
            case IxlaBex.PacketType.Packet_TermProductInfoAck:              pPacketMessage = new fcGM_Net_TermProductInfoAck();          break;
            case IxlaBex.PacketType.Packet_GetLegendHeroRandomShopAck:      pPacketMessage = new fcGM_Net_GetLegendHeroRandomShopAck();  break;
            case IxlaBex.PacketType.Packet_ResetLegendHeroRandomShopAck:    pPacketMessage = new fcGM_Net_ResetLegendHeroRandomShopAck();break;
            case IxlaBex.PacketType.Packet_ProductBuyCountInfoAck:          pPacketMessage = new fcGM_Net_ProductBuyCountInfoAck();      break;
			case IxlaBex.PacketType.Packet_UpdateEnergyStaminaAck:          pPacketMessage = new fcGM_Net_UpdateEnergyStaminaAck();      break;
        }

        // The null check covers packet types with no case above; for those, null is returned and
        // no flag is touched.
        if( pPacketMessage != null ) pPacketMessage.m_bCloseBox = bClose;

        return pPacketMessage;
    }
    #endregion

    #region Request
    /// <summary>
    /// Sends with false as the second argument and, unlike most requests below, logs nothing first.
    /// </summary>
    public void Packet_GetPlayerAdditoryInfoReq()
    {
        IxlaBex.GetPlayerAdditoryInfoReq kPacket = new IxlaBex.GetPlayerAdditoryInfoReq();
        fcSingleton<fcNetManager>.Instance.Send( kPacket.PacketToByte(), false );
    }

    public void Packet_CreatePlayerReq( string strNickName )
    {
        fcDebug.Log( "_NET_SEND_ : Packet_CreatePlayerReq", "None" );

        IxlaBex.CreatePlayerReq kPakcet = new IxlaBex.CreatePlayerReq();
        // Pads the nickname with NUL characters to 13 chars, one slot past the 12 given to
        // EncodeString: "Kim" becomes K, i, m and ten NULs. PadRight never shortens, so a name of
        // 13 or more chars is kept whole and the array has that length.
        kPakcet.name = strNickName.PadRight( 12 + 1, (char)0 ).ToCharArray();
        // Runs after the array is built and before PacketToByte, so the field that gets serialized
        // holds whatever EncodeString leaves in it through the ref.
        fcSingleton<fcNetManager>.Instance.EncodeString( ref kPakcet.name, 12 );
        
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), false );
    }

    /// <summary>
    /// No fields are set before sending.
    /// </summary>
    public void Packet_DisconnectReq()
    {
        fcDebug.Log( "_NET_SEND_ : Packet_DisconnectReq", "None" );

        IxlaBex.DisconnectReq kPakcet = new IxlaBex.DisconnectReq();
        fcSingleton<fcNetManager>.Instance.Send(kPakcet.PacketToByte(), false);
    }

    public void Packet_ActiveMainSceneReq()
    {
        fcDebug.Log( "_NET_SEND_ : Packet_ActiveMainSceneReq", "None" );

        IxlaBex.ActiveMainSceneReq kPakcet = new IxlaBex.ActiveMainSceneReq();
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), false );
    }

    public void GetLatestEnergyStaminaReq()
    {
        fcDebug.Log( "_NET_SEND_ : GetLatestEnergyStaminaReq", "None" );

        IxlaBex.GetLatestEnergyStaminaReq kPakcet = new IxlaBex.GetLatestEnergyStaminaReq();
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), false );
    }

    public void CompleteTutorialReq( int tutorial_key )
    {
        fcDebug.Log( "_NET_SEND_ : CompleteTutorialReq level(" + tutorial_key.ToString() + ")", "None" );
        IxlaBex.CompleteTutorialReq kPakcet = new IxlaBex.CompleteTutorialReq();
        // Narrowing cast; in an unchecked context only the low 16 bits survive, so 70000 is sent
        // as 4464 and 40000 as -25536.
        kPakcet.tutorial_key = (short)tutorial_key;

        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), false );
    }

    public void GetPlayerAchievementReq()
    {
        fcDebug.Log( "_NET_SEND_ : GetPlayerAchievementReq", "None" );
        
        IxlaBex.GetPlayerAchievementReq kPakcet = new IxlaBex.GetPlayerAchievementReq();
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), true );
    }

    public void SetPlayerMessageReq( string strMsg )
    {
        fcDebug.Log( "_NET_SEND_ : SetPlayerMessageReq", "None" );

        IxlaBex.SetPlayerMessageReq kPakcet = new IxlaBex.SetPlayerMessageReq();
        // 33 chars: the message plus NUL padding, one past the 32 passed to EncodeString; "hi"
        // becomes h, i and 31 NULs.
        kPakcet.msg = (strMsg.PadRight( 32+1, (char)0 )).ToCharArray();
        fcSingleton<fcNetManager>.Instance.EncodeString( ref kPakcet.msg, 32 );

        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), true );
    }

    /// <summary>
    /// Fills SetRepresentativeHeroReq with the hero's ulong id unchanged.
    /// </summary>
    public void SetReaderHero( ulong uID )
    {
        fcDebug.Log( "_NET_SEND_ : SetRepresentativeHeroReq", "None" );

        IxlaBex.SetRepresentativeHeroReq kPakcet = new IxlaBex.SetRepresentativeHeroReq();
        kPakcet.hero_no = uID;

        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), true );
    }

    public void GetDeckPvpRankInfoReq()
    {
        fcDebug.Log( "_NET_SEND_ : GetDeckPvpRankInfoReq", "None" );

        IxlaBex.GetDeckPvpRankInfoReq kPakcet = new IxlaBex.GetDeckPvpRankInfoReq();
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), true );
    }

    public void GetDeckPvpRankListReq()
    {
        fcDebug.Log( "_NET_SEND_ : GetDeckPvpRankListReq", "None" );

        IxlaBex.GetDeckPvpRankListReq kPakcet = new IxlaBex.GetDeckPvpRankListReq();
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), true );
    }

    public void ReceiveCaratReq()
    {
        fcDebug.Log( "_NET_SEND_ : ReceiveCaratReq", "None" );

        IxlaBex.ReceiveCaratReq kPakcet = new IxlaBex.ReceiveCaratReq();
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), true );
    }

    public void RecommendPlayerReq( string strName )
    {
        fcDebug.Log( "_NET_SEND_ : ReceiveCaratReq", "None" );

        IxlaBex.RecommendPlayerReq kPakcet = new IxlaBex.RecommendPlayerReq();
        // Writes into the array the packet already holds instead of assigning a new one. The name
        // plus a single NUL goes to indices 0..Length, e.g. "Ann" fills 0..3 with A, n, n, NUL,
        // and later slots keep their prior values. String.CopyTo throws
        // ArgumentOutOfRangeException if the array is shorter than the name plus one.
        strName.PadRight( strName.Length + 1, (char)0 ).CopyTo( 0, kPakcet.name, 0, strName.Length + 1 );
        fcSingleton<fcNetManager>.Instance.EncodeString( ref kPakcet.name, 12 );

        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), true );
    }

    public void SyncTimeReq()
    {
        fcDebug.Log( "_NET_SEND_ : SyncTimeReq", "None" );

        IxlaBex.SyncTimeReq kPakcet = new IxlaBex.SyncTimeReq();
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), false );
    }

    /// <summary>
    /// bShowBox defaults to true and is passed straight through as Send's second argument. It does
    /// not affect the level check below, which can show its own message box either way.
    /// </summary>
    public void ChangeHeroDeckReq( int iDeckNo, bool bShowBox = true )
    {
        // Deck numbers are compared 0-based against the count allowed at the current level: with
        // iMaxDeck 3, decks 0, 1 and 2 go to the server, while 3 or more stop here.
        int iMaxDeck = fcSingleton<fcDataManager>.Instance.GetMaxMultiDeck( fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel );
        if( iDeckNo >= iMaxDeck )
        {
            // 획득할 수 있는 멀티덱이 없는 덱입니다. (현재 멀티덱을 획득한 Level Lv{Level})
            int iMultiDeckLv = fcSingleton<fcDataManager>.Instance.GetNextMultiDeckLevel( fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel, 0 );
            // When the next-level lookup gives 0 or less, no message is shown. The method still
            // returns below without sending anything.
            if( iMultiDeckLv > 0 )
            {
                string strText = fcSingleton<fcGameText>.Instance.GetText( "USE_MULTY_DECK" );
                // A next level of 20 replaces {Level} in the localized text with "20".
                strText = strText.Replace( "{Level}", iMultiDeckLv.ToString() );

                fcSingleton<fcUIManager>.Instance.ShowMessageBox( strText, fcE_MESSAGEBOX_TYPE.OK );
            }

            return;
        }

        fcDebug.Log( "_NET_SEND_ : ChangeHeroDeckReq", "None" );
        
        IxlaBex.ChangeHeroDeckReq kPakcet = new IxlaBex.ChangeHeroDeckReq();
        // Byte cast: only deck numbers below 256 arrive unchanged; 256 would be sent as 0.
        kPakcet.deck_no = (byte)iDeckNo;
        
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), bShowBox );
    }

    public void GetWeeklyReq()
    {
        fcDebug.Log( "_NET_SEND_ : GetWeeklyReq", "None" );

        IxlaBex.GetWeeklyReq kPakcet = new IxlaBex.GetWeeklyReq();
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), true );
    }

    public void RefreshMessageReq()
    {
        fcDebug.Log( "_NET_SEND_ : RefreshMessageReq", "None" );

        IxlaBex.RefreshMessageReq kPakcet = new IxlaBex.RefreshMessageReq();
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), false );
    }

    public void Packet_RewardReviewReq()
    {
        fcDebug.Log( "_NET_SEND_ : Packet_RewardReviewReq", "None" );

        IxlaBex.RewardReviewReq kPacket = new IxlaBex.RewardReviewReq();
        fcSingleton<fcNetManager>.Instance.Send( kPacket.PacketToByte(), false );
    }

    public void RecommendMineInfoReq()
    {
        fcDebug.Log( "_NET_SEND_ : RecommendMineInfoReq", "None" );

        IxlaBex.RecommendMineInfoReq kPakcet = new IxlaBex.RecommendMineInfoReq();
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), true );
    }

    public void ReceiveRecommendMineCaratReq()
    {
        fcDebug.Log( "_NET_SEND_ : ReceiveRecommendMineCaratReq", "None" );

        IxlaBex.ReceiveRecommendMineCaratReq kPakcet = new IxlaBex.ReceiveRecommendMineCaratReq();
        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), true );
    }

    public void TimeAttackRewardSelectReq( bool bUseNewBuff )
    {
        fcDebug.Log( "_NET_SEND_ : TimeAttackRewardSelectReq", "None" );

        IxlaBex.TimeAttackRewardSelectReq kPacket = new IxlaBex.TimeAttackRewardSelectReq();
        // Encodes the flag as 1 for true and 0 for false.
        kPacket.is_use = (byte)(bUseNewBuff ? 1 : 0);
        fcSingleton<fcNetManager>.Instance.Send( kPacket.PacketToByte(), true );
    }

    public void ReSetPlayerStageInfoReq( fcE_MISSION_GRADE_TYPE missionGrade, int planetNo )
    {
        fcDebug.Log( "_NET_SEND_ : ReSetPlayerStageInfoReq", "None" );

        IxlaBex.ReSetPlayerStageInfoReq kPacket = new IxlaBex.ReSetPlayerStageInfoReq();
        // The enum's underlying value is sent as a short.
        kPacket.mission_grade = (short)missionGrade;
        // The caller's planet index is shifted by one before sending: planetNo 0 goes out as 1,
        // planetNo 4 as 5.
        kPacket.planet_no = (short)(planetNo + 1);

        fcSingleton<fcNetManager>.Instance.Send( kPacket.PacketToByte(), true );
    }

    public void ReceivePlayerAchievementRewardReq( int iAchievementKey )
    {
        fcDebug.Log( "_NET_SEND_ : ReceivePlayerAchievementRewardReq", "None" );

        IxlaBex.ReceivePlayerAchievementRewardReq kPacket = new IxlaBex.ReceivePlayerAchievementRewardReq();
        // Narrowed to short the same way as tutorial_key in CompleteTutorialReq.
        kPacket.achievement_key = (short)iAchievementKey;

        fcSingleton<fcNetManager>.Instance.Send( kPacket.PacketToByte(), true );
    }

    public void HeroLevelUpReq( ulong uID, int level )
    {
        fcDebug.Log( "_NET_SEND_ : HeroLevelUpReq", "None" );

        IxlaBex.HeroLevelUpReq kPakcet = new IxlaBex.HeroLevelUpReq();
        kPakcet.hero_no = uID;
        // Byte cast keeps only the low 8 bits: level 255 is sent as 255, 256 as 0.
        kPakcet.level = (byte)level;

        fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), false );
    }

    public void Packet_TutorialChangeNickNameReq( string strNickName )
    {
        // The first gate runs CheckNickName on the text currently in
        // fcUIManager.m_InputUI.p_Input, not on the strNickName argument. On failure this method
        // stores nothing and shows nothing itself.
        if( !fcSingleton<fcGameManager>.Instance.CheckNickName( fcUIManager.m_InputUI.p_Input ) ) return;
        // The second gate rejects a name equal to the current nickname with an OK box. The ==
        // comparison is ordinal and case-sensitive, so a change of case alone passes.
        if( strNickName == fcSingleton<fcPlayerInfo>.Instance.m_strNickName )
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "ERROR_DUPLICATED_NICKNAME" ), fcE_MESSAGEBOX_TYPE.OK );
            return;
        }

        // Stored only after both gates pass, because the confirm callback reads this field rather
        // than receiving the name as an argument.
        _strTutorialNickName = strNickName;

        string strText = fcSingleton<fcGameText>.Instance.GetText( "CONFIRM_NICKNAME" );
        strText = strText.Replace( "{name}", _strTutorialNickName );
        // Nothing is sent yet; the packet goes out only from ConfirmTutorialNickName once the
        // player answers this OK/Cancel box.
        fcSingleton<fcUIManager>.Instance.ShowMessageBox( strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmTutorialNickName );
    }

    /// <summary>
    /// Message-box callback. Any answer other than OK sends nothing and leaves _strTutorialNickName
    /// as it was.
    /// </summary>
    void ConfirmTutorialNickName( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
    {
        if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
        {
            fcDebug.Log( "_NET_SEND_ : Packet_TutorialChangeNickNameReq", "None" );

            IxlaBex.TutorialChangeNickNameReq kPakcet = new IxlaBex.TutorialChangeNickNameReq();
            // Same 13-char NUL padding and 12-char EncodeString step as Packet_CreatePlayerReq.
            kPakcet.name = _strTutorialNickName.PadRight( 12 + 1, (char)0 ).ToCharArray();
            fcSingleton<fcNetManager>.Instance.EncodeString( ref kPakcet.name, 12 );

            fcSingleton<fcNetManager>.Instance.Send( kPakcet.PacketToByte(), false );
        }
    }

    /// <summary>
    /// productKey is narrowed to ushort, so 65536 would be sent as 0; no log line is written.
    /// </summary>
    public void GetLegendHeroRandomShopReq( int productKey )
    {
        IxlaBex.GetLegendHeroRandomShopReq kPacket = new IxlaBex.GetLegendHeroRandomShopReq();
        kPacket.product_key = (ushort)productKey;
        fcSingleton<fcNetManager>.Instance.Send( kPacket.PacketToByte(), false );
    }

    public void ResetLegendHeroRandomShopReq( int productKey, int carat )
    {
        IxlaBex.ResetLegendHeroRandomShopReq kPacket = new IxlaBex.ResetLegendHeroRandomShopReq();
        // productKey is written into the product_type field, and carat goes into use_carat without
        // a cast.
        kPacket.product_type = (ushort)productKey;
        kPacket.use_carat = carat;

        fcSingleton<fcNetManager>.Instance.Send( kPacket.PacketToByte(), false );
    }

    public void TermProductInfoReq()
    {
        IxlaBex.TermProductInfoReq kPacket = new IxlaBex.TermProductInfoReq();
        fcSingleton<fcNetManager>.Instance.Send( kPacket.PacketToByte(), false );
    }
    
	/// <summary>
	/// Takes no arguments; it reports the client's current energy and stamina as held in
	/// fcPlayerInfo.
	/// </summary>
	public void UpdateEnergyStaminaReq()
	{
        IxlaBex.UpdateEnergyStaminaReq kPacket = new IxlaBex.UpdateEnergyStaminaReq();
        // Narrowing cast to ushort; for an int it keeps the low 16 bits, so an energy of -1 would
        // be sent as 65535.
        kPacket.client_energy = (ushort)fcSingleton<fcPlayerInfo>.Instance.m_iEnergy;
        kPacket.client_stamina = (ushort)fcSingleton<fcPlayerInfo>.Instance.m_iStamina;
        fcSingleton<fcNetManager>.Instance.Send( kPacket.PacketToByte(), false );
	}
    #endregion
}
