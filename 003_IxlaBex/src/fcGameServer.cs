/*
 * Singleton that runs offline play locally. It owns the fcGameDB and at most one
 * fcServerBattleRoom, and answers requests by updating the DB and queuing fcGM_Net_ ack messages
 * on the game message manager. Login info, deck changes and battle starts each queue their acks in
 * a fixed order. Leaving a battle detaches the team from the room before dropping it. Update only
 * ticks the battle room when one exists.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 게임서버
/// </summary>
public class fcGameServer : fcSingleton<fcGameServer>
{
    /// <summary>
    /// This defaults to true, and SaveDB writes only while it is true.
    /// </summary>
    public bool         m_bOfflinePlay = true;      // 온라인, 오프라인 구분하기
    public fcGameDB     m_GameDB = new fcGameDB();  // 게임 DB

    // 전투룸
    public fcServerBattleRoom     _BattleRoom;
    public fcServerBattleRoom     p_BattleRoom { get { return _BattleRoom; } }

    public fcGameServer() : base() { }

    // 온라인, 오프라인
    public void SetOffilnePlay(bool bOffinePlay)
    {
        m_bOfflinePlay = bOffinePlay;
    }

    // update
    public void Update()
    {
        if (_BattleRoom != null)
        {
            _BattleRoom.Update();
        }
    }

    /// <summary>
    /// Saving happens before Clear, because Clear empties the hero and item collections that SaveDB
    /// writes.
    /// </summary>
    public void Logout()
    {
        _ExitBattleRoom();
        m_GameDB.SaveDB();    // DB 저장
        m_GameDB.Clear();
    }

    public void GotoMainStage()
    {
        m_GameDB.SaveDB();

        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_FinishBattleAck(), false);
        _ExitBattleRoom();
    }

    private void _ExitBattleRoom()
    {
        m_GameDB.m_Team.SetBattleRoom(null);
        _BattleRoom = null;
    }

    /// <summary>
    /// Queues the full login data in this order: a copy of the base data, the hero list, the deck,
    /// the item list and the battle record. PlayerInfoFinishAck is queued last.
    /// </summary>
    private void _SendLoginInfo()
    {
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_GetPlayerAdditoryInfoAck(m_GameDB.m_PlayerBaseData.Copy()), false);

        // 전체 영웅 리스트
        List<fcCharacterObjectData> heroList = new List<fcCharacterObjectData>();
        foreach (fcServerCharacterObject item in m_GameDB.m_HavePlayerCharacterList.Values)
        {
            heroList.Add(item.p_CharacterData);
        }
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_GetHeroListAck(heroList.ToArray()), false);

        // 영웅 덱
        ulong[] deckList = new ulong[5];
        for (int i = 0; i < 5; i++)
        {
            ulong iUid = 0;
            fcCharacterObject pObject = m_GameDB.m_Team.m_CharacterObjectList[i];
            if (pObject != null)
            {
                iUid = pObject.p_iUid;
            }
            deckList[i] = iUid;
        }
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_GetHeroDeckAck(deckList, 0), false);
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_GetHeroDeckAck(deckList, 99), false);

        // 아이템 리스트
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_GetItemListAck(fcGameServer.Instance.m_GameDB.m_HaveItemList), false);
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_GetPlayerBattleRecordAck(m_GameDB.m_BattleClearInfo.Copy()), false);
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_PlayerInfoFinishAck(), false);
    }

    // 오프라인 플레이용
    #region Send Net Function
    public void Offline_RegNickName(string strNickName)
    {
        m_GameDB.m_strNickName = strNickName;
        m_GameDB.SaveDB();
    }

    public void Offline_SendNet_PlayerInfoAck(int iResult = 0)
    {
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_PlayerBasicInfoAck(iResult, m_GameDB.m_strNickName, m_GameDB.m_iTutorialLevel), false);
        // Login data is queued only after the basic info ack, and only when iResult is 0.
        if (iResult == 0)
        {
            _SendLoginInfo();
        }
    }

    public void Offline_StartBattleReq(int iPlanet, int iMission)
    {
        fcDataInfoPlanet dataPlanet = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(iPlanet, fcE_DATAINFO_TYPE.Planet);
        // Dungeon planets ignore the requested mission and start at the one after the last cleared
        // dungeon. For example, m_iClearDungeon 4 gives mission 5.
        if (dataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Dungeon)
        {
            iMission = m_GameDB.m_BattleClearInfo.m_iClearDungeon + 1;
        }
        // Any existing battle room is replaced without being detached from the team first.
        _BattleRoom = new fcServerBattleRoom(m_GameDB, dataPlanet, iMission);
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_StartBattleAck(iPlanet, iMission, 0, 0), false);

        m_GameDB.SaveDB();
    }

    /// <summary>
    /// Saves the nickname for offline play and updates the player info and the info UI directly,
    /// without queuing an ack.
    /// </summary>
    public void Offlie_SendNet_Reset_NickNameAck(string strNickName)
    {
        Offline_RegNickName(strNickName);

        fcPlayerInfo.Instance.m_strNickName = strNickName;
        fcUIManager.m_InfoUI.SetLevelNickName(fcPlayerInfo.Instance.p_iPlayerLevel, fcPlayerInfo.Instance.m_strNickName);
    }

    /// <summary>
    /// Expects at least five uids, and a uid of 0 or an unknown uid leaves that slot null. The deck
    /// is then read back from the team, so the acks show what the team actually holds after
    /// SetCharacter.
    /// </summary>
    public void Offline_Packet_SetHeroDeckReq(ulong[] deckList)
    {
        m_GameDB.m_Team.ResetCharacter();
        for (int i = 0; i < 5; ++i)
        {
            fcServerCharacterObject pHero = null;
            if (deckList[i] > 0)
            {
                pHero = m_GameDB.FindHaveHero(deckList[i]);
            }
            m_GameDB.m_Team.SetCharacter(i, (pHero != null ? pHero : null));
        }
        ulong[] newdecklist = m_GameDB.m_Team.GetHeroUidList();
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_GetHeroDeckAck(newdecklist, 0), false);
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_GetHeroDeckAck(newdecklist, 99), false);
    }
    #endregion
}
