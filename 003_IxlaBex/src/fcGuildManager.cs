/*
 * Keeps the client-side guild state: the player's guild info and grade, a paged list of browsed
 * guilds, member, visited-guild member and join-request lists, guild buffs, a guild ranking table,
 * and per-planet guild raid status, rank and buff records. Each displayed list is paired with a
 * dictionary keyed by account number, so every Add rejects duplicates and every Remove must update
 * both. Raid dictionaries are keyed by the planet key that fcDataManager.GetDataInfoPlanetKey
 * builds from a planet index and grade, and UpdateRaidInfo posts chat notices when a planet's raid
 * state changes. Reset clears guild, list and ranking data, but the three raid dictionaries are
 * cleared only by their own reset methods.
 */
using System;
using System.Collections.Generic;
using IxlaBex;
using UnityEngine;

public class fcGuildManager : fcSingleton<fcGuildManager>
{
    public ulong _ulGuildNo = 0;
    public long m_VisitGuildNo = 0;
    public int m_iMyGrade;
    // m_iMyGrade values (fcE_GUILD_MEMBER_GRADE): r4 staff, r5 master
    public enum EGuildGrade
    {
        EGUILD_GRADE_r4 = (int)fcE_GUILD_MEMBER_GRADE.Staff,
        EGUILD_GRADE_r5 = (int)fcE_GUILD_MEMBER_GRADE.Master,
    }

    public bool _bMyGuildInfo = false;
    public bool _JoinGuild = false;
    public bool m_bGuildChat = false;
    public bool m_IsInGuildChannel = false;

    public int m_iTotalGuildCount = 0;
    /// <summary>
    /// Current page of the browsed guild list. NextGuildList and PrevGuildList move it, and every
    /// list accessor reads only the page it points to.
    /// </summary>
    private int _iGuildListIndex = 0;

    public int m_ResultGuildPoint = 0;

    /// <summary>
    /// Planet key kept for the guild raid. UpdateRaidInfo and Update set it back to 0 when that
    /// planet's raid ends or its end time passes.
    /// </summary>
    public int m_GuildRaidPlanet = 0;

    public DateTime m_GuildRaidCoolTime;

    public fcGuildInfo _cGuildInfo = new fcGuildInfo();
    public fcGuildInfo m_cVisitGuildInfo = new fcGuildInfo();

    public fcRequestGuildInfo m_cRequestGuildInfo = new fcRequestGuildInfo();

    public int m_PrevUI = -1;

    public string[] m_strGuildTags = new string[5];

    // key, 보여줄 리스트
    private Dictionary<int, List<fcUIM_Guild_GuildInfoData>> _mapHasGuildList = new Dictionary<int, List<fcUIM_Guild_GuildInfoData>>();
    /// <summary>
    /// Member rows in display order. _mapHasGuildMember holds the same objects by account number,
    /// and the Add, Remove and Reset methods keep the two in step.
    /// </summary>
    private List<fcUIM_Guild_GuildMemberData> _listGuildMember = new List<fcUIM_Guild_GuildMemberData>();
    private Dictionary<ulong, fcUIM_Guild_GuildMemberData> _mapHasGuildMember = new Dictionary<ulong, fcUIM_Guild_GuildMemberData>();
    private List<fcUIM_Guild_GuildMemberData> _listVisitGuildMember = new List<fcUIM_Guild_GuildMemberData>();
    private Dictionary<ulong, fcUIM_Guild_GuildMemberData> _mapHasVisitGuildMember = new Dictionary<ulong, fcUIM_Guild_GuildMemberData>();
    private List<fcUIM_Guild_RequestData> _listGuildRequest = new List<fcUIM_Guild_RequestData>();
    private Dictionary<ulong, fcUIM_Guild_RequestData> _mapHasGuildRequest = new Dictionary<ulong, fcUIM_Guild_RequestData>();
    private Dictionary<int, fcUIM_Guild_BuffList> _mapHasGuildBuff = new Dictionary<int, fcUIM_Guild_BuffList>();
    private Dictionary<ulong, fcUIM_RankingData> _mapHasGuildRanking = new Dictionary<ulong, fcUIM_RankingData>();

    private Dictionary<int, fcGuildRaidInfo> _mapRaidInfo = new Dictionary<int, fcGuildRaidInfo>();
    private Dictionary<int, fcGuildRaidRankInfo> _mapRaidRankInfo = new Dictionary<int, fcGuildRaidRankInfo>();
    private Dictionary<int, fcGuildRaidBuffInfo> _mapRaidBuffInfo = new Dictionary<int, fcGuildRaidBuffInfo>();

    public int p_iGuildListIndex
    {
        get { return _iGuildListIndex; }
    }

    public fcGuildManager()
    {

    }

    /// <summary>
    /// Clears the notice and introduction, every guild list page, the member, visit member,
    /// request, buff and ranking collections, and the guild and chat flags. m_iMyGrade,
    /// m_cVisitGuildInfo and the raid dictionaries keep their values.
    /// </summary>
    public void Reset()
    {
        _cGuildInfo._strNotice = string.Empty;
        _cGuildInfo._strIntroduction = string.Empty;
        _cGuildInfo.m_iShowNotice = 0;
        GuildListRest();
        GuildMemberReset();
        VisitGuildMemberReset();
        GuildRequestReset();
        BuffListReset();
        GuildRankingListReset();

        _ulGuildNo = 0;
        _JoinGuild = false;
        _bMyGuildInfo = false;
        m_VisitGuildNo = 0;
        m_cRequestGuildInfo._ulNo = 0;
        m_bGuildChat = false;
        m_IsInGuildChannel = false;
        m_ResultGuildPoint = 0;
        m_GuildRaidPlanet = 0;

        // The bound of 5 matches the size given to m_strGuildTags.
        for (int i = 0; i < 5; ++i)
        {
            fcGuildManager.Instance.m_strGuildTags[i] = string.Empty;
        }
    }

    /// <summary>
    /// Appends to the page at the current index and creates that page's list on first use, so
    /// entries added after NextGuildList go under the new index.
    /// </summary>
    public void AddGuildListData(fcUIM_Guild_GuildInfoData data)
    {
        if (_mapHasGuildList.ContainsKey(_iGuildListIndex) == false)
        {
            List<fcUIM_Guild_GuildInfoData> emptyList = new List<fcUIM_Guild_GuildInfoData>();
            _mapHasGuildList.Add(_iGuildListIndex, emptyList);
        }

        _mapHasGuildList[_iGuildListIndex].Add(data);
    }

    /// <summary>
    /// Drops every page and returns to page 0. GuildListClear, by contrast, removes only the
    /// current page.
    /// </summary>
    public void GuildListRest()
    {
        _mapHasGuildList.Clear();
        _iGuildListIndex = 0;
    }

    public void GuildListClear()
    {
        if (true == _mapHasGuildList.ContainsKey(_iGuildListIndex))
        {
            _mapHasGuildList.Remove(_iGuildListIndex);
        }
    }

    public int GuildListCount()
    {
        if (false == _mapHasGuildList.ContainsKey(_iGuildListIndex))
        {
            return 0;
        }

        return _mapHasGuildList[_iGuildListIndex].Count;
    }

    /// <summary>
    /// Returns null rather than an empty array when the current page has no entries, so callers
    /// must test for null.
    /// </summary>
    public fcUIM_Guild_GuildInfoData[] GetGuildListInfo()
    {
        if (false == _mapHasGuildList.ContainsKey(_iGuildListIndex))
        {
            return null;
        }

        return _mapHasGuildList[_iGuildListIndex].ToArray();
    }

    /// <summary>
    /// Moving to a page that was never filled makes GuildListCount return 0 and GetGuildListInfo
    /// return null.
    /// </summary>
    public void NextGuildList()
    {
        ++_iGuildListIndex;
    }

    public void PrevGuildList()
    {
        --_iGuildListIndex;
    }

    /// <summary>
    /// A member whose account number is already stored is ignored, so a repeated entry adds no
    /// second row.
    /// </summary>
    public void AddGuildMemberData(fcUIM_Guild_GuildMemberData data)
    {
        if (_mapHasGuildMember.ContainsKey(data._ulAccountNo))
            return;

        _listGuildMember.Add(data);
        _mapHasGuildMember.Add(data._ulAccountNo, data);
    }

    /// <summary>
    /// Returns null for an unknown account number.
    /// </summary>
    public fcUIM_Guild_GuildMemberData GetGuildMemberData(ulong ulNo)
    {
        if (!_mapHasGuildMember.ContainsKey(ulNo))
        {
            return null;
        }

        fcUIM_Guild_GuildMemberData NewGuildMember = null;;

        _mapHasGuildMember.TryGetValue(ulNo, out NewGuildMember);

        return NewGuildMember;

    }

    public int GetGuildMemberCount()
    {
        return _mapHasGuildMember.Count;
    }

    /// <summary>
    /// Removes the row from the list first, then from the dictionary. An unknown account number
    /// changes nothing.
    /// </summary>
    public void RemoveGuildMemberData(ulong ulNo)
    {
        if (_mapHasGuildMember.ContainsKey(ulNo) == false)
        {
            return;
        }

        _RemoveGuildMemberData(ulNo);
        _mapHasGuildMember.Remove(ulNo);
    }

    /// <summary>
    /// Removing inside the foreach works only because the loop breaks at once, before the
    /// enumerator advances again.
    /// </summary>
    private void _RemoveGuildMemberData(ulong ulRemoveNo)
    {
        foreach (fcUIM_Guild_GuildMemberData member in _listGuildMember)
        {
            if (member._ulAccountNo == ulRemoveNo)
            {
                _listGuildMember.Remove(member);
                break;
            }
        }
    }

    public void GuildMemberReset()
    {
        _mapHasGuildMember.Clear();
        _listGuildMember.Clear();
    }

    /// <summary>
    /// ToArray gives a new array, but its elements are the same member objects the manager holds.
    /// </summary>
    public fcUIM_Guild_GuildMemberData[] GetGuildMember()
    {
        return _listGuildMember.ToArray();
    }

    public void AddVisitGuildMemberData(fcUIM_Guild_GuildMemberData data)
    {
        if (_mapHasVisitGuildMember.ContainsKey(data._ulAccountNo))
            return;

        _listVisitGuildMember.Add(data);
        _mapHasVisitGuildMember.Add(data._ulAccountNo, data);
    }

    public void VisitGuildMemberReset()
    {
        _mapHasVisitGuildMember.Clear();
        _listVisitGuildMember.Clear();
    }

    public fcUIM_Guild_GuildMemberData[] GetVisitGuildMember()
    {
        return _listVisitGuildMember.ToArray();
    }

    public void AddGuildRequestData(fcUIM_Guild_RequestData data)
    {
        if (_mapHasGuildRequest.ContainsKey(data._ulAccountNo))
            return;

        _listGuildRequest.Add (data);
        _mapHasGuildRequest.Add(data._ulAccountNo, data);
    }

    public void GuildRequestReset()
    {
        _mapHasGuildRequest.Clear();
        _listGuildRequest.Clear();
    }

    public fcUIM_Guild_RequestData[] GetGuildRequest()
    {
        return _listGuildRequest.ToArray();
    }

    /// <summary>
    /// Takes the account number and tolerates an account that is missing from either collection.
    /// </summary>
    public void RemoveRequestData(ulong ulRemoveNo)
    {
        _RemoveRequestData(ulRemoveNo);

        if( _mapHasGuildRequest.ContainsKey(ulRemoveNo))
        {
            _mapHasGuildRequest.Remove(ulRemoveNo);
        }
	}

	private void _RemoveRequestData(ulong ulRemoveNo)
	{
		foreach (fcUIM_Guild_RequestData data in _listGuildRequest)
		{
			if (data._ulAccountNo == ulRemoveNo)
			{
				_listGuildRequest.Remove(data);
				break;
			}
		}
	}

    /// <summary>
    /// Removes the first request whose name matches, from the list and then from the dictionary.
    /// The dictionary entry is removed during enumeration, which the break right after makes valid.
    /// </summary>
    public void RemoveRequestData(string strName)
    {
        _RemoveRequestData(strName);

        foreach(KeyValuePair<ulong, fcUIM_Guild_RequestData> Pair in _mapHasGuildRequest)
        {
            if( Pair.Value._strName == strName)
            {
                _mapHasGuildRequest.Remove(Pair.Value._ulAccountNo);
                break;
            }
        }

    }

    private void _RemoveRequestData(string strName)
    {
        foreach (fcUIM_Guild_RequestData data in _listGuildRequest)
        {
            if (data._strName == strName)
            {
                _listGuildRequest.Remove(data);
                break;
            }
        }
    }

    /// <summary>
    /// An existing key keeps its first value. UpdateBuff is the way to replace it.
    /// </summary>
    public void AddGuildBuff(fcUIM_Guild_BuffList data)
    {
        if (_mapHasGuildBuff.ContainsKey(data.m_iBuffKey) == true)
        {
            return;
        }

        _mapHasGuildBuff.Add(data.m_iBuffKey, data);
    }

    public fcUIM_Guild_BuffList GetBuffData(int key)
    {
        fcUIM_Guild_BuffList data;

        if (_mapHasGuildBuff.TryGetValue(key, out data))
        {
            return data;
        }

        return null;
    }

    /// <summary>
    /// Replaces only a buff whose key is already stored. A buff with an unknown key is dropped, not
    /// added.
    /// </summary>
    public void UpdateBuff(fcUIM_Guild_BuffList buff)
    {
        fcUIM_Guild_BuffList Old;

        _mapHasGuildBuff.TryGetValue(buff.m_iBuffKey, out Old);

        if (Old == null)
        {
            return;
        }

        _mapHasGuildBuff[buff.m_iBuffKey] = buff;
    }

    /// <summary>
    /// Returns the live dictionary, so callers see later Add, Update and Reset calls, and any
    /// change they make affects the manager.
    /// </summary>
    public Dictionary<int, fcUIM_Guild_BuffList> GetBuffList()
    {
        return _mapHasGuildBuff;
    }

    public void BuffListReset()
    {
        _mapHasGuildBuff.Clear();
    }

    /// <summary>
    /// Sorts with MemberSort and then writes 1-based positions into _Number. The player's own row,
    /// matched by nickname, comes first and gets 1.
    /// </summary>
    public void MemberListSort()
    {
        _listGuildMember.Sort((fcUIM_Guild_GuildMemberData x, fcUIM_Guild_GuildMemberData y) =>
        {
            return this.MemberSort(x, y);
        }
        );

        int i = (int)1;

        foreach (fcUIM_Guild_GuildMemberData data in _listGuildMember)
        {
            data._Number = i;
            i++;
        }
    }

    /// <summary>
    /// Uses the same ordering and numbering as MemberListSort, applied to the visited guild's
    /// members.
    /// </summary>
    public void VisitMemberListSort()
    {
        _listVisitGuildMember.Sort((fcUIM_Guild_GuildMemberData x, fcUIM_Guild_GuildMemberData y) =>
        {
            return this.MemberSort(x, y);
        }
        );

        int i = (int)1;

        foreach (fcUIM_Guild_GuildMemberData data in _listVisitGuildMember)
        {
            data._Number = i;
            i++;
        }
    }

    /// <summary>
    /// Assigns the rank on insertion. The rank starts at Count+1 and takes the rank of the first
    /// stored entry, in enumeration order, that has the same level and a point total not above the
    /// new one. Example: stored A (level 5, 100 points, rank 1) and B (level 5, 80 points, rank 2);
    /// a new level-5 guild with 90 points starts at 3, skips A since 100 &gt; 90, matches B and
    /// gets rank 2. Stored entries keep their ranks, and a repeated guild number is ignored.
    /// </summary>
    public void AddGuildRankingData(IxlaBex.GuildRankingInfo data)
    {
        if (_mapHasGuildRanking.ContainsKey((ulong)data.guild_no))
            return;

        fcUIM_RankingData NewData = new fcUIM_RankingData();
        int PayerRanking = _mapHasGuildRanking.Count + 1;

        foreach(KeyValuePair<ulong, fcUIM_RankingData> pair in _mapHasGuildRanking)
        {
            if( pair.Value.m_iLevel == data.guild_level && pair.Value.m_iGuildPoit <= data.guild_point)
            {
                PayerRanking = pair.Value.m_iGuildRanking;
                break;
            }
        }

        NewData.m_eRankingType = fcE_RANKINGTYPE.Guild_Level;
        NewData.m_iRanking = PayerRanking;
        NewData.m_iLevel = data.guild_level;
        NewData.m_strGuildName = fcNetManager.ConvertString(data.guild_name);
        NewData.m_ulGuildNo = (ulong)data.guild_no;
        NewData.m_iGuildParticipant = data.member_count;
        NewData.m_iGuildPoit = data.guild_point;
        NewData.m_iGuildRanking = NewData.m_iRanking;
        NewData.m_iGuildLevel = data.guild_level;

        _mapHasGuildRanking.Add((ulong)data.guild_no, NewData);
    }

    public void GuildRankingListReset()
    {
        _mapHasGuildRanking.Clear();
    }

    public void GuildRaidInfoReset()
    {
        _mapRaidInfo.Clear();
    }

    public void GuildRaidBuffInfoReset()
    {
        _mapRaidBuffInfo.Clear();
    }

    public void GuildRaidRankInfoReset()
    {
        _mapRaidRankInfo.Clear();
    }

    public int GuildRankingCount()
    {
        return _mapHasGuildRanking.Count;
    }

    public Dictionary<ulong, fcUIM_RankingData> GetGuildRankingInfo()
    {
        return _mapHasGuildRanking;
    }

    /// <summary>
    /// Comparator order: the current player's nickname first, then higher _iGrade, then higher
    /// _iLevel. Example: x grade 4 and y grade 5 give 5 - 4 = 1, so x goes after y. Equal grade and
    /// level return 0, and List.Sort does not keep their previous order.
    /// </summary>
    private int MemberSort(fcUIM_Guild_GuildMemberData x, fcUIM_Guild_GuildMemberData y)
    {
        if (y._strName == fcPlayerInfo.Instance.m_strNickName)
            return (x._strName == y._strName) ? (int)0 : (int)1;

        if (x._strName == fcPlayerInfo.Instance.m_strNickName)
            return (int)-1;

        if (x._iGrade != y._iGrade)
        {
            return (int)(y._iGrade - x._iGrade); // 높으면 양수
        }
        else
        {
            return (int)(y._iLevel - x._iLevel); // 높으면 양수
        }
    }

    public void RequestListSort()
    {
        _listGuildRequest.Sort((fcUIM_Guild_RequestData x, fcUIM_Guild_RequestData y) =>
        {
            return this.RequestSort(x, y);
        }
        );
    }

    /// <summary>
    /// Puts higher _iLevel first. For example, x level 30 and y level 20 give -10, so x comes
    /// first.
    /// </summary>
    private int RequestSort(fcUIM_Guild_RequestData x, fcUIM_Guild_RequestData y)
    {
        return (int)(y._iLevel - x._iLevel); // 높으면 양수
    }

    /// <summary>
    /// Matches by display name. A name not in the member list yields Normal.
    /// </summary>
    public fcE_GUILD_MEMBER_GRADE GetMemberGrade(string strName)
    {
        foreach(fcUIM_Guild_GuildMemberData data in _listGuildMember)
        {
            if (data._strName == strName)
            {
                return (fcE_GUILD_MEMBER_GRADE)data._iGrade;
            }
        }

        return fcE_GUILD_MEMBER_GRADE.Normal;
    }

    /// <summary>
    /// Adds Point to the guild total and to the current player's own member row only. Other
    /// members' points are untouched.
    /// </summary>
    public void UpdateGuildPoint(int Point)
    {
        _cGuildInfo.m_iPoint += Point;

        foreach(fcUIM_Guild_GuildMemberData data in _listGuildMember)
        {
            if( data._ulAccountNo != fcPlayerInfo.Instance.p_iUserAccountNumber)
            {
                continue;
            }

            data.m_iPoint += Point;

            break;
        }
    }

    /// <summary>
    /// Also copies the new grade into m_iMyGrade when the account is the player's own.
    /// </summary>
    public void ChangeMemberGrade(ulong AccountNo, int Grade)
    {
        foreach(fcUIM_Guild_GuildMemberData data in this._listGuildMember)
        {
            if( data._ulAccountNo != AccountNo)
            {
                continue;
            }

            data._iGrade = Grade;

            if( fcPlayerInfo.Instance.p_iUserAccountNumber == AccountNo)
            {
                m_iMyGrade = Grade;
            }

            break;
        }
    }

    /// <summary>
    /// Counts Staff grade only, so the Master is not included.
    /// </summary>
    public int GetStaffCount()
    {
        int Count = 0;

        foreach( fcUIM_Guild_GuildMemberData data in this._listGuildMember )
        {
            if (data._iGrade == (int)fcE_GUILD_MEMBER_GRADE.Staff)
                ++Count;

        }

        return Count;
    }

    /// <summary>
    /// Inserts or overwrites by planet key and posts no notice. UpdateRaidInfo is the path that
    /// compares states.
    /// </summary>
    public void AddRaidInfo(fcGuildRaidInfo data)
    {
        int Key = fcDataManager.Instance.GetDataInfoPlanetKey(data.m_iPlanet_Index, (fcE_MISSION_GRADE_TYPE)(data.m_iPlanet_Grade));

        if (_mapRaidInfo.ContainsKey(Key))
        {
            _mapRaidInfo[Key] = data;
            return;
        }

        _mapRaidInfo.Add(Key, data);
    }

    /// <summary>
    /// For a known planet, compares the stored state with the incoming one. RUN to END posts
    /// "Guild_Raid_End" with {guildname} and {planet} filled in, and WAIT to RUN posts
    /// "Guild_Raid_Start" with {planet}. It then stores the new record. An unknown planet is simply
    /// added with no notice.
    /// </summary>
    public void UpdateRaidInfo(fcGuildRaidInfo data)
    {
        int Key = fcDataManager.Instance.GetDataInfoPlanetKey(data.m_iPlanet_Index, (fcE_MISSION_GRADE_TYPE)(data.m_iPlanet_Grade));

        if (_mapRaidInfo.ContainsKey(Key))
        {
            // The planet data is read before the state checks because both notices need its
            // display name.
            fcDataInfoPlanet PlanetInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(Key, fcE_DATAINFO_TYPE.Planet);

            if (_mapRaidInfo[Key].m_eState == fcE_GUILD_RAID_STATE.GRS_RUN && data.m_eState == fcE_GUILD_RAID_STATE.GRS_END)
            {
                string EndRaidMent = fcGameText.Instance.GetText("Guild_Raid_End");

                EndRaidMent = EndRaidMent.Replace("{guildname}", data.m_strGuildName);
                EndRaidMent = EndRaidMent.Replace("{planet}", PlanetInfo.m_strName);

                fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.GUILD_RAID, EndRaidMent, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
            }
            else if (_mapRaidInfo[Key].m_eState == fcE_GUILD_RAID_STATE.GRS_WAIT && data.m_eState == fcE_GUILD_RAID_STATE.GRS_RUN)
            {
                string StartRaidMent = fcGameText.Instance.GetText("Guild_Raid_Start");

                StartRaidMent = StartRaidMent.Replace("{planet}", PlanetInfo.m_strName);

                fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.GUILD_RAID, StartRaidMent, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
            }

            // The new record is stored only after the comparison, because the comparison needs the
            // previous state.
            _mapRaidInfo[Key] = data;
        }
        else
        {
            AddRaidInfo(data);
        }

        // Runs after storing, for both new and known planets, so an ended raid on
        // m_GuildRaidPlanet always clears it.
        if (data.m_eState == fcE_GUILD_RAID_STATE.GRS_END && Key == fcGuildManager.Instance.m_GuildRaidPlanet)
        {
            fcGuildManager.Instance.m_GuildRaidPlanet = 0;
        }
    }

    public fcGuildRaidInfo GetRaidInfo(int key)
    {
        fcGuildRaidInfo data = null;
        _mapRaidInfo.TryGetValue(key, out data);
        return data;
    }

    /// <summary>
    /// Add and UpdateGuildRaidRankInfo call each other only from the branch where the other takes
    /// its direct path. Either one therefore inserts or replaces without looping.
    /// </summary>
    public void AddGuildRaidRankInfo(fcGuildRaidRankInfo data)
    {
        int Key = fcDataManager.Instance.GetDataInfoPlanetKey(data.m_iPlanet_Index, (fcE_MISSION_GRADE_TYPE)(data.m_iPlanet_Grade));

        if (_mapRaidRankInfo.ContainsKey(Key))
        {
            UpdateGuildRaidRankInfo(data);
            return;
        }

        _mapRaidRankInfo.Add(Key, data);
    }

    public void UpdateGuildRaidRankInfo(fcGuildRaidRankInfo data)
    {
        int Key = fcDataManager.Instance.GetDataInfoPlanetKey(data.m_iPlanet_Index, (fcE_MISSION_GRADE_TYPE)(data.m_iPlanet_Grade));

        if (_mapRaidRankInfo.ContainsKey(Key))
        {
            _mapRaidRankInfo[Key] = data;
            return;
        }

        AddGuildRaidRankInfo(data);

    }

    public fcGuildRaidRankInfo GetGuildRaidRankInfo(int key)
    {
        fcGuildRaidRankInfo data = null;
        _mapRaidRankInfo.TryGetValue(key, out data);
        return data;
    }

    public void SetGuildRaidBuffInfo(fcGuildRaidBuffInfo data)
    {
        int Key = fcDataManager.Instance.GetDataInfoPlanetKey(data._iPlanet, (fcE_MISSION_GRADE_TYPE)(data._iPlanetGrade));

        if (_mapRaidBuffInfo.ContainsKey(Key))
        {
            _mapRaidBuffInfo[Key] = data;
        }
        else
        {
            _mapRaidBuffInfo.Add(Key, data);
        }
    }

    /// <summary>
    /// When the stored season differs, stores the new number and zeroes the buff step and buy
    /// count. Each array holds one slot, hence the loop bound of 1. An unknown key changes nothing.
    /// </summary>
    public void SetUpdateGuildRaidBuffInfoSeason(int key, int seasonNo)
    {
        fcGuildRaidBuffInfo data = null;

        if (_mapRaidBuffInfo.TryGetValue(key, out data))
        {
            if (data._iSeaonNo != seasonNo)
            {
                data._iSeaonNo = seasonNo;

                for (int i = 0; i < 1; ++i)
                {
                    data._uGuildRaidBuffSteps[i] = 0;
                    data._uGuildRaidBuffBuyCounts[i] = 0;
                }
            }
        }
        else
        {
            return;
        }
    }

    public fcGuildRaidBuffInfo GetGuildRaidBuffInfo(int key)
    {
        fcGuildRaidBuffInfo data = null;
        _mapRaidBuffInfo.TryGetValue(key, out data);
        return data;
    }
    /// 길드 레이드 관련

    public void Update()
    {
        // Does nothing unless guild raid content is unlocked for the player and the loaded scene
        // is Guild or Lobby.
        if (!fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_GuildRaid)
        {
            return;
        }

        if (Application.loadedLevel != (int)fcE_SCENE.Guild && Application.loadedLevel != (int)fcE_SCENE.Lobby)
        {
            return;
        }

        // Scans grades 0 to 11 and planet indices 1 to 10, 120 keys in all. Only GRS_END records
        // change: once m_dtEndRemain has passed, they go back to WAIT with no guild number.
        for (int i = 0; i < 12; ++i)
        {
            for (int j = 1; j < 11; ++j)
            {
                int iPlanetKey = fcDataManager.Instance.GetDataInfoPlanetKey(j, (fcE_MISSION_GRADE_TYPE)i);

                fcGuildRaidInfo Info = fcGuildManager.Instance.GetRaidInfo(iPlanetKey);

                if (Info == null)
                {
                    continue;
                }

                switch (Info.m_eState)
                {
                    case fcE_GUILD_RAID_STATE.GRS_WAIT:
                        {
                        }
                        break;
                    case fcE_GUILD_RAID_STATE.GRS_RUN:
                        {
                        }
                        break;
                    case fcE_GUILD_RAID_STATE.GRS_END:
                        {
                            if (Info.m_dtEndRemain < DateTime.Now)
                            {
                                Info.m_eState = fcE_GUILD_RAID_STATE.GRS_WAIT;
                                Info.m_ulGuildNo = 0;
                                // Info is the very object stored under this key, so UpdateRaidInfo
                                // sees WAIT on both sides and posts no notice. UpdateRaidInfo
                                // clears m_GuildRaidPlanet only for an END state, hence the check
                                // that follows.
                                fcGuildManager.Instance.UpdateRaidInfo(Info);
                                if (iPlanetKey == m_GuildRaidPlanet)
                                    m_GuildRaidPlanet = 0;
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the first planet key, in grade-then-index order, whose raid is in GRS_END and names
    /// GuildNo as its guild, or 0 when no key matches.
    /// </summary>
    public int IsGuardian(long GuildNo)
    {
        for (int i = 0; i < 12; ++i)
        {
            for (int j = 1; j < 11; ++j)
            {
                int iPlanetKey = fcDataManager.Instance.GetDataInfoPlanetKey(j, (fcE_MISSION_GRADE_TYPE)i);

                fcGuildRaidInfo Info = fcGuildManager.Instance.GetRaidInfo(iPlanetKey);

                if (Info == null)
                {
                    continue;
                }

                if (Info.m_eState == fcE_GUILD_RAID_STATE.GRS_END &&
                    (long)(Info.m_ulGuildNo) == GuildNo)
                {
                    return iPlanetKey;
                }
            }
        }

        return 0;
    }
}
