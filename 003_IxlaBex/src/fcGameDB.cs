/*
 * Keeps the locally stored player profile used in offline play: base stats, nickname, tutorial
 * level, owned heroes and items keyed by uid, the five-slot team and clear progress. Init_FromData
 * seeds values from the data tables. SaveDB writes everything as XML under
 * Application.persistentDataPath, and LoadDB reads it back by first rebuilding the table defaults
 * and then overlaying the saved values. Heroes can be found by uid through the dictionary or by
 * character key through a linear scan. New items take their uid from the running m_iItemIndex
 * counter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

public class fcGameDB
{
    private const string GAME_DB_FILE_NAME = "GameDB.cfg";

    public fcPlayerBaseData         m_PlayerBaseData = new fcPlayerBaseData();
    public string                   m_strNickName = string.Empty;
    public int                      m_iTutorialLevel;
    /// <summary>
    /// This is the next item uid. Every created item takes the current value and increments it, so
    /// uids stay unique as long as the counter is not reset while items are held.
    /// </summary>
    public ulong                    m_iItemIndex;
    public fcServerTeam             m_Team = new fcServerTeam(0);
    /// <summary>
    /// Owned heroes are keyed by uid, and default heroes get uids 1, 2, 3 and so on in data table
    /// order.
    /// </summary>
    public Dictionary<ulong,fcServerCharacterObject>    m_HavePlayerCharacterList = new Dictionary<ulong, fcServerCharacterObject>();
    public Dictionary<ulong, fcItemObject>              m_HaveItemList = new Dictionary<ulong, fcItemObject>();
    public fcBattleClearInfo                            m_BattleClearInfo = new fcBattleClearInfo();

    public fcGameDB() {}

    /// <summary>
    /// Sets level to 1 and exp and honor to 0, and takes gold, reward carat and max exp from the
    /// data tables. With bDefault false, only these stats are reset and the hero, team and item
    /// collections are left as they are. LoadDB relies on that before it fills them itself.
    /// </summary>
    public void Init_FromData(bool bDefault = true)
    {
        m_PlayerBaseData.m_iLevel = 1;
        m_PlayerBaseData.m_iExp = 0;
        m_PlayerBaseData.m_iGold = fcDataManager.Instance.m_OtherData.m_iStartGold;
        m_PlayerBaseData.m_iCarat_Reward = fcDataManager.Instance.m_OtherData.m_iStartCarat;
        m_PlayerBaseData.m_iHonor = 0;
        m_PlayerBaseData.m_iMaxExp = fcDataManager.Instance.GetPlayerMaxExp(1);
        if (bDefault)
        {
            _SetDefaultCharacter();
            _SetDefaultTeam();
            _SetDefaultItem();
        }
    }

    /// <summary>
    /// Empties only the hero and item collections. Base stats, team, nickname and the item uid
    /// counter keep their values.
    /// </summary>
    public void Clear()
    {
        m_HavePlayerCharacterList.Clear();
        m_HaveItemList.Clear();
    }

    /// <summary>
    /// Adds one hero at level 1 for each character table entry flagged m_bStartPlayer, with uids
    /// starting from 1. Dictionary.Add throws if a uid is already present, so the hero list must
    /// not already hold those uids.
    /// </summary>
    private void _SetDefaultCharacter()
    {
        ulong uid = 1;
        // 테이블 기본 영웅들
        foreach (fcDataInfoBase item in fcDataManager.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.Character].Values)
        {
            fcDataInfoCharacter data = (fcDataInfoCharacter)item;
            // 서버에서 받는 영웅 리스트 중에 시작하는 영웅만
            if (data.m_bStartPlayer)
            {
                fcServerCharacterObject newObj = new fcServerCharacterObject(data, uid, 1, fcE_HERO_STATE.None, 0, 0);
                if (newObj != null)
                {
                    m_HavePlayerCharacterList.Add(uid, newObj);
                    ++uid;
                }
            }
        }
    }

    /// <summary>
    /// Puts the first owned hero whose key matches the configured start hero key into the
    /// configured start deck slot. If no hero matches, the team is left unchanged. In both cases,
    /// all clear progress is reset to zero on normal grade.
    /// </summary>
    private void _SetDefaultTeam()
    {
        foreach (fcServerCharacterObject item in m_HavePlayerCharacterList.Values)
        {
            if (item.p_iCharacterKey == fcDataManager.Instance.m_OtherData.m_iStartHeroKey)
            {
                m_Team.SetCharacter(fcDataManager.Instance.m_OtherData.m_iStartDeckIndex, item);
                break;
            }
        }
        m_BattleClearInfo.p_iClearPlanet = 0;
        m_BattleClearInfo.p_iClearMission = 0;
        m_BattleClearInfo.m_iClearDungeon = 0;
        m_BattleClearInfo.p_eClearPlanetGrade = fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL;
    }

    /// <summary>
    /// Creates items in item table order until 31 exist. The count check runs after each add, so
    /// when iCheck reaches 30 the 31st item is added before the loop breaks.
    /// </summary>
    private void _SetDefaultItem()
    {
        int iCheck = 0;
        foreach (fcDataInfoBase item in fcDataManager.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.Item].Values)
        {
            fcDataInfoItem data = (fcDataInfoItem)item;
            fcItemObject newObj = new fcItemObject(m_iItemIndex++, data.m_iKey, false);
            m_HaveItemList.Add(newObj.p_ID, newObj);
            if (iCheck >= 30)
                break;
            ++iCheck;
        }
    }

    private string _GetGameDBFileName()
    {
        // 게임DB file 경로 구하기
        string strFileName = string.Empty;
        strFileName = Application.persistentDataPath +"/"+ GAME_DB_FILE_NAME;
        return strFileName;
    }

    /// <summary>
    /// Writes nothing unless offline play is on. Each hero is stored as key, level and exp rather
    /// than uid. Each of the five deck slots is stored as its hero key, with "0" for an empty slot,
    /// and LoadDB matches both back by key.
    /// </summary>
    public void SaveDB()
    {
        if (!fcGameServer.Instance.m_bOfflinePlay)
        {
            return;
        }

        string strFileName = _GetGameDBFileName();

        fcXml        xml        = new fcXml();
        fcXmlNode    root       = xml.CreateRootNode("DB");

        fcXmlNode    node       = root.AddNodeAttribute("Player", "NickName", m_strNickName);
        root.AddNodeAttribute("PlayerLevel", "value", m_PlayerBaseData.m_iLevel.ToString());
        root.AddNodeAttribute("PlayerExp",   "value", m_PlayerBaseData.m_iExp.ToString());

        // 캐릭터
        node = root.AddNode("CharacterList");
        foreach (fcServerCharacterObject item in m_HavePlayerCharacterList.Values)
        {
            fcXmlNode list = node.AddNode("Info");
            list.AddAttribute("Key", item.p_iCharacterKey.ToString());
            list.AddAttribute("Level", item.p_iLevel.ToString());
            list.AddAttribute("Exp", item.p_iExp.ToString());
        }

        node = root.AddNode("decList");
        for (int i = 0; i < 5; ++i)
        {
            fcServerCharacterObject c = m_Team.m_CharacterObjectList[i];
            fcXmlNode list = node.AddNode("Info");
            list.AddAttribute("Index", i.ToString());
            list.AddAttribute("Key", (c != null ? c.p_iCharacterKey.ToString() : "0"));
        }

        root.AddNodeAttribute("tutorial", "value", m_iTutorialLevel.ToString());

        root.AddNodeAttribute("ClearPlanet",           "value", m_BattleClearInfo.p_iClearPlanet.ToString());
        root.AddNodeAttribute("ClearMission",          "value", m_BattleClearInfo.p_iClearMission.ToString());
        root.AddNodeAttribute("ClearDungeon",          "value", m_BattleClearInfo.m_iClearDungeon.ToString());
        root.AddNodeAttribute("ClearMissionGrade",     "value", ((int)m_BattleClearInfo.p_eClearPlanetGrade).ToString());

        // 저장
        xml.Save(strFileName);

        fcDebug.Log(" Save DB file : " + strFileName);
    }

    /// <summary>
    /// Any exception, including a missing or malformed file, is caught and logged. Loading then
    /// stops at the failing step, and fields read before it keep their new values. With
    /// bLoadOnlyNickName set, only the nickname is read.
    /// </summary>
    public void LoadDB(bool bLoadOnlyNickName = false)
    {
        string strFileName = _GetGameDBFileName();

        try
        {
            // XML 파일 읽어 들이기
            fcXml xml = new fcXml();
            xml.Load(strFileName);

            // Root node
            fcXmlNode root = xml.GetRootChild("DB");

            // 캐릭터 이름
            root.GetChildAttr("Player", "NickName", ref m_strNickName);
            if (bLoadOnlyNickName)
            {
                return;
            }

            // DB 초기화
            Init_FromData(false);
            // 캐릭터 레벨, 경험치
            root.GetChildAttr("PlayerLevel", "value", ref m_PlayerBaseData.m_iLevel);
            root.GetChildAttr("PlayerExp",   "value", ref m_PlayerBaseData.m_iExp);
            // Max exp is recomputed from the loaded level, replacing the level-1 value set by
            // Init_FromData(false). For example, a saved level 7 gives GetPlayerMaxExp(7).
            m_PlayerBaseData.m_iMaxExp = fcDataManager.Instance.GetPlayerMaxExp(m_PlayerBaseData.m_iLevel);

            // 전체 캐릭터
            fcXmlNode characterList = root.GetChild("CharacterList");
            List<fcXmlNode> childList = characterList.GetChilds("Info");

            // Heroes and items are rebuilt from the tables. Saved entries only set level and exp
            // on heroes that already exist with that key, and a saved key that is not a start hero
            // is ignored.
            _SetDefaultCharacter();
            _SetDefaultItem();
            if ((object)childList != null)
            {
                foreach (fcXmlNode item in childList)
                {
                    int key = 0;
                    int level = 1;
                    int exp = 0;
                    item.GetAttr("Key",   ref key);
                    item.GetAttr("Level", ref level);
                    item.GetAttr("Exp",   ref exp);

                    if (key > 0)
                    {
                        fcDataInfoCharacter data = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(key, fcE_DATAINFO_TYPE.Character);
                        if (data != null)
                        {
                            // 서버에서 받는 영웅 리스트 중에 시작하는 영웅만
                            if (data.m_bStartPlayer)
                            {
                                fcServerCharacterObject obj = FindHaveHeroCharacterData(key);
                                if (obj != null)
                                {
                                    obj.SetLevelAndExp(level, exp);
                                }
                            }
                        }
                    }
                }
            }

            // 캐릭터 덱
            fcXmlNode deckInfo = root.GetChild("decList");
            childList = deckInfo.GetChilds("Info");
            if ((object)childList != null)
            {
                foreach (fcXmlNode item in childList)
                {
                    int key = 0;
                    int iDeckIndex = 0;
                    item.GetAttr("Index", ref iDeckIndex);
                    item.GetAttr("Key", ref key);

                    // Slots are matched by saved hero key. A saved key of 0 finds a hero only if
                    // one has key 0; otherwise SetCharacter receives null and the slot is empty.
                    fcServerCharacterObject obj = FindHaveHeroCharacterData(key);
                    m_Team.SetCharacter(iDeckIndex, obj);
                }
            }
            else
            {
                // The configured default team is used only when the file has no deck entries.
                _SetDefaultTeam();
            }

            root.GetChildAttr("tutorial", "value", ref m_iTutorialLevel);

            {
               int key = 0;

                root.GetChildAttr("ClearPlanet", "value", ref key);
                m_BattleClearInfo.p_iClearPlanet = key;

                root.GetChildAttr("ClearMission", "value", ref key);
                m_BattleClearInfo.p_iClearMission = key;
                
                root.GetChildAttr("ClearDungeon", "value", ref m_BattleClearInfo.m_iClearDungeon);

                key = 0;
                root.GetChildAttr("ClearMissionGrade", "value", ref key);
                m_BattleClearInfo.p_eClearPlanetGrade = (fcE_MISSION_GRADE_TYPE)key;
                // When no current planet is set (-1), it becomes the next planet after the cleared
                // one, or the cleared planet itself when the table gives no positive next key. For
                // example, cleared planet 3 with next key 4 gives 4. The cleared planet is read
                // through fcPlayerInfo.Instance, not from this object.
                if (m_BattleClearInfo.p_iCurPlanet == -1)
                {
                    fcDataInfoPlanet pPlanet = null;
                    pPlanet = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(fcPlayerInfo.Instance.m_BattleClearInfo.p_iClearPlanet, fcE_DATAINFO_TYPE.Planet);
                    if (pPlanet.m_iNextPlanetKey > 0)
                    {
                        m_BattleClearInfo.p_iCurPlanet = pPlanet.m_iNextPlanetKey;
                    }
                    else
                    {
                        m_BattleClearInfo.p_iCurPlanet = fcPlayerInfo.Instance.m_BattleClearInfo.p_iClearPlanet;
                    }
                }
            }
        }
        catch (Exception e)
        {
            fcDebug.Log("Failed to Load DB file : " + strFileName + " ("+e.ToString()+")");
            return;
        }
        fcDebug.Log(" Load DB file : " + strFileName);
    }

    public fcServerCharacterObject FindHaveHero(ulong iUid)
    {
        fcServerCharacterObject pCharacter = null;
        if (m_HavePlayerCharacterList.TryGetValue(iUid, out pCharacter))
        {
            return pCharacter;
        }
        return null;
    }

    public fcItemObject FindHaveItem(ulong iUid)
    {
        fcItemObject pItem = null;
        if (m_HaveItemList.TryGetValue(iUid, out pItem))
        {
            return pItem;
        }
        return null;
    }

    public void RemoveHaveItem(ulong iUid)
    {
        m_HaveItemList.Remove(iUid);
    }

    /// <summary>
    /// Scans all owned heroes and returns the first whose character key matches, in dictionary
    /// enumeration order, or null if none does. Unlike FindHaveHero, this takes time in proportion
    /// to the number of heroes.
    /// </summary>
    public fcServerCharacterObject FindHaveHeroCharacterData(int iKey)
    {
        foreach (fcServerCharacterObject obj in m_HavePlayerCharacterList.Values)
        {
            if (obj.p_iCharacterKey == iKey)
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// Unknown item keys are ignored. A found key gets a new item with the next uid, and an
    /// fcGM_Net_AddItemAck carrying that uid and key is queued on the game message manager.
    /// </summary>
    public void CreateAndAddItem(int iKey)
    {
        fcDataInfoItem dataItem = fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(iKey, fcE_DATAINFO_TYPE.Item);
        if (dataItem != null)
        {
            fcItemObject newItem = new fcItemObject(m_iItemIndex++, dataItem.m_iKey, false);
            m_HaveItemList.Add(newItem.p_ID, newItem);

            fcGameMessageManager.Instance.AddMessage(new fcGM_Net_AddItemAck(newItem.p_ID, newItem.m_DataItem.m_iKey), false);
        }
    }
}
