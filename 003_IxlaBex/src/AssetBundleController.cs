/*
 * Shared enumerations and one small struct for the game's UI, battle, shop, guild, reward and
 * login code, with no behaviour of their own. Several enums end in a Count or Max member one past
 * the last value, suited to sizing arrays or bounding loops. Some leave numeric gaps, start above
 * zero, reuse values or use bit flags, so code that indexes arrays by value or converts integers
 * back into these enums has to follow each enum's own numbering.
 */
using UnityEngine;
using System.Collections.Generic;

public enum fcE_PVP_PART
{
    Ranking = 0,
    FriendRanking,
    Ranking_Guild,
    Ranking_MyGuild,
    Reward,
}

/// <summary>
/// Count is 4 and includes None, so an array indexed by this enum keeps a slot for None.
/// </summary>
public enum fcE_RESERVE_HERO_MENUTYPE
{
    None,
    HeroUpgrade,
    HeroLevelUp,
    HeroSummon,
    Count
}

/// <summary>
/// Numbering starts at 1, so a zero-initialised field of this type holds 0, which matches no named
/// member.
/// </summary>
public enum fcE_HERO_PROMOTION_TYPE
{
    PromotionNormal = 1,
    PromotionRandom,
    ItemTranscend,
    Max,
}

public enum fcE_RAID_PART
{
    Ranking = 0,
    Ranking_Total,
    Ranking_Guild,
    Ranking_MyGuild,
    Ranking_Best,
    Reward,
}


/// <summary>
/// Numbering runs unbroken from Mission = 0 to DarkRaid = 6, so Count = 7 is both the number of
/// parts and a valid array length.
/// </summary>
public enum fcE_SELECT_MISSION_PART
{
    Mission = 0,
    PVP,
    Raid,
    EventDungeon,
    NormalDungeon,
    DarkDungeon,

    DarkRaid,

    Count,
}
/// <summary>
/// Values run 0 to 18, ending at Invalid; NONE is a second name for None (0), so comparisons with
/// either name behave the same.
/// </summary>
public enum fcE_HEROUI_STATE
{
    None,
    Normal,
    InParty,
    Upgarde,
    Item,
    ReaderHero,
    Combination,
    Transcend,
    Change,
    Manage,
    Awakening,
    Expedition,
    DarkDungeonAttack,
    DarkDungeonDefense,
    DarkRaid,
    LevelUp,
    Promotion,
    Dead,
    Invalid,
    NONE = None,
}

public enum fcE_HERO_PART
{
    List = 0,
    Expedition,
    DarkDungeonAttack,
    DarkDungeonDefense,
    DarkRaid,
}

public enum fcE_UI_REWARD_TYPE
{
    Gold = 0,
    Carat,
    Honor,
    Hero,
    Stamina,
    Energy,
}

/// <summary>
/// Each scene group restarts at 0 and ends in its own SceneCount, so values are only unique within
/// a group. A switch cannot list two members with the same value as separate cases, and turning a
/// value back into a name cannot tell, for example, Login and Main apart.
/// </summary>
public enum fcE_UI_TYPE
{
    Start = 0,
    StartSceneCount = 1,

    Login = 0,
    LoginSceneCount = 1,
    
    Main = 0,
    Shop,
    SelectMission,
    Friend,
    Mail,
    Visit,
    Collection,
    History,
    Guild,
    Friend_Invite_Facebook,
    Hero,
    /// <summary>
    /// Main through Hero take 0 to 10, so MainSceneCount is 11.
    /// </summary>
    MainSceneCount,
    
    BattleLoading = 0,
    BattleLoadingSceneCount = 1,
    
    Battle = 0,
    BattleSceneCount = 1,
    
    MainLoading = 0,
    MainLoadingSceneCount = 1,
    
    EventScene = 0,
    EventSceneCount = 1, 
    
    TutorialBattleLoading = 0,
    TutorialBattleLoadingSceneCount = 1,

    TutorialBattle = 0,
    TutorialBattleSceneCount = 1,

    /// <summary>
    /// 19 is the sum of the scene counts: 11 for Main plus 1 for each of the eight other groups.
    /// </summary>
    Count = 19,
}

/// <summary>
/// Combines a result kind, a reward kind and an integer parameter. As a struct it is copied on
/// assignment, and its default value is None, None and 0.
/// </summary>
public struct fcUI_RewardInfo
{
    public fcE_RESULT_TYPE m_eType;
    public fcE_REWARD_TYPE m_eReWardType;
    public int m_iParam;
}

public enum fcE_HERO_UPGRADE_STATE
{
    Upgrade = 0,
    Combination,
    Transcend,
    Change,
    Awakening,
    LevelUp,
    Promotion,
}

public enum fcE_GRAPHIC_QUALITY
{
    High = 0,
    Normal,
    Low,
}

public enum fcE_GUILD_JOIN_TYPE
{
    Auto = 0,
    Confirm,
    InviteOnly,
}

public enum fcE_GUILD_MEMBER_GRADE
{
    Normal = 0,
    Staff,
    Master,
}

/// <summary>
/// Internal, so it can only be used inside its own assembly, unlike the public enums around it.
/// </summary>
internal enum fcE_GUILD_NOTIFY_TYPE
{
    REJECTED = 0,
    ADD_MEMBER,
    EXPEL_MEMBER,
    QUIT_MEMBER,
    PROMOTE_MEMBER,
    LEVELUP_MEMBER,
    ONLINE_MEMBER,
    OFFLINE_MEMBER,
    CHANGE_INTRODUCTION,
    CHANGE_NOTICE,
    DELETED,
    CHANGE_MEMBER_NICKNAME,
    CHANGE_LEVEL,
    CHANGE_POINT,
    CHANGE_MEMBER_POINT,
    ADD_BUFF,
    APPLY_MEMBER_BUFF,
    JOIN_GUILD_RAID,
}

public enum fcE_GUILD_RAID_STATE
{
    GRS_WAIT = 0,
    GRS_RUN,
    GRS_END,
}

public enum fcE_GUILD_REQUEST_TYPE
{
    Request = 0,
    Invite,
}

public enum fcE_GuildRaidBuffType
{
    GRBT_ATTACK = 0,
    GRBT_MAX,
}

public enum fcE_HERO_DECK_ORDER
{
    Normal = 0,
    Setting,
    Move,
}

public enum fcE_HERO_REVIVE_MONEY_TYPE
{
    Gold = 0,
    Cash,
    Free,
}

public enum fcE_HERO_STATE
{
    None = 0,
    Expedition,
    Max,
}

public enum fcE_INVENITEM_STATE
{
    Normal = 0,
    Selected,
    Selected_Accessory,
}

public enum fcE_INVENTORY_STATE
{
    None = 0,
    CreateAccessory,
    TradedItem,
    TradedItem_Expiration,
    /// <summary>
    /// EquipItem and EquipAccessory are declared on one line and still take the next values in
    /// turn, 4 and 5.
    /// </summary>
    EquipItem, EquipAccessory,
}

public enum fcE_ITEM_PIECE_TYPE
{
    Unique = 0,
    Legend,
    Max,
}

public enum fcE_ITEM_SPECIAL_TYPE
{
    Normal = 0,
    Special,
    Max,
}

public enum fcE_ITEM_TYPE
{
    Weapon = 0,
    Armor,
    Accessory,
    Max,
}

/// <summary>
/// Fifteen languages numbered 0 (KOR) to 14 (FIL), with no Count member.
/// </summary>
public enum fcE_LANGUAGE_TYPE
{
    KOR = 0,
    JPN,
    ENG,
    CHN,
    TWN,
    DEU,
    ESP,
    FRA,
    ITA,
    RUS,
    SWE,
    TUR,
    IDN,
    PRT,
    FIL,
}

public enum fcE_LOGIN_ERROR_TYPE
{
    LOGIN_NO_ERROR = 0,
    LOGIN_ID_ERROR,
    LOGIN_PASS_ERROR,
    LOGIN_NOT_AUTH,
    ERROR_CREATE_ID,
    LOGIN_TIME_OUT,
    ERROR_VERSION,
    ERROR_REGIST,
    ERROR_DATAVERSION,
    ERROR_BLOCKED,
    ERROR_SERVICE_VERSION,
    ERROR_ACCESSKOKEN,
    LOGIN_UNKNOWN_ERROR,
}

public enum fcE_LOGIN_PART
{
    Login = 0,
    NickName,
    ChangeDevice,
    AccountCharacter,
    AccountCharacterNickName,
    Count,
}

public enum fcE_MAIL_ITEM_STATUS
{
    Open = 0,
    Close,
}

public enum fcE_MAIL_PART
{
    Mail = 0,
    Gift,
    Trade,
    Count,
}

public enum fcE_MESSAGEBOX_CONFIRM_TYPE
{
    OK = 0,
    CANCEL,
}

public enum fcE_MESSAGEBOX_TYPE
{
    NONE = 0,
    OK,
    CANCEL,
    OKCANCEL,
}

/// <summary>
/// From NORMAL = 0 the values form four tiers of three variants, so value = tier × 3 + variant;
/// HELL_DARK is 2 × 3 + 1 = 7. NONE (-1) falls outside this grid, and Count is 12.
/// </summary>
public enum fcE_MISSION_GRADE_TYPE
{
    fcEMG_NONE = -1,
    fcEMG_NORMAL,
    fcEMG_DARK,
    fcEMG_FROZEN,
    fcEMG_NIGHTMARE_NORMAL,
    fcEMG_NIGHTMARE_DARK,
    fcEMG_NIGHTMARE_FROZEN,
    fcEMG_HELL_NORMAL,
    fcEMG_HELL_DARK,
    fcEMG_HELL_FROZEN,
    fcEMG_GOD_NORMAL,
    fcEMG_GOD_DARK,
    fcEMG_GOD_FROZEN,
    Count,
}

/// <summary>
/// Count is 13 and includes None at 0.
/// </summary>
public enum fcE_MISSION_MODE_TYPE
{
    None = 0,
    Normal,
    TimeAttack,
    Dungeon,
    PVP,
    Raid,
    Hell,
    RealPVP,
    Event,
    Wanted,
    GuildBossRaid,
    DarkDungeon,
    DarkRaid,
    Count,
}

public enum fcE_MISSION_STAGE_TYPE
{
    Normal = 0,
    HeroDrop,
    ExpDrop,
    Boss,
    ItemDrop,
    HeroDropEX,
    RandomDrop,
    Count,
}

public enum fcE_Mission_Control
{
    None = 0,
    Again,
    Next,
    All,
}

/// <summary>
/// Each member is a single bit, from 1 &lt;&lt; 0 up to 1 &lt;&lt; 27 (134217728), so several can
/// be combined with | and tested with &amp;. For example, Friend | Gift is 3. None (0) matches no
/// bit, and the enum has no Flags attribute.
/// </summary>
public enum fcE_NOTIFYUI
{
    None = 0,
    Friend = 1 << 0,
    Gift = 1 << 1,
    Shop = 1 << 2,
    CollectHero = 1 << 3,
    Achievement = 1 << 4,
    Hero = 1 << 5,
    Item = 1 << 6,
    Message = 1 << 7,
    DailyQuest = 1 << 8,
    /// <summary>
    /// The shop sub-flags use bits 9 to 14, separate from the general Shop bit (1 &lt;&lt; 2).
    /// </summary>
    Shop_Hero = 1 << 9,
    Shop_Equipment = 1 << 10,
    Shop_Carat = 1 << 11,
    Shop_Gold = 1 << 12,
    Shop_Resource = 1 << 13,
    Shop_New = 1 << 14,
    Guild = 1 << 15,
    CollectHeroGroup = 1 << 16,
    Trade = 1 << 17,
    GuildRequest = 1 << 18,
    Battle_Raid_New = 1 << 19,
    Battle_DarkRaid_New = 1 << 20,
    Battle_Dungeon_New = 1 << 21,
    Battle_DarkDungeon_New = 1 << 22,
    Battle_DarkDungeon_Event = 1 << 23,
    Battle_PVP_New = 1 << 24,
    Battle_EventDungeon_New = 1 << 25,
    Battle_EventDungeon_Event = 1 << 26,
    Battle_Expedition_New = 1 << 27,
}

/// <summary>
/// Numbering runs unbroken from 0, so Count equals the number of entries before it.
/// </summary>
public enum fcE_OTHER_TYPE
{
    CollectionType = 0,
    RaidPrice,
    UpgradeFailed,
    TimeAttackBuff,
    WorldBossInfo,
    MaxTranscendence,
    GradeDropRate,
    ArenaPrice,
    HeroChangeGold,
    AccessoryMakeGold,
    HeroInviteReward,
    WorldBossLuckyEvent,
    RandomBoxRewardKey,
    UpgradeHeroTutorialReward,
    CombineHeroTutorialReward,
    BigEventShopValue,
    GlobalChattingLanguage,
    HeroEventGradeMaxRate,
    RaidGrade,
    WantedPoint,
    MineLevelSection,
    GuildBossInfo,
    GuildRaidReward,
    ItemPeacePoint,
    ItemDisarm,
    ItemDisarmCount,
    DarkBossReward,
    WorldDarkBossInfo,
    DarkCoinBuy,
    DropItemKey,
    LegendRandomHeroBuyCost,
    HeroBonusShopHeroKey,
    MaterialBuyCost,
    DarkDungeonHP,
    IceQueenItemDropCount,
    CollectionBuyHero,
    ContinentInfo,
    Count,
}

public enum fcE_POPUPTYPE
{
    Notice = 0,
    Event,
}

/// <summary>
/// Values run from Unknown = 0 to ExpandExp100 = 18 and then jump to 23, so no member has a value
/// from 19 to 22.
/// </summary>
public enum fcE_PRESENT_TYPE
{
    Unknown = 0,
    Honor,
    Gold,
    Carat,
    Stamina,
    Energy,
    HeroKey,
    ItemKey,
    HeroGrade,
    ItemGrade,
    HardniumDark,
    HardniumGreen,
    TimeAttackPoint,
    CaratReward,
    RewardHero,
    RandomBox,
    Speed4X,
    ExpandExp50,
    ExpandExp100,
    /// <summary>
    /// The members after this one continue from 23, up to PT_CollectionHeroKey = 38.
    /// </summary>
    PT_CaratPresent = 23,
    PT_StrongPromotionStone,
    PT_UnKnownPromotionStone,
    PT_TranscendentalersStone,
    PT_DarkCoin,
    PT_CaratHeroKey,
    PT_CaratHeroListKey,
    ExpandExp200,
    ExpandExp400,
    MisisonHeroKey,
    MissionItemKey,
    MissionLegendItemPiece,
    MissionUniqueItemPiece,
    PT_LegendItemPiece,
    PT_UniqueItemPiece,
    PT_CollectionHeroKey,
    /// <summary>
    /// Count is 39, one past the highest value, and not the 35 named entries; an array sized by it
    /// has four slots, 19 to 22, with no member.
    /// </summary>
    Count,
}

/// <summary>
/// Grade1 to Grade12 take 0 to 11 and Max is 12, so a test such as value &lt; Max accepts ordinary
/// grades only and rejects GM1, GM2 and None.
/// </summary>
public enum fcE_PVP_GRADE
{
    Grade1 = 0,
    Grade2,
    Grade3,
    Grade4,
    Grade5,
    Grade6,
    Grade7,
    Grade8,
    Grade9,
    Grade10,
    Grade11,
    Grade12,
    Max,
    /// <summary>
    /// GM1 and GM2 are 100 and 101, well above the ordinary grades.
    /// </summary>
    GM1 = 100,
    GM2,
    /// <summary>
    /// 255 is the largest value that fits in a byte.
    /// </summary>
    None = 255,
}

public enum fcE_QUEST_TYPE
{
    KillMonster = 0,
    KillBoss,
    ClearPlanet,
    ClearHell,
    WinPVP,
    LosePVP,
    EnterRaid,
    HelpFriend,
    UnionHero,
    EnterTimeAttack,
    NewHero,
    EquipItem,
    MasterHero,
    ClearDungeon,
    CombineHero,
    Transcendence,
    AccessoryMake,
    SpecialDungeonClear,
    Awakening,
    Expedition,
    ClearFrozen,
    ClearDarkDungeon,
    ClearNightmareNormal,
    ClearNightmareHell,
    ClearNightmareFrozen,
    ClearHellNormal,
    ClearHellHell,
    ClearHellFrozen,
    ClearMythNormal,
    ClearMythHell,
    ClearMythFrozen,
    Count,
}

public enum fcE_RANKINGTYPE
{
    Raid = 0,
    Raid_Total,
    Raid_Guild,
    PVP_World,
    PVP_Friend,
    PVP_Guild,
    Guild_Level,
    DarkRaid,
}

/// <summary>
/// Most start results sit at 1 to 7, but DarkRaid_Start is 28. A range test over 1 to 7 therefore
/// does not cover it.
/// </summary>
public enum fcE_RESULT_TYPE
{
    None = 0,
    Mission_Start,
    PVP_Start,
    Dungeon_Start,
    Raid_Start,
    TimeAttack_Start,
    GuildRaid_Start,
    DarkDungeon_Start,
    Mission_Win,
    Mission_Victory,
    Mission_GameOver,
    Wanted_Show,
    Wanted_Victory,
    Wanted_GameOver,
    PVP_Win,
    PVP_Lose,
    PVP_Draw,
    PVP_SeasonEnd_Win,
    PVP_SeasonEnd_Lose,
    Dungeon_Success,
    Dungeon_Failed,
    Raid_End,
    GuildRaid_Victory,
    GuildRaid_End,
    TimeAttack_End,
    DarkDungeon_Success,
    DarkDungeon_Failed,
    DarkDungeon_SeasonEnd,
    /// <summary>
    /// DarkRaid_Start and DarkRaid_End follow DarkDungeon_SeasonEnd and take 28 and 29.
    /// </summary>
    DarkRaid_Start,
    DarkRaid_End,
}

public enum fcE_REWARD_TIME
{
    BattleReward = 0,
    BattleClear,
}

public enum fcE_REWARD_TYPE
{
    None = 0,
    Hero,
    Item,
    Gold,
    HeroGrade,
    ItemGrade,
    RewardGroup,
    Carat,
    Honor,
    MonsterGroup,
    EventBuff,
    Accessory,
    EventReward,
    LegendItemPiece,
    UniqueItemPiece,
    RandomBox,
    HeroAttacker,
    HeroDefender,
    HeroSupporter,
    HeroHyrid,
    HeroSummon,
    Wanted,
    PlusHeroExp,
    GuildBoss,
    Stamina,
    Energy,
    HeroCollection,
    HardniumDark,
    HardniumGreen,
    HeroContinent,
    Material5,
    Material6,
    Material7,
    DarkCoin,
    KakaoInviteBonus,
    Count,
}

/// <summary>
/// Background, Geometry, AlphaTest, Transparent and Overlay have the same values as Unity's
/// built-in render queues. The other members sit between them: PrevTransparent at 2900 just before
/// Transparent, then PostTransparent, UI and UIEffect above it.
/// </summary>
public enum fcE_RenderQueue
{
    Background = 1000,
    Geometry = 2000,
    AlphaTest = 2450,
    PrevTransparent = 2900,
    Transparent = 3000,
    PostTransparent = 3100,
    UI = 3200,
    UIEffect = 3400,
    Overlay = 4000,
}

/// <summary>
/// The values are not continuous: the first six run 0 to 5, and the others are 100, 150 and 201. A
/// zero-initialised value is DEV, not None.
/// </summary>
public enum fcE_SERVICE_TYPE
{
    DEV = 0,
    KAKAO,
    VALREVO,
    GLOBAL,
    SELTENOR,
    LORDATO,
    GUEST_LOGIN = 100,
    KAKAO_IOS_REVIEW_GUEST = 150,
    SAMSUNG = 201,
    /// <summary>
    /// None takes the value after SAMSUNG, which is 202.
    /// </summary>
    None,
}

public enum fcE_SHOPITEM_CATEGORY
{
    Hero = 0,
    Equipment,
    Carat,
    Gold,
    Resource,
    Etc,
    Coupon,
    Event,
    Count,
}

public enum fcE_SHOPITEM_TYPE
{
    Gold = 0,
    Hero,
    Stamina,
    Energy,
    Nickname,
    Speed4X,
    EXP,
    Item,
    EXP100,
    HeroList,
    HeroAttacker,
    HeroDefender,
    HeroSupporter,
    HeroHyrid,
    HeroSummon,
    EXP200,
    EXP400,
    LegendRandomHero,
    NoviceRandomHero,
    Material,
    Count,
}

public enum fcE_SKILL_TYPE
{
    None = 0,
    Normal,
    Passive,
    Onhit,
    Start,
    Turn,
    Count,
}

public enum fcE_SPACE
{
    Armon = 0,
    Planet1,
    Max,
}

public enum fcE_START_BATTLE_ACK_TYPE
{
    Ok = 0,
    NoPVPPlayer,
    NoDungeon,
    NoRunRaid,
    NoMoreEnterRaid,
    WANTED_TIME_OUT,
    NoRunGuildRaid,
    NoJoingGuildRaid,
    NoDarkDungeon,
    NoDarkDungeonSeasonEnd,
    NoRunDarkRaid,
    NoDarkRaidHero,
    NoExistHeroDarkRaidDeck,
    NoHeroDarkRaidDeck,
    FullDailyAttendArena,
    NoMoreEnterDarkRaid,
}

/// <summary>
/// Eight stats numbered 0 to 7, so Count = 8 can size a per-stat array.
/// </summary>
public enum fcE_STAT_TYPE
{
    HP = 0,
    Attack,
    Defense,
    AttackSpeed,
    Concentration,
    CounterAttack,
    Evade,
    Critical,
    Count,
}

public enum fcE_Scenario_Image_Align
{
    Left = 0,
    Right,
}

public enum fcE_ShopEventSetType
{
    SET_NONE = 0,
    SET_FIRST_BUY,
    SET_COUNT,
    SET_KEEP,
    SET_MAX,
}

public enum fcE_TIMEATTACK_SCORE_TYPE
{
    ClearLevel = 0,
    Kill,
    Survival,
}

/// <summary>
/// None is -1, so Left is 0 and a zero-initialised value is Left, not None.
/// </summary>
public enum fcE_TOOLTIP_ANCHOR
{
    None = -1,
    Left,
    Right,
    Center,
    Top,
    Bottom,
}

/// <summary>
/// The members are declared out of order. By value the order is Default 1, FrontUI 30, Chatting 40
/// and MessageBox 50, and any comparison of these values uses those numbers.
/// </summary>
public enum fcE_UICAMERA_DEPTH
{
    Default = 1,
    MessageBox = 50,
    Chatting = 40,
    FrontUI = 30,
}

public enum fcE_UIMISSION_SELECT
{
    Left = 0,
    Right,
}

public enum fcE_UIOPTION_PART
{
    Game = 0,
    Battle,
    Sound,
    Alarm,
    Profile,
    Language,
}

/// <summary>
/// Numbering starts at 1, so UI_UML_GRADE_n has the value n + 1. For example, GRADE_12 is 13.
/// </summary>
public enum fcE_UI_EMOTICON_LIST
{
    UI_UML_GM = 1,
    UI_UML_GRADE_1,
    UI_UML_GRADE_2,
    UI_UML_GRADE_3,
    UI_UML_GRADE_4,
    UI_UML_GRADE_5,
    UI_UML_GRADE_6,
    UI_UML_GRADE_7,
    UI_UML_GRADE_8,
    UI_UML_GRADE_9,
    UI_UML_GRADE_10,
    UI_UML_GRADE_11,
    UI_UML_GRADE_12,
    UI_UML_BALLOON,
    UI_UML_LEGEND,
    UI_UML_UNIQUE,
    UI_UML_EPIC,
    UI_UML_MASTER,
    UI_UML_RARE,
    UI_UML_NORMAL,
    UI_UML_ANCIENT_EPIC,
    UI_UML_ANCIENT_UNIQUE,
    UI_UML_ANCIENT_LEGEND,
    /// <summary>
    /// Count is 24, one past the last value, while 23 members are named.
    /// </summary>
    Count,
}

public enum fcE_UI_FONT_SIZE
{
    UI_HEROLIST_STATE = 0,
    UI_HEROLIST_HEROSTATUS,
    UI_HEROLIST_ALIGN,
    UI_HEROLIST_TRAINCENTER,
    UI_HEROLIST_READER,
    UI_ARENA_BUTTON,
    UI_WORLDBOSS_BUTTON,
    UI_HEROCOLLECTION,
    UI_ACHIEVEMENT_TITLE,
    UI_MAIN_BUTTON,
    UI_OPTION_PROFILE,
}

public enum fcE_USESKILL_NAK_TYPE
{
    None = 0,
    NotSkill,
    SkillCoolTime,
    NotAction_Silence,
    NotAction_Stun,
    NotAction_Ice,
    NotAction_Chaos,
    NoTarget,
    DieHero,
    Cancel,
    AlreadySkill,
}

public enum fcE_USE_TARGET_TYPE
{
    None = 0,
    Our,
    OurAll,
    Enemy,
    EnemyAll,
    Me,
    OurFront,
    OurRear,
    OurFrontAll,
    OurRearAll,
    EnemyFront,
    EnemyRear,
    EnemyFrontAll,
    EnemyRearAll,
    EnemySplash,
    Count,
}

public enum fcE_VIST_PART
{
    Main = 0,
    HeroList,
}

public enum fcE_Zoom_Type
{
    Main = 0,
    Battle_H,
    Battle_V,
    Raid_H,
    Raid_V,
    Arena,
}

/// <summary>
/// Starts at 1, so a zero-initialised value matches no member.
/// </summary>
public enum fce_FRIEND_VISIT_TYPE
{
    Default = 1,
    Raid,
    PVP,
}
