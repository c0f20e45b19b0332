/*
 * Keeps the local player's friend data: one list per fcE_FRIEND_PART category in an array indexed
 * by the enum, plus an account-number map that mirrors FriendList for fast membership checks. Init
 * must run first, because every list slot is null until then. Recommended names are capped at 30
 * and filtered through m_RemoveRecommendFriendList, which holds names that are not recommended
 * again. Friend lists from an outside source are stored separately and sorted by name, and
 * character objects are cached by uid so that repeat requests reuse them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class fcFriendManager : fcSingleton<fcFriendManager>
{
	private bool _bGetInviteeMessage = false;
	private List<fcUIM_Friend_FriendInfoData>[] _listFriend = new List<fcUIM_Friend_FriendInfoData>[(int)fcE_FRIEND_PART.Count];
	private Dictionary<ulong, fcUIM_Friend_FriendInfoData> _mapHasFriend = new Dictionary<ulong, fcUIM_Friend_FriendInfoData>();
	public Dictionary<ulong, fcCharacterObject> m_HaveHeroList = new Dictionary<ulong, fcCharacterObject>();
	public List<string> m_RemoveRecommendFriendList = new List<string>();
	private Dictionary<string, string> _mapInviteeMessage = new Dictionary<string, string>();
	private List<fcUIM_Friend_FriendInfoData> _listExternAppFriends = new List<fcUIM_Friend_FriendInfoData>();
	private List<fcUIM_Friend_FriendInfoData> _listExternFriends = new List<fcUIM_Friend_FriendInfoData>();

	public string m_strCurVisitBuddyGuildName = string.Empty;
	public int m_iCurVisitBuddyGuildRanking = 0;
	public long m_lCurVisitBuddyGuildNo = 0;

	public bool p_bGetInviteeMessage
	{
		set { this._bGetInviteeMessage = value; }
		get { return this._bGetInviteeMessage; }
	}

	public List<fcUIM_Friend_FriendInfoData> p_listExternAppFriends
	{
		get { return this._listExternAppFriends; }
	}
	public List<fcUIM_Friend_FriendInfoData> p_listExternFriends
	{
		get { return this._listExternFriends; }
	}

	public void Init()
	{
		for(int i=0;i<(int)fcE_FRIEND_PART.Count;++i)
			_listFriend[i] = new List<fcUIM_Friend_FriendInfoData>();

		m_RemoveRecommendFriendList.Clear();
	}
	
	public void Reset()
	{
		_mapHasFriend.Clear();

		int iIndex = -1;
		// The recommendation list survives a reset, so recommendations gathered earlier stay while
		// the other lists are reloaded.
		foreach(List<fcUIM_Friend_FriendInfoData> _data in _listFriend)
		{
			++iIndex;
			
			if(iIndex == (int)fcE_FRIEND_PART.RecommendFriendList)
				continue;
			
			_data.Clear();
		}
	}
	
	private void _RemoveFriendData(fcE_FRIEND_PART eType, ulong ulRemoveNo)
	{
		int iIndex = (int)eType;
		// Only the first entry with that number is removed. The break is required because changing
		// a List while a foreach walks it throws on the next step.
		foreach(fcUIM_Friend_FriendInfoData _data in _listFriend[iIndex])
		{
			if (_data.m_ulAccountNo != ulRemoveNo)
				continue;
			
			_listFriend[iIndex].Remove(_data);
			break;
		}
	}

	private void _RemoveFriendData(fcE_FRIEND_PART eType, string strName)
	{
		int iIndex = (int)eType;
		foreach(fcUIM_Friend_FriendInfoData _data in _listFriend[iIndex])
		{
			if (_data.m_strName != strName)
				continue;
			
			_listFriend[iIndex].Remove(_data);
			break;
		}
	}

	private fcUIM_Friend_FriendInfoData _FindFriendData(fcE_FRIEND_PART eType, ulong ulSearchNo)
	{
		int iIndex = (int)eType;
		foreach(fcUIM_Friend_FriendInfoData _data in _listFriend[iIndex])
		{
			if (_data.m_ulAccountNo != ulSearchNo)
				continue;
			
			return _data;
		}
		
		return null;
	}

	private fcUIM_Friend_FriendInfoData _FindFriendData(fcE_FRIEND_PART eType, string strSearchName)
	{
		int iIndex = (int)eType;
		foreach(fcUIM_Friend_FriendInfoData _data in _listFriend[iIndex])
		{
			if (_data.m_strName != strSearchName)
				continue;
			
			return _data;
		}
		
		return null;
	}
	
	public void AddFriendData(fcUIM_Friend_FriendInfoData data)
	{
		// Every added entry first leaves the recommendation list, and its name joins
		// m_RemoveRecommendFriendList.
		RemoveRecommendFriend(data.m_strName);

		// Only FriendList entries are deduplicated, by account number. Entries of other categories
		// are appended even if they are already present.
		if (data.m_eDataType == fcE_FRIEND_PART.FriendList)
		{
			if (_mapHasFriend.ContainsKey(data.m_ulAccountNo))
				return;
			
			_mapHasFriend.Add (data.m_ulAccountNo, data);
		}

		int iIndex = (int)data.m_eDataType;
		_listFriend[iIndex].Add(data);
	}
	
	public void RemoveFriendData(fcE_FRIEND_PART eType, ulong ulRemoveNo)
	{
		// Removes from the list of the passed eType, but clears the account map only when eType is
		// FriendList.
		_RemoveFriendData(eType, ulRemoveNo);
		
		if (eType == fcE_FRIEND_PART.FriendList && this.HasFriend(ulRemoveNo) )
			_mapHasFriend.Remove(ulRemoveNo);
	}
	
	public bool HasFriend(ulong ulRemoveNo)
	{
		return _mapHasFriend.ContainsKey(ulRemoveNo);
	}
	
	public fcUIM_Friend_FriendInfoData FindFriendData(fcE_FRIEND_PART eType, ulong ulSearchNo)
	{
		return _FindFriendData(eType, ulSearchNo);
	}
	
	public fcUIM_Friend_FriendInfoData FindFriendData(fcE_FRIEND_PART eType, string strSearchName)
	{
		return _FindFriendData(eType, strSearchName);
	}
	
	public fcUIM_Friend_FriendInfoData FindFriendDataUserID(fcE_FRIEND_PART eType, string strUserID)
	{
		int iIndex = (int)eType;

		// Where runs lazily. The loop returns the first match, or null when no entry has that user
		// ID.
		IEnumerable<fcUIM_Friend_FriendInfoData> query = _listFriend[iIndex].Where(dataInfo => dataInfo.m_strUserID == strUserID);

		foreach (fcUIM_Friend_FriendInfoData dataTmp in query)
		{
			return dataTmp;
		}
		
		return null;
	}

	public void ClearFriendList(fcE_FRIEND_PART eType)
	{
		int iIndex = (int)eType;
		_listFriend[iIndex].Clear();
	}
	
	public fcUIM_Friend_FriendInfoData[] GetFriendDataList(fcE_FRIEND_PART eType)
	{
		int iIndex = (int)eType;
		// Returns a new array, so callers can iterate over it while the list changes. The entries
		// themselves are shared.
		return _listFriend[iIndex].ToArray();
	}

	public fcCharacterObject CreateCharacter(fcCharacterObjectData objectData)
	{
		fcCharacterObject setHeroObject = null;
		// A cached object is reused, but its level and experience are refreshed from objectData on
		// every call.
		this.m_HaveHeroList.TryGetValue( objectData.m_iUid, out setHeroObject );

		if( setHeroObject == null )
		{
			//생성해 준다.
			setHeroObject = new fcCharacterObject( objectData );

			if( setHeroObject != null )
				this.m_HaveHeroList.Add( objectData.m_iUid, setHeroObject );
		}

		if( setHeroObject != null )
			setHeroObject.SetLevelAndExp( objectData.m_iLevel, objectData.m_iExp );

		return setHeroObject;
	}

	public bool IsFriendFull()
	{
		// 30 is the friend cap.
		return _listFriend[(int)fcE_FRIEND_PART.FriendList].Count >= 30;
	}

	public void AddRecommendFriend(string strName)
	{
		if( strName == fcSingleton<fcPlayerInfo>.Instance.m_strNickName )
			return;

		// Names in this list are never recommended again. Because AddFriendData below calls
		// RemoveRecommendFriend, the name being recommended is also put in this list, so a second
		// call with the same name returns here.
		foreach(string strCheck in this.m_RemoveRecommendFriendList)
		{
			if( strCheck == strName )
				return;
		}

		fcUIM_Friend_FriendInfoData data = FindFriendData(fcE_FRIEND_PART.RecommendFriendList, strName);
		if( data != null )
			return;

		// At 30 entries the oldest one (index 0) is dropped before the new one is added, so the
		// list stays at 30.
		if( _listFriend[(int)fcE_FRIEND_PART.RecommendFriendList].Count >= 30 )
			_listFriend[(int)fcE_FRIEND_PART.RecommendFriendList].RemoveAt(0);

		data = new fcUIM_Friend_FriendInfoData();
		data.m_strName    = strName;
		data.m_eDataType  = fcE_FRIEND_PART.RecommendFriendList;
		data.m_bLogin     = true;
		data.m_text       = string.Empty;
		AddFriendData(data);
	}

	public void RemoveRecommendFriend(string strName)
	{
		this._RemoveFriendData(fcE_FRIEND_PART.RecommendFriendList, strName);

		// The name is recorded only once, even when it is removed several times.
		foreach(string strCheck in this.m_RemoveRecommendFriendList)
		{
			if( strCheck == strName )
				return;
		}

		this.m_RemoveRecommendFriendList.Add(strName);
	}

	public void AddInviteeMessageID(string strInvitee)
	{
		// Dictionary.Add throws ArgumentException when the ID is already stored.
		// HasInviteeMessageID tells whether it is.
		_mapInviteeMessage.Add(strInvitee,strInvitee);
	}

	public bool HasInviteeMessageID(string strInviteeID)
	{
		return _mapInviteeMessage.ContainsKey(strInviteeID);
	}

	public fcUIM_Friend_FriendInfoData FindExternAppFriend(string strUserID)
	{
		foreach(fcUIM_Friend_FriendInfoData data in _listExternAppFriends)
		{
			if( data.m_strUserID == strUserID )
				return data;
		}

		return null;
	}

	public fcUIM_Friend_FriendInfoData FindExternFriend(string strUserID)
	{
		foreach(fcUIM_Friend_FriendInfoData data in _listExternFriends)
		{
			if( data.m_strUserID == strUserID )
				return data;
		}
		
		return null;
	}

	public void SetExternAppFriends(fcUIM_Friend_FriendInfoData[] arryAppFriends)
	{
		// Replaces the list with the given entries and sorts them by name with the culture-aware
		// string.CompareTo. Lists of 0 or 1 entries skip the sort.
		_listExternAppFriends.Clear();
		_listExternAppFriends.AddRange(arryAppFriends);
		if( _listExternAppFriends.Count > 1)
			_listExternAppFriends.Sort(delegate(fcUIM_Friend_FriendInfoData p1, fcUIM_Friend_FriendInfoData p2) { return p1.m_strName.CompareTo(p2.m_strName); });

		fcDebug.Log("Extern friend list count App - " + _listExternAppFriends.Count.ToString());
	}

	public void SetExternFriends(fcUIM_Friend_FriendInfoData[] arryFriends)
	{
		// Works the same as SetExternAppFriends, for the second external list.
		_listExternFriends.Clear();
		_listExternFriends.AddRange(arryFriends);
		if( _listExternFriends.Count > 1)
			_listExternFriends.Sort(delegate(fcUIM_Friend_FriendInfoData p1, fcUIM_Friend_FriendInfoData p2) { return p1.m_strName.CompareTo(p2.m_strName); });

		fcDebug.Log("Extern friend list count friend - " + _listExternFriends.Count.ToString());
	}
}
