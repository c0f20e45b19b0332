/*
 * Turns decoded server packets, plus a few locally built events, into fcGameMessage objects that
 * update dungeon, battle, chat, guestbook and guild UI and state. For packet messages, SetData
 * parses the bytes into fields, and Update later applies them, usually through UI panels that are
 * checked for null first. fcGameMessageManager runs Update on queued messages. A false result
 * means the message is finished, and true puts it back on the queue for the next manager update.
 * Most handlers return false. The battle skill list ack returns true to wait for a usable battle
 * state. The guild notify ack does most of its state changes inside SetData.
 */
using UnityEngine;

//던전 퍼스트 클리어
public class fcGM_Net_DungeonFirstClearNameAck : fcGameMessage
{
	private string nick_name = string.Empty;

	public fcGM_Net_DungeonFirstClearNameAck() {}

	/// <summary>
	/// Decodes the packet and converts its raw name field to a string, so Update only has to
	/// forward the result.
	/// </summary>
	public override void SetData(byte[] pData)
	{
	    IxlaBex.DungeonFirstClearNameAck msg = new IxlaBex.DungeonFirstClearNameAck();
		msg.ByteToPacket(pData);

		nick_name = fcNetManager.ConvertString(msg.nick_name);
	}

	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_DungeonFirstClearNameAck", "None");

		// The dungeon panel property can be null. In that case the name is dropped, and the
		// message still returns false and is not retried.
		fcUIM_NormalDungeon dungeonList = fcSingleton<fcUIManager>.Instance.p_NormalDungeonPanel_IfInActive;
		if( null != dungeonList )
		{
			dungeonList.PacketHandle_DungeonFirstClearNameAck(nick_name);
		}
		return false;
	}
}

//던전 클리어 히스토리
public class fcGM_Net_DungeonClearHistoryAck : fcGameMessage
{
	/// <summary>
	/// Holds exactly three history entries, matching the fixed loop bound used in SetData.
	/// </summary>
	public IxlaBex.DungeonClearHistoryInfo[] dungeon_clear_history_info = new IxlaBex.DungeonClearHistoryInfo[3];

	public fcGM_Net_DungeonClearHistoryAck() {}

	public override void SetData( byte[] pData )
	{
	    IxlaBex.DungeonClearHistoryAck msg = new IxlaBex.DungeonClearHistoryAck();
		msg.ByteToPacket( pData );

		// Reads indices 0 to 2 of the packet array and wraps each one in a new
		// DungeonClearHistoryInfo. Entries that are empty are copied as they are, unlike the
		// normal-mission handler below.
		for( int ii = 0; ii < 3; ++ii )
		{
			dungeon_clear_history_info[ii] = new IxlaBex.DungeonClearHistoryInfo(msg.dungeon_clear_history_info[ii]);
		}
    }

	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_DungeonClearHistoryAck", "None");

		fcUIM_NormalDungeon dungeonList = fcSingleton<fcUIManager>.Instance.p_NormalDungeonPanel_IfInActive;
		if( null != dungeonList )
		{
			dungeonList.PacketHandle_DungeonClearHistoryAck(dungeon_clear_history_info);
		}
		return false;
	}

}

public class fcGM_Net_NormalClearHistoryAck : fcGameMessage
{
	public System.Collections.Generic.List<IxlaBex.NormalClearHistoryInfo> normal_clear_history_infos = new System.Collections.Generic.List<IxlaBex.NormalClearHistoryInfo>();

	public fcGM_Net_NormalClearHistoryAck() {}

	public override void SetData( byte[] pData )
	{
	    IxlaBex.NormalClearHistoryAck msg = new IxlaBex.NormalClearHistoryAck();
		msg.ByteToPacket( pData );

		// Only non-empty entries are kept, so the list ends up with zero to three items. For
		// example, if only slot 1 is filled, the list holds one entry.
		for( int ii = 0; ii < 3; ++ii )
		{
			if(!msg.normal_clear_history_info[ii].IsEmpty)
				normal_clear_history_infos.Add(msg.normal_clear_history_info[ii]);
		}
	}

	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_NormalClearHistoryAck", "None");

		fcUIM_Mission_History mh = fcSingleton<fcUIManager>.Instance.p_NormalMissionHistory_IfInActive;
		if( null != mh )
		{
			// The list is passed by ref, so the history panel can replace or change this message's
			// list.
			mh.UpdateUI_History(ref normal_clear_history_infos);
		}
		

		return false;
	}

};

public class fcGM_Net_BattleSetPlayerSkillListAck : fcGameMessage
{
	private float[] _skill_time_list;
	private float _fUseSkillItemTime;	
	
	public fcGM_Net_BattleSetPlayerSkillListAck() {}

	public override void SetData( byte[] pData )
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_BattleSetPlayerSkillListAck " , "None");

	    IxlaBex.BattleSetPlayerSkillListAck msg = new IxlaBex.BattleSetPlayerSkillListAck();
		msg.ByteToPacket( pData );
		//받아온 시간으로 갱신.
		_skill_time_list = new float[10];
		for(int i=0; i<10; i++)
			_skill_time_list[i] = msg.skill_time[i];
		_fUseSkillItemTime = msg.use_skill_item_time;
		
		//패킷이 늦게 도착할 경우를 위한 처리.
		_fDelayTime = 0.1f;
	}
	
	public override bool Update()
	{
		// Without a battle UI the message returns false and is discarded, not retried.
		if( fcUIManager.m_BattleUI == null )
			return false;

		// Returning true while the battle status is Wait or NONE makes fcGameMessageManager add
		// the message back to the next list. It is retried on every manager update until the
		// battle reaches another state.
		if( fcBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.Wait || fcBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.NONE )
		{
			return true;
		}

		for(int i=0; i<10; i++)
		{
			fcBattleManager.Instance.p_PlayerSkillInfo.SetSkillCurrnetTime(i, _skill_time_list[i]);
		}

		// The skill item time is written after the ten per-slot times. All of this runs only once
		// the battle state allows it.
		fcBattleManager.Instance.p_PlayerSkillInfo.p_fUseSkillTime = _fUseSkillItemTime;
		return false;
	}

};

public class fcGM_SetPlayerSkillButton : fcGameMessage
{
	private fcCharacterObject _co;
	private fcDataInfoSkill _skill;
	private int _iIndex;
	private bool _bImmediately;
	
	/// <summary>
	/// A locally created message that carries no packet data. An optional delay can defer the
	/// button update through the manager's delay handling.
	/// </summary>
	public fcGM_SetPlayerSkillButton(fcCharacterObject co, fcDataInfoSkill skill, int iIndex, bool bImmediately = false, float fDelayTime = 0.0f)
	{
		_co = co;
		_skill = skill;
		_iIndex = iIndex;
		_bImmediately = bImmediately;
		_fDelayTime = fDelayTime;
	}
	
	public override bool Update()
	{
		//배틀 시퀀스중에만 보낸다.
		if( fcUIManager.m_BattleUI == null )
			return false;
		
		fcUIManager.m_BattleUI.SetSkillButton(_co, _skill, _iIndex, _bImmediately);
		
		return false;
	}
};

public class fcGM_Net_BattleUsePlayerSkillAck : fcGameMessage
{
	/// <summary>
	/// The packet's ack_type is cast straight to this enum, so the declaration order sets the wire
	/// values: 0 is Nak, 1 is SkillWait, 2 is UseSkill and 3 is UseSkillAI.
	/// </summary>
	public enum fcE_ACK_TYPE
	{
		Nak, 
		SkillWait,
		UseSkill,	
		UseSkillAI,
	};
	
	private fcE_ACK_TYPE	_eAckType;
	private int _iUseIndex;
	private int _iSkillKey;
	
	public fcGM_Net_BattleUsePlayerSkillAck() {}
	
	public fcGM_Net_BattleUsePlayerSkillAck(fcE_ACK_TYPE ackType, int iUseIndex = 0, int iSkillKey = 0)
	{
		_eAckType = ackType;
		_iUseIndex = iUseIndex;
		_iSkillKey = iSkillKey;
	}


	public override void SetData( byte[] pData )
	{
		IxlaBex.BattleUsePlayerSkillAck msg = new IxlaBex.BattleUsePlayerSkillAck();
		msg.ByteToPacket( pData );
		_eAckType = (fcE_ACK_TYPE)msg.ack_type;
		_iUseIndex = msg.use_index;
		_iSkillKey = msg.skill_key;

		fcDebug.Log("_NET_RECV_ : BattleUsePlayerSkillAck " + _eAckType.ToString() , "None");
	}

	public override bool Update()
	{
		if( fcUIManager.m_BattleUI == null )
			return false;

		fcBattleManagerBase SkillManager;

		//판매형 튜토리얼과 다른 모드에서는 Manager를 분리시켜서 사용한다.
		if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
		{
			SkillManager = fcTutorialBattleManager.Instance;
		}
		else
		{
			SkillManager = fcBattleManager.Instance;
		}

		switch( _eAckType )
		{
			// The button is shown as waiting. The running-skill display is drawn only if a skill
			// is found at that use index.
			case fcE_ACK_TYPE.SkillWait:
				fcUIManager.m_BattleUI.SetSkillButtonState(_iUseIndex, (int)fcUIB_Battle.fcE_BATTLE_SKILL_BUTTON_STATE.Wait);
				fcDataInfoSkill useSkill = SkillManager.p_PlayerSkillInfo.GetUseSkill(_iUseIndex);
				if( useSkill != null )
					fcUIManager.m_BattleUI.RunningSkill(useSkill.m_strIconName, _iUseIndex, true);
				break;
			// The skill's use time is reset first. The attack cry and icon are shown only when
			// both the skill and its hero are found. The button always switches to Running, even
			// when they are not found.
			case fcE_ACK_TYPE.UseSkill:
				SkillManager.p_PlayerSkillInfo.ResetUseSkillTime(_iUseIndex);
				fcDataInfoSkill pSkill = SkillManager.p_PlayerSkillInfo.GetUseSkill(_iUseIndex);
				fcCharacterObject pCharacter = SkillManager.p_PlayerSkillInfo.GetUseSkillHero(_iUseIndex);
				if(pSkill != null && pCharacter != null)
				{
					fcUIManager.m_BattleUI.RunningSkill(pSkill.m_strIconName, _iUseIndex, false);
					fcUIManager.m_BattleUI.SetAttackCry(pCharacter, pSkill.m_strName);
				}
				fcUIManager.m_BattleUI.SetSkillButtonState(_iUseIndex, (int)fcUIB_Battle.fcE_BATTLE_SKILL_BUTTON_STATE.Running);
				break;
			// For AI skills, _iUseIndex is used as a battle uid and _iSkillKey as a data key. The
			// cry needs both lookups to succeed, while the system message needs only the skill.
			case fcE_ACK_TYPE.UseSkillAI:
				fcDataInfoSkill pAISkill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(_iSkillKey, fcE_DATAINFO_TYPE.Skill);
				fcCharacterObject pAICharacter = SkillManager.FindCharacterByBattleUid(_iUseIndex);
				if(pAISkill != null && pAICharacter != null)
					fcUIManager.m_BattleUI.SetAttackCry(pAICharacter, pAISkill.m_strName);
				if(pAISkill != null)
					fcUIManager.m_BattleUI.SetSystemMessage(pAISkill.GetMessage(), true);
				break;
			// For a Nak, _iSkillKey holds the nak reason. The button goes back to its clickable
			// state unless the reason is AlreadySkill, and the battle manager is always told the
			// reason.
			case fcE_ACK_TYPE.Nak:
				fcE_USESKILL_NAK_TYPE nakType = (fcE_USESKILL_NAK_TYPE)_iSkillKey;
				if( nakType != fcE_USESKILL_NAK_TYPE.AlreadySkill)
					fcUIManager.m_BattleUI.SetSkillButtonState(_iUseIndex, (int)fcUIB_Battle.fcE_BATTLE_SKILL_BUTTON_STATE.ClickState);
				SkillManager.SetUseSkillNak(nakType);
				break;
		}

		return false;
	}

};

public class fcGM_Net_ChatAck  : fcGameMessage
{
	private string _strName;
	private string _strMessage;
	private fcE_CHATTING_TYPE _eChatType;
	private fcE_PVP_GRADE	_eArenaGrade;
	private fcE_GRADE_TYPE	_eDarkRaidRewardGrade;
	
	public fcGM_Net_ChatAck() {}
	/// <summary>
	/// Builds an outgoing-style chat entry under the local player's nickname, without parsing any
	/// packet.
	/// </summary>
	public fcGM_Net_ChatAck(fcE_CHATTING_TYPE eChatType, string strMessage)
	{
		_strName = fcSingleton<fcPlayerInfo>.Instance.m_strNickName;
		_strMessage = strMessage;
		_eChatType = eChatType;
	}
	public fcGM_Net_ChatAck(string strName )
	{
		_eChatType = fcE_CHATTING_TYPE.NORMAL;
		_strName = strName;
		_strMessage = "test";
	}
	
	public override void SetData( byte[] pData )
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ChatAck " , "None");

		IxlaBex.ChatAck	msg = new IxlaBex.ChatAck();
		msg.ByteToPacket( pData );


		// Packet chat is always tagged NORMAL, whatever the sender's context. Guild chat uses its
		// own message class below.
		_eChatType = fcE_CHATTING_TYPE.NORMAL;
		_strName = fcNetManager.ConvertString(msg.name);
		_strMessage =  fcNetManager.ConvertString(msg.message);
		_eArenaGrade = (fcE_PVP_GRADE)msg.arena_grade;
		_eDarkRaidRewardGrade = (fcE_GRADE_TYPE)msg.dark_raid_grade;
	}
	
	public override bool Update()
	{
		if( fcUIManager.m_ChatUI != null )
		{
			fcUIManager.m_ChatUI.AddChat(_eChatType, _strMessage, _strName, _eArenaGrade, _eDarkRaidRewardGrade);
		}
			
		// The sender's name is passed to the friend manager on every chat, even when no chat UI
		// exists.
		fcSingleton<fcFriendManager>.Instance.AddRecommendFriend(_strName);
		
		return false;
	}
};

//방명록 서명
public class fcGM_Net_SignGuestBookAck : fcGameMessage
{
	private ulong	_iUID;
	
	public fcGM_Net_SignGuestBookAck() {}

	public override void SetData( byte[] pData )
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_SignGuestBookAck ", "None");

		IxlaBex.SignGuestBookAck	msg = new IxlaBex.SignGuestBookAck();
		msg.ByteToPacket( pData );
		
		_iUID = msg.guestbook_no;
	}
	
	public override bool Update()
	{
		//실패
		if( _iUID == 0 )
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);
			
			return false;
		}
		
		
		fcUIM_MailDataInfo data = new fcUIM_MailDataInfo();
		data.m_iUID = _iUID;
		data.m_iLevel = fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iLevel;
		data.m_strName = fcSingleton<fcPlayerInfo>.Instance.m_strNickName;
		data.m_text = fcUIManager.m_MailUI.p_strMyMessage;
		// The entry is built locally from the player's own data and the message still held by the
		// mail UI. Its timestamp is the client clock, not a server time.
		data.m_dt = System.DateTime.Now;
		data.m_bMyPost = true;
		data.m_strPhoto = fcSingleton<fcPlayerInfo>.Instance.GetReaderHeroIcon();
		
		fcUIManager.m_MailUI.AddGuestBook(data);
		
		fcUIManager.m_MailUI.p_scDragPanel.UpdateScrollDelay(0.2f, true);
		
		return false;
	}
};

//방명록 가져오기
public class fcGM_Net_GetGuestBookAck : fcGameMessage
{
	private int	_iCurPage;
	private fcUIM_MailDataInfo[] _guestbook_data = new fcUIM_MailDataInfo[10];

	private int _iNextPage = -1;	//서버로부터 받은 nextPage 값이 0이 아닌지 확인하기 위한 값
									//local에서만 사용한다.
	
	public fcGM_Net_GetGuestBookAck() {}

	public override void SetData( byte[] pData )
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetGuestBookAck ", "None");

		IxlaBex.GetGuestBookAck	msg = new IxlaBex.GetGuestBookAck();
		msg.ByteToPacket( pData );
		
		// All ten slots are rewritten on each parse. Slots at or past msg.count are set to null,
		// so entries from an earlier page are not carried over.
		for( int ii = 0; ii < 10; ++ii )
		{
			if( ii < msg.count )
			{
				fcUIM_MailDataInfo data = new fcUIM_MailDataInfo();
				data.m_iUID = msg.guestbook_data[ii].id;
				data.m_iLevel = msg.guestbook_data[ii].guest_level;
				data.m_strName = fcNetManager.ConvertString(msg.guestbook_data[ii].guest_name);
				data.m_text = fcNetManager.ConvertString(msg.guestbook_data[ii].message);
				data.m_dt = fcGlobalObject.ConvertDateTime(msg.guestbook_data[ii].time);
				data.m_strPhoto = fcSingleton<fcUIManager>.Instance.GetHeroIcon(msg.guestbook_data[ii].guest_image);
				// An entry counts as the player's own post when its name matches the player's
				// nickname.
				data.m_bMyPost = (data.m_strName == fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
				data.m_bSecret = (msg.guestbook_data[ii].secret == 1 ? true : false);
				
				_guestbook_data[ii] = data;
			}
			else
			{
				_guestbook_data[ii] = null;
			}
		}
		
		// _iCurPage is set only when there is no next page, to current_page minus 1. For example,
		// current_page 3 with next_page 0 gives 2. Otherwise it keeps its existing value, which is
		// 0 on a new instance.
		if( msg.next_page == 0 )
			_iCurPage = (int)(msg.current_page-1);
		
		_iNextPage = (int)msg.next_page;
	}
	
	public override bool Update()
	{
		fcUIManager.m_MailUI.AddGuestBook(_guestbook_data);
		fcUIManager.m_MailUI.p_iMailCurPage = _iCurPage;
		
		//next page가 0일 경우 아무 처리도 하지 않아도 FinishAddItem에서 현재 페이지를 1로 셋팅.
		//next page가 0이 아닐 경우 있다고 알려줌.
		if( _iNextPage != 0 )
		{
			fcUIManager.m_MailUI.p_scDragPanel.FinishAddItem(true);
		}
		
		return false;
	}
}

//방명록 지우기
public class fcGM_Net_DeleteGuestBookAck : fcGameMessage
{
	private ulong	_iDeleteNo;
	
	public fcGM_Net_DeleteGuestBookAck() {}

	public override void SetData( byte[] pData )
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_DeleteGuestBookAck ", "None");

		IxlaBex.DeleteGuestBookAck	msg = new IxlaBex.DeleteGuestBookAck();
		msg.ByteToPacket( pData );
		
		_iDeleteNo = msg.guestbook_no;
	}
	
	public override bool Update()
	{
		// Removes the entry by its guestbook number. The true flag is passed on to the mail UI as
		// it is.
		fcUIManager.m_MailUI.DeleteItem(_iDeleteNo, true);
		
		return false;
	}
};

//채팅방 등록
public class fcGM_Net_RegisterPlayerChatAck : fcGameMessage
{
	private short	_usRoomNumber = 0;
	private string _strLanguage = string.Empty;
	
	public fcGM_Net_RegisterPlayerChatAck() {}

	public override void SetData( byte[] pData )
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RegisterPlayerChatAck ", "None");

		IxlaBex.RegisterPlayerChatAck	msg = new IxlaBex.RegisterPlayerChatAck();
		msg.ByteToPacket( pData );
		
		_usRoomNumber = msg.room;
		_strLanguage = fcNetManager.ConvertString(msg.language);
	}
	
	public override bool Update()
	{
		string strText = fcSingleton<fcGameText>.Instance.GetText("Chat_Registered_Channel");
		
		// The server room number is zero-based and shown plus one. For example, room 0 appears as
		// channel 1 in the notice.
		strText = strText.Replace("{lan}", _strLanguage);
		
		strText = strText.Replace("{Number}", (_usRoomNumber+1).ToString());
		
		fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.NOTICE, strText, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
		fcUIManager.m_ChatUI.p_usChannelNumber = _usRoomNumber;

		// A move request is sent only when a previous language and channel are stored (non-empty
		// language, channel not -1) and the server placed the player somewhere else.
		if(fcSingleton<fcPlayerInfo>.Instance.m_strLastChatLanguage.Length > 0 && fcSingleton<fcPlayerInfo>.Instance.m_shLastChatChannel != -1)
		{
			if(_strLanguage != fcSingleton<fcPlayerInfo>.Instance.m_strLastChatLanguage || _usRoomNumber != fcSingleton<fcPlayerInfo>.Instance.m_shLastChatChannel)
			{
				// The pre-increment sends the stored channel plus one and also writes that value
				// into the player info. For example, a stored 4 sends 5. The lines below then
				// overwrite the stored channel with the registered room.
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Chat.Packet_MoveChatRoomReq(fcSingleton<fcPlayerInfo>.Instance.m_strLastChatLanguage, ++fcSingleton<fcPlayerInfo>.Instance.m_shLastChatChannel);
			}
		}

		// The stored language and channel are updated after the comparison above, so they always
		// end up matching this registration.
		fcSingleton<fcPlayerInfo>.Instance.m_shLastChatChannel = _usRoomNumber;
		fcSingleton<fcPlayerInfo>.Instance.m_strLastChatLanguage = _strLanguage;
		
		
		//길드 공지사항 표시
		if( fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iShowNotice == 1 )
		{
			string strText2 = fcSingleton<fcGameText>.Instance.GetText("Guild_Notice");
			strText2 = strText2.Replace("{msg}", fcSingleton<fcGuildManager>.Instance._cGuildInfo._strNotice);
			fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.GUILD_NOTIFY, strText2, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);

			fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iShowNotice = 3;
		}
		else
		{
			fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iShowNotice = 2; 
		}
		
		return false;
	}
};

public class fcGM_Net_RegisterGuildPlayerChatAck : fcGameMessage
{
	public fcGM_Net_RegisterGuildPlayerChatAck() {}

	public override void SetData( byte[] pData )
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RegisterGuildPlayerChatAck ", "None");

		IxlaBex.RegisterGuildPlayerAck	msg = new IxlaBex.RegisterGuildPlayerAck();
		msg.ByteToPacket( pData );
		
		// The guild number is stored and a guild info request may be sent while parsing. The
		// request goes out only for a non-zero guild and when the community menu is allowed.
		// Update has nothing left to do.
		fcSingleton<fcGuildManager>.Instance._ulGuildNo = (ulong)msg.guild_no;
		if( fcSingleton<fcGuildManager>.Instance._ulGuildNo != 0 && fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu )
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.GetGuildInfoReq((long)fcSingleton<fcGuildManager>.Instance._ulGuildNo);
	}
	
	public override bool Update()
	{		
		return false;
	}
};

//채팅 채널 이동 답변
public class fcGM_Net_MoveChatRoomAck : fcGameMessage
{
	private byte _btResult	= 0;
	private short	_usRoomNumber = 0;
	private string _strLanguage = string.Empty;
	
	public fcGM_Net_MoveChatRoomAck() {}

	public override void SetData( byte[] pData )
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_MoveChatRoomAck ", "None");

		IxlaBex.MoveChatRoomAck	msg = new IxlaBex.MoveChatRoomAck();
		msg.ByteToPacket( pData );
		
		_btResult = msg.result;
		_usRoomNumber = msg.room;
		_strLanguage = fcNetManager.ConvertString(msg.language);
	}
	
	public override bool Update()
	{
		// Result 0 registers the new channel the same way the registration ack does. Result 2 only
		// shows the full-channel notice. Any other result does nothing.
		switch(_btResult)
		{
		case 0:
			string strText = fcSingleton<fcGameText>.Instance.GetText("Chat_Registered_Channel");
			
			strText = strText.Replace("{lan}", _strLanguage);
			
			strText = strText.Replace("{Number}", (_usRoomNumber+1).ToString());
		
			fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.NOTICE, strText, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
			fcUIManager.m_ChatUI.p_usChannelNumber = _usRoomNumber;
			
			fcSingleton<fcPlayerInfo>.Instance.m_shLastChatChannel = _usRoomNumber;
			fcSingleton<fcPlayerInfo>.Instance.m_strLastChatLanguage = _strLanguage;
			break;
		case 2:
			string strText2;
			
			strText2 = fcSingleton<fcGameText>.Instance.GetText("Chat_Full_Channel");
			strText2 = strText2.Replace("{lan}", _strLanguage);
			fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.NOTICE, strText2, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
			break;
		}
		
		return false;
	}
};

public class fcGM_Net_GuildChatAck  : fcGameMessage
{
	private string _strName;
	private string _strMessage;
	private fcE_CHATTING_TYPE _eChatType;
	private fcE_PVP_GRADE	_eArenaGrade;
	
	public fcGM_Net_GuildChatAck() {}
	public fcGM_Net_GuildChatAck(fcE_CHATTING_TYPE eChatType, string strMessage)
	{
		_strName = fcSingleton<fcPlayerInfo>.Instance.m_strNickName;
		_strMessage = strMessage;
		_eChatType = eChatType;
	}
	public fcGM_Net_GuildChatAck(string strName )
	{
		_eChatType = fcE_CHATTING_TYPE.NORMAL;
		_strName = strName;
		_strMessage = "test";
	}
	
	public override void SetData( byte[] pData )
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GuildChatAck " , "None");

	    IxlaBex.GuildChatAck	msg = new IxlaBex.GuildChatAck();
		msg.ByteToPacket( pData );

		
		// Every chat decoded here is tagged GUILD, and no raid grade is carried, so Normal is
		// passed to the chat UI.
		_eChatType = fcE_CHATTING_TYPE.GUILD;
		_strName = fcNetManager.ConvertString(msg.name);
		_strMessage = fcNetManager.ConvertString(msg.message);
		_eArenaGrade = (fcE_PVP_GRADE)msg.arena_grade;
	}
	
	public override bool Update()
	{
		if( fcUIManager.m_ChatUI != null )
		{
			fcUIManager.m_ChatUI.AddChat(_eChatType, _strMessage, _strName, _eArenaGrade, fcE_GRADE_TYPE.Normal);
		}
			
			// As with normal chat, the sender is offered to the friend manager even without a chat
			// UI.
			fcSingleton<fcFriendManager>.Instance.AddRecommendFriend(_strName);
		
		return false;
	}
};

public class fcGM_Net_NotifyGuildMemberInfoAck : fcGameMessage
{
	private byte _ackType;
	private string _strMember;
	
	public fcGM_Net_NotifyGuildMemberInfoAck() {}

	public override void SetData( byte[] pData )
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyGuildMemberInfoAck ", "None");
		
	    IxlaBex.NotifyGuildMemberInfoAck msg = new IxlaBex.NotifyGuildMemberInfoAck();
		msg.ByteToPacket( pData );
		
		// The raw ack type is kept so that Update can repeat the same filtering after this method
		// has applied the state changes.
		_ackType = msg.ack_type;
		fcE_GUILD_NOTIFY_TYPE	ackType = (fcE_GUILD_NOTIFY_TYPE)_ackType;
		
		// LEVELUP_MEMBER returns before the member name is read, so _strMember stays unset. Update
		// skips this type for that reason.
		if( ackType == fcE_GUILD_NOTIFY_TYPE.LEVELUP_MEMBER )
			return;

		_strMember = fcNetManager.ConvertString(msg.member_info.name);
		
		switch( ackType )
		{
			case fcE_GUILD_NOTIFY_TYPE.CHANGE_INTRODUCTION:
			case fcE_GUILD_NOTIFY_TYPE.CHANGE_NOTICE:
			fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Guild, true);
			break;
		}
		
		// The member count from the packet is stored for joins, quits and expulsions. The count
		// label is refreshed only when UI 8 part 3 is open.
		if( ackType == fcE_GUILD_NOTIFY_TYPE.EXPEL_MEMBER || ackType == fcE_GUILD_NOTIFY_TYPE.QUIT_MEMBER || ackType == fcE_GUILD_NOTIFY_TYPE.ADD_MEMBER )
		{
			fcSingleton<fcGuildManager>.Instance._cGuildInfo._iMemberCount = msg.member_count;
			
			if(fcSingleton<fcUIManager>.Instance.m_iCurUI == 8 && fcSingleton<fcUIManager>.Instance.p_iPart == 3)
				fcUIManager.m_GuildUI.p_scGuildInfo.SetMemberCount();
		}
		
		if( ackType == fcE_GUILD_NOTIFY_TYPE.EXPEL_MEMBER || ackType == fcE_GUILD_NOTIFY_TYPE.QUIT_MEMBER )
		{
			// If the player's own name matches, the whole guild state is reset. An expulsion also
			// changes the scene when level 2 and UI 8 are active. For another member, only that
			// member is removed.
			if( fcSingleton<fcPlayerInfo>.Instance.m_strNickName == _strMember )
			{
				fcSingleton<fcGuildManager>.Instance.Reset();
				if( ackType == fcE_GUILD_NOTIFY_TYPE.EXPEL_MEMBER && Application.loadedLevel == 2 && fcSingleton<fcUIManager>.Instance.m_iCurUI == 8 )
					fcSingleton<fcUIManager>.Instance.ChangeScene(0, 0);
			}
			else
			{
				fcSingleton<fcGuildManager>.Instance.RemoveGuildMemberData((ulong)msg.member_info.account_no);
				
				if( Application.loadedLevel == 2 && fcSingleton<fcUIManager>.Instance.m_iCurUI == 8 )
				{
					if( fcSingleton<fcUIManager>.Instance.p_iPart == 3 )
						fcUIManager.m_GuildUI.p_scGuildInfo.p_scGuildMemberPanel.RemoveMember((ulong)msg.member_info.account_no);
					else if( fcSingleton<fcUIManager>.Instance.p_iPart == 5 )
						fcUIManager.m_GuildUI.p_scGuildInfo.p_scGuildManagementPanel.RemoveMember((ulong)msg.member_info.account_no);
				}
			}
		}
		else if( ackType == fcE_GUILD_NOTIFY_TYPE.ADD_MEMBER )
		{

			// The new member's index argument is the current member count, taken before the add.
			fcSingleton<fcGuildManager>.Instance.AddGuildMemberData(	new fcUIM_Guild_GuildMemberData((ulong)msg.member_info.account_no,
																	_strMember,
																	msg.member_info.level,
																	msg.member_info.grade,
																	fcNetManager.ConvertString(msg.member_info.buddy_message),
																	msg.member_info.is_online,
																	(ulong)msg.member_info.time_seconds_after_disconnect,
																	fcSingleton<fcGuildManager>.Instance.GetGuildMemberCount(),
																	(ulong)msg.guild_no,
																	msg.member_info.point));
			
			if(Application.loadedLevel == 2 && fcSingleton<fcUIManager>.Instance.m_iCurUI == 8 )
			{
				if( fcSingleton<fcUIManager>.Instance.p_iPart == 3 || fcSingleton<fcUIManager>.Instance.p_iPart == 5 )
					fcUIManager.m_GuildUI.p_scGuildInfo.UpdateGuildMember();
			}
		}
		else if( ackType == fcE_GUILD_NOTIFY_TYPE.DELETED )
		{
			// A deleted guild clears the requested guild number. The create info is refreshed only
			// when level 2, UI 8 and part 1 are active.
			fcSingleton<fcGuildManager>.Instance.m_cRequestGuildInfo._ulNo = 0;
			
			if(Application.loadedLevel == 2 && fcSingleton<fcUIManager>.Instance.m_iCurUI == 8 && fcSingleton<fcUIManager>.Instance.p_iPart == 1 )
				fcUIManager.m_GuildUI.SetCreateInfo();
		}
		else if( ackType == fcE_GUILD_NOTIFY_TYPE.ONLINE_MEMBER )
		{
			// The online and offline notices only flip the flag on member data that already
			// exists. Unknown accounts are ignored.
			fcUIM_Guild_GuildMemberData memberData = fcSingleton<fcGuildManager>.Instance.GetGuildMemberData((ulong)msg.member_info.account_no);
			
			if( memberData != null )
			{
				memberData._bOnline = true;
			}

		}
		else if( ackType == fcE_GUILD_NOTIFY_TYPE.OFFLINE_MEMBER )
		{
			fcUIM_Guild_GuildMemberData memberData = fcSingleton<fcGuildManager>.Instance.GetGuildMemberData((ulong)msg.member_info.account_no);
			
			if( memberData != null )
			{
				memberData._bOnline = false;
			}
		}
		else if (ackType == fcE_GUILD_NOTIFY_TYPE.PROMOTE_MEMBER)
		{
			// Promotions update the grade and post their own chat line here. Update returns early
			// for this type, so the notice is not shown twice.
			fcSingleton<fcGuildManager>.Instance.ChangeMemberGrade((ulong)msg.member_info.account_no, msg.member_info.grade);
			
			string strText = fcSingleton<fcGameText>.Instance.GetText("Guild_Change_Grade");
			strText = strText.Replace("{name}", _strMember);
			strText = strText.Replace("{grade}", fcGAME_TYPE.GetGuildGradeName((fcE_GUILD_MEMBER_GRADE)msg.member_info.grade));
			fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.GUILD_NOTIFY, strText, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
			
			if( Application.loadedLevel == 2 && fcSingleton<fcUIManager>.Instance.m_iCurUI == 8 )
			{
				if( fcSingleton<fcUIManager>.Instance.p_iPart == 3 )
				{
					fcUIManager.m_GuildUI.p_scGuildInfo.p_scGuildMemberPanel.UpdateGuildMemberGrade((long)msg.member_info.account_no, msg.member_info.grade);
					// When the promoted account is the player's own, the guild info screen is
					// rebuilt so that it reflects the new grade.
					if(msg.member_info.account_no == (long)fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber)
					{
						fcUIManager.m_GuildUI.InfoSceneInit();
						fcUIManager.m_GuildUI.p_scGuildInfo.SetGuildInfo();
						fcUIManager.m_GuildUI.p_scGuildInfo.UpdateGuildMember();
					}
				}
				else if( fcSingleton<fcUIManager>.Instance.p_iPart == 6 && msg.member_info.account_no == (long)fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber && msg.member_info.grade == 0)
				{
					fcSingleton<fcUIManager>.Instance.ChangeScene(8, 3);
				}
			}
			
		}
	
	}
	
	public override bool Update()
	{		
		// Only notify types that were not already handled in SetData reach the chat text below.
		fcE_GUILD_NOTIFY_TYPE	ackType = (fcE_GUILD_NOTIFY_TYPE)_ackType;
		if( ackType == fcE_GUILD_NOTIFY_TYPE.LEVELUP_MEMBER || ackType == fcE_GUILD_NOTIFY_TYPE.PROMOTE_MEMBER  )
			return false;

		// The text key is built from the enum name. For example, ADD_MEMBER looks up
		// "Guild_NotifyMessage_ADD_MEMBER", and {name} is replaced with the member's name.
		string strkey = "Guild_NotifyMessage_" + ackType.ToString();
		string strText = fcSingleton<fcGameText>.Instance.GetText(strkey);
		strText = strText.Replace("{name}", _strMember);
		
		fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.GUILD_NOTIFY, strText, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
		return false;
	}

};
