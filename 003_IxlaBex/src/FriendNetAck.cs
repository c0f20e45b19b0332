using UnityEngine;
using IxlaBex;
/// <summary>
/// Turns a search reply into at most one entry in the search list. The player's own nickname is
/// filtered out, so searching for yourself counts as "not found".
/// </summary>
public class fcGM_Net_SearchFriendAck : fcGameMessage
{
	private System.Collections.Generic.List<fcUIM_Friend_FriendInfoData> _listFriendData;

	public fcGM_Net_SearchFriendAck()
	{
		_fDelayTime = 0.5f;
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_SearchFriendAck", "None");

		_listFriendData = new System.Collections.Generic.List<fcUIM_Friend_FriendInfoData>();

		SearchBuddyAck sAck = new SearchBuddyAck();
		sAck.ByteToPacket(pData);

		// An account number of 0 means the server found no player. The list then stays empty and
		// Update shows the not-found message.
		if (sAck.search_data.account_no != 0)
		{
			string name = fcNetManager.ConvertString(sAck.search_data.name);

			// The old search results and the search scroll items are cleared only when a different
			// player was found. A miss or a self-match keeps the previous results on screen.
			if (name != fcSingleton<fcPlayerInfo>.Instance.m_strNickName)
			{
				fcSingleton<fcFriendManager>.Instance.ClearFriendList(fcE_FRIEND_PART.SearchFriendList);
				fcUIManager.m_FriendUI.p_scSearchList.AllDeleteItem(true);

				int level = sAck.search_data.level;
				string icon = fcSingleton<fcUIManager>.Instance.GetHeroIcon(sAck.search_data.image);

				fcUIM_Friend_FriendInfoData Info = new fcUIM_Friend_FriendInfoData(level, name, sAck.search_data.account_no, sAck.search_data.can_help == 1, sAck.search_data.can_get_honor == 1, icon, sAck.search_data.image, sAck.search_data.is_login == 1, sAck.search_data.guild_info.guild_no, fcE_FRIEND_PART.SearchFriendList, sAck.search_data.publisher_no.ToString(), System.DateTime.Now, (fcE_GRADE_TYPE)sAck.search_data.dark_raid_reward_grade, true, false, fce_FRIEND_VISIT_TYPE.Default);
				Info.m_strGuildName = fcNetManager.ConvertString(sAck.search_data.guild_info.guild_name);
				Info.m_iGuildRanking = sAck.search_data.guild_info.guild_ranking;
				_listFriendData.Add(Info);
			}
		}
	}

	public override bool Update()
	{
		// An empty list covers three cases: no player found, the player's own name, or a miss. All
		// three show the same message box.
		if (_listFriendData.Count > 0)
		{
			foreach (fcUIM_Friend_FriendInfoData Info in _listFriendData)
			{
				fcSingleton<fcFriendManager>.Instance.AddFriendData(Info);
			}

			fcUIManager.m_FriendUI.UpdateFriendList(fcE_FRIEND_PART.SearchFriendList);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("Friend_NotSearchFriend"),
				fcE_MESSAGEBOX_TYPE.OK);
		}

		// Every path returns false, so the reply is handled in a single Update call.
		return false;
	}
};

/// <summary>
/// Handles the server's answer to accepting a received friend request. Result codes: 0 success, 1
/// own friend limit reached, 2 target not found, 10 target's open-friend limit reached. Any other
/// code is only logged.
/// </summary>
public class fcGM_Net_AcceptBuddyAck : fcGameMessage
{
	// 결과 (0:성공 1:친구 지정개수 최대 2:대상친구가 없음 10:대상오픈친구개수 최대)
	private ulong _ulAcceptNo;
	private int _iResult;

	public fcGM_Net_AcceptBuddyAck()
	{
	}

	public fcGM_Net_AcceptBuddyAck(ulong ulAcceptNo)
	{
		_ulAcceptNo = ulAcceptNo;
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AcceptBuddyAck", "None");

		AcceptBuddyAck sAck = new AcceptBuddyAck();
		sAck.ByteToPacket(pData);
		_iResult = sAck.result;

		// The accepted account number is taken from the packet only on success. Otherwise the
		// value passed to the constructor is kept.
		if (_iResult == 0)
			_ulAcceptNo = sAck.buddy_account_no;
	}

	public override bool Update()
	{
		switch (_iResult)
		{
		case 0:
			{
				// UI 처리
				fcUIM_Friend_FriendInfoData sInfo = fcSingleton<fcFriendManager>.Instance.FindFriendData(fcE_FRIEND_PART.ReceiveList, _ulAcceptNo);

				// The entry is looked up before it is removed, because the same object is then
				// moved into FriendList.
				fcSingleton<fcFriendManager>.Instance.RemoveFriendData(fcE_FRIEND_PART.ReceiveList, _ulAcceptNo);

				// FriendList에서도 처리하는게 Desing이라서
				// UI 분리는 하지 못하고 이렇게 처리
				fcUIManager.m_FriendUI.p_scMyFriendList.RemoveFriend(_ulAcceptNo);


				// 각 리스트에 용병 추가
				// m_FriendList 에 용병정보 추가
				sInfo.m_eDataType = fcE_FRIEND_PART.FriendList;
				// A newly accepted friend starts with help available and honor not yet receivable.
				// These flags drive the help and honor buttons in the friend panel.
				sInfo.m_bCanHelp = true;
				sInfo.m_bCanHonor = false;
				fcSingleton<fcFriendManager>.Instance.AddFriendData(sInfo);

			}
			break;
		case 1: // (1:친구 지정개수 최대)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(
					fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_Count"),
					fcE_MESSAGEBOX_TYPE.OK);
			}
			break;
		case 2://(2:대상친구가 없음)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(
					fcSingleton<fcGameText>.Instance.GetText("Friend_Not_Found_Player"),
					fcE_MESSAGEBOX_TYPE.OK);
			}
			break;
		case 10://(대상친구의 오픈친구개수 지정개수 초과)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(
					fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_Target_Count"),
					fcE_MESSAGEBOX_TYPE.OK);
			}
			break;
		default:
			fcDebug.LogError("Error! fcGM_Net_AcceptBuddyAck Result - " + _iResult, "None");
			break;
		}

		return false;
	}
};

/// <summary>
/// Shows a friend's visit screen from the five hero slots in the reply. A slot key of 0 means the
/// slot is empty.
/// </summary>
public class fcGM_Net_VisitAck : fcGameMessage
{
	private VisitBuddyAck _visitInfo = new VisitBuddyAck();

	public fcGM_Net_VisitAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_VisitAck", "None");

		_visitInfo.ByteToPacket(pData);
	}

	public override bool Update()
	{
		ushort[] hero = { _visitInfo.slot_0, _visitInfo.slot_1, _visitInfo.slot_2, _visitInfo.slot_3, _visitInfo.slot_4};
		ushort[] trans = { _visitInfo.slot_0_transcend, _visitInfo.slot_1_transcend, _visitInfo.slot_2_transcend, _visitInfo.slot_3_transcend, _visitInfo.slot_4_transcend};
		// Both arrays are built in slot order. Index i of the transcend array belongs to hero slot
		// i.
		for (int i = 0; i < hero.Length; i++)
		{
			// The deck info is written for every slot, including empty ones, so a previous visit's
			// heroes do not remain.
			fcUIManager.m_VisitUI.m_iDeckInfo[i] = hero[i];
			if (hero[i] != 0)
			{
				fcDataInfoCharacter dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(hero[i], fcE_DATAINFO_TYPE.Character);
				//캐릭터 생성

				if (dataInfo != null)
					fcSingleton<fcMainSceneManager>.Instance.AddInfoFriendHero(dataInfo.m_strResName, dataInfo.m_strXmlDataName, i, false, trans[i], dataInfo.m_eGradeType);                
			}
		}

		// 캐릭터 배치
		fcUIManager.m_VisitUI.SetVisitAck();

		//정보 UI
		fcDataInfoCharacter dependency = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_visitInfo.representative_key, fcE_DATAINFO_TYPE.Character);
		// The info panel is filled only when the representative hero key resolves. The name comes
		// from the visit UI, not from the packet.
		if (dependency != null)
		{
			fcUIM_Friend_FriendInfoData sInfo = new fcUIM_Friend_FriendInfoData();
			sInfo.m_iLevel = _visitInfo.level;
			sInfo.m_text = fcNetManager.ConvertString(_visitInfo.message);
			sInfo.m_strPhotoName = dependency.m_strIconName;
			sInfo.m_strName = fcUIManager.m_VisitUI.m_strVisitFriendName;
			sInfo.m_eDarkRaidRewardGrade = (fcE_GRADE_TYPE)_visitInfo.dark_raid_reward_grade;

			fcUIManager.m_VisitPanelUI.SetVisitInfo(sInfo);
		}

		return false;
	}
};

/// <summary>
/// Receives a friend's hero list, which can arrive in several packets. Sequence 0 starts a new
/// list, and sequence 255 marks the last packet.
/// </summary>
public class fcGM_Net_GetBuddyHeroListAck : fcGameMessage
{
	// 수신 패킷
	private fcCharacterObjectData[] _characterList;
	private int _iSequence;

	public fcGM_Net_GetBuddyHeroListAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetBuddyHeroListAck", "None");

		GetBuddyHeroListAck sAck = new GetBuddyHeroListAck();
		sAck.ByteToPacket(pData);

		// The array is sized to hero_count. Entries whose key has no character data stay null and
		// are skipped in Update.
		_characterList = new fcCharacterObjectData[sAck.hero_count];

		_iSequence = sAck.sequence;

		for (int i = 0; i < sAck.hero_count; i++)
		{
			HeroInfo theData = sAck.hero_data[i];
			if (fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(theData.key, fcE_DATAINFO_TYPE.Character) == null)
				continue;

			_characterList[i] = new fcCharacterObjectData();
			_characterList[i].m_CharacterData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(theData.key, fcE_DATAINFO_TYPE.Character);
			_characterList[i].m_iUid = theData.id;
			_characterList[i].m_iLevel = theData.level;
			_characterList[i].m_eHeroState = fcE_HERO_STATE.None;
			_characterList[i].m_iUpgradeLevel = theData.reinforcement;
			_characterList[i].m_iTranscendence = theData.transcend;
			_characterList[i].m_iExp = theData.exp;
			// Each hero carries exactly three item slots and three awakening skill slots. Index j
			// matches fcE_ITEM_TYPE casts in Update.
			for (int j = 0; j < 3; ++j)
			{
				_characterList[i].m_ItemKey[j] = theData.item[j];
				_characterList[i].m_ItemUnEquipCnt[j] = theData.unequipcnt[j];
			}
			for (int j = 0; j < 3; ++j)
			{
				// An awakening skill key of 0 leaves that slot null.
				if (theData.awakening_skill_key[j] != 0)
				{
					_characterList[i].m_AwakeningSkill[j] = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(theData.awakening_skill_key[j], fcE_DATAINFO_TYPE.Skill);
				}
			}
		}
	}

	public override bool Update()
	{
		// 시퀀스가 0이면, 처음이니까, 용병 정보를 Clear 한다.		
		if (_iSequence == 0)
			fcSingleton<fcFriendManager>.Instance.m_HaveHeroList.Clear();

		// 용병 정보 설정
		foreach (fcCharacterObjectData theData in _characterList)
		{
			if (theData == null)
				continue;

			fcCharacterObject character = fcSingleton<fcFriendManager>.Instance.CreateCharacter(theData);

			if (character != null)
			{
				for (int i = 0; i < 3; ++i)
					character.SetItem((fcE_ITEM_TYPE)i, theData.m_ItemKey[i]);

				for (int i = 0; i < 3; ++i)
					character.p_CharacterData.m_AwakeningSkill[i] = theData.m_AwakeningSkill[i];

				character.InitState(false, false, false, false);
			}
		}

		// The scene switches only after the final packet, once every hero has been added.
		if (_iSequence == 255)
		{
			//View 변경
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_SceneType.FriendPanel, 0);
		}

		return false;
	}

}

/// <summary>
/// Handles the result of sending help to a friend. On success the friend can no longer be helped
/// until the list is refreshed.
/// </summary>
public class fcGM_Net_HelpBuddyAck : fcGameMessage
{
	private ulong _ulAccountNo;
	private byte _iResult;

	public fcGM_Net_HelpBuddyAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_HelpBuddyAck", "None");

		HelpBuddyAck sAck = new HelpBuddyAck();
		sAck.ByteToPacket(pData);

		_iResult = sAck.result;

		if (_iResult == 0)
			_ulAccountNo = sAck.buddy_account_no;
	}

	public override bool Update()
	{
		// Any non-zero result shows the generic failure message, with no detail per code.
		switch (_iResult)
		{
		case 0:
			fcUIM_Friend_FriendInfoData Info = null;
			Info = fcSingleton<fcFriendManager>.Instance.FindFriendData(fcE_FRIEND_PART.FriendList, _ulAccountNo);
			// If the friend is not in FriendList, the server success is accepted without any UI
			// change.
			if (Info != null)
			{
				Info.m_bCanHelp = false;
				fcUIManager.m_FriendUI.p_scMyHonorFriendList.UpdateFriendInfo(Info.m_ulAccountNo);
				fcUIManager.m_FriendUI.p_scMyFriendPanel.UpdateHonorAllExchangeStatus();
			}

			break;
		default:
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("FailedMessage"),
				fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		return false;
	}
};

/// <summary>
/// Rebuilds the list of friend requests the player has sent. Each reply fully replaces the
/// RequestList.
/// </summary>
public class fcGM_Net_GetBuddyRequestListAck : fcGameMessage
{
	private System.Collections.Generic.List<fcUIM_Friend_FriendInfoData> _listFriendData;

	public fcGM_Net_GetBuddyRequestListAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetBuddyRequestListAck", "None");

		_listFriendData = new System.Collections.Generic.List<fcUIM_Friend_FriendInfoData>();

		GetBuddyRequestListAck sAck = new GetBuddyRequestListAck();
		sAck.ByteToPacket(pData);

		for (int i = 0; i < (int)sAck.buddy_count; ++i)
		{
			int level = sAck.buddy_data[i].level;
			string name = fcNetManager.ConvertString(sAck.buddy_data[i].name);
			string icon = fcSingleton<fcUIManager>.Instance.GetHeroIcon(sAck.buddy_data[i].image);
			fcUIM_Friend_FriendInfoData Info = new fcUIM_Friend_FriendInfoData(
				level,
				name,
				sAck.buddy_data[i].account_no,
				sAck.buddy_data[i].can_help == 1,
				sAck.buddy_data[i].can_get_honor == 1, 
				icon,
				sAck.buddy_data[i].image,
				sAck.buddy_data[i].is_login == 1,
				sAck.buddy_data[i].guild_info.guild_no,
				fcE_FRIEND_PART.RequestList,
				sAck.buddy_data[i].publisher_no.ToString(),
				System.DateTime.Now,
                (fcE_GRADE_TYPE)sAck.buddy_data[i].dark_raid_reward_grade,
				true,
				false,
				fce_FRIEND_VISIT_TYPE.Default);
            
			Info.m_strGuildName = fcNetManager.ConvertString(sAck.buddy_data[i].guild_info.guild_name);
			Info.m_iGuildRanking = sAck.buddy_data[i].guild_info.guild_ranking;
			_listFriendData.Add(Info);

		}
	}

	public override bool Update()
	{
		// The list is cleared first so that requests no longer on the server disappear.
		fcSingleton<fcFriendManager>.Instance.ClearFriendList(fcE_FRIEND_PART.RequestList);

		foreach (fcUIM_Friend_FriendInfoData Info in _listFriendData)
		{
			fcSingleton<fcFriendManager>.Instance.AddFriendData(Info);
		}

		// UI가 처음 들어가기 전에 싱크가 맞지않는 문제가 있어
		if (fcUIManager.m_FriendUI != null)
			fcUIManager.m_FriendUI.UpdateFriendList(fcE_FRIEND_PART.RequestList);

        return false;
	}
};

/// <summary>
/// Rebuilds the list of friend requests the player has received. Each reply fully replaces the
/// ReceiveList.
/// </summary>
public class fcGM_Net_GetBuddyReceiveListAck : fcGameMessage
{
    private System.Collections.Generic.List<fcUIM_Friend_FriendInfoData> _listFriendData;

    public fcGM_Net_GetBuddyReceiveListAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_GetBuddyReceiveListAck", "None");

        _listFriendData = new System.Collections.Generic.List<fcUIM_Friend_FriendInfoData>();

        GetBuddyReceiveListAck sAck = new GetBuddyReceiveListAck();
        sAck.ByteToPacket(pData);


        for (int i = 0; i < (int)sAck.buddy_count; ++i)
        {
            int level = sAck.buddy_data[i].level;
            string name = fcNetManager.ConvertString(sAck.buddy_data[i].name);
            string icon = fcSingleton<fcUIManager>.Instance.GetHeroIcon(sAck.buddy_data[i].image);
            fcUIM_Friend_FriendInfoData Info = new fcUIM_Friend_FriendInfoData(
                level,
                name,
                sAck.buddy_data[i].account_no,
				sAck.buddy_data[i].can_help == 1,
				sAck.buddy_data[i].can_get_honor == 1, 
                icon,
                sAck.buddy_data[i].image,
                sAck.buddy_data[i].is_login == 1,
                sAck.buddy_data[i].guild_info.guild_no,
                fcE_FRIEND_PART.ReceiveList,
                sAck.buddy_data[i].publisher_no.ToString(),
                System.DateTime.Now,
                (fcE_GRADE_TYPE)sAck.buddy_data[i].dark_raid_reward_grade,
                true,
                false,
                fce_FRIEND_VISIT_TYPE.Default);

			Info.m_strGuildName = fcNetManager.ConvertString(sAck.buddy_data[i].guild_info.guild_name);
			Info.m_iGuildRanking = sAck.buddy_data[i].guild_info.guild_ranking;
			_listFriendData.Add(Info);
        }
    }

    public override bool Update()
    {

        fcSingleton<fcFriendManager>.Instance.ClearFriendList(fcE_FRIEND_PART.ReceiveList);

        foreach (fcUIM_Friend_FriendInfoData Info in _listFriendData)
        {
            fcSingleton<fcFriendManager>.Instance.AddFriendData(Info);
        }

		// UI가 처음 들어가기 전에 싱크가 맞지않는 문제가 있어
		if (fcUIManager.m_FriendUI != null)
			fcUIManager.m_FriendUI.UpdateFriendList(fcE_FRIEND_PART.ReceiveList);
        return false;
    }
};

/// <summary>
/// Handles the answer to sending a friend request by name. Codes 6 and 9 share one message, and 7
/// and 10 share one message. Codes that are not listed show nothing.
/// </summary>
public class fcGM_Net_RequestBuddyAck : fcGameMessage
{
	private byte _iResult;
	private string _strBuddyName;

	public fcGM_Net_RequestBuddyAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RequestBuddyAck", "None");

		RequestBuddyAck sAck = new RequestBuddyAck();
		sAck.ByteToPacket(pData);

		_iResult = sAck.result;
		// The buddy name is read only on success. It is the key used for the lookups in Update.
		if (_iResult == 0)
			_strBuddyName = fcNetManager.ConvertString(sAck.buddy_name);
	}

	public override bool Update()
	{
		switch (_iResult)
		{
		case 0:
		{
			// The target may have come from a search or from the recommendation list, so both are
			// checked in that order.
			fcUIM_Friend_FriendInfoData Info = fcSingleton<fcFriendManager>.Instance.FindFriendData(fcE_FRIEND_PART.SearchFriendList, _strBuddyName);
			if (Info == null)
				Info = fcSingleton<fcFriendManager>.Instance.FindFriendData(fcE_FRIEND_PART.RecommendFriendList, _strBuddyName);

			if(Info != null)
			{				
				// The add button is hidden and the player is removed from the recommendations so
				// the same person cannot be requested twice.
				fcUIManager.m_FriendUI.p_scSearchList.HideButtonAddFriend(_strBuddyName);
				fcSingleton<fcFriendManager>.Instance.RemoveRecommendFriend(Info.m_strName);
			}

		}

		break;
		case 1: // (1:친구 지정개수 최대)
		{
			string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_Count");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
		}
		break;

		case 2: // (2:대상친구의 비공개친구개수 지정개수 초과)
		{
			string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_Request");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
		}
		break;
		case 3://(3:등록할 친구가 없음)
		{
			string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Not_Found_Player");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
		}
		break;
		case 4:// (4:대상친구의 공개친구개수 지정개수 초과)
		{
			string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_Target_Receive");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
		}
		break;

		case 5://(5:대상친구의 친구요청개수 지정개수 초과)
		{
			string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Please_Receive");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
		}
		break;

		case 7://(7:함께 할 사람 하루 최대 제한(한글 8자 / 영문 16자)
		{
			string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_One_Day");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
		}
		break;

		case 8://(8:이미 요청한 상대)
		{
			string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Aleady_Request");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);

		}
		break;
		case 6://(6:이미 등록중인 친구)
		case 9://(9:이미 친구를 맺은 대상)
		{
			string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Aleady");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
		}
		break;

		case 10: // 일일 친구신청 최대개수 초과
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_One_Day"),
				fcE_MESSAGEBOX_TYPE.OK);

			break;
		}

		return false;
	}
};

/// <summary>
/// Handles refusing a received request. The account number is read whatever the result is.
/// </summary>
public class fcGM_Net_RefuseBuddyAck : fcGameMessage
{
	private byte _iResult;
	private ulong _ulRefuseNo;

	public fcGM_Net_RefuseBuddyAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RefuseBuddyAck", "None");

		RefuseBuddyAck sAck = new RefuseBuddyAck();
		sAck.ByteToPacket(pData);
		_iResult = sAck.result;
		_ulRefuseNo = sAck.buddy_account_no;	
	}

	public override bool Update()
	{
		switch (_iResult)
		{
		case 0:
			{
				// UI 처리
				fcUIM_Friend_FriendInfoData sInfo = fcSingleton<fcFriendManager>.Instance.FindFriendData(fcE_FRIEND_PART.ReceiveList, _ulRefuseNo);

				// The entry is removed only if it is still in ReceiveList. A repeated or stale
				// reply changes nothing.
				if (sInfo != null)
				{
					fcSingleton<fcFriendManager>.Instance.RemoveFriendData(fcE_FRIEND_PART.ReceiveList, _ulRefuseNo);

					// FriendList에서도 처리하는게 Desing이라서
					// UI 분리는 하지 못하고 이렇게 처리
					fcUIManager.m_FriendUI.p_scMyFriendList.RemoveFriend(_ulRefuseNo);
				}
			}
			break;
		default:
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("FailedMessage"),
				fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		return false;
	}
};

/// <summary>
/// Handles cancelling a request the player sent. Result 0 means success, and 1 means no such
/// request exists.
/// </summary>
public class fcGM_Net_CancelBuddyRequestAck : fcGameMessage
{
	// 결과 (0:성공 1:요청받은 친구가 없음)
	private byte _iResult;
	private ulong _ulCancelNo;

	public fcGM_Net_CancelBuddyRequestAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_CancelBuddyRequestAck", "None");

		CancelBuddyRequestAck sAck = new CancelBuddyRequestAck();
		sAck.ByteToPacket(pData);
		_iResult = sAck.result;

		if (_iResult == 0)
			_ulCancelNo = sAck.buddy_account_no;
	}

	public override bool Update()
	{
		switch (_iResult)
		{
		case 0:
			{
				// UI 처리
				fcUIM_Friend_FriendInfoData sInfo = fcSingleton<fcFriendManager>.Instance.FindFriendData(fcE_FRIEND_PART.RequestList, _ulCancelNo);

				// The entry is removed only if it is still in RequestList. A repeated or stale
				// reply changes nothing.
				if (sInfo != null)
				{
					fcSingleton<fcFriendManager>.Instance.RemoveFriendData(fcE_FRIEND_PART.RequestList, _ulCancelNo);

					// FriendList에서도 처리하는게 Desing이라서
					// UI 분리는 하지 못하고 이렇게 처리
					fcUIManager.m_FriendUI.p_scMyFriendList.RemoveFriend(_ulCancelNo);
				}
			}
			break;
		default:
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("FailedMessage"),
				fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		return false;
	}
};

/// <summary>
/// Handles receiving honor from a friend. result_honor is the player's new honor total, and honor
/// is the amount gained.
/// </summary>
public class fcGM_Net_ReceiveBuddyHelpAck : fcGameMessage
{
	private byte _iResult;
	private ulong _ulReceiveNo;
	private int _iResultHonor;
	private int _iHonor;

	public fcGM_Net_ReceiveBuddyHelpAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ReceiveBuddyHelpAck", "None");

		ReceiveBuddyHelpAck sAck = new ReceiveBuddyHelpAck();
		sAck.ByteToPacket(pData);

		_iResult = sAck.result;

		if (_iResult == 0)
			_ulReceiveNo = sAck.buddy_account_no;

		_iResultHonor = sAck.result_honor;
		_iHonor = sAck.honor;
	}

	public override bool Update()
	{
		switch (_iResult)
		{
		case 0:
		{
			fcUIM_Friend_FriendInfoData Info = null;
			Info = fcSingleton<fcFriendManager>.Instance.FindFriendData(fcE_FRIEND_PART.FriendList, _ulReceiveNo);

			if (Info != null)
			{
				Info.m_bCanHonor = false;
				fcUIManager.m_FriendUI.p_scMyHonorFriendList.UpdateFriendInfo(Info.m_ulAccountNo);
				fcUIManager.m_FriendUI.p_scMyFriendPanel.UpdateHonorAllExchangeStatus();

				// The stored honor is raised only when the new total exceeds the current value. A
				// reply with an equal or lower total only clears the friend's honor flag and does
				// not animate a gain. For example, with current 100, result_honor 110 and honor
				// 10, the value becomes 110 and a gain of 10 is shown.
				if (_iResultHonor > fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor)
				{
					fcUIManager.m_FriendUI.p_scMyHonorFriendList.ReceiveHonor(Info.m_ulAccountNo, _iHonor);

					// 내 명예 증가
					fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor = _iResultHonor;
					fcUIManager.m_InfoUI.SetHonor(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor, fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor);
				}
			}
		}

		break;
		default:
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("FailedMessage"),
				fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		return false;
	}
};

///////////////////////////////////////////////////////////////////////////
// Kakao
public class fcGM_ExternFriendListAck : fcGameMessage
{
	/// <summary>
	/// Builds one page of invite candidates locally, without reading a packet. The page is cut from
	/// the extern friends followed by the app friends, which are treated as one combined list.
	/// </summary>
	public const int _iLimitCount = 40;
	private System.Collections.Generic.List<fcUIM_Friend_FriendInfoData> _listFriendData;

	public fcGM_ExternFriendListAck(int iPage)
	{
        fcDebug.Log("_NET_RECV_ : fcGM_ExternFriendListAck", "None");

        fcUIM_Friend_FriendInfoData[] externFriendList = fcSingleton<fcFriendManager>.Instance.p_listExternFriends.ToArray();
        fcUIM_Friend_FriendInfoData[] externAppFriendList = fcSingleton<fcFriendManager>.Instance.p_listExternAppFriends.ToArray();
        // This is the start offset in the combined list. Page 2 with a limit of 40 starts at index
        // 80.
        int iCurPage = iPage * _iLimitCount;
		_listFriendData = new System.Collections.Generic.List<fcUIM_Friend_FriendInfoData>();
		int iListCount = 0;

		if (iCurPage < externFriendList.Length)
		{
			for (int i = iCurPage; i < externFriendList.Length; ++i)
			{
				_listFriendData.Add(externFriendList[i]);
				++iListCount;
				if (iListCount >= _iLimitCount)
					break;
			}

			// Once the extern part has been used, the app part starts at its own index 0. Example
			// with 50 extern and 30 app friends: page 1 takes extern 40..49, then app 0..29, which
			// is 40 items in total.
			iCurPage = externFriendList.Length;
		}

		if (iListCount < _iLimitCount)
		{
			// Reached without the block above only when the offset is past all extern friends.
			// Example: page 2 gives 80 - 50 = 30. That is not less than 30, so the page is empty.
			int iAppCurPage = iCurPage - externFriendList.Length;
			if (iAppCurPage < externAppFriendList.Length)
			{
				for (int i = iAppCurPage; i < externAppFriendList.Length; ++i)
				{
					_listFriendData.Add(externAppFriendList[i]);
					++iListCount;
					if (iListCount >= _iLimitCount)
						break;
				}
			}
		}
    }

	public override bool Update()
	{
		// An empty page leaves the current invite list and checkboxes untouched.
		if (_listFriendData.Count > 0)
		{
            // The previous items and invite selections are cleared before the new page is filled,
            // so selections do not carry over between pages.
            fcGlobalObject.p_GlobalObject.p_bImageLoading = true;
            fcUIManager.m_FriendInviteUI.p_scFacebookInviteList.AllDeleteItem(true);
            fcUIManager.m_FriendInviteUI.p_scFacebookInvitePanel.m_InviteFriendList.Clear();
			foreach (fcUIM_Friend_FriendInfoData Info in _listFriendData)
			{
				fcSingleton<fcFriendManager>.Instance.AddFriendData(Info);
                fcUIManager.m_FriendInviteUI.p_scFacebookInviteList.AddDragItem(Info, false);
            }            

            fcUIManager.m_FriendInviteUI.SetCheck(true);
            fcUIManager.m_FriendInviteUI.p_scFacebookInviteList.UpdateScrollDelay(0.2f, true);
            fcUIManager.m_FriendInviteUI.p_scFacebookInvitePanel.UpdateKakaoFriendPage();
        }

		return false;
	}
}

/// <summary>
/// Handles the answer to a friend request sent by messenger number. The codes match
/// fcGM_Net_RequestBuddyAck, except code 3, which has its own text.
/// </summary>
public class fcGM_Net_RequestKakaoBuddyAck : fcGameMessage
{
	private byte _iResult;
	private string _strRequestName = string.Empty;

	public fcGM_Net_RequestKakaoBuddyAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RequestKakaoBuddyAck", "None");

		RequestKakaoBuddyAck sAck = new RequestKakaoBuddyAck();
		sAck.ByteToPacket(pData);

		_iResult = sAck.result;
        // The messenger number is converted to a string because the app friend lookup keys on that
        // string.
        _strRequestName = sAck.kakao_no.ToString();
	}

	public override bool Update()
	{
		switch (_iResult)
		{
		case 0:
			{
                fcUIM_Friend_FriendInfoData sAppFriendInfo = fcSingleton<fcFriendManager>.Instance.FindExternAppFriend(_strRequestName);
                if (sAppFriendInfo != null)
                {
                    // The app friend's display name is used to find the matching ExternFriendList
                    // entry. Only that entry's add button is hidden.
                    fcUIM_Friend_FriendInfoData sInfo = fcSingleton<fcFriendManager>.Instance.FindFriendData(fcE_FRIEND_PART.ExternFriendList, sAppFriendInfo.m_strName);
                    if (sInfo != null)
                        fcUIManager.m_FriendUI.p_scSearchList.HideButtonAddFriend(sInfo.m_strName);
                }
			}
			break;
		case 1: // (1:친구 지정개수 최대)
			{
				string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_Count");
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
			}
			break;

		case 2: // (2:대상친구의 비공개친구개수 지정개수 초과)
			{
				string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_Request");
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
			}
			break;
		case 3://(3:등록할 친구가 없음)
			{
				string str = fcSingleton<fcGameText>.Instance.GetText("Kakao_Not_Player");
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
			}
			break;
		case 4:// (4:대상친구의 공개친구개수 지정개수 초과)
			{
				string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_Target_Receive");
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
			}
			break;

		case 5://(5:대상친구의 친구요청개수 지정개수 초과)
			{
				string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Please_Receive");
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
			}
			break;

		case 7://(7:함께 할 사람 하루 최대 제한(한글 8자 / 영문 16자)
			{
				string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_One_Day");
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
			}
			break;

		case 8://(8:이미 요청한 상대)
			{
				string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Aleady_Request");
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);

			}
			break;
		case 6://(6:이미 등록중인 친구)
		case 9://(9:이미 친구를 맺은 대상)
			{
				string str = fcSingleton<fcGameText>.Instance.GetText("Friend_Aleady");
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
			}
			break;

		case 10: // 일일 친구신청 최대개수 초과
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("Friend_Limit_One_Day"),
				fcE_MESSAGEBOX_TYPE.OK);

			break;
		}

		return false;
	}
}
