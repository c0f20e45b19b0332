/// <summary>
/// Every member is a const, so its value is copied into each assembly that reads it when that
/// assembly is compiled. After changing a value, rebuild everything that uses it. The empty
/// constructor holds no state, and members are read through the type name.
/// </summary>
public class fcE_CONST
{
    //	생성자
    public fcE_CONST()
    {
    }

    //---------------------------------------------------------------------
    //	Constant
    //---------------------------------------------------------------------
    public const int SERVER_PORT = 10000;

    //	배틀 DropBox 사용
    //	show drop box action ( current action 기준 )
    public const float SHOW_SELECT_HERO_SKILL_TIME = 1.0f;	//	1초 정도 기다렸다가 보여 준다.

    //	Battle Time Control
    public const float BATTLE_START_TIME = 2.0f;
    /// <summary>
    /// Like BATTLE_START_TIME, these battle delays are float values in seconds.
    /// </summary>
    public const float BATTLE_REWARD_TIME = 2.0f;
    public const float BATTLE_WAIT_ATTACK_RESULT_TIME = 1.0f;
    public const float BATTLE_MOVE_TIME = 2.0f;

    //	8 -> 0.8초
    public const float HERO_SKILL_GIVE_TIME = 0.8f;

    /// <summary>
    /// Two teams of TEAM_MEMBER_COUNT give 2 × 5 = 10 heroes in one battle.
    /// </summary>
    public const int BATTLE_TEAM_COUNT = 2;
    public const int TEAM_MEMBER_COUNT = 5;
    public const int NORMAL_SKILL_COUNT = 2;

    public const int HERO_SKILL_SLOT_COUNT = 10;
    public const int BATTLE_HERO_STATUS_COUNT = 10;		//	배틀 중의 히어로 현재 Status 값들의 개수 ( 10개 )

    //	배틀 시간( 초 단위 ) = 600초
    public const float BATTLE_DRAW_TIME = 610f;
    /// <summary>
    /// With these values the message time falls 15 s before BATTLE_DRAW_TIME (610 - 595) and 5 s
    /// before the 600 s named in the comment above.
    /// </summary>
    public const float BATTLE_WANTED_FURY_MESSAGE_TIME = 595f;

    //---------------------------------------------------------------------
    //	Player 정보들 최대 길이
    //---------------------------------------------------------------------
    public const int MAX_ID_SIZE = 36;      //	ID 최대 크기 ( 36바이트 )
    public const int MAX_ID_ENCODE_SIZE = 48;      // ID Secure 최대 크기 ( 48바이트 )
    public const int MAX_ADID_SIZE = 48;

    public const int MAX_SYSTEM_LANGUAGE_SIZE = 32;

    public const int MAX_PASS_SIZE = 16;      //	Pass 최대 크기 ( 16바이트 )
    public const int MAX_MAC_ADDR_SIZE = 36;      //	Mac Addr 최대 크기 ( 36바이트 )
    public const int MAX_TOKEN_SIZE = 1024;
    public const int MAX_NICKNAME_SIZE = 12;      //	닉네임 최대 길이 12
    public const int MAX_LANGUAGE_SIZE = 10;      //	Game Language 최대 길이
    public const int MAX_CHAT_SIZE = 64;      //	Chat 최대 길이
    public const int MAX_BUDDY_MESSAGE_SIZE = 32;      //	Buddy 에 보내는 말 최대 크기 ( 32바이트 )
    public const int MAX_PRESENT_MESSAGE_SIZE = 64;      //	선물 보낼 때의 메시지 크기 ( 64바이트 )
    public const int MAX_GUESTBOOK_MESSAGE_SIZE = 64;      //	방명록 최대 길이 ( 64 바이트 )
    public const int MAX_IP_ADDRESS_SIZE = 15;      //	Ip 최대 크기 ( 15바이트 ) ( IPV6 , IPV4 계산하면 8 * 4 * 4 계산하지마라 버퍼니까 )

    public const int MAX_PRODUCT_BUY_CNT = 10;      // recorde가 최대 10개, event가 최대 10개

    /// <summary>
    /// 20 equals the 10 record entries plus the 10 event entries noted for MAX_PRODUCT_BUY_CNT, so
    /// both sets fit in one packet.
    /// </summary>
    public const int PRODUCT_BUY_COUNT_INFO_PER_PACKET = 20;        //	상품 구매 개수 정보 패킷을 한 개 보낼 때에 몇 개를 보낼 것인가? ( 20개 )
    public const int MAX_DNS_SIZE = 65;

    public const int MAX_HERO_COUNT = 100;      //	한 Player 가 가지고 있을 수 있는 최대 영웅의 숫자 ( 100개 )
    /// <summary>
    /// A full roster of MAX_HERO_COUNT heroes goes out in 100 / 20 = 5 packets.
    /// </summary>
    public const int HERO_PER_PACKET = 20;       //	영웅에 대한 정보 패킷을 한 개 보낼 때에 몇 개를 보낼 것인가? ( 20 개 )
    public const int MAX_ITEM_COUNT = 50;       //	한 Player 가 가질 수 있는 최대 아이템의 숫자 ( 50 개 )

    /// <summary>
    /// With MAX_BUDDY_COUNT at 30, a full buddy list takes 30 / 5 = 6 packets.
    /// </summary>
    public const int BUDDY_PER_PACKET = 5;       //	버디에 대한 정보 패킷을 한 개 보낼 때에 몇 개를 보낼 것인가? ( 5 개 ) - 주의할 점 : ITEM_PACKET_COUNT 보다 작아야 한다. 왜냐하면 Packet Queue 에 넣을 때에 FRAME 단위로 끊기 때문에

    public const int BUDDY_RECOMMEND_PACKET = 6;            // 추천 친구 4까지 dispaly, 5부터 갱신
    public const int MAX_BUDDY_COUNT = 30;      // buddy 최대 개수
    public const int MAX_BUDDY_RECEIVE_COUNT = 10;      // 버디 요청 받은 목록 최대 개수
    public const int MAX_BUDDY_REQUEST_COUNT = 10;      // 내가 버디 요청한 목록 개수
    public const int MAX_GUESTBOOK_COUNT = 10;     //	한 Player 가 Buddy 의 방명록에 적을 수 있는 방명록의 최대 개수 ( 10개 )
    public const int MAX_PRESENT_COUNT = 10;     //	한 Player 가 가질 수 있는 선물의 최대 개수 ( 10개 )

    public const int ACHIEVEMENT_PER_PACKET = 31;     //	업적 퀘스트에 대한 정보 패킷을 한 개 보낼 때에 몇 개를 보낼 것인가? ( 31개 )

    public const int MAX_HERO_SLOT_COUNT = 20;   // 한 Player 가 최대로 가질 수 있는 비어 있는 Hero Slot 의 숫자 ( 20개 )

    //---------------------------------------------------------------------
    //	Ranking 들 개수
    //---------------------------------------------------------------------
    public const int MAX_HERO_COLLECTION = 1024;   //	한 Player 가 Hero Collection 을 몇 개 가질 수 있는가? ( 1024개 )
    public const int MAX_WORLD_RAID_RANK = 50;   //	World Raid 의 Ranking 에 몇 명의 정보를 저장하는가? ( 50명 )
    /// <summary>
    /// The MAX_WORLD_RAID_RANK list of 50 needs 3 packets, carrying 20, 20 and then 10 entries.
    /// </summary>
    public const int MAX_WORLD_RAID_RANK_PER_PACKET = 20;   //	Packet 을 보낼 때에 몇 명의 데이터를 보내는가? ( 20명 )
    public const int MAX_DECK_PVP_RANK = 20;   //	Deck PvP 에서 Ranking 개수 ( 20위까지 Dispaly )
    public const int MAX_PVP_RANK_COUNT = 30;   //	PvP 의 Ranking 개수 ( 30명 )

    //Event, Fevor 관련
    public const int EVENT_INVITE_COUNT_1 = 10;
    public const int EVENT_INVITE_COUNT_2 = 20;
    public const int EVENT_INVITE_COUNT_3 = 30;
    //---------------------------------------------------------------------
    // WORLD RAID(WAR OF FATE)에 필요한 $ 리스트 인원
    //---------------------------------------------------------------------
    public const int WORLD_RAID_PRICE_COUNT = 16;
    //---------------------------------------------------------------------
    // 사용자가 만들 수 있는 덱의 개수
    //---------------------------------------------------------------------
    public const int MAX_DECK_COUNT = 5;

    //---------------------------------------------------------------------
    // Legendd 업데이트 소환 추가
    //---------------------------------------------------------------------
    public const int MAX_GAME_EVENT_TITLE_SIZE = 20;
    public const int MAX_GAME_EVENT_CONDITION = 3;
    public const int MAX_GAME_EVENT_REWARD = 5;
    public const int MAX_GAME_EVENT_SET = 5;
    public const int MAX_GAME_EVENT_COUNT = 5;
    public const int MAX_ACTIVE_EVENT_DUNGEON_COUNT = 10;

    //---------------------------------------------------------------------
    //	쿠폰 관련
    //---------------------------------------------------------------------
    public const int COUPON_SERIAL_NO_SIZE_GLOBAL = 16;
    public const int COUPON_SERIAL_NO_SIZE = 12;


    public const int SHOW_SKILL3 = 3;


    //---------------------------------------------------------------------
    //	Continent Control
    //---------------------------------------------------------------------
    public const int MAX_CONTINENT_COUNT = 10;

    //---------------------------------------------------------------------
    //	Hero Master 
    //---------------------------------------------------------------------
    public const int HERO_MASTER_LEVEL = 30;

    //--------------------------------------------------------------
    // device Token
    //--------------------------------------------------------------
    public const int MAX_DEVICE_ID = 256;

    public const int MAX_ITEM_COUNT_TO_COMBINE = 6;

    public const int MAX_PRODUCT_DISCOUNT_COUNT = 10;

    public const int MAX_PURCHASE_HISTORY = 5;

    //---------------------------------------------------------------
    //	Attendance Reward
    //---------------------------------------------------------------
    public const int MAX_ATTENDANCE_COUNT = 30;
    public const int MAX_ATTENDANCE_SHOW_COUNT = 25;

    //-------------------------------------------
    //	PieceItem 관련
    //-------------------------------------------
    public const int MAX_ITEM_PIECE_COUNT = 999;
    /// <summary>
    /// At 10 pieces per combine, the MAX_ITEM_PIECE_COUNT cap of 999 covers 99 combines with 9
    /// pieces left over.
    /// </summary>
    public const int COMBINE_ITEM_PIECE_COST = 10;

    // hero limit
    public const int MAX_PURCHASE_HERO_SIZE = 11;
    /////////////////////////////////////////////////
    //
    //  guild constant
    //
    /////////////////////////////////////////////////

    //-------------------------------------------
    // guild data 길이
    //-------------------------------------------
    public const int MAX_GUILD_NAME_SIZE = 24;
    public const int MAX_GUILD_TAG_SIZE = 12;
    public const int GUILD_TAG_COUNT = 5;
    public const int MAX_GUILD_INTRODUCTION_SIZE = 50;
    public const int MAX_GUILD_NOTICE_SIZE = 30;
    public const int MAX_REQUEST_COUNT_TO_JOIN_GUILD = 20;

    //-------------------------------------------
    // guild data count
    //-------------------------------------------
    public const int GUILD_INFO_COUNT_PER_PAGE = 20;
    /// <summary>
    /// One page of GUILD_INFO_COUNT_PER_PAGE guilds spans 20 / 5 = 4 packets.
    /// </summary>
    public const int GUILD_INFO_COUNT_PER_PACKET = 5;
    /// <summary>
    /// A guild at MAX_GUILD_MEMBER_COUNT needs 50 / 5 = 10 member packets.
    /// </summary>
    public const int GUILD_MEMBER_INFO_COUNT_PER_PACKET = 5;
    public const int MAX_REQUEST_COUNT_PER_PLAYER = 20;
    /// <summary>
    /// 20 requests, the MAX_REQUEST_COUNT_PER_PLAYER value, fit in 2 packets of 10.
    /// </summary>
    public const int REQUEST_INFO_COUNT_PER_PACKET = 10;

    //-------------------------------------------
    // GUILD 개수
    //-------------------------------------------

    public const int MAX_GUILD_MEMBER_COUNT = 50;
    public const int MAX_GUILD_INVITATION_COUNT = 10;



    //-------------------------------------------
    // KEY No
    //-------------------------------------------
    public const int NO_GUILD_NO = 0;

    //-------------------------------------------
    // HeroCollection 개수
    //-------------------------------------------
    public const int MAX_GROUP_HERO_COUNT = 8;
    public const int MAX_HERO_COLLECTION_SIZE = 100;

    //-------------------------------------------
    // Trade 개수
    //-------------------------------------------
    public const int MAX_TRADE_COUNT = 11;

    // 랭킹 개수
    public const int MAX_GUILD_RAID = 50;
    public const int MAX_GUILD_ARENA = 50;
    public const int MAX_GUILD_RANKING = 50;
    public const int MAX_PLAYER_LIST = 5;

    public const string CHAT_NORMAL_CHANNEL = "normal";

    // guild buff max count
    public const int MAX_GUILD_BUFF_COUNT = 30;
    public const int MAX_ANNOUNCE_NOTIFICATION_PARAMETER_COUNT = 3;
    public const int GUILD_RAID_CONTINENT_INFO_COUNT_PER_PACKET = 10;
    public const int MAX_GUILD_RAID_RANK_COUNT = 3;




    /////////////////////////////////////////////////
    //
    //  Hero Awakening
    //
    /////////////////////////////////////////////////
    public const int MAX_HERO_AWAKENING_TEMP_SKILL = 4;     //  갯수 + 1개 로 쓰인다.


    /////////////////////////////////////////////////
    //
    //  Elemental skill
    //
    /////////////////////////////////////////////////
    public const int MAX_MATERIAL = 7;


    /////////////////////////////////////////////////
    //
    //  Expedition
    //
    /////////////////////////////////////////////////
    public const int MAX_EXPEDITION_REWARD_COUNT = 3;
    public const int MAX_EXPEDITION_HERO_COUNT = 5;
    public const int MAX_EXPEDITION_SLOT_COUNT = 6;
    public const int MAX_EXPEDITION_CARAT_SLOT_COUNT = 3;
    public const int MAX_EXPEDITION_LEVELUP_SLOT_COUNT = 3;
    public const int TIME_ATTACK_POINT_TO_MARBLE = 15000;      //시간단위
    public const int MAX_USE_MATERIAL_COUNT = 3; // 동시에 사용할 수 있는 유물등의 최대 개수

    /////////////////////////////////////////////////
    //
    //  Atlantis
    //
    /////////////////////////////////////////////////
    public const int PLANET_KEY_DUNGEON = 9; // 노멀던전 planet key
    public const int PLANET_KEY_DARKDUNGEON = 35; // 다크던전 planet key
    public const int PLANET_KEY_TIMEATTACK = 8; // 던전 planet key
    public const int PLANET_KEY_PVP = 10; // 던전 planet key
    public const int PLANET_KEY_RAID = 12; // 던전 planet key
    public const int PLANET_KEY_DARKRAID = 71; // 다크레이드 planet key

    public const int MAX_DUNGEON_CLEAR_HISTORY = 3; // 던전 Clear History 개수
    public const int MAX_DARK_DUNGEON_DECK_HISTORY = 10; // 다크던전 Deck History 개수
    public const int MAX_DARK_DUNGEON_SHOP_REWARD_PER_PACKET = 20; // DB 요청에 대한 Response시 한 PACKET에 담길 usedshop 즉, 구매된 상품
    public const int MAX_DARK_DUNGEON_VITALITY = 100;    // 다크 던전에서 최대로 보유할 수 있는 생명력
    public const int MAX_DARK_DUNGEON_RETRY_COUNT = 3;    // 다크 던전에서 포기 할 수 있는 최대 횟수
    public const int MAX_DARK_DUNGEON_RESURRECT_COUNT = 3;    // 다크 던전에서 부활 할 수 있는 최대 횟수
    public const int MAX_DARK_DUNGEON_RECOVER_COUNT = 3;    // 다크 던전에서 회복 할 수 있는 최대 횟수
    public const int MAX_DARK_RAID_REWARD_GRADE_COUNT = 4;    // 다크 레이드 보상수령 최대항목
    public const int MAX_DARK_RAID_PLAYER_LIST = 300;  // 다크 레이드 경쟁상대 최대리스트
    /// <summary>
    /// At this rate, 300 entries (the MAX_DARK_RAID_PLAYER_LIST value) would take 300 / 20 = 15
    /// packets.
    /// </summary>
    public const int MAX_DARK_RAID_RANK_PER_PACKET = 20; // 다크 레이드 Packet당 랭킹 수
    //---------------------------------------------------------------------
    // Tutorial 업적 인덱스를 통해 퀘스트 타입 4로 업적을 완료하게 만든다.
    // 현재 이벤트에서 33까지 사용되었다.
    //---------------------------------------------------------------------
    public const int MAX_TUTORIAL_INDEX = 33;

    /////////////////////////////////////////////////
    //
    //  Help Buddy
    //
    /////////////////////////////////////////////////
    public const int HELP_BUDDY_PER_COUNT = 30; // 도움 받는 신청에 한번에 신청할 수 있는 횟수

    /////////////////////////////////////////////////
    //
    //  Term Product
    //
    /////////////////////////////////////////////////
    public const int MAX_TERM_PRODUCT_INFO_PER_PACKET = 10; // 기간제 상품 정보를 한번에 표시할 수 있는 개수

    /////////////////////////////////////////////////
    //
    //  새로운 스태미나 에너지 시스템 제한값들
    //
    /////////////////////////////////////////////////
    public const int MAX_STAMINA_CHARGE = (30000);
    public const int MAX_ENERGY_CHARGE = (30000); // 스태미나에너지를 받을 수 있는 최대치

    /////////////////////////////////////////////////
    //
    //  Factory Random hero shop
    //
    /////////////////////////////////////////////////
    public const int MAX_NORMAL_CLEAR_HISTORY = 3; // Normal Stage Clear History 개수 ,DB컬럼이랑 연관이 있음 . .

    public const int MAX_PLAYER_RANDOM_SHOP_HERO_COUNT = 5; // 상점에 구입해야할 히어로 최대 개수

    public const int MAX_PACKAGE_BUY_STEP = 6;
    public const int MAX_SHOP_QUICKBANNER_COUNT = 3;   // 퀵 바라 퀵 메뉴 최대갯수

    public const int SHOP_EVENT_INFO_PER_PACKET = 10; // 상점 이벤트 정보 표시 가능한 개수
    public const int SHOP_EVENT_HISTORY_PER_PACKET = 20; // 상점 이벤트 히스토리 표시 가능한 개수

    // collection type : event hero (-1 이었으나 event raid MVP와 중복을 해소하기 위해 기록 확장)
    public const int COLLECTION_TYPE_EVENT_HERO = 99;

    /////////////////////////////////////////////////
    //
    //  PURCHASE VALIDATION
    //
    /////////////////////////////////////////////////
    public const int PURCHASE_SIGNATURE_LENGTH = 10*1024;

}
