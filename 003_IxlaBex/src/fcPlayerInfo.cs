/*
 * Holds the player's account state as one shared singleton: decks, teams, owned heroes and items
 * keyed by uid, energy and stamina timers, tutorial flags, a notification bit mask, and shop and
 * event caches. Most members are plain fields that other code fills from server data. The methods
 * look up or change these collections, or compare the player's level and clear grade against
 * thresholds in fcDataManager.Instance.m_OtherData to decide which content is open. UpdateNotify
 * rebuilds the notification bits by comparing season numbers saved in fcUserConfig with the
 * current ones in fcBattleManager. Clear resets the per-session collections and flags but leaves
 * the base data, teams and energy values as they are.
 */
using IxlaBex;
using System;
using System.Collections.Generic;

/*
    유저 정보 싱글톤 & 유저 기본 정보(레벨, 골드, 스태미너...)
*/
public class fcPlayerInfo : fcSingleton<fcPlayerInfo>
{
    /*    덱.    */
    // 현재 사용중인 덱
    private int _iDeckIndex = 0;
    /// <summary>
    /// Stored as given; nothing here checks the value against the five slots of _DeckList.
    /// </summary>
    public int p_iDeckIndex
    {
        get { return _iDeckIndex; }
        set { _iDeckIndex = value; }
    }

    // 덱 리스트
    private List<UInt64>[] _DeckList = new List<UInt64>[5];
    /// <summary>
    /// Returns the array itself, so callers fill or replace slots directly. Every slot starts null
    /// until some code assigns a list to it.
    /// </summary>
    public List<UInt64>[] p_DeckList
    {
        get { return _DeckList; }
    }

    // 설정되어 있는 덱 개수
    public int p_DeckCount
    {
        get {
            // Counts only slots that are non-null and hold at least one uid. For slots [null,
            // {1,2}, {}, {3}, null] the result is 2.
            int count = 0;
            for (int i = 0; i < _DeckList.Length; ++i)
            {
                if (_DeckList[i] != null && _DeckList[i].Count > 0) count++;
            }
            return count;
        }
    }

    // 플레이어 팀 정보
    public fcTeam m_Team = new fcTeam(0);

    // PVP팀 정보
    public fcTeam m_PVPTeam = new fcTeam(0);

    // 플레이어가 현재 배전시 사용중이 팀
    public fcTeam m_BattlePlayerTeam;

    // 플레이어 팀 아이디
    public int m_iTeamID = 0;

    // 플레이어 유니크 아이디
    private UInt64 _iUserAccountNumber = 0;
    public UInt64 p_iUserAccountNumber
    {
        get { return _iUserAccountNumber; }
        set { _iUserAccountNumber = value; }
    }

    // 플레이어 레벨
    public int p_iPlayerLevel
    {
        // Reads straight from m_BaseData, so it reflects whatever level the base data currently
        // holds.
        get { return m_BaseData.m_iLevel; }
    }

    // 멀티어카운트
    public bool m_bMultiAccount;

    // 최초 가입시에 검사 플래그
    public bool m_bRegist;

    // 영웅 소팅 뒤짚기 
    public bool m_bReverseHeroOrder;

    // 플레이어 보유 영웅 정보
    public Dictionary<ulong, fcCharacterObject> m_HavePlayerCharacterList = new Dictionary<ulong, fcCharacterObject>();

    // 플레이어 보유 아아템 정보
    public Dictionary<ulong, fcItemObject> m_HaveItemList = new Dictionary<ulong, fcItemObject>();

    // 에너지
    public int m_iEnergy = 0;

    // 스테미나
    public int m_iStamina = 0;

    // 다음에 업데이트 되는 시간
    public System.DateTime m_dtEnergyTime;

    // 다음에 업데이트 되는 시간
    public System.DateTime m_dtStaminaTime;

    // 트랜젝션 중일 때 타임을 구할 수 없어서 시간을 요청한지 얼마 안 됐으면 다시 요청하지 않게 하는 시간
    public System.DateTime m_dtRequestUpdateEnergyStaminaTime;

    // 서버에 예약된 것인가?
    public bool m_isRequestUpdateEnergyStamina = false;

    // 최대 에너지
    public int m_iMaxEnergy = 0;

    // 최대 스테미나
    public int m_iMaxStamina = 0;

    public const int HeroSlotMaxLimit = 200;
    /// <summary>
    /// Current hero capacity that p_IsFullHeroSlot and p_IsFullHeroSlot15 compare against. It is
    /// distinct from the fixed HeroSlotMaxLimit above it.
    /// </summary>
    public int m_iHeroSlotMax;

    // New Free Buy Count Remain Time
    public System.DateTime m_dtRemainFreeBuyCountResetTime;
    public bool m_isInitRemainFreeBuyCountResetTime = false;
    public bool m_isRequestRemainFreeBuyCountResetTime = false;

    // 보너스 영웅 샵
    public System.DateTime m_dtBonusHeroShopRemainTime;
    public int m_iBonusHeroShopCharacterKey = 0;
    public bool m_bBonusHeroShopBuy = false;

    // 성장 패키지 구매 단계
    public int m_iPackageBuyStep = 0;

    // 패기 Avg
    private int _iTimeAttackBuffKey = 0;
    public int m_iRemainTimeAttack;
    public System.DateTime m_dtEndTimeAttackBuff;
    public int m_iTimeAttackPoint;
    public bool m_bShowTimeAttackBuffSelectUI;
    public int m_iPrevTimeattackBuffKey;
    public int p_iTimeAttackBuffKey
    {
        get
        {
            // The remaining time is truncated to whole seconds, so a buff with 0.5 s left already
            // counts as expired. On expiry the getter itself clears both the current key and the
            // previous key, so reading this property changes state.
            if ((int)(m_dtEndTimeAttackBuff - DateTime.Now).TotalSeconds <= 0)
            {
                _iTimeAttackBuffKey = 0;
                m_iPrevTimeattackBuffKey = 0;
                return 0;
            }
            return _iTimeAttackBuffKey;
        }
        set
        {
            // Keeps the old key in m_iPrevTimeattackBuffKey before it is overwritten.
            m_iPrevTimeattackBuffKey = _iTimeAttackBuffKey;
            _iTimeAttackBuffKey = value;
        }
    }

    // 현재 TIMEATTACK 에 적용된 버프 가져오기
    public fcDataInfoEventBuff GetTimeAttackBuff()
    {
        // Goes through the property rather than the field, so an expired buff is reset here and
        // null is returned.
        int iBuffKey = p_iTimeAttackBuffKey;
        fcDataInfoEventBuff buffInfo = null;
        if (iBuffKey > 0) buffInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoEventBuff>(iBuffKey, fcE_DATAINFO_TYPE.EventBuff);

        return buffInfo;
    }

    // 보유한 타임어택 횟수
    public int m_iTimeAttackCount
    { get { return m_iTimeAttackPoint / fcDataManager.Instance.m_OtherData.m_iTimeAttackPoint; } }

    // 도감
    private fcHeroCollectionInfo[] _HeroCollection = new fcHeroCollectionInfo[1024];
    /// <summary>
    /// 1024 entries indexed by hero key, as GetHeroMasterCount and GetHeroCollectionCount walk it.
    /// An entry stays null until some code assigns it.
    /// </summary>
    public fcHeroCollectionInfo[] p_HeroCollection { get { return _HeroCollection; } }
    /// <summary>
    /// Searched by IsHeroCollectionComplete.
    /// </summary>
    public List<int> m_HeroCollectionGroupInfo = new List<int>();
    public int p_iHaveHeroCount { get { return m_HavePlayerCharacterList.Count; } }

    // 해외용
    public string m_strID = string.Empty;
    public string m_strPass = string.Empty;
    // The id's hash that keys the player's settings on the device (fcUserConfig): the same from run to run
    // (string.GetHashCode is drawn anew in each process on .NET).
    public string p_strIDHash { get { int iHash = 0; foreach (char c in m_strID) iHash = iHash * 31 + c; return iHash.ToString(); } }

    // 영웅들도 인벤토리를 확장 할 수 있다.
    public bool p_IsFullHeroSlot
    {
        get
        {
            // True once the owned count reaches the cap. With m_iHeroSlotMax at 0, this is true
            // even when no heroes are owned.
            return (m_HavePlayerCharacterList.Count >= m_iHeroSlotMax) ? true : false;
        }
    }

    // 운영자쪽에서 기본 보상을 주는 조건을 만들어서 가방 5개 이하만 주기로 해서 가방 갯수는 한자리를 유지해야함
    public bool p_IsFullHeroSlot15
    {
        get
        {
            // True when ten or fewer slots remain free. With a max of 50 the threshold is 39: 39
            // heroes gives false and 40 gives true.
            return (m_HavePlayerCharacterList.Count > m_iHeroSlotMax - 11) ? true : false;
        }
    }

    // 아이템도 인벤토리를 확장할 수 있다.
    public bool p_IsFullItemSlot
    {
        get
        {
            // The item cap comes from the level table through p_iMaxItemSlotCount, not from a
            // stored field.
            return (m_HaveItemList.Count >= p_iMaxItemSlotCount) ? true : false;
        }
    }

    public bool p_IsFullHonor
    {
        get
        {
            return (m_BaseData.m_iHonor >= m_BaseData.m_iMaxHonor) ? true : false;
        }
    }

    public int p_iMaxItemSlotCount
    {
        get
        {
            // Reads the level through Instance rather than this. In singleton use this is the same
            // object.
            return fcDataManager.Instance.GetMaxItemSlot(fcPlayerInfo.Instance.p_iPlayerLevel);
        }
    }

     /// <summary>
    /// 다크 코인을 구매할수 있는가
    /// </summary>
    public bool p_IsEnableBuyDarkCoin
    {
        get
        {
            // 다크 코인 구매 카운트 수 < 구매할 수 있는 다크 코인 횟수 영역 ||
             // (다크 코인 구매 카운트 수 >= 구매할 수 있는 다크 코인 횟수 영역 && 구매 카운트 리셋 남은 시간이 0 이하)
            if (m_BaseData.m_iBuyDarkCoinCount < fcDataManager.Instance.m_OtherData.m_iDarkCoinMaximumNumber ||
                m_BaseData.m_iBuyDarkCoinCount >= fcDataManager.Instance.m_OtherData.m_iDarkCoinMaximumNumber && !(m_BaseData.m_lResetBuyDarkCoinRemainTime > 0))
                return true;

            return false;
        }
    }

    public bool p_IsEnableRewardPresent
    {
        get
        {
            // Only checks the m_iRemainSpeed4X counter, which starts at 10 like the other counters
            // below.
            return (m_iRemainSpeed4X > 0);
        }
    }

    public string m_strNickName = string.Empty;

    /// <summary>
    /// Level, honor, dark coin and material values used by many properties here are all read
    /// through this object.
    /// </summary>
    public fcPlayerBaseData m_BaseData = new fcPlayerBaseData();

    public fcBattleClearInfo m_BattleClearInfo = new fcBattleClearInfo();

    // 업적
    public List<fcAchievementInfo> m_AchievementList = new List<fcAchievementInfo>();

    // 플레이어가 로그인할 서버 주소
    public string m_strServerIP = string.Empty;          // 서버 주소(IP)
    public int m_iServerPort = 10000;                     // 서버가 가지고 있는 포트 번호
    public string m_strPublisherID = string.Empty;
    
    public string m_strChangeID = string.Empty; // 임시

    // 현재 컨텐츠 데이터 레벨
    public fcContentsDataLevel m_ContentsDataLevel = new fcContentsDataLevel();
    
    // 스태미나 추가 보상
    public int m_iRemainExtraExp = 10;
    /// <summary>
    /// All these remaining-count counters start at 10 until other code overwrites them.
    /// </summary>
    public int m_iRemainExtraExp100 = 10;
    public int m_iRemainSpeed4X = 10;
    public int m_iRemainExtraExp200 = 10;
    public int m_iRemainExtraExp400 = 10;

    // 업데이트 공지
    public string m_strTodayMessage = string.Empty;
    public string m_strOldTodayMessage = string.Empty;

    // 서버이름
    public string m_strServerName = string.Empty;
    public string m_strBattleName = string.Empty;

    // 현재 우주
    public fcE_SPACE m_eCurSpace = fcE_SPACE.Max;  // 일시적 변수
    
    // 현재 헌상금 미션 단계
    public fcE_MISSION_GRADE_TYPE m_eCurMissionGrade = fcE_MISSION_GRADE_TYPE.fcEMG_NONE;

    // 수배정보
    public List<fcWantedInfo> m_WantedInfoList = new List<fcWantedInfo>();

    // 신규 유저 보상과 관련된 카운트
    public int m_iAttendanceCount;

    public bool m_bGlobalGuestLogin;

    // 카카오 톡 게스트 로그인 여부
    public int m_iKakaoGuestLogin = 0;
    /// <summary>
    /// Any nonzero value counts as a guest login.
    /// </summary>
    public bool p_bKakaoGuestLogin { get { return m_iKakaoGuestLogin != 0; } }
    // Guest login, Global or Kakao
    public bool p_IsGuest { get { return m_bGlobalGuestLogin || p_bKakaoGuestLogin; } }

    // Deck numbers: the PvP deck is deck 99
    public enum DECK_TYPE
    {
        /// <summary>
        /// The PvP deck number sits outside the five numbered deck slots.
        /// </summary>
        PVP = 99,
    }

    /*******************
     * 일일 퀘스트 
     *******************/
    public int m_iDailyQuestKey;
    public int m_iDailyQuestValue;
    public int m_iDailyQuestCount;

    // 로드 채팅 매니저 에서 사용
    public short m_shLastChatChannel = -1;
    public string m_strLastChatLanguage = string.Empty;

    public int m_iHeroChangeCount;                      // 용병시장 영웅 교체 횟수
    public System.DateTime m_dtChangeCareRemainTime;    // 용병시장 영웅 교체 횟수 리셋 남은시간
    public System.DateTime m_dtRemainBigSaleShopTime;   // 비싼 값으로 팔기 갯수 리셋 남은 시간 저장
    /// <summary>
    /// A span added to the local clock to line it up with server time. It is only stored here.
    /// </summary>
    public System.TimeSpan m_dDifferentTime;            // 늘어난 서버 시간과 PC시간 사이의 차이

    public ulong m_ulHeroAwakeningNo;   // 영웅 각성대상 영웅 no.
    public Byte m_byStep;               //3(재료선택), 4(이펙트)
    public int m_iPensionCaratPeriodDay;
    
    // Time Atatck 선택한 버프
    public int m_iTimeAttackSelectBuffKey = 0xffff;

    // 캐럿 구매 횟수 기록 저장
    public Dictionary<int, int> m_dicCaratPurchaseCount = new Dictionary<int, int>();

    // 각성에 설정된 스킬
    public int[] m_iHeroAwakeningSkillList = new int[4];

    // 튜토리얼
    public fcPlayerTutorialTempData m_TutorialStatusTempData = new fcPlayerTutorialTempData();
    public Dictionary<int/* Tutorial Key */, bool/* Flag */> m_TutorialCompleteFlags = new Dictionary<int, bool>();

    public bool m_bDarkDungeonDefenseTeamSetted = false;
    public int m_iDarkDungeonRewardDarkCoin = 0;
    public int m_iDarkDungeonRewardDarkCoinBonus = 0;
    public fcTeam m_DarkDungeonAttackTeam = new fcTeam(0);
    public fcTeam m_DarkDungeonDefenseTeam = new fcTeam(0);
    public bool p_bDarkDungeonEnemyIsMonster = false;
    public bool m_bDarkDungeonMenuExit = false;
    /// <summary>
    /// Four grades indexed by casting fcE_DARK_DUNGEON_BUFF_TYPE to int. The length of 4 is assumed
    /// by ResetDarkDungeon and by the byte-array setter.
    /// </summary>
    private UInt16[] m_DarkDungeonBuffGrade = new UInt16[4]; // enum fcE_DARK_DUNGEON_BUFF_TYPE

    public bool m_bDarkRaidPlayer = false;
    public fcTeam m_DarkRaidTeam = new fcTeam(0);
    /// <summary>
    /// Both times start at construction time, so p_eDarkRaidRewardGrade reads Normal until a later
    /// expiry time is assigned.
    /// </summary>
    public DateTime m_dtDarkRaidSeasonEndTime = System.DateTime.Now;
    public DateTime m_dtDarkRaidRewardExpireTime = System.DateTime.Now;
    public fcE_GRADE_TYPE m_eDarkRaidRewardGrade;  // 무조건 게임시작시에만 받기 떄문에 클라에서 유지

    // 본부 자원 채굴
    public int m_iMinePoint;
    public int m_iMineCarat;
    public int m_iRecommandeCnt;
    public bool m_bMineClear;

    // Arena 랭킹 정보
    public fcE_PVP_GRADE m_ePVPGrade;
    public int m_iPrevPVPUserCount;
    public int m_iPrevPVPRanking;
    public int m_iPrevPVPScore;
    public int m_iPrevPVPWin;
    public int m_iPrevPVPLost;

    public int p_Material_DarkCoint
    {
        // Reads and writes the D_COIN slot of the base data's material array in place.
        get { return m_BaseData.m_iMaterial[(int)fcE_MATERIAL_TYPE.D_COIN]; }
        set { m_BaseData.m_iMaterial[(int)fcE_MATERIAL_TYPE.D_COIN] = value; }
    }

    public bool m_bShowAttendanceUI;

    public bool m_bBoughtBeginnerPack;

    public DateTime m_dtNextProvideCarat;

    public int m_iBlockChatRemainTime;

    public fcCombineResultInfo p_CombineResultInfo { get { return _combineResultInfo; } }
    private fcCombineResultInfo _combineResultInfo = new fcCombineResultInfo();

    public int m_iRecommendPerson;                  // [친구 초대 이벤트] 초대한 횟수
    public bool m_bRecommendPerson;                 // 남이 나를 초대했는가
    public bool m_bRecommendInputCoupon;            // 쿠폰 등록을 했었는가
    public int m_iKaKaoInviteCount;                 // 카카오 이벤트 초대카운트
    /// <summary>
    /// True once the season finish time kept in fcBattleManager is now or in the past.
    /// </summary>
    public bool p_bDarkDungeonSeasonEnd { get { return fcBattleManager.Instance.m_dtDarkDungeonSeasonFinishTime <= DateTime.Now; } }
    /// <summary>
    /// True when the cleared floor has reached or passed the deepest floor in the data table.
    /// </summary>
    public bool p_bDarkDungeonAllClear { get { return fcDataManager.Instance.p_iDarkDungeonMaxFloor <= m_BattleClearInfo.m_iClearDarkDungeon; } }

    // 어둠의 던전 공격시작 가능한가
    public bool p_bDarkDungeonCanStartBattle { get { return m_bDarkDungeonDefenseTeamSetted && !p_bDarkDungeonAllClear && !p_bDarkDungeonSeasonEnd; } }

    /// <summary>
    /// Resets state on both singletons: the retry count on fcBattleManager and the clear floor,
    /// buff grades, defense flag and per-hero state here. The two teams are replaced with new empty
    /// fcTeam(0) objects. Code still holding the old team objects keeps their old members.
    /// </summary>
    public void ResetDarkDungeon()
    {
        fcBattleManager.Instance.m_iDarkDungeonRetryCount = 0;
        m_BattleClearInfo.m_iClearDarkDungeon = 0;
        for (int iCount = 0; iCount < 4; ++iCount) m_DarkDungeonBuffGrade[iCount] = 0;
        m_bDarkDungeonDefenseTeamSetted = false;

        foreach (fcCharacterObject co in m_HavePlayerCharacterList.Values)
        {
            co.ResetDarkDungeon();
        }

        m_DarkDungeonAttackTeam = new fcTeam(0);
        m_DarkDungeonDefenseTeam = new fcTeam(0);
    }
    
    /// <summary>
    /// A hero already marked as attended may continue. Otherwise it is refused if any owned copy
    /// with the same character key has attended. With two copies of one key where uid A attended, A
    /// returns true and B returns false.
    /// </summary>
    public bool CanHeroAttendDarkDungeon(fcCharacterObject co)
    {
        if (co.p_bDarkDungeonAttended)
            return true;

        foreach (fcCharacterObject co2 in m_HavePlayerCharacterList.Values)
        {
            if (co2.p_iCharacterKey == co.p_iCharacterKey && co2.p_bDarkDungeonAttended)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Marks every non-null member of the current attack team. CanHeroAttendDarkDungeon uses these
    /// marks to refuse duplicate character keys.
    /// </summary>
    public void SetHeroAttendDarkDungeon()
    {
        foreach (fcCharacterObject co in m_DarkDungeonAttackTeam.m_CharacterObjectList)
        {
            if (co != null) co.p_bDarkDungeonAttended = true;
        }
    }

    /// <summary>
    /// Returns the slot index 0–4 where a hero with the same uid sits, or -1. It matches by uid,
    /// not by object reference, and assumes five slots.
    /// </summary>
    public int IsDarkDungeonAttackPartyHero(fcCharacterObject co)
    {
        for (int iCount = 0; iCount < 5; ++iCount)
        {
            fcCharacterObject coT = m_DarkDungeonAttackTeam.GetCharacter(iCount);
            if (coT != null && coT.p_iUid == co.p_iUid)
                return iCount;
        }
        return -1;
    }

    public int IsDarkDungeonDefensePartyHero(fcCharacterObject co)
    {
        for (int iCount = 0; iCount < 5; ++iCount)
        {
            fcCharacterObject coT = m_DarkDungeonDefenseTeam.GetCharacter(iCount);
            if (coT != null && coT.p_iUid == co.p_iUid)
                return iCount;
        }
        return -1;
    }

    public int IsDarkRaidPartyHero(fcCharacterObject co)
    {
        for (int iCount = 0; iCount < 5; ++iCount)
        {
            fcCharacterObject coT = m_DarkRaidTeam.GetCharacter(iCount);
            if (coT != null && coT.p_iUid == co.p_iUid)
                return iCount;
        }
        return -1;
    }

    /// <summary>
    /// True if the hero sits in either the attack team or the defense team.
    /// </summary>
    public bool IsDarkDungeonPartyHero(fcCharacterObject co)
    {
        return (0 <= IsDarkDungeonAttackPartyHero(co) || 0 <= IsDarkDungeonDefensePartyHero(co));
    }

    /// <summary>
    /// 다크던전 버프 값 가져오는 함수
    /// </summary>
    /// <param name="buffType">버프 타입</param>
    /// <returns>버프 값. 설정 안돼있으면 0</returns>
    public int GetDarkDungeonBuffGrade(fcE_DARK_DUNGEON_BUFF_TYPE buffType)
    {
        // No bounds check; the enum value is used directly as the index into the four-entry array.
        return m_DarkDungeonBuffGrade[(int)buffType];
    }

    /// <summary>
    /// 다크던전 버프 값 프로퍼티
    /// </summary>
    public UInt16[] p_DarkDungeonBuffGrade
    {
        get { return m_DarkDungeonBuffGrade; }
        // The setter stores a clone, so later edits to the caller's array do not reach this
        // object. The getter returns the internal array, so writes through it do.
        set { m_DarkDungeonBuffGrade = (UInt16[]) value.Clone(); }
    }
    public byte[] p_DarkDungeonBuffGrade_ByteArray
    {
        // Copies the first four bytes into the existing array, widening each to UInt16. The value
        // must hold at least four entries.
        set { for (int i = 0; i < 4; ++i) m_DarkDungeonBuffGrade[i] = value[i]; }
    }

    /// <summary>
    /// 다크던전 버프 값 설정
    /// </summary>
    /// <param name="buffType">버프 타입</param>
    /// <param name="buffGrade">버프 값</param>
    public void SetDarkDungeonBuffGrade(fcE_DARK_DUNGEON_BUFF_TYPE buffType, UInt16 buffGrade)
    {
        m_DarkDungeonBuffGrade[(int)buffType] = buffGrade;
    }

    /// <summary>
    /// 어둠의 던전 공격팀이 5명 꽉 찼는가
    /// </summary>
    /// <returns></returns>
    public bool CheckDarkDungeonAttackTeamFullParty()
    {
        // The party is full only when no entry of m_CharacterObjectList is null.
        foreach (fcCharacterObject co in m_DarkDungeonAttackTeam.m_CharacterObjectList)
        {
            if (co == null)
                return false;
        }
        return true;
    }

    /// <summary>
    /// 어둠의 던전 공격가능한 팀인가
    /// 비어있거나 죽었거나 체력 부족의 영웅이 있으면 false
    /// </summary>
    /// <returns></returns>
    public bool CheckDarkDungeonAttackTeam()
    {
        // Also refuses a team that has a dead member or a member who needs rest.
        foreach (fcCharacterObject co in m_DarkDungeonAttackTeam.m_CharacterObjectList)
        {
            if (co == null || co.p_bDarkDungeonDead || co.p_bDarkDungeonVitalityNeedRest)
                return false;
        }
        return true;
    }

    public bool p_IsEnterDarkDungeon
    {
        // Needs the content flag and a clear planet grade whose int value is above 1.
        get { return m_ContentsDataLevel.m_bDarkDungeon && 1 < (int) m_BattleClearInfo.p_eClearPlanetGrade; }
    }

    public bool p_IsEnterDarkRaid
    {
        get { return m_ContentsDataLevel.m_bDarkRaid; }
    }
    
    public fcE_GRADE_TYPE p_eDarkRaidRewardGrade
    {
        // Once the expiry time has passed, the stored grade is ignored and Normal is reported.
        get { return (m_dtDarkRaidRewardExpireTime <= System.DateTime.Now) ? fcE_GRADE_TYPE.Normal : m_eDarkRaidRewardGrade; }
    }

    public bool p_bShowDarkRaidRewardIconFrame
    {
        // The icon frame shows only when raids are open and the effective grade is above Normal.
        get { return p_IsEnterDarkRaid && fcE_GRADE_TYPE.Normal < p_eDarkRaidRewardGrade; }
    }

    public bool p_IsEnterWorldBoss
    {
        get
        {
            // A gate value of fcEMG_NONE means no gate at all. Otherwise the cleared grade must be
            // strictly greater than the configured grade.
            if (fcDataManager.Instance.m_OtherData.m_eEnterWorldBossClearStageGrade == fcE_MISSION_GRADE_TYPE.fcEMG_NONE) return true;
            return (fcE_MISSION_GRADE_TYPE)this.m_BattleClearInfo.p_eClearPlanetGrade > fcDataManager.Instance.m_OtherData.m_eEnterWorldBossClearStageGrade;
        }
    }

    public bool p_IsPossibleCommunityMenu
    {
        get
        {
            // This and the following level checks all compare the base data level against a
            // minimum in m_OtherData, inclusive: reaching the exact level opens the content.
            return (m_BaseData.m_iLevel >= fcDataManager.Instance.m_OtherData.m_iUsingCommunityLevel) ? true : false;
        }
    }

    public bool p_IsEnterTimeAttack
    {
        get
        {
            return (m_BaseData.m_iLevel >= fcDataManager.Instance.m_OtherData.m_iEnterTimeAttackLevel) ? true : false;
        }
    }

    public bool p_IsUsingEneryPoint
    {
        get
        {
            return (m_BaseData.m_iLevel >= fcDataManager.Instance.m_OtherData.m_iUsingEnergyLevel) ? true : false;
        }
    }

    public bool p_IsEnterDungeon
    {
        get
        {
            return (m_BaseData.m_iLevel >= fcDataManager.Instance.m_OtherData.m_iEnterDungeonLevel) ? true : false;
        }
    }
    
    public bool p_IsEnterPVP
    {
        get
        {
            return (m_BaseData.m_iLevel >= fcDataManager.Instance.m_OtherData.m_iEnterPVPLevel) ? true : false;
        }
    }

    public bool p_IsEnterRealPVPLevel
    {
        get
        {
            return (m_BaseData.m_iLevel >= fcDataManager.Instance.m_OtherData.m_iEnterRealPVPLevel) ? true : false;
        }
    }

    public bool p_IsEnterEventDungeon
    {
        // Needs the event dungeon flag and a level not below m_iSpecialDungeonLevel.
        get { return m_ContentsDataLevel.m_bEventDungeon && !(m_BaseData.m_iLevel < fcDataManager.Instance.m_OtherData.m_iSpecialDungeonLevel); }
    }

    public bool p_IsEnterExpedition
    {
        // The first element of the expedition slot array serves as the minimum level.
        get { return m_ContentsDataLevel.m_bExpedition && !(fcDataManager.Instance.m_OtherData.m_ExpeditionSlotPlayerLevelOrCostCaratArray[0] > p_iPlayerLevel); }
    }

    public bool p_IsUsingHeroManagerMenu
    {
        get
        {
            return (m_BaseData.m_iLevel >= fcDataManager.Instance.m_OtherData.m_iEnableHeroManagerLevel) ? true : false;
        }
    }

    /*******************
    * 튜토리얼 
    *******************/
    public bool IsCompletedTutorial(int nIndex)
    {
        // Key 0 only logs an error. The lookup still runs afterwards.
        if (nIndex == 0)
        {
            fcDebug.LogError("IsCompletedTutorial : not used value. nIndex(" + nIndex + ")", "None");
        }
        // Completion means the key is present; the stored bool is never read.
        return m_TutorialCompleteFlags.ContainsKey(nIndex);
    }


    public void SetTutorialComplete(int iTutorialKey)
    {
        bool bComplete = false;
        // An existing key is left as it is, even if its value is false. A missing key is added as
        // true. Either way, IsCompletedTutorial then reports the key as complete.
        if (this.m_TutorialCompleteFlags.TryGetValue(iTutorialKey, out bComplete))
            bComplete = true;
        else
            this.m_TutorialCompleteFlags.Add(iTutorialKey, true);
    }

    public bool IsEnableShowNickName()
    {
        // Nicknames show once the tutorial whose index m_OtherData names is complete.
        return IsCompletedTutorial(fcDataManager.Instance.m_OtherData.m_iUsingCommunityClearTutorialIndex);
    }

    /// <summary>
    /// Resets session data for a fresh login. Base data, energy, stamina and the team objects are
    /// not touched.
    /// </summary>
    public void Clear()
    {
        m_HavePlayerCharacterList.Clear();
        m_HaveItemList.Clear();
        m_eCurSpace = fcE_SPACE.Max;
        // -1 marks no current planet. GetWantedInfo and RemoveWantedInfo then find no planet data,
        // as long as the table has no entry for -1.
        m_BattleClearInfo.p_iCurPlanet = -1;
        m_shLastChatChannel = -1;
        m_strLastChatLanguage = string.Empty;
        m_bMultiAccount = false;
        m_WantedInfoList.Clear();
        m_TutorialCompleteFlags.Clear();
        m_TutorialStatusTempData.Reset();
        // Deck lists are emptied but left in their slots, so p_DeckCount drops to 0.
        for (int iDeckList = 0; iDeckList < this._DeckList.Length; ++iDeckList)
        {
            if (null != this._DeckList[iDeckList])
            {
                this._DeckList[iDeckList].Clear();
            }
        }
        m_dicCaratPurchaseCount.Clear();

        m_ulHeroAwakeningNo = 0;
        m_iPensionCaratPeriodDay = 0;

        _combineResultInfo.Reset();

        _bInitCashShopProductRemainData = false;
        _cashShopProductRemainTimes.Clear();

        _dicLegendRandomShopInfo.Clear();

        _dicShopEventInfo.Clear();
        _dicShopEventHistory.Clear();

        // 설정 파일 초기화
        fcSingleton<fcUserConfig>.Instance.m_bAutoAgainBattle = false;

        // Re-arms both once-per-login popups for the next session.
        _isAutoOpenPackageShopUIOnce = true;
        _isAutoOpenShopBannerUIOnce = true;
    }

    /// <summary>
    /// 캐릭터 생성
    /// </summary>
    /// <param name="objectData">캐릭터 데이터</param>
    /// <returns>캐릭터</returns>
    /// <remarks>trade history 에서 생성할 수 있으니까</remarks>
    public fcCharacterObject CreateCharacter(fcCharacterObjectData objectData)
    {
        // 일단, 이미 캐릭이 있는지 체크
        fcCharacterObject charObj = FindHaveHero(objectData.m_iUid);
        // An existing object is updated in place, so teams that already reference it see the new
        // data.
        if (charObj != null)
        {
            charObj.SetCharacterObjectData(objectData);
        }
        else
        {
            charObj = new fcCharacterObject(objectData);
            if (charObj != null)
            {
                // Keyed by the data's uid, the same key FindHaveHero and DeleteCharacter use.
                m_HavePlayerCharacterList.Add(objectData.m_iUid, charObj);
            }
        }

        return charObj;
    }

    /// <summary>
    /// 캐릭터 삭제
    /// </summary>
    /// <param name="iUid"></param>
    public void DeleteCharacter(UInt64 iUid)
    {
        // Removing an unknown uid does nothing. Only the dictionary changes: teams and the leader
        // uid are not touched.
        m_HavePlayerCharacterList.Remove(iUid);
    }

    /// <summary>
    /// Character object 찾기
    /// </summary>
    /// <param name="iUid"></param>
    /// <returns>없으면 null</returns>
    public fcCharacterObject FindHaveHero(UInt64 iUid)
    {
        fcCharacterObject charObj = null;
        if (m_HavePlayerCharacterList.TryGetValue(iUid, out charObj))
        {
            return charObj;
        }

        return null;
    }

    /// <summary>
    /// 보유 하고 있는 특정 key 영웅 정보를 가져온다.
    /// </summary>
    /// <param name="iKey"></param>
    /// <returns>보유하고 있지 않으면 null</returns>
    public fcCharacterObject FindHaveHeroCharacterData(int iKey)
    {
        fcCharacterObject fco = null;

        // Returns the first match in dictionary enumeration order. When several copies share a
        // key, which one is returned is not fixed.
        foreach (fcCharacterObject fcoObj in m_HavePlayerCharacterList.Values)
        {
            if (fcoObj.p_iCharacterKey == iKey)
            {
                fco = fcoObj;
                break;
            }
        }

        return fco;
    }
    
    /// <summary>
    /// 새로운 영웅을 획득했는가
    /// </summary>
    /// <param name="iKey"></param>
    /// <returns></returns>
    public bool IsNewGotHero(int iKey)
    {
        // True if any owned copy with this key carries the new-hero flag.
        foreach (fcCharacterObject fcoObj in m_HavePlayerCharacterList.Values)
        {
            if (fcoObj.p_iCharacterKey == iKey)
            {
                if (fcoObj.m_bNewHeroAchievement == true) return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Item object 찾기
    /// </summary>
    /// <param name="iUid"></param>
    /// <returns>없으면 null</returns>
    public fcItemObject FindHaveItem(UInt64 iUid)
    {
        fcItemObject itemObj = null;
        if (m_HaveItemList.TryGetValue(iUid, out itemObj))
        {
            return itemObj;
        }

        return null;
    }

    public void RemoveHaveItem(UInt64 iUid)
    {
        m_HaveItemList.Remove(iUid);
    }

    public void SetHeroState(UInt64 iUid, fcE_HERO_STATE eHeroState)
    {
        fcCharacterObject charObject = FindHaveHero(iUid);
        // Precondition: the uid must be owned. FindHaveHero returns null otherwise, and this line
        // then throws.
        charObject.p_CharacterData.m_eHeroState = eHeroState;
    }

    public void SetHeroState_Expedition(UInt64[] registerArray, UInt64[] unregisterArray)
    {
        // Unregistering runs first, so a uid in both arrays ends up in Expedition. Zero entries
        // are skipped.
        foreach (UInt64 uint64 in unregisterArray)
        {
            if (uint64 != 0) SetHeroState(uint64, fcE_HERO_STATE.None);
        }

        foreach (UInt64 uint64 in registerArray)
        {
            if (uint64 != 0) SetHeroState(uint64, fcE_HERO_STATE.Expedition);
        }
    }

    public void SetAwakeningSkill(UInt64 iUid, int[] iAwakeningSkill)
    {
        fcCharacterObject charObject = FindHaveHero(iUid);
        if (charObject == null) return;

        // Only the first three entries of iAwakeningSkill are read, and the array must hold at
        // least three. A zero entry leaves that hero's existing skill in place.
        for (int a = 0; a < 3; a++)
        {
            if (0 == iAwakeningSkill[ a ])
                continue;

            charObject.p_CharacterData.m_AwakeningSkill[ a ]
                = fcDataManager.Instance.GetDataInfo<fcDataInfoSkill>(
                        iAwakeningSkill[ a ], fcE_DATAINFO_TYPE.Skill );
        }
    }

    /// <summary>
    /// Bit mask of fcE_NOTIFYUI values. It is changed only through SetNotify and ClearNotify.
    /// </summary>
    private int m_iUINotify;
    public int p_iUINotify { get { return m_iUINotify; } }

    public void ClearNotify()
    {
        m_iUINotify = 0;
    }

    /// <summary>
    /// Recomputes eight notification bits and leaves any other bits as they were. A season counts
    /// as new when the season number saved in fcUserConfig is below the current one in
    /// fcBattleManager. A claimable reward also sets the raid and PvP bits.
    /// </summary>
    public int UpdateNotify()
    {
        bool bDifferBattleRaidSeason = (fcBattleManager.Instance.p_bWorldRaidSeasonDoing && fcSingleton<fcUserConfig>.Instance.GetRaidSeasonNo() < fcBattleManager.Instance.m_ulWorldRaidSeasonNo);
        bool bBattleRaid = p_IsEnterWorldBoss &&
            (bDifferBattleRaidSeason || fcBattleManager.Instance.m_bWorldRaidRewardCanReceive);

        bool bDifferDarkRaidSeason = (fcBattleManager.Instance.p_bDarkRaidSeasonDoing && fcSingleton<fcUserConfig>.Instance.GetDarkRaidSeasonNo() < fcBattleManager.Instance.m_ulDarkRaidSeasonNo);
        bool bDarkRaid = p_IsEnterDarkRaid &&
            (bDifferDarkRaidSeason || fcBattleManager.Instance.m_bDarkRaidRewardCanReceive);

        // This bit is always cleared here.
        bool bBattleDungeon = false;	//컨텐츠 준비

        // Unlike the other seasons, this check does not test whether a season is running.
        bool bDifferDarkDungeon
            = fcSingleton<fcUserConfig>.Instance.GetDarkDungeonSeasonNo() < fcBattleManager.Instance.m_iDarkDungeonSeasonNo;
        bool bDarkDungeon = p_IsEnterDarkDungeon && bDifferDarkDungeon;

        bool bDifferPVPSeason
            = (fcBattleManager.Instance.p_bPVPSeasonDoing && fcSingleton<fcUserConfig>.Instance.GetArenaSeasonNo() < fcBattleManager.Instance.m_iPVPSeasonNo);
        bool bBattlePVP = p_IsEnterPVP &&
            (bDifferPVPSeason || fcBattleManager.Instance.m_bPVPRewardCanReceive);

        // Event dungeon seasons are compared as strings, so any difference counts as new.
        bool bDifferEventDungeonSeason
            = fcBattleManager.Instance.m_strEventDungeonSeasonNo != fcSingleton<fcUserConfig>.Instance.GetEventDungeonSeasonNo();
        // An empty current season string sets neither event dungeon bit.
        bool bEventDungeon = p_IsEnterEventDungeon && bDifferEventDungeonSeason && 0 < fcBattleManager.Instance.m_strEventDungeonSeasonNo.Length;
        // Set when the dungeon is open and a season exists but it matches the saved one. It is
        // therefore never set together with bEventDungeon.
        bool bEventDungeonEvent = p_IsEnterEventDungeon && !bEventDungeon && 0 < fcBattleManager.Instance.m_strEventDungeonSeasonNo.Length;

        //탐험 
        bool bDifferExpeditionEvent = fcSingleton<fcUserConfig>.Instance.GetExpeditionEventTime() < DateTime.Now;
        // New when the expedition time saved in fcUserConfig lies in the past.
        bool bExpeditionNew = p_IsEnterExpedition && bDifferExpeditionEvent;

        SetNotify(fcE_NOTIFYUI.Battle_Raid_New, bBattleRaid);
        SetNotify(fcE_NOTIFYUI.Battle_DarkRaid_New, bDarkRaid);
        SetNotify(fcE_NOTIFYUI.Battle_Dungeon_New, bBattleDungeon);
        SetNotify(fcE_NOTIFYUI.Battle_DarkDungeon_New, bDarkDungeon);
        SetNotify(fcE_NOTIFYUI.Battle_PVP_New, bBattlePVP);
        SetNotify(fcE_NOTIFYUI.Battle_EventDungeon_New, bEventDungeon);
        SetNotify(fcE_NOTIFYUI.Battle_EventDungeon_Event, bEventDungeonEvent);
        SetNotify(fcE_NOTIFYUI.Battle_Expedition_New, bExpeditionNew);

        return m_iUINotify;
    }

    public void SetNotify(fcE_NOTIFYUI uiType, bool bSet = true)
    {
        // Adding ~m & t sets only the bits of t not already set, and subtracting m & t clears only
        // the bits already set, so this acts as OR and AND NOT. With m = 5 and t = 6: setting
        // gives 5 + 2 = 7, clearing gives 5 − 4 = 1.
        if (bSet)
            m_iUINotify += ~m_iUINotify & (int)uiType;
        else
            m_iUINotify -= m_iUINotify & (int)uiType;
    }

    public bool GetNotify(fcE_NOTIFYUI uiType)
    {
        // Any overlapping bit counts as set.
        return ((m_iUINotify & (int)uiType) > 0);
    }

    public string GetReaderHeroIcon()
    {
        // The uid is unsigned, so this only catches 0, meaning no leader is chosen.
        if (m_iReaderHeroUID <= 0) return string.Empty;

        fcCharacterObject charObject = FindHaveHero(m_iReaderHeroUID);
        if (charObject == null) return string.Empty;

        return charObject.p_CharacterData.m_CharacterData.m_strIconName;
    }

    public UInt64 m_iReaderHeroUID = 0;
    public fcCharacterObject GetReaderHero()
    {
        if (m_iReaderHeroUID <= 0) return null;

        // Returns null when no leader is set or the leader is no longer owned.
        return FindHaveHero(m_iReaderHeroUID);
    }

    public void ResetAdditionalBuffStat()
    {
        // Uses the singleton instance rather than this; in singleton use they are the same object.
        foreach (fcCharacterObject character in fcPlayerInfo.Instance.m_HavePlayerCharacterList.Values)
        {
            character.ResetAdditionalBuffStat();
        }
    }

    /// <summary>
    /// 현재 PVP유저 덱 교체
    /// </summary>
    /// <param name="hero"></param>
    public void ChangePVPDeck(UInt64[] hero)
    {
        // Expects five uids. An unknown uid makes FindHaveHero return null, and that null goes
        // into the slot.
        for (int iLoop = 0; iLoop < 5; ++iLoop)
        {
            // HAVE HERO에서 들고 와서
            fcCharacterObject pCharacter = FindHaveHero(hero[iLoop]);
            m_PVPTeam.SetCharacter(iLoop, pCharacter);
        }
    }

    public int GetHeroMasterCount()
    {
        int count = 0;
        // A collection flag of 2 counts as mastered; GetHeroCollectionCount counts any nonzero
        // flag.
        for (int iHeroKey = 0; iHeroKey < 1024; ++iHeroKey)
        {
            if (_HeroCollection[iHeroKey] != null && _HeroCollection[iHeroKey].m_collectionFlag == 2)
                ++count;
        }
        return count;
    }

    public int GetHeroCollectionCount()
    {
        int count = 0;
        for (int iHeroKey = 0; iHeroKey < 1024; ++iHeroKey)
        {
            if (_HeroCollection[iHeroKey] != null && _HeroCollection[iHeroKey].m_collectionFlag != 0)
                ++count;
        }
        return count;
    }

    public void SetNextProvideCaratTime(int iSeconds)
    {
        // The time is taken from the local clock and also handed to the notification manager as
        // ticks.
        m_dtNextProvideCarat = DateTime.Now.AddSeconds(iSeconds);
        fcNotificationManager.Instance.p_dbFreeCaratTime = m_dtNextProvideCarat.Ticks;
    }

    public void ComputeMaxStaminaAndEnergy()
    {
        // Both maxima come from tables keyed by level, so call this again after the level changes.
        m_iMaxStamina = fcDataManager.Instance.GetMaxStamina(p_iPlayerLevel);
        m_iMaxEnergy = fcDataManager.Instance.GetMaxEnergy(p_iPlayerLevel);
    }

    /// <summary>
    /// Each of these three setters turns a seconds-from-now value into a local DateTime.
    /// </summary>
    public void SetUpdateStaminaTime(int iSeconds)
    {
        m_dtStaminaTime = DateTime.Now.AddSeconds(iSeconds);
    }

    public void SetUpdateEnergy(int iSeconds)
    {
        m_dtEnergyTime = DateTime.Now.AddSeconds(iSeconds);
    }

    public void SetRequestUpdateEnergyStamina(int iSeconds)
    {
        m_dtRequestUpdateEnergyStaminaTime = DateTime.Now.AddSeconds(iSeconds);
    }

    // 스태미나에 리스트 KEY값을 가지고 할인된 가격을 가져온다.
    public int GetDiscountValue(int iKey)
    {
        // A missing key returns 0, the same as a stored discount of 0.
        int iValue = 0;
        if (m_DiscountSaleList.TryGetValue(iKey, out iValue))
        {
            return iValue;
        }
        return 0;
    }

    // 스태미나 세일 항목
    public Dictionary<int, int> m_DiscountSaleList = new Dictionary<int, int>();

    // 뽑기 권 갯수
    public int[] m_ItemPiece = new int[2];

    public bool IsHeroCollectionComplete(int iKey)
    {
        // When nothing matches, Find returns 0, so a key of 0 compares equal and yields true.
        if (iKey == fcPlayerInfo.Instance.m_HeroCollectionGroupInfo.Find(delegate(int item) { return item == iKey; }))
        {
            return true;
        }
        return false;
    }

    public void AddWantedInfo(fcWantedInfo info)
    {
        m_WantedInfoList.Add(info);
    }

    /// <summary>
    /// The current grade and the continent of the current planet select the entry. The result is
    /// null if the planet data is missing or the entry has no p_WantedDC.
    /// </summary>
    public fcWantedInfo GetWantedInfo()
    {
        int iGrade = (int)fcPlayerInfo.Instance.m_eCurMissionGrade;
        fcDataInfoPlanet infoWorld = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(m_BattleClearInfo.p_iCurPlanet, fcE_DATAINFO_TYPE.Planet);

        if (infoWorld == null) return null;

        int iDomain = infoWorld.m_iContinentIndex;

        //난이도의 수배정보 리턴
        fcWantedInfo info = GetWantedInfo(iGrade, iDomain);
        if (info != null && info.p_WantedDC != null) return info;

        return null;
    }

    /// <summary>
    /// Returns the first entry with a matching difficulty and continent.
    /// </summary>
    public fcWantedInfo GetWantedInfo(int iDifficult, int iContinent)
    {
        foreach (fcWantedInfo info in m_WantedInfoList)
        {
            if (info.m_iDifficult == iDifficult && info.m_iContinent == iContinent)
                return info;
        }

        return null;
    }

    public void RemoveWantedInfo(int iDifficult, int iContinent)
    {
        // With no match, findInfo is null and Remove removes nothing unless the list holds a null
        // entry.
        fcWantedInfo findInfo = GetWantedInfo(iDifficult, iContinent);
        m_WantedInfoList.Remove(findInfo);
    }

    public void RemoveWantedInfo()
    {
        // Uses the same grade and continent lookup as GetWantedInfo(), but without the p_WantedDC
        // check.
        int iGrade = (int)fcPlayerInfo.Instance.m_eCurMissionGrade;
        fcDataInfoPlanet infoWorld = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(m_BattleClearInfo.p_iCurPlanet, fcE_DATAINFO_TYPE.Planet);

        if (infoWorld == null) return;

        int iDomain = infoWorld.m_iContinentIndex;

        //난이도의 수배정보 리턴
        fcWantedInfo info = GetWantedInfo(iGrade, iDomain);
        m_WantedInfoList.Remove(info);
    }

    /// <summary>
    /// Package events stay buyable until the purchase step reaches 6.
    /// </summary>
    public bool p_IsEnableBuyPackageEvent { get { return fcPlayerInfo.Instance.m_iPackageBuyStep < 6; } }

    // 캐쉬샵 상품의 일수제, 대량 구매 제한의 남은 시간 및 구매 횟수
    // F : 미션 중간 보상과 상품을 동시에 표시할 때 하트비트로 인하여 상품 남은 시간을 갱신하는 로직을 추가
    private List<fcShopProductTermRemainInfo> _cashShopProductRemainTimes = new List<fcShopProductTermRemainInfo>();
    public List<fcShopProductTermRemainInfo> p_CashShopProductRemainTimes { get { return this._cashShopProductRemainTimes; } }
    /// <summary>
    /// Cleared by Clear together with the list of remaining times.
    /// </summary>
    private bool _bInitCashShopProductRemainData = false;
    public bool p_InitCashShopProductRemainData { get { return this._bInitCashShopProductRemainData; } set { this._bInitCashShopProductRemainData = value; } }

	// Package Shop Auto Open
	private bool _isAutoOpenPackageShopUIOnce = true;					// 접속했을 때 팝업을 띄우는지
	public bool p_isAutoOpenPackageShopUIOnce { get { return _isAutoOpenPackageShopUIOnce; } set { _isAutoOpenPackageShopUIOnce = value; } }
	private bool _isAutoOpenPackageShopUI = true;
	public bool p_IsAutoOpenPackageShopUI
	{ 
		get 
		{
            // Once the package step reaches 6, the popup is suppressed whatever the stored flag
            // says.
            if (p_IsEnableBuyPackageEvent == false)
			    return false;

			return _isAutoOpenPackageShopUI; 
		}
		set { _isAutoOpenPackageShopUI = value; }
	}
	public void UpdateEnableAutoOpenPackageShopUI()
	{
		// The saved value is keyed by server name and the stable id hash. It is expected to hold
		// year, month and day as unpadded numbers separated by commas.
		string strLastDay = fcSingleton<fcUserConfig>.Instance.LoadPackageShopAutoOpenDisable(fcSingleton<fcPlayerInfo>.Instance.m_strServerName, fcSingleton<fcPlayerInfo>.Instance.p_strIDHash);
		string[] day = strLastDay.Split(',');
		// Anything without exactly three parts, including an empty string, means the popup was not
		// turned off, so it shows.
		if(day.Length != 3)
		{
			_isAutoOpenPackageShopUI = true;
		}   
		else
		{
			// The popup is hidden only when the saved day equals today.
			_isAutoOpenPackageShopUI = !(day[0] == System.DateTime.Now.Year.ToString() && day[1] == System.DateTime.Now.Month.ToString() && day[2] == System.DateTime.Now.Day.ToString());
			// The once-per-login flag follows the result, so a popup turned off for today is not
			// armed again.
			_isAutoOpenPackageShopUIOnce = _isAutoOpenPackageShopUI;
		}
	}

	// ShopBanner Auto Open
	private bool _isAutoOpenShopBannerUIOnce = true;					// 접속했을 때 팝업을 띄우는지
	public bool p_isAutoOpenShopBannerUIOnce { get { return _isAutoOpenShopBannerUIOnce; } set { _isAutoOpenShopBannerUIOnce = value; } }
	private bool _isAutoOpenShopBannerUI = true;
	public bool p_IsAutoOpenShopBannerUI
	{ 
		get 
		{
			return _isAutoOpenShopBannerUI; 
		}
		set { _isAutoOpenShopBannerUI = value; }
	}
	public void UpdateEnableAutoOpenShopBannerUI()
	{
		// Same day check as the package shop, but the shop banner property has no purchase-step
		// gate.
		string strLastDay = fcSingleton<fcUserConfig>.Instance.LoadShopBannerAutoOpenDisable(fcSingleton<fcPlayerInfo>.Instance.m_strServerName, fcSingleton<fcPlayerInfo>.Instance.p_strIDHash);
		string[] day = strLastDay.Split(',');
		if(day.Length != 3)
		{
			_isAutoOpenShopBannerUI = true;
		}   
		else
		{
			_isAutoOpenShopBannerUI = !(day[0] == System.DateTime.Now.Year.ToString() && day[1] == System.DateTime.Now.Month.ToString() && day[2] == System.DateTime.Now.Day.ToString());
			_isAutoOpenShopBannerUIOnce = _isAutoOpenShopBannerUI;
		}
	}
    
    public bool IsEnableFirstbuyCaratEvent(int caratKey)
    {
        // caratKey is one-based and the dictionary index is zero-based, so key 3 reads index 2. A
        // missing index gives false; a count of 0 gives true.
        int Idx = caratKey - 1;
        int Count = 0;
        if (false == m_dicCaratPurchaseCount.TryGetValue(Idx, out Count)) return false;
        return Count == 0 ? true : false;
    }

    public void SetPurchaseLog(int caratArrayIndex, int purchaseCount)
    {
        // Removing then adding replaces any earlier count for the index.
        if ( m_dicCaratPurchaseCount.ContainsKey(caratArrayIndex) )
        {
            m_dicCaratPurchaseCount.Remove(caratArrayIndex);
        }

        m_dicCaratPurchaseCount.Add(caratArrayIndex, purchaseCount);
    }

    public bool IsBoughtBeginnerPack()
    {
        return false;
    }

    /// <summary>
    /// True if the saved purchase counts sum to more than zero.
    /// </summary>
    public bool IsPurchasedInGame()
    {
        int purchaseCount = 0;
        foreach (int count in m_dicCaratPurchaseCount.Values)
        {
            purchaseCount += count;
        }
        return purchaseCount > 0;
    }

    /// <summary>
    /// Sets every owned hero's resurrection time to now and its attend count to 0.
    /// </summary>
    public void ResetHeroDarkRaidResurrectionTime()
    {
        foreach (fcCharacterObject character in this.m_HavePlayerCharacterList.Values)
        {
            character.p_dtDarkRaidResurrectionTime = System.DateTime.Now;
            character.p_DarkRaidAttendCount = 0;
        }
    }
    
    /// <summary>
    /// Whole seconds until the product's term ends. The value is negative once that time has
    /// passed, and 0 when the product is unknown.
    /// </summary>
    public long GetShopProductTermRemainTime(int productKey)
    {
        fcShopProductTermRemainInfo remainInfo = _cashShopProductRemainTimes.Find(productInfo =>
         {
             return (productInfo._productNo == productKey);
         });

        if (remainInfo != null)
        {
            return (long)(remainInfo._remainTime - System.DateTime.Now).TotalSeconds;
        }

        return 0;
    }

    /// <summary>
    /// Returns 0 when the product has no saved term entry.
    /// </summary>
    public int GetShopProductTermBuyCount(int productKey)
    {
        fcShopProductTermRemainInfo remainInfo = _cashShopProductRemainTimes.Find(productInfo =>
        {
            return (productInfo._productNo == productKey);
        });

        if (remainInfo != null)
        {
            return remainInfo._buyCount;
        }

        return 0;
    }

	private Dictionary<int, LegendRandomShopInfo> _dicLegendRandomShopInfo = new Dictionary<int, LegendRandomShopInfo>();
	public Dictionary<int, LegendRandomShopInfo> p_dicLegendRandomShopInfo { get { return _dicLegendRandomShopInfo; } }

	/// <summary>
	/// Any earlier entry is dropped. A copy is stored, so later changes to the argument do not
	/// reach this cache.
	/// </summary>
	public void SetLegendRandomShopInfo(int productKey, LegendRandomShopInfo randomShopInfo)
	{
		LegendRandomShopInfo prevInfo;
		if (_dicLegendRandomShopInfo.TryGetValue(productKey, out prevInfo))
		{
			_dicLegendRandomShopInfo.Remove(productKey);
		}

		LegendRandomShopInfo info = new LegendRandomShopInfo();
		info.DataCopy(randomShopInfo);

		_dicLegendRandomShopInfo.Add(productKey, info);
	}

	public LegendRandomShopInfo GetLegendRandomShopInfo(int productKey)
	{
		LegendRandomShopInfo randomShopInfo;
		if (_dicLegendRandomShopInfo.TryGetValue(productKey, out randomShopInfo))
		{
			return randomShopInfo;
		}

		return null;
	}

	public void RemoveLegendRandomShopInfo(int productKey)
	{
		_dicLegendRandomShopInfo.Remove(productKey);
	}

	private Dictionary<int, List<ShopEventInfo>> _dicShopEventInfo = new Dictionary<int, List<ShopEventInfo>>();
	public Dictionary<int, List<ShopEventInfo>> p_dicShopEventInfo { get { return _dicShopEventInfo; } }

	private Dictionary<int, List<ShopEventHistory>> _dicShopEventHistory = new Dictionary<int, List<ShopEventHistory>>();
	public Dictionary<int, List<ShopEventHistory>> p_dicShopEventHistory { get { return _dicShopEventHistory; } }

	private List<ShopEventHistory> _lstShopEventHistoryDummy = new List<ShopEventHistory>();
	public List<ShopEventHistory> p_lstShopEventHistoryDummy { get { return _lstShopEventHistoryDummy; } }

	/// <summary>
	/// Entries that fail CheckData are dropped. The list for each product is created on first use,
	/// and copies are appended without a duplicate check.
	/// </summary>
	public void SetShopEventInfo(ShopEventInfo info)
	{
		// 데이터 체크
		if (info.CheckData() == false)
			return;

		List<ShopEventInfo> list = GetShopEventInfoList((int)info.product_no);
		if (list == null)
		{
			list = new List<ShopEventInfo>();
			_dicShopEventInfo.Add((int)info.product_no, list);
		}
		
		ShopEventInfo mailInfo = new ShopEventInfo();
		mailInfo.DataCopy(info);

		list.Add(mailInfo);
	}

	public List<ShopEventInfo> GetShopEventInfoList(int productNo)
	{
		List<ShopEventInfo> list;
		if (_dicShopEventInfo.TryGetValue(productNo, out list))
		{
			return list;
		}

		return null;
	}

	public void UpdateSortShopEventInfo()
	{
		foreach (List<ShopEventInfo> list in _dicShopEventInfo.Values)
		{
			// Orders each product's events by event_type. List.Sort is not stable, so entries with
			// equal types may change order.
			list.Sort((p1, p2) => { return p1.event_type.CompareTo(p2.event_type); });
		}
	}

	/// <summary>
	/// True if any cached event of this type passes IsEnableEventTime(true), across all products.
	/// </summary>
	public bool IsEnableCaratShopEvent(fcE_ShopEventSetType eventType)
	{
		foreach (List<ShopEventInfo> list in _dicShopEventInfo.Values)
		{
			foreach (ShopEventInfo info in list)
			{
				if ((int)info.event_type != (int)eventType)
					continue;

				if (info.IsEnableEventTime(true) == false)
					continue;

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Same per-product list pattern as SetShopEventInfo, but with no CheckData filter.
	/// </summary>
	public void SetShopEventHistory(ShopEventHistory info)
	{
		List<ShopEventHistory> list = GetShopEventHistoryList((int)info.product_no);
		if (list == null)
		{
			list = new List<ShopEventHistory>();
			_dicShopEventHistory.Add((int)info.product_no, list);
		}

		ShopEventHistory mailInfo = new ShopEventHistory();
		mailInfo.DataCopy(info);

		list.Add(mailInfo);
	}

	public List<ShopEventHistory> GetShopEventHistoryList(int productNo)
	{
		List<ShopEventHistory> list;
		if (_dicShopEventHistory.TryGetValue(productNo, out list))
		{
			return list;
		}

		return null;
	}

	public int GetShopEventHistoryBuyCount(int productNo, int event_no, int season_no)
	{
		List<ShopEventHistory> list = GetShopEventHistoryList(productNo);
		if (list != null)
		{
			// Takes the first record with the matching event and season numbers. The method
			// returns 0 when there is none.
			ShopEventHistory data = list.Find(history => (int)history.event_no == event_no && (int)history.season_no == season_no);
			if (data != null)
			{
				return (int)data.season_buy_cnt;
			}
		}
		return 0;
	}
}
