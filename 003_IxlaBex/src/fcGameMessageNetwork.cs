/*
 * Each class turns one server packet into game state. SetData parses the raw bytes with the
 * matching packet's ByteToPacket. It then either keeps the needed fields in private fields or
 * writes them straight into fcPlayerInfo, fcGameEventManager or the UI. Update logs the receipt
 * and applies any cached fields to the shared singletons and open screens, so SetData must run
 * before Update on the same instance. Every Update returns false, except fcGM_Net_ReviewAck, which
 * returns true after shortening _fDelayTime whenever _CheckRun reports the screen as busy.
 */
using UnityEngine;

/// <summary>
/// Holds the result code and two next-event times from the time-sync packet, and applies the times
/// only when the server reports success.
/// </summary>
public class fcGM_Net_SyncTimeAck : fcGameMessage
{
	private int _result;
	/// <summary>
	/// Both times are widened to ulong on read and narrowed back to int in Update; that unchecked
	/// cast keeps only the low 32 bits, so 4294967297 would arrive as 1.
	/// </summary>
	private ulong _iNextStartRaidTime;
	private ulong _iNextProvideCaratTime;
	
	public fcGM_Net_SyncTimeAck()
	{
	}
	
	public override void SetData( byte[] pData )
	{
		IxlaBex.SyncTimeAck cPacket = new IxlaBex.SyncTimeAck();
		cPacket.ByteToPacket(pData);
		
		this._result = cPacket.result;
		this._iNextStartRaidTime = (ulong)cPacket.next_raid_start_time;
		this._iNextProvideCaratTime = (ulong)cPacket.next_receive_carat_time;
	}
	
	public override bool Update()
	{
		fcDebug.Log( "_NET_RECV_ : fcGM_Net_SyncTimeAck", "None");
		
		// Any nonzero result leaves the raid time and carat time as they were; the method still
		// returns false, so nothing else happens.
		if (this._result == 0)
		{
			fcBattleManager.Instance.SetNextWorldRaidTime((int)this._iNextStartRaidTime);
			fcSingleton<fcPlayerInfo>.Instance.SetNextProvideCaratTime((int)this._iNextProvideCaratTime);
		}
		
		return false;
	}
}

/// <summary>
/// Caches the active time-attack buff key and its remaining-time value, then copies both into the
/// player info in Update.
/// </summary>
public class fcGM_Net_GetTimeAttackBuffAck : fcGameMessage
{
	private int _iKey;
	private int _iRemainTime;
	
	public fcGM_Net_GetTimeAttackBuffAck()
	{
	} // fcGM_Net_GetTimeAttackBuffAck()
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.GetTimeAttackBuffAck cPacket = new IxlaBex.GetTimeAttackBuffAck();
		cPacket.ByteToPacket(pData);
		
		this._iKey = cPacket.timeattack_buff_key;
		this._iRemainTime = (int)cPacket.timeattack_buff_time;
	}
	
	public override bool Update()
	{
		fcDebug.Log( "_NET_RECV_ : fcGM_Net_GetTimeAttackBuffAck", "None");
		
		fcSingleton<fcPlayerInfo>.Instance.p_iTimeAttackBuffKey = this._iKey;
		// The raw remaining-time integer goes through fcGlobalObject.ConvertDateTime to fill the
		// buff end field, rather than being stored as a count.
		fcSingleton<fcPlayerInfo>.Instance.m_dtEndTimeAttackBuff = fcGlobalObject.ConvertDateTime(this._iRemainTime);
		
		// The selection-UI flag is rewritten on every ack: it is true only when a previous buff
		// key is positive, and zero or negative clears it.
		if ( fcSingleton<fcPlayerInfo>.Instance.m_iPrevTimeattackBuffKey > 0)
			fcSingleton<fcPlayerInfo>.Instance.m_bShowTimeAttackBuffSelectUI = true;
		
		else
			fcSingleton<fcPlayerInfo>.Instance.m_bShowTimeAttackBuffSelectUI = false;
		
		return false;
	} // Update()
} // fcGM_Net_GetTimeAttackBuffAck

/// <summary>
/// Switches the active hero deck and rebuilds the five-slot team from that deck's hero keys, then
/// refreshes whichever deck screens are open.
/// </summary>
public class fcGM_Net_ChangeHeroDeckAck : fcGameMessage
{
	private int _iDeckNo;
	
	public fcGM_Net_ChangeHeroDeckAck()
	{
	} // fcGM_Net_ChangeHeroDeckAck()
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.ChangeHeroDeckAck cPacket = new IxlaBex.ChangeHeroDeckAck();
		cPacket.ByteToPacket(pData);
		
		this._iDeckNo = cPacket.deck_no;
	}
	
	public override bool Update()
	{
		fcDebug.Log( "_NET_RECV_ : fcGM_Net_GetHeroDeckAck", "None");
		
		// The deck index is stored before the team is rebuilt, so anything reading p_iDeckIndex
		// afterwards matches the new team.
		fcSingleton<fcPlayerInfo>.Instance.p_iDeckIndex = this._iDeckNo;
		// The team is cleared first and then every slot is set again below, so no hero from the
		// old deck survives.
		fcSingleton<fcPlayerInfo>.Instance.m_Team.ResetCharacter();
		
		fcCharacterObject cCharacter = null;
		// The slot count is fixed at five, so p_DeckList[_iDeckNo] must hold at least five keys,
		// and _iDeckNo must be a valid row.
		for (int i = 0; i < 5; ++i)
		{
			// Resetting to null on each pass makes a slot whose key is 0 or less receive null
			// instead of the hero found for the previous slot.
			cCharacter = null;
			
			//캐릭터가 있으면 생성(없으면 널)
			if (fcSingleton<fcPlayerInfo>.Instance.p_DeckList[this._iDeckNo][i] > 0)
				cCharacter = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(fcSingleton<fcPlayerInfo>.Instance.p_DeckList[this._iDeckNo][i]);
			
			
			// SetCharacter is called for all five slots, including empty ones, so empty positions
			// are explicitly set to null.
			fcSingleton<fcPlayerInfo>.Instance.m_Team.SetCharacter(i, cCharacter);
		}
		
		//ui가 열려있으면 갱신(메인이랑 배틀시작메시지)
		if (Application.loadedLevel == (int)fcGAME_TYPE.MainScene && fcUIManager.m_HeroUI != null)
		{
			// The hero screen is refreshed only when it is the current UI; the battle-start check
			// below runs regardless of which UI is current.
			if (fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_UI_TYPE.Hero)
			{
				fcUIManager.m_HeroUI.p_scDeckPanel.ChangeDeckInfo();
				fcUIManager.m_HeroUI.RefreshUI();
			}
			
			if (fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject.activeInHierarchy == true)
			{
				fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.RefreshDeck();
			}
		}
		return false;
	} // Update()
} // fcGM_Net_ChangeHeroDeckAck

/// <summary>
/// Receives which content features are unlocked, copies the flags into m_ContentsDataLevel, and
/// pulls recorded stage progress back to the highest grade the server allows.
/// </summary>
public class fcGM_Net_ContentsDataLevelAck : fcGameMessage
{
	private int _iSpace;
	private int _iContinent;
	private int _iDungeon;
	
	private bool _bTranscendence;
	private bool _bAccessory;
	private bool _bChangeHero;
	private bool _bFirstPurchase;
	private bool _bEventDungeon;
	private bool _bDailyQuest;
	private bool _bTradeItem;
	private bool _bGuild;
	private int  _iOpenStageGrade;
	private bool _bGuildRaid;
	private bool _bExpedition;
	private bool _bDarkDungeon;
	private bool _bDarkRaid;
	private bool _bPromotionHero;
	private bool _bRandomPromotionHero;
	private bool _bTranscendenceItem;
	private bool _bPromotionItem;
	private bool _bRandomPromotionItem;
	
	public fcGM_Net_ContentsDataLevelAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.ContentsDataLevelAck cPacket = new IxlaBex.ContentsDataLevelAck();
		cPacket.ByteToPacket(pData);
		
		this._iContinent = cPacket.open_continent;
		this._iDungeon = cPacket.dungeon_floor;
		
		this._bTranscendence = cPacket.enable_transcendence;
		this._bAccessory = cPacket.enable_accessory;
		this._bChangeHero = cPacket.enable_change_hero;
		// This flag is not kept in m_ContentsDataLevel; Update sends it to
		// fcGameEventManager.m_bFirstPurchaseEvent instead.
		this._bFirstPurchase = cPacket.enable_first_purchase_in_term;
		this._bEventDungeon = cPacket.enable_event_dungeon;
		this._bDailyQuest = cPacket.enable_daily_quest;
		this._bTradeItem = cPacket.enable_item_trade;
		this._bGuild = cPacket.enable_guild;
		this._iOpenStageGrade = cPacket.open_stage_grade;
		this._bGuildRaid = cPacket.enable_guild_raid;
		this._bExpedition = cPacket.enable_expedition;
		this._bDarkDungeon = cPacket.enable_dark_dungeon;
		this._bDarkRaid = cPacket.enable_world_dark_raid;
		this._bPromotionHero = cPacket.enable_promotion_hero;
		this._bRandomPromotionHero = cPacket.enable_random_promotion_hero;
		this._bTranscendenceItem = cPacket.enable_transcendence_item;
		this._bPromotionItem = cPacket.enable_promotion_item;
		this._bRandomPromotionItem = cPacket.enable_random_promotion_item;
	}
	
	public override bool Update()
	{
		fcDebug.Log( "_NET_RECV_ : fcGM_Net_ContentsDataLevelAck", "None");
		
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iSpace = this._iSpace;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iContinent = this._iContinent;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iDungeon = this._iDungeon;
		
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTranscendence = this._bTranscendence;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bAccessory = this._bAccessory;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bChangeHero = this._bChangeHero;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bEventDungeon = this._bEventDungeon;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bDailyQuest = this._bDailyQuest;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTradeItem = this._bTradeItem;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bGuild = this._bGuild;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade = this._iOpenStageGrade;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_GuildRaid = this._bGuildRaid;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bExpedition = this._bExpedition;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bDarkDungeon = this._bDarkDungeon;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bDarkRaid = this._bDarkRaid;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bPromotionHero = this._bPromotionHero;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bRandomPromotionHero = this._bRandomPromotionHero;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTranscendenceHeroUseItem = this._bTranscendenceItem;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bPromotionItem = this._bPromotionItem;
		fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bRandomPromotionItem = this._bRandomPromotionItem;

		fcSingleton<fcGameEventManager>.Instance.m_bFirstPurchaseEvent = this._bFirstPurchase;
		
		// Enum values compare by their underlying numbers. If the cleared grade is 3 and the
		// opened grade is 2, progress drops to grade 2 with clear mission 10 on the planet
		// returned for that grade. An equal or lower cleared grade leaves everything unchanged.
		if (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade > (fcE_MISSION_GRADE_TYPE)this._iOpenStageGrade)
		{
			// The same 10 passed to GetDataInfoPlanetKey is written as p_iClearMission below, so
			// the lookup and the stored mission stay consistent.
			int iPlanetKey = fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey(10, (fcE_MISSION_GRADE_TYPE)this._iOpenStageGrade);
			
			fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade = (fcE_MISSION_GRADE_TYPE)this._iOpenStageGrade;
			fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet = iPlanetKey;
			fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearMission = 10;
			
			// The current planet is only ever lowered to the clamped planet key here, never
			// raised.
			if (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet > iPlanetKey)
			{
				fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet = iPlanetKey;
			}
			
			// The current mission grade follows the clamped value so the player is not left on a
			// grade that is no longer open.
			fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade = fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade;
		}

		return false;
	}
}

/// <summary>
/// Does all its work in SetData: it fills the attendance reward table and raises the attendance UI
/// flag, while Update only logs.
/// </summary>
public class fcGM_Net_CheckAttendanceInfoAck : fcGameMessage
{
	public fcGM_Net_CheckAttendanceInfoAck()
	{
		
	}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.CheckAttendanceInfoAck cPacket = new IxlaBex.CheckAttendanceInfoAck();
		cPacket.ByteToPacket(pData);
		
		// Exactly 30 entries are copied, so both the packet's attendance_data and
		// p_AttendanceEventReward must have at least 30 elements. Each slot gets a fresh
		// CheckAttendanceData holding only the type and value.
		for( int i = 0; i < 30; ++i )
		{
			fcSingleton<fcGameEventManager>.Instance.p_AttendanceEventReward[i] = new IxlaBex.CheckAttendanceData();
			fcSingleton<fcGameEventManager>.Instance.p_AttendanceEventReward[i].attendance_type = cPacket.attendance_data[i].attendance_type;
			fcSingleton<fcGameEventManager>.Instance.p_AttendanceEventReward[i].attendance_value = cPacket.attendance_data[i].attendance_value;
		}
		// The show flag is raised as soon as the packet is parsed, before Update runs.
		fcSingleton<fcPlayerInfo>.Instance.m_bShowAttendanceUI = true;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_CheckAttendanceInfoAck", "None");
		
		//이벤트 체크만
		return false;
	}
}

/// <summary>
/// Stores the attendance count in the player info during SetData; Update only logs.
/// </summary>
public class fcGM_Net_ExtraDataInfoAck : fcGameMessage
{
	public fcGM_Net_ExtraDataInfoAck()
	{
		
	}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.ExtraDataInfoAck cPacket = new IxlaBex.ExtraDataInfoAck();
		cPacket.ByteToPacket(pData);
		
		fcSingleton<fcPlayerInfo>.Instance.m_iAttendanceCount = cPacket.attendance_count;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ExtraDataInfoAck", "None");
		
		//이벤트 체크만
		return false;
	}
}

/// <summary>
/// Loads the weekly quest key, value and count into the player's DailyQuest fields, then opens the
/// daily panel if it asked to be shown.
/// </summary>
public class fcGM_Net_GetWeeklyAck : fcGameMessage
{
	public fcGM_Net_GetWeeklyAck()
	{
		
	}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.GetWeeklyAck cPacket = new IxlaBex.GetWeeklyAck();
		cPacket.ByteToPacket(pData);
		
		fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestKey = cPacket.weekly_key;
		fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue = (int)cPacket.weekly_value;
		fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestCount = cPacket.weekly_count;
		
		// A weekly_complete of 1 overrides the progress value with -1, the same marker
		// fcGM_Net_WeeklyCompleteAck writes. Any other value keeps the server's progress.
		if (cPacket.weekly_complete == 1)
			fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue = -1;
		
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetWeeklyAck", "None");
		
		if (fcUIManager.m_MainUI != null)
		{
			// The panel opens only when it flagged m_bReqShowUI; otherwise the new values wait
			// until the panel is next drawn.
			if (fcUIManager.m_MainUI.p_scDailyPanel.m_bReqShowUI == true)
				fcUIManager.m_MainUI.p_scDailyPanel.Show(true);
		}
		return false;
	}
}

/// <summary>
/// Marks the weekly quest complete in SetData, then in Update shows the matching reward
/// notification.
/// </summary>
public class fcGM_Net_WeeklyCompleteAck : fcGameMessage
{
	public fcGM_Net_WeeklyCompleteAck()
	{
		
	}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.WeeklyCompleteAck cPacket = new IxlaBex.WeeklyCompleteAck();
		cPacket.ByteToPacket(pData);
		
		fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestKey = cPacket.weekly_key;
		// -1 is the completed marker, matching what fcGM_Net_GetWeeklyAck stores when
		// weekly_complete is 1.
		fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue = -1;
		fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestCount = cPacket.weekly_count;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_WeeklyCompleteAck", "None");
		
		// The mission type is reset before either branch, so it is cleared even when the data
		// lookup below fails and returns early.
		fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.None;
		
		// A positive key shows the daily quest's own reward from the data table. A key of 0 or
		// less shows the fixed weekly carat reward from m_OtherData and a weekly-complete battle
		// notice.
		if (fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestKey > 0)
		{
			fcDataInfoDailyQuest cDataInfoQuest = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoDailyQuest>((int)fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestKey,fcE_DATAINFO_TYPE.DailyQuest);
			
			if (cDataInfoQuest == null)
			{
				fcDebug.LogError("not exist fcDataInfoDailyQuest[" + fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestKey.ToString() + "]", "None");
				
				// When the quest row is missing, no notification is shown, but SetData has already
				// written the key, count and -1 value.
				return false;
			}
			
			// The quest's present type is mapped to a reward type so the effect message can show
			// the right icon and amount.
			fcE_REWARD_TYPE eType = fcGAME_TYPE.ConvertRewardType(cDataInfoQuest.m_ePresentType);
		
			//퀘스트 완료 메시지
			fcUIManager.m_EffectNotifyMessage.Reward(eType, cDataInfoQuest.m_iPresentValue, "DailyQuest");
			fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.DailyQuestComplete);
		}
		else
		{
			fcE_REWARD_TYPE eType = fcGAME_TYPE.ConvertRewardType(fcE_PRESENT_TYPE.CaratReward);
			
			fcUIManager.m_EffectNotifyMessage.Reward(eType, fcSingleton<fcDataManager>.Instance.m_OtherData.m_iWeeklyQuestReward, "DailyQuest");
			fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.WeeklyQuestComplete);
		}

		return false;
	}
}

/// <summary>
/// Passes the PvP score to the battle result panel, so m_BattleUI and its p_scResult must exist
/// when Update runs.
/// </summary>
public class fcGM_Net_ResultPvpScoreAck : fcGameMessage
{
	private int _iScore;
	
	public fcGM_Net_ResultPvpScoreAck()
	{}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.ResultPvpScoreAck cPacket = new IxlaBex.ResultPvpScoreAck();
		cPacket.ByteToPacket(pData);
		
		this._iScore = cPacket.score;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ResultPvpScoreAck", "None");
		
		fcUIManager.m_BattleUI.p_scResult.m_iPVPScore = _iScore;
		
		return false;
	}
}

public class fcGM_Net_NotifyNotAvailableHeroesAck : fcGameMessage
{
	/// <summary>
	/// The list belongs to this message instance and is only appended to, so calling SetData twice
	/// on one instance would add both packets' keys.
	/// </summary>
	private System.Collections.Generic.List<int> _heroKeyList = new System.Collections.Generic.List<int>();
	
	public fcGM_Net_NotifyNotAvailableHeroesAck()
	{}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.NotifyNotAvailableHeroesAck cPacket = new IxlaBex.NotifyNotAvailableHeroesAck();
		cPacket.ByteToPacket(pData);

		// The loop is bounded by not_available_hero_count, not by the array length, so the array
		// must hold at least that many keys.
		for (int i = 0; i < cPacket.not_available_hero_count; ++i)
		{
			this._heroKeyList.Add(cPacket.not_available_heroes[i]);
		}
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyNotAvailableHeroesAck", "None");
		
		foreach (int key in _heroKeyList)
		{
			fcDataInfoCharacter heroInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(key, fcE_DATAINFO_TYPE.Character);

			// Keys without a character data row are skipped silently.
			if (heroInfo != null)
			{
				// The change is made on the shared character data record, so every later reader of
				// that hero's data sees collection type 0.
				heroInfo.m_iCollectionType = 0;
			}
		}
		return false;
	}
}

/// <summary>
/// Parses the packet without reading any field; receiving it is enough to show the out-of-sync
/// message box and refresh the scene.
/// </summary>
public class fcGM_Net_NotifyOutOfSyncAck : fcGameMessage
{
	public fcGM_Net_NotifyOutOfSyncAck()
	{}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.NotifyOutOfSyncAck cPacket = new IxlaBex.NotifyOutOfSyncAck();
		cPacket.ByteToPacket(pData);
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyOutOfSyncAck", "None");
		
		//타이틀로 강제종료시키는 메시지박스 띄워줌
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GameEvent_OutOfSync"),fcE_MESSAGEBOX_TYPE.OK,null,0,false,false);
		// RefreshScene runs right after the box is queued, and the box has no callback, so the
		// refresh does not wait for the player to press OK.
		fcSingleton<fcUIManager>.Instance.RefreshScene();
		
		return false;
	}
}
/// <summary>
/// Sets the gift, message and guild-request notify markers during SetData and redraws the main
/// screen's notify icons if it is showing.
/// </summary>
public class fcGM_Net_RefreshMessageAck : fcGameMessage
{
	public fcGM_Net_RefreshMessageAck()
	{}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.RefreshMessageAck cPacket = new IxlaBex.RefreshMessageAck();
		cPacket.ByteToPacket(pData);  
		
		// Each line passes the enum value when its count is positive and 0 otherwise, always with
		// true, so all three SetNotify calls happen on every packet.
		fcSingleton<fcPlayerInfo>.Instance.SetNotify((cPacket.new_present>0) ? fcE_NOTIFYUI.Gift : 0, true);
		fcSingleton<fcPlayerInfo>.Instance.SetNotify((cPacket.new_message>0) ? fcE_NOTIFYUI.Message : 0, true);
		fcSingleton<fcPlayerInfo>.Instance.SetNotify((cPacket.new_requests_to_join_guild>0) ? fcE_NOTIFYUI.GuildRequest : 0, true);
		
		//메인에서 UI갱신
		if (Application.loadedLevel == (int)fcGAME_TYPE.MainScene)
		{
			// The redraw happens inside SetData, not Update, and only when the main scene is
			// loaded and the Main UI is current.
			if (fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_UI_TYPE.Main)
				fcUIManager.m_MainUI.NotifyUI();
		}
	}

	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RefreshMessageAck", "None");
		return false;
	}
}

/// <summary>
/// Stores the hero-change count and the converted remaining care time in the player info during
/// SetData.
/// </summary>
public class fcGM_Net_ChangeHeroCareInfoAck : fcGameMessage
{
	public fcGM_Net_ChangeHeroCareInfoAck()
	{
		
	}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.ChangeHeroCareInfoAck cPacket = new IxlaBex.ChangeHeroCareInfoAck();
		cPacket.ByteToPacket(pData);
		
		fcSingleton<fcPlayerInfo>.Instance.m_iHeroChangeCount = cPacket.care_count;
		fcSingleton<fcPlayerInfo>.Instance.m_dtChangeCareRemainTime = fcGlobalObject.ConvertDateTime(cPacket.care_remain_time);
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ChangeHeroCareInfoAck", "None");
		
		//어차피 set할 곳 없어서 이벤트 체크만
		return false;
	}
}

/// <summary>
/// Asks the player to write a store review once the main screen is free, and sends the reward
/// request if they accept.
/// </summary>
public class fcGM_Net_ReviewAck : fcGameMessage
{
	public fcGM_Net_ReviewAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ReviewAck", "None");
		IxlaBex.ReviewAck cPacket = new IxlaBex.ReviewAck();
		cPacket.ByteToPacket(pData);
		
		// The first check waits 0.5, and each retry below waits 0.1. _fDelayTime is declared in
		// fcGameMessage.
		_fDelayTime = 0.5f;
	}
	
	public override bool Update()
	{
		// While anything blocks the prompt, Update shortens the delay and returns true; this
		// repeats for as long as _CheckRun stays false.
		if(_CheckRun() == false)
		{
			_fDelayTime = 0.1f;
			return true;
		}
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ReviewAck - update", "None");
		
		// Players who have not finished CHECK_USER_LEVEL2 never see the prompt, and the message is
		// dropped without retrying.
		if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial((int)fcE_GAME_TUTORIAL_TYPE.CHECK_USER_LEVEL2 ) == false)
			return false;
		
		// 메시지 박스 띄우기
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ReviewMessage"), fcE_MESSAGEBOX_TYPE.OKCANCEL, _IsReview);
		
		return false;
	}
	
	/// <summary>
	/// Only OK acts: it opens the store link first and then sends the reward-review request. Cancel
	/// does nothing.
	/// </summary>
	private void _IsReview(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			WebViewObject.OpenURL(fcSingleton<fcResourceManager>.Instance.p_strAppStoreLink);
			
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_RewardReviewReq();
		}
	}
	
	/// <summary>
	/// Returns false when the options UI, a message box or an effect notice is up, when the scene
	/// is not the main scene, when the daily or notice panel is active, or when a tutorial runs.
	/// Because || short-circuits, m_MainUI is read only after the scene check passes.
	/// </summary>
	public bool _CheckRun()
	{
		if(fcSingleton<fcUIManager>.Instance.p_scOptionUI.p_IsShow == true				||
		   fcSingleton<fcUIManager>.Instance.p_bShowMessageBox	== true					||
		   fcSingleton<fcUIManager>.Instance.p_bShowEffectNofityMessage == true			||
		   fcSingleton<fcUIManager>.Instance.p_iCurScene != (int)fcGAME_TYPE.MainScene	||
		  (fcUIManager.m_MainUI.p_scDailyPanel != null && fcUIManager.m_MainUI.p_scDailyPanel.gameObject.activeInHierarchy == true) || 
		  (fcUIManager.m_MainUI.p_scNoticePanel != null && fcUIManager.m_MainUI.p_scNoticePanel.gameObject.activeInHierarchy == true) ||
		   fcSingleton<fcTutorialManager>.Instance.IsRun() == true )
		   return false;
		
		return true;
	}
}

public class fcGM_Net_RewardReviewAck : fcGameMessage
{
	public fcGM_Net_RewardReviewAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.RewardReviewAck cPacket = new IxlaBex.RewardReviewAck();
		cPacket.ByteToPacket(pData);
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RewardReviewAck", "None");
		
		return false;
	}
}


/// <summary>
/// Caches the recommend-mine clear flag, points, carats and recommend count, then copies them into
/// the player info and refreshes the main screen.
/// </summary>
public class fcGM_Net_RecommendMineInfoAck : fcGameMessage
{
	private bool _bIs_Clear;
	private int _iCurrent_Point;
	private int _iCurrent_carat;
	private int _iRecommandeCount;
	public fcGM_Net_RecommendMineInfoAck()
	{}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.RecommendMineInfoAck cPacket = new IxlaBex.RecommendMineInfoAck();
		cPacket.ByteToPacket(pData);
		
		_bIs_Clear = cPacket.is_clear;
		_iCurrent_Point = cPacket.current_point;
		_iCurrent_carat = cPacket.current_carat;
		_iRecommandeCount = cPacket.recommanded_count;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RecommendMineInfoAck", "None");
		// 의존성 때문에 이벤트 얻어오는 쪽이랑 처리도 넣어줌..
		fcSingleton<fcPlayerInfo>.Instance.m_iMinePoint = _iCurrent_Point;
		fcSingleton<fcPlayerInfo>.Instance.m_iMineCarat = _iCurrent_carat;
		fcSingleton<fcPlayerInfo>.Instance.m_iRecommandeCnt = _iRecommandeCount;
		fcSingleton<fcPlayerInfo>.Instance.m_bMineClear = _bIs_Clear;
		
		// UI work is skipped when there is no main UI. The mine panel opens only if p_bShowMine
		// was requested, and the flag is then cleared either way, so later info acks don't reopen
		// it.
		if(fcUIManager.m_MainUI != null)
		{
			if( fcUIManager.m_MainUI.p_scMainMine != null && fcUIManager.m_MainUI.p_bShowMine == true)
			{
				fcUIManager.m_MainUI.p_scMainMine.Show(true);
			}
			
			fcUIManager.m_MainUI.p_bShowMine = false;
			fcUIManager.m_MainUI.UpdateUI();
		}
		
		
		return false;
	}
}

/// <summary>
/// Applies a successful mine carat claim: it empties the pending mine carats, stores the new
/// reward-carat total and refreshes the carat displays.
/// </summary>
public class fcGM_Net_ReceiveRecommendMineCaratAck : fcGameMessage
{
	private int _iResult;
	private int _iResultCarat_Reward;
	private bool _bIs_Clear;
	public fcGM_Net_ReceiveRecommendMineCaratAck()
	{}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.ReceiveRecommendMineCaratAck cPacket = new IxlaBex.ReceiveRecommendMineCaratAck();
		cPacket.ByteToPacket(pData);
		
		_iResultCarat_Reward = cPacket.current_carat; // 얘는 원래무료캐럿
		_iResult = cPacket.result;
		_bIs_Clear = cPacket.is_clear;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ReceiveRecommendMineCaratAck", "None");
		
		// A nonzero result applies nothing, so the pending mine carats stay as they were.
		if (_iResult != 0)
			return false;
		
		// 의존성 때문에 이벤트 얻어오는 쪽이랑 처리도 넣어줌.. 서버쪽 보낼때 쓰페셜로 보냄.
		fcSingleton<fcPlayerInfo>.Instance.m_iMineCarat = 0;
		fcSingleton<fcPlayerInfo>.Instance.m_bMineClear = _bIs_Clear;
		// current_carat replaces the reward-carat total rather than being added to it.
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _iResultCarat_Reward; // 무료캐라
		
		// Unlike the info ack, these calls have no null checks, so m_InfoUI, m_MainUI and its
		// p_scMainMine must all exist.
		fcUIManager.m_InfoUI.SetCarat();
		fcUIManager.m_MainUI.UpdateUI();
		fcUIManager.m_MainUI.p_scMainMine.SetData();
		return false;
	}
}

/// <summary>
/// Sets the big-sale end time from the server's remaining seconds and opens the big-sale UI.
/// </summary>
public class fcGM_Net_GetSpecialShopInfoAck : fcGameMessage
{
	public fcGM_Net_GetSpecialShopInfoAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.GetSpecialShopInfoAck cPacket = new IxlaBex.GetSpecialShopInfoAck();
		cPacket.ByteToPacket(pData);
		
		// The end time is the local clock at parse time plus the remaining seconds; 3600 gives one
		// hour after SetData runs.
		fcSingleton<fcPlayerInfo>.Instance.m_dtRemainBigSaleShopTime = System.DateTime.Now.AddSeconds( (float)cPacket.special_shop_remain_time);
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetSpecialShopInfoAck", "None");
		
		fcUIManager.m_BigSaleUI.Show(true,false);
		return false;
	}
}

/// <summary>
/// Turns a server error code into localized text and either shows it in an OK box or only logs it,
/// as the packet's show flag decides.
/// </summary>
public class fcGM_Net_ErrorNak : fcGameMessage
{
	private uint	_errorCode;
	private bool	_bShowMessage;
	
	public fcGM_Net_ErrorNak()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.ErrorNak cPacket = new IxlaBex.ErrorNak();
		cPacket.ByteToPacket(pData);
		
		this._errorCode = cPacket.error_code;
		// Convert.ToBoolean treats any nonzero value as true.
		this._bShowMessage = System.Convert.ToBoolean(cPacket.show_message);
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ErrorNak", "None");
		
		string errMessage = string.Empty;
		// Two codes have dedicated texts. Every other code looks up a key built from its decimal
		// value, so code 1234 reads "UI_SYSTEM_MESSAGE_1234".
		switch ((IxlaBex.fcE_COMMON_ERROR_CODE)_errorCode)
		{
			case IxlaBex.fcE_COMMON_ERROR_CODE.CEC_NETWORK_ERROR:
			{
				errMessage = fcSingleton<fcGameText>.Instance.GetText("ERROR_CONNECT");
				break;
			}
			case IxlaBex.fcE_COMMON_ERROR_CODE.CEC_IS_FULL_HERO_SLOT:
			{
				errMessage = fcSingleton<fcGameText>.Instance.GetText("FullHeroSlotRetry");
				break;
			}
			default:
			{
				string key = "UI_SYSTEM_MESSAGE_" + _errorCode.ToString();
				errMessage = fcSingleton<fcGameText>.Instance.GetText(key);
				break;
			}
		}
		
		// When the flag is false, the player sees nothing and the code and text only go to the
		// log.
		if (_bShowMessage)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(errMessage, fcE_MESSAGEBOX_TYPE.OK);
		}
		else
		{
			fcDebug.Log("[GameMessageSystem] fcGM_Net_ErrorNak - [" + _errorCode + "] : " + errMessage);
		}
		
		return false;
	}
}

/// <summary>
/// Writes the selected buff key, its end time and the time-attack points during SetData. Unlike
/// fcGM_Net_GetTimeAttackBuffAck, it leaves the selection-UI flag alone.
/// </summary>
public class fcGM_Net_TimeAttackRewardSelectAck : fcGameMessage
{
	public fcGM_Net_TimeAttackRewardSelectAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.TimeAttackRewardSelectAck cPacket = new IxlaBex.TimeAttackRewardSelectAck();
		cPacket.ByteToPacket(pData);
		
		fcSingleton<fcPlayerInfo>.Instance.p_iTimeAttackBuffKey = cPacket.buff_key;
		fcSingleton<fcPlayerInfo>.Instance.m_dtEndTimeAttackBuff = fcGlobalObject.ConvertDateTime(cPacket.buff_time);
		fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackPoint = cPacket.point;
	}
	
	public override bool Update()
	{
		fcDebug.Log( "_NET_RECV_ : fcGM_Net_TimeAttackRewardSelectAck", "None");
		
		return false;
	}
}

public class fcGM_Net_GetPlayerStageInfoAck : fcGameMessage
{
	/// <summary>
	/// Public 12 by 10 grid of cleared stage steps, one row per index up to 12. SetData allocates
	/// fresh rows and copies element by element, so the packet must supply at least 12 rows of 10.
	/// </summary>
	public short[][] stage_step = new short[12][];

	public fcGM_Net_GetPlayerStageInfoAck()
	{
		
	}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.GetPlayerStageInfoAck cPacket = new IxlaBex.GetPlayerStageInfoAck();
		cPacket.ByteToPacket(pData);
		
		for (int i = 0; i < 12; ++i)
		{
			stage_step[i] = new short[10];
			for (int j = 0; j < 10; ++j)
			{
				stage_step[i][j] = cPacket.stage_step[i][j];
			}
		}
	}

	public override bool Update()
	{
		fcDebug.Log( "_NET_RECV_ : fcGM_Net_GetPlayerStageInfoAck", "None");
		
		// The player info receives a reference to this message's array, so both share the same
		// grid afterwards.
		fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_clearedStageStep = stage_step;
		
		return false;
	} // Update()
} // fcGM_Net_GetPlayerStageInfoAck

/// <summary>
/// Records one cleared stage and, on a repeat clear of a planet's last stage, shows the replay
/// reward notice.
/// </summary>
public class fcGM_Net_SetPlayerStageInfoAck : fcGameMessage
{
	public short		mission_grade;
	public short		planet_no;
	public short		stage_no;
	public bool			first_clear;

	public fcGM_Net_SetPlayerStageInfoAck()
	{
		
	}
	
	public override void SetData(byte[] pData)
	{
		IxlaBex.SetPlayerStageInfoAck cPacket = new IxlaBex.SetPlayerStageInfoAck();
		cPacket.ByteToPacket(pData);

		mission_grade = cPacket.mission_grade;
		planet_no = cPacket.planet_no;
		stage_no = cPacket.stage_no;
		first_clear = cPacket.first_clear;
	}
	
	public override bool Update()
	{
		fcDebug.Log( "_NET_RECV_ : fcGM_Net_SetPlayerStageInfoAck", "None");
		
		// planet_no is one-based on the wire and passed zero-based, so planet 3 becomes index 2.
		fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.SetClearedStageStep((fcE_MISSION_GRADE_TYPE)mission_grade, (planet_no - 1), stage_no);
		
		// The repeat reward needs all three conditions: not a first clear, the stage equal to
		// MISSION_STAGE_COUNT, and clear info already initialized.
		if( !first_clear && fcDataInfoPlanet.MISSION_STAGE_COUNT == stage_no &&
		    fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_bInitialized)
		{
			fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.RandomBox, 0, "PlanetClearRepeat");//행성 재클리어
			fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.None;
		}
		return false;
	} // Update()
} // fcGM_Net_SetPlayerStageInfoAck
