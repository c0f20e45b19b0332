//------------------------------
//주의!!! 함수, 변수는 대문자 시작
//------------------------------
//-------------------------------------
//Class 명명법
//Class는 FC, Enum은 E
//Class : fcSkill Enum : fcE_ABNORMAL_TYPE
//-------------------------------------


public enum fcE_ABNORMAL_TYPE
{
	/// <summary>
	/// Runs from None 0 through Critical 26, with Count at 27. fcE_DATA_INDEX and
	/// fcE_BATTLE_STATUS_TYPE line up with Provoke 8 through Critical 26, so inserting or moving a
	/// member here breaks them.
	/// </summary>
	None = 0,
	Heal,  //회복
	Damage, //공격
	Revival, //부활
	Buff, //버프
	BloodSucking, //공격당 회복 
	Summon, //아이언 자이언트
	BuffSteal, 
	Provoke, //도발
	Target, //타겟집중
	Invincible, //무적
	Stun, //기절
	Silence, //침묵
	Fear, //공포
	Death,//죽음
	Immunity, //면역
	Chaos,	//혼란
	Hide,	//숨기
	Ice,	//얼음
	HP,
	Attack, //공격력 증가
	Defense, //방어력
	AttackSpeed, //공격속도
	Concentration,//명중률
	CounterAttack,//반격
	Evade,//방어력 감소
	Critical,//치명타 증가
	Count
}
    
/// <summary>
/// Count is 30. DarkDungeon_Attack through DarkDungeon_AttackSpeed (26 to 29) follow the member
/// order of fcE_DARK_DUNGEON_BUFF_TYPE.
/// </summary>
public enum fcE_EVENTBUFF_TYPE
{
	Attack,
	Defense,
	HP,
	AttackSpeed,
	Evade,
	CounterAttack,
	Critical,
	Concentration,
	ArenaHonor,
	Energy,
	AllGoldDrop,
	GradeGoldDrop,
	AllHeroExp,
	GradeHeroExp,
	AllHeroDrop,
	GradeHeroDrop,
	PlanetHeroDrop,
	AllItemDrop,
	GradeItemDrop,
	EventItemDrop,
	AllStamina,
	GradeStamina,
	PlanetStamina,
	EventStamina,
	PlanetItemDrop,
	PlanetGoldDrop,
	DarkDungeon_Attack,
	DarkDungeon_Defence,
	DarkDungeon_HP,
	DarkDungeon_AttackSpeed,

	/// <summary>
	/// New buffs go above Count so that Count stays equal to the number of buffs.
	/// </summary>
	Count
}
 
  //Class
public class fcSkill
{

}


public enum fcE_DATAINFO_TYPE
{
	OtherData = 0,   //기타
	PlayerLevel = 1,    //캐릭터 레벨 String
	LevelStat = 2,     // 몬스터 레벨 String
	Reward = 3,       // 보상 String
	Skill = 4,        // 스킬 String
	Item = 5,         // 아이템 String
	Character = 6,     // 캐릭터 String
	Planet = 7,        // 행성 String
	Quest = 8,        // 퀘스트    String
	DailyQuest = 9,   //데일리퀘스트 String
	ShopItem = 10,     //상점 String
	CaratShopItem = 11,  //상점 String
	OtherType = 12, //기타 타입 String
	HeroCollection = 13, //영웅 컬렉션 String
	EventBuff = 14, //이벤트 효과 String
	MonsterTeam = 15, // 몬스터그룹진형정보 String
	HeroLevel = 16, //영웅 레벨 String
	GuildLevel = 17, //길드 레벨 String
	Scenario = 18, //Scenario.txt String
	CutScene = 19, //시나리오 컷씬 String
	Tutorial = 20, //튜토리얼 String
	Awakening = 21, // 각성 String
	AwakeningResource = 22, // 각성 재료 String
	Expedition = 23, // 원정 String
	DarkDungeon = 24,// 암흑미궁 String
	EmoticonList = 25, // 이모티콘 String
	HeroCameraSetting = 26, // 캐릭터 카메라 셋팅 String
	Promotion = 27, // 프로모션 String
	Count
}
  
public enum fcE_DATA_TYPE
{
	NONE = 0,
	INT,
	STRING,
	FLOAT,
	BOOL,
    STRINGTRANS,
}
    
public enum fcE_DATA_LOAD_RESULT
{
	Ok = 0,
	Fail = 1,
	Skip = 2,
}


//FC_MOBILE
public enum fcE_RANKING_RANGE
{
	TODAY        = 0,
		THIS_FIRST   = 1,
		THIS_SECOND  = 2,
		THIS_THIRD   = 3,
		THIS_FOURTH  = 4,
		UNLIMITED    = 5,
	MAX
}

public enum fcE_FRIEND_PART
{
	FriendList = 0,
		ReceiveList = 1,
		RequestList = 2,
		SearchFriendList = 3,
		RecommendFriendList = 4,
		ExternFriendList = 5,
        CaratPresentFriendList = 6,
		Count,
		HonorFriendList = FriendList,	// the friend screen's list tab is its honor tab (fcUIM_Friend, fcUIM_Friend_HonorExchangePanel)
}
    
public enum fcE_FRIEND_INFO_STATE
{
	Normal = 0,	// 기본
		EnableGiveHonor,	//명예의 증표를 줄 수 있는 상태
		TakeHonor,			//명예의 증표를 가지고 올 수 있는 상태
		Delete,						//삭제 됨
		Receive,					//알에 대한 변수 친구요청왔을 때 보이는 메시지
		Request,					//친구 요청을 하고 두 사람이 아직 수락하지 않은 상태
		ReceiveRefuse,				//친구 요청을 거절한 경우
		RequestCancel,				//친구요청 한 사람이 캔슬 버튼을 누른 경우
		GiveAndTake,				//사람이 받기만 했을 때
        CaratPresent,				// 캐럿 보내기 가능 상태
        Count
}

/// <summary>
/// Each value is the fcE_ABNORMAL_TYPE value minus 8. Stun is 11 - 8 = 3, and Count, 11, is the
/// width of Provoke 8 through Ice 18.
/// </summary>
public enum fcE_BATTLE_STATUS_TYPE
{
	Provoke = 0,
		Target,
		Invincible,
		Stun,
		Silence,
		Fear,
		Death,
		Immunity,	//면역
		Chaos, //혼란
		Hide,//숨기
		Ice, //얼음
		Count,
}
    
public enum fcDAMAGE_TYPE
{
	Normal   = 0,	//평타			
	Critical = 1,
	Miss     = 2,
	Poison   = 3,	//독
}

/// <summary>
/// None is 9 rather than 0, so an unset field reads as First.
/// </summary>
public enum fcABNORMAL_APPLY_TYPE
{
	First     = 0,	//처음에 적용			
	TermApply = 1,	//텀으로 적용			
	End       = 2,	//끝에 적용			
	Dead      = 3,	//죽을 때 적용			
	Ignore    = 4,	//무시
	NotApply  = 5,	//적용 되지 않음			
	Failed    = 6,	//실패			
	Remove    = 7,	//삭제			
	Normal    = 8,	//평타			
	None      = 9,
}

/// <summary>
/// NONE is 7 rather than 0, so an unset field reads as Load.
/// </summary>
public enum fcE_BATTLE_STATUS
{
	Load    = 0,
		Wait,
		Move,
		Run,
		Reward,
		GameOver,
		GameClear,
		NONE,
}

//코루틴 넘겨주는 변수들
public enum fcE_DATA_INDEX
{
	/// <summary>
	/// 8 to 18 match Provoke to Ice in fcE_ABNORMAL_TYPE, and 19 to 26 match HP to Critical. Each
	/// End value is the last member of its range.
	/// </summary>
	StartBattleStatus = 8,     //배틀코드 시작
		EndBattleStatus   = 18,         //배틀코드 끝
		StartStatAbnormal = 19,
		EndStatAbnormal   = 26
}

public enum fcE_EVENT_PART
{
	Attendance              = 0,
		AD                  = 1,
		RepresentativeCharacter,
}

public enum fcE_BATTLE_FINISH_TYPE{        
	Normal    = 0,
    Restart   = 1,
    Next      = 2
}

public enum fcE_CRAFTITEM_TYPE{
    CraftAccessory = 0,
    UpgradeNormal,
    UpgradeRandom,
    ChangeUniqueItemPiece,
    ChangeLegendItemPiece,

    MAX
}

public enum fcE_COLLECTION_PART
{
	Achievement = 0,        
	HeroCollection,
    HeroCollection_Group,
}

public enum fcE_Billing_CheckType{
    Click_Cash = 0,
    Active_Game,
    Login_Game
}

public enum fcE_GRADE_TYPE{
    Normal = 0,
        Rare,
        Master,
        Epic,
        Unique,
        Legend,
        AncientEpic,
        AncientUnique,
        AncientLegend,
    Count
}


/// <summary>
/// Same order as DarkDungeon_Attack through DarkDungeon_AttackSpeed in fcE_EVENTBUFF_TYPE, offset
/// by 26.
/// </summary>
public enum fcE_DARK_DUNGEON_BUFF_TYPE
{
    Attack = 0, // 데미지 % 증가
    Defense, // 데미지 % 감소
    HP, // 매 턴 HP 회복
    AttackSpeed, // 턴마다 공격 게이지 증가
    Count
}

public enum fcE_WORLDRAID_PART
{
	RAID_PART_NORMAL = 0,
	RAID_PART_HARD   = 1,
	RAID_PART_CRAZY  = 2
}

//event 종류
enum fcE_EVENT_TYPE
{
    /// <summary>
    /// Declared without an access modifier, so the enum is internal to its assembly.
    /// </summary>
    Event_Mission = 0,
    Event_Play,
    Event_Payment,
    Event_Count,
}

public enum fcE_STAT_INCREASE_TYPE
{
    ATTACK = 0,
    DEFENCE,
    HP,
    SPEED,
    CRITICAL,
    EVADE,
}

public enum fcE_PersentType
{
    PT_ADVENTURE        = 0,
    PT_MONSTER,               // 몬스터 처치 수 
    PT_ITEMOBTAIN,            // 아이템 획득 수
    PT_BOSS,                  // 보스 처치 수
    PT_MONSTER_HELL,          // 지옥 나락 처치
    PT_PVP_ARENA,             // 결투장 승리
    PT_HERO_OBTAIN,           // 영웅 획득
	PT_GOLD_USED,             // 골드 사용량
	PT_SINGLE_DUNGEON,        // 혼자미션 
	PT_HONOR_SHOP_USED,
	PT_CARAT_SHOP_USED,
	PT_MULTI_DUNGEON,        // 함께미션 
	PT_KEY_DUNGEON_USED,
	PT_WORLD_EVENT_USED,
    //새로 넣는 것들
	PT_ARENA_GET_HONOR,//결투장에서 명예의 증표를 얻는다
	/// <summary>
	/// PT_COUNT is 15. New counters go above it so it stays equal to the number of counters.
	/// </summary>
	PT_COUNT
}


public enum fcE_GLOBAL_CHATTING_LAGNGUAGE
{  
     ENG =0 ,   
     DEU = 1,               
     ESP = 2,                
     FRA = 3,                
     ITA = 4,   
     RUS = 5,
     SWE = 6,
     TUR = 7,
     IDN = 8,
     PRT = 9,
     ETC = 10,
     
     /// <summary>
     /// COUNT is set by hand and is not derived from the members above it. Adding a language means
     /// raising it.
     /// </summary>
     COUNT = 11
}
public enum fcE_CHATTING_PART
{
    All = 0,               
    Whisper ,                
    Count
}

public enum fcE_TURN_UI_TYPE
{
    TURN
}

public enum fcE_Carat_Event_Type
{
    None = 0,
    BeginnerPack,
    Pension,    
    Material5,
    Package,
    HeroBonusShop,
    Count
}



public enum fcE_Camera_Shake_Type
{
    Horizontal          = 0,
    Vertical            = 1,
}

public enum fcE_CutSceneRun_Type
{
    Forward             = 0,
    Forward_Center      = 1,
    Position            = 2,
    Position_Center     = 3,
    Back                = 4,
    Back_Center         = 5,
}

public enum fcE_PARTY_MEMBER_STATUS
{
    None,
    Over,
    Less,
}


/// <summary>
/// Speed1, Speed2, Speed4 and Speed8 hold 2 to 5, so the value is not the speed multiplier.
/// </summary>
public enum fcE_BATTLE_SPEED_TYPE
{
    Stop    = 0,   
    Init    = 1,
    Speed1  = 2,     
    Speed2  = 3,
    Speed4  = 4,
    Speed8  = 5,
    Slow10  = 6,
    PVPSpeed2 = 7
}

public enum fcE_CHARACTER_EFFECT_POSITION
{
    None            = 0,
    BasePosition    = 1,
    UpPosition      = 2,
    ForwardPosition = 3,
    Center = 4,
    Count ,
}
    
    
public enum fcE_CONFIRM_VALUE_TYPE
{
    PurchaseByHonor = 0,        
}
public enum fcE_TOUCHBLOCK_TIME{
    Instant = 0,
    Short   = 1,
    Long    = 2,
    Count
}

public enum fcE_EXPEDITION_STATE_TYPE
{
    EST_UNABLE          = 0,
    EST_ABLE            = 1,
    EST_RUN             = 2,
    EST_REWARD          = 3,
    EST_COOL_TIME       = 4,
}

/// <summary>
/// Steps start at 1, so an unset field holding 0 matches no step. The later steps are numbered
/// implicitly, ending at SUMMON_HERO_FREE 33, so inserting a step renumbers every step after it.
/// </summary>
public enum fcE_GAME_TUTORIAL_TYPE
{
	INTRO_SCENE = 1, // 인트로 씬
	PROLOGUE_BATTLE, // 1막 전투
	SUMMON_HERO_HONOR, // 명예로 영웅 소환
	SUMMON_HERO_CARAT, // 캐럿으로 영웅 소환
	SET_DECK,          // 출전 부대 정렬
	SECOND_STAGE_BATTLE, // 2막 전투
	RECEIVED_EQUIPITEM, // 장비 아이템 획득
	TAKEOUT_EQUIPITEM,  // 장비 아이템 회수
	SET_EQUIPITEM,         // 장비 아이템 장착
	CHECK_USER_LEVEL2,         // 레벨 체크(Lv2)
	RECEIVED_TRAIN_COMBINE_HERO,  // 트레이닝(합성) 대상 영웅 획득 시
	ACTION_TRAIN_COMBINE,         // 트레이닝(합성) 실행
	OPEN_DUNGEON,          // 던전 오픈 시
	CHANGE_NICKNAME,       // 닉네임 변경
    OPEN_PVP,                 // PVP 오픈 시
    COMPLETED_PVP,            // PVP 첫 완료 시
    OPEN_EXPEDITION,          // 원정 오픈 시
    OPEN_EVENTDUNGEON,        // 이벤트 던전 오픈 시
    OPEN_TIMEATTACK,          // 타임어택 오픈 시
    CLEAR_DAILY_QUEST,        // 전체 데일리 퀘스트 완료 시
    COMPLETD_ACHIEVEMENT,     // 업적  첫 달성 시
    COMPLETD_FIRST_STAGE_ALLCLEAR,  //1막 올클리어
    RECEIVED_TRAIN_LEVELUP_HERO,      //트레이닝 대상 획득 시
    ACTION_TRAIN_LEVELUP,             //트레이닝 실행
    COMPLETED_COLLECTION,             //컬렉션 첫 완료
    CHECK_WANTED,
    OPEN_WORLDRAID,
    OPEN_DARKDUNGEON,
    CLEAR_KERONIC_CITY_10,
    GAMEOVER_KERONIC_CITY_10,
    SET_DECK2,
    OPEN_DARKWORLDRAID,
	SUMMON_HERO_FREE // 무료 소환

}

public enum fcE_GAME_EVENT_CATEGORY_TYPE
{
    NONE = 0,       
    MAP_MISSION         = 1,
    NO_CONDITION        = 2,
    HERO_GRADE_LESS_EQUAL=3,
    HERO_GRADE_EQUAL    =4,
    HERO_GRADE_MAP      =5,
    MAP_RANDOM_CHANCE   =6,
    CASH_SHOP           =7,
    SHOP                =8,
    CASH_SHOP_FIRST_BUY =9,
    MAX                 =10,
}

/// <summary>
/// HERO_GRADE_LESS_EQUAL is 4 here but 3 in fcE_GAME_EVENT_CATEGORY_TYPE, and HERO_GRADE_EQUAL is 5
/// here but 4 there. A value cast from one enum to the other lands on a different member.
/// </summary>
public enum fcE_GAME_EVENT_CONDITION_TYPE
{
    NONE = 0,       
    MAP_KEY             = 1,
    BEGIN_MISSION_INDEX = 2,
    END_MISSION_INDEX   = 3,
    HERO_GRADE_LESS_EQUAL=4,
    HERO_GRADE_EQUAL    =5,   
    RANDOM_CHANCE       =6,
    PRODUCT_KEY         =7, 
    Value_Map           = MAP_KEY,
    Value_Stage_Start   = BEGIN_MISSION_INDEX,
    Value_Stage_End     = END_MISSION_INDEX,
    Value_HeroGrade     = HERO_GRADE_LESS_EQUAL,
    Value_Grade         = HERO_GRADE_EQUAL,
    Cash                = PRODUCT_KEY,
}

public enum fcE_GAME_EVENT_REWARD_TYPE
{
    NONE = 0,
    ADD_HERO_DROP_RATE     = 1,
    ADD_ITEM_DROP_RATE     = 2,
    ADD_GOLD_DROP_RATE     = 3,
    RARE_HERO_ONE_MORE_IN_SHOP = 5,
    HONOR_PRICE_DISCOUNT   = 6,
    CHANGE_HERO_PRICE_DISCOUNT = 7,
    ACCESSORY_PRICE_DISCOUNT   = 8, 
    ADD_REINFORCEMENT_POINT    = 9,//강화에 필요한 포인트 증가 
    SET_REINFORCEMENT_RATE_AS_POINT = 10, //강화 성공률 포인트
    REDUCE_CONSUME_STAMINA_MINUS_1  = 11, //스테미나 소비량 -1 전투를 승리하면 1만큼 회복되게 제작
    REDUCE_CONSUME_ENERGY_MINUS_1   = 12, //에너지 소비량 -1 전투를 승리하면 1만큼 회복되게 제작

    ADD_EXP                         = 13,
    ADD_HERO_FUSING_ONCE            = 14,
    ADD_HERO_FUSING                 = 15,
    ENABLE_HERO                     = 16,
    RANDOMBOX_FOR_BATTLE_REWARD     = 17,

    ADD_HONOR_EXCHANGE_BONUS        = 18,
	ADD_CARAT                       = 19, // 캐럿
	ADD_GOLD                        = 20, // 황금
	ADD_HERO                        = 21, // 영웅
	ADD_HERO_GRADE                  = 22, // 영웅등급
	ADD_RANDOM_BOX                  = 23, // 랜덤박스
	ADD_HERO_RATE_BY_LEGEND         = 24, // 레전더리 영웅 소환확률     
	ADD_HERO_RATE_BY_UNIQUE         = 25, // 유니크 영웅 소환확률       
	ADD_HERO_RATE_BY_EPIC           = 26, // 에픽 영웅 소환확률         
	ADD_HERO_RATE_BY_KEY            = 27, // 선택한 영웅 소환확률       
    NOTIFY_ADD_CARAT                = 28, // 캐럿. 이팩트 없음.중복 가능. 연속 솟아남
    NOTIFY_ADD_GOLD                 = 29, // 황금. 이팩트 없음.중복 가능. 연속 솟아남
    NOTIFY_ADD_HERO                 = 30, // 영웅. 이팩트 없음.중복 가능. 연속 솟아남
    NOTIFY_ADD_HERO_GRADE           = 31, // 영웅등급. 이팩트 없음.중복 가능. 연속 솟아남
    NOTIFY_ADD_RANDOM_BOX           = 32, // 랜덤박스. 이팩트 없음.중복 가능. 연속 솟아남
	ADD_DARK_COIN_DROP				= 33, // 암흑코인 확률
}

public enum fcE_ACHIEVEMENT_SHOWTYPE
{
    All                 = 0,
    Continue            = 1,    
    Complete            = 2,
}

public enum fcE_DAILY_QUEST_TYPE
{
    KillMonster = 0,
    KillBoss,
    ClearHell,
    WinPVP,
    HelpFriend,
    EnterTimeAttack,
    GetHero,
    GetItem,
    UpgradeHero,
    EnterDungeon,
    GetHeroKey,
    ContinueWinPVP,
    ClearFrozen,
    Count
}

public enum fcE_DAILYQUEST_TYPE
{
    DailyQuest = 0,
    ContinuationQuest
}
/// <summary>
/// None and COCO share 0. A switch cannot list both as cases, and ToString of 0 may return either
/// name.
/// </summary>
public enum fcE_LORDATO_CHANNAL_ID
{
    None = 0,
    BAIDU = 215,
    PP = 500003,
	COCO = 0,
	P360 = 23,
	UC = 255,
	WANDOUJIA = 116,
	XIAOMI = 66,
	P91 = 7,
	ECLIPSE = 100
}
/// <summary>
/// Both members equal 10, so the enum holds two named constants rather than two distinct states.
/// </summary>
public enum fcE_fcWorldRaid
{
    EasyOperation = 10,
    PlanetLength  = 10

}

/// <summary>
/// Only Success is numbered. The rest count up from it to SameCouponError at 7, so reordering
/// changes their values.
/// </summary>
public enum fcE_COUPON_RESULT
{
    Success = 0,		// 사용
    Five_InputError,	// 5회실패
    NotExist,			// 쿠폰없음
    Used,				// 사용한 쿠폰
    DB_UpdateError,		// DB_Update에러
    DB_ProcedureError,	// DB_Procedure에러
	CurrentSeasonUsed,	// 현재시즌에 사용한 쿠폰
	SameCouponError		// 이미 사용한 같은 이벤트 쿠폰
}

public enum fcE_DarkDungeon_Part
{
	Battle 		   = 0,
	Reward  	   = 1,
	Defence        = 2,
	Count,
}
