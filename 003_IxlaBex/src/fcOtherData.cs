using UnityEngine;
using System;
using System.Collections.Generic;

public class fcOtherData
{
	public int										m_iAutoSkillPlayerLevel					= 100	;// 자동 필살기
	public int										m_iSpeed2XPlayerLevel					= 100	;// 게임 배속
	public int										m_iStartGold							= 0		;// 시작 골드
	public int										m_iEnergyTime							= 0		;//에너지 재충전 시간
	public int										m_iStaminaTime							= 0		;//명예 재충전 시간
	public int										m_iStartCarat							= 0		;//시작 캐럿
	public int										m_iStartHeroKey							= 0		;// 시작 영웅 키
	public int 										m_iStartDeckIndex						= 0		;// 시작 덱
	public int										m_iCounterAttack						= 0		;//반격 확률
	public int										m_iEvade								= 0		;//회피 확률
	public float									m_fEvadeDamage							= 0		;//회피 시 받는 데미지
	public int										m_iCritical								= 0		;//치명타 확률
	public float									m_fCriticalDamage						= 0		;//치명타 시 받는 데미지
	public fcE_GRADE_TYPE							m_eHeroMixGrade							= fcE_GRADE_TYPE.Unique;//영웅 교배 가능 등급 값
	public int 										m_iStartMaxHonor						= 0		;//시작 스테미나
	public float									m_fUsePlayerSkillTime					= 0f	;//필살기 재사용시간
	public int										m_iIncMaxHonor							= 0		;//필살기 재사용시간 감소되는 양
	public int										m_iMasterHeroCarat						= 0		;//Master영웅 구입금액
	public int										m_iTutorialKey							= 0		;//튜토리얼 시스템
	public float									m_fPVPHpRate							= 0f	;//친구결투 체력
	public float									m_fHeroUpgradeGoldRate					= 1f	;//영웅 강화 비율
	public float									m_fStatUpRate							= 0f	;//강화 올리는 액수 비율
	public float									m_fStatDownRate							= 0f	;// 강화 낮추는 액수 비율
	public float									m_iWorldBossCount						= 0f	;//월드보스 몇회 후 출현
	public float									m_fTimeAttackTime						= 0f	;//일정시간 도달 시
	public float									m_fTimeAttackClearTime					= 0f	;//스테이지 클리어 시
	public float									m_fWorldBossPowerUpStartTime			= 0f	;//월드보스 체력 상승 시간 시작 
	public int										m_iWorldBossPowerUpStatRate				= 0		;//월드보스 체력 상승 값
	public float									m_fWorldBossPowerUpTermTime				= 0f	;//월드보스 체력 상승 텀 타임(1초당)
	public int										m_iTimeAttackJoinTime					= 0		;// 타임어택 도전 가능 시간
	public int										m_iTimeAttackScoreClear					= 0		;// 스테이지 클리어 -> 점수 센티미터로 변환
	public int										m_iTimeAttackScoreLiveHero				= 0		;// 생존 영웅 수 -> 점수
	public float									m_fTimeAttackScoreMonsterHpRate			= 0f	;// 남은 몬스터 체력 비율
	public int 										m_iEnterTimeAttackLevel					= 100	;// TA 입장 레벨
	public int 										m_iTimeAttackPoint						= 0		;// TA 점수 획득 포인트
	public int										m_iTranscendPlusMaxLevel				= 0     ;//초월 경험치 +상태에서 제한하는 최대 레벨
	public float									m_fTrancendHeroExpRate					= 0f	;//초월영웅 경험치 비율
	public List< fcDataInfoOtherType >				m_DataWorldRaidPrice					= new List<fcDataInfoOtherType>();//월드 레이드 골드
	public List< fcDataInfoOtherType >				m_DataWorldRaidGrade					= new List<fcDataInfoOtherType>();//월드 레이드 등급별 할인 및 자원
	public List< fcDataInfoOtherType >				m_DataArenaRaidPrice					= new List<fcDataInfoOtherType>();//대전 보상
	public List< fcDataInfoOtherType >				m_DataWorldBossLuckyEvent				= new List<fcDataInfoOtherType>();//월드보스 이벤트
	public int										m_iWeeklyQuestReward					= 0		;//주간 퀘스트 보상
	public int										m_iSpecialDungeonLevel					= 0		;//특수 던전 입장 레벨
	public bool[]									m_GlobalNotSupportLanguageList			;//모든 언어에서 제외될 국가 리스트
	public int										m_iChangeHeroSaleHeroGoldRate			= 0;//변환 실패할 때마다 판매가격에 몇%씩 조절
	public int										m_iMaxChangeHeroSaleHeroGoldRate		= 0;//변환 판매가격 변환 유동비율 최대 퍼센트
	public List<string>								m_DataChattingLanguageType				= new List<string>();//글로벌채팅에서 설정 가능한 언어
	public int										m_iWorldBossLuckyEventNumber			= 0;//월드보스 이벤트가 표기 되는 숫자
	public int										m_iWorldBossJoinBonus					= 0;//월드보스 참여 여부에 따른 성장값의 보너스 
	public int										m_iArenaJoinBonus						= 0;//대전 참여 여부에 따른 성장값의 보너스
	public int										m_iHeroMasterRewardGold					= 0;//등급이 Master 이상의 영웅 획득시 지급되는 골드		
	public Dictionary< int, Dictionary<int,fcDataInfoEventBuff>>
													m_DataGuildBuffInfo						= new Dictionary<int, Dictionary<int,fcDataInfoEventBuff>>();//길드 버프 정보
	private int[][]									_DataUpgradeFailedRate					= new int[(int)fcE_GRADE_TYPE.Count][];//강화실패확률
	private int[]									_DataMaxTranscendence					= new int[(int)fcE_GRADE_TYPE.Count];//최대 초월횟수
	private int[]									_DataHeroChangeGold						= new int[(int)fcE_GRADE_TYPE.Count];//영웅 변환 소모 골드
	private int[]									_DataHeroChangeCarat					= new int[(int)fcE_GRADE_TYPE.Count];//영웅 변환 소모 캐럿
	private int[]									_DataAccessoryMakeGold					= new int[(int)fcE_GRADE_TYPE.Count];//악세사리 제작 비용
	private int[]									_DataHeroInviteReward					= new int[(int)fcE_GRADE_TYPE.Count];//영웅 초대 리워드
	public int										m_iCreateGuildLevel						= 0;//길드 생성 레벨
	public int										m_iCreateGuildGold						= 0;//길드 생성 금액
	private int										_DataMaxContinentCount					= 0;//대륙 최대 단한 단계 수
	public int										m_iPresentRewardGroupKey				= 0;//출석자선물에 사용할 보상 그룹 키
	private int[]									_DataBigEventShopMinCarat				= new int[4];
	private int[]									_DataBigEventShopMaxCarat				= new int[4];
	private int[]									_DataBigEventShopValue					= new int[4];
	public int										m_iBigEventShopRate						= 0;//빅 이벤트 상점 유지 모드 에너지 충전 배율
	public int										m_iBigEventShopTime						= 0;//빅 이벤트 상점 지속 시간
	public int										m_iHideAddCriticalRate					= 0;//은신 확률에 더해지는 치명타 확률
	private int[]									_DataWantedPoint						= new int[12];//현상 수배 현황 SP획득 양
	private int[]									_DataItemPeacePoint						= new int[12];//아이템 무장해제 현황 SP획득 양		
	public List< fcDataInfoOtherType >				m_DataMineLevelSection					= new List< fcDataInfoOtherType>();//광산 레벨별 구간 한단계 당 조각
	private int[][]									_DataItemDisarmGold						= new int[(int)fcE_GRADE_TYPE.Count][];
	private int[][]									_DataItemDisarmCount					= new int[(int)fcE_GRADE_TYPE.Count][];
	private Dictionary< int, fcDataInfoOtherData>	_DataShopQuickBanner					= new Dictionary< int, fcDataInfoOtherData>();//상점 빠른 이동
	public int										m_iRecommendMineMaxPoint				= 0;//광산 추천 최대 지급경험치
	public int 										m_iRecommendMineMaxCarat				= 0;//광산 추천 최대 지급 캐럿
	public int 										m_iRecommendMinePointPerCarat			= 0;//광산 추천 캐럿당 포인트
	public int										m_iMineRewardCoolTime					= 0;//광산 지급 받을 수 있는 주기
	//길드
	public int										m_iGuildMaxPoint						= 0;//길드포인트 최대 보유량						
	public int 										m_iWorldBossGuildPointRate				= 0;//월드보스 점수에 비례하여 지급되는 포인트 비율
	public int 										m_iArenaGuildPointRate					= 0;//대전 점수에 비례하여 지급되는 포인트 비율
	public int 										m_iStaminaGuildPointRate				= 0;//명예의 전당 점수에 비례하여 지급되는 포인트 비율
	public int 										m_iGuildRaidStaminaGuildPointRate		= 0;//일반 레이드 명예의 전당 점수에 비례하여 지급되는 포인트 비율
	public int 										m_iGuildBossKillGuildPoint				= 0;//길드 보스 처치시 기여도에 비례하여 지급되는 포인트 값
	public int 										m_iGuildBossDamageGuildPointRate		= 0;//길드 보스 기여도에 비례하여 지급되는 포인트 비율
	public int 										m_iGuildBossKillGoldAddRate				= 0;//길드보스 처치시 추가획득 골드
	public int 										m_iGuildBossKillHeroAddRate				= 0;//길드보스 처치시 추가획득 경험치
	public int 										m_iGuildBossKillItemAddRate				= 0;//길드보스 처치시 추가획득 아이템 비율
	public int										m_iGuildBuffDuration					= 0;//길드 버프 지속 시간(분)
	public int										m_iGuildBuffCooltime					= 0;//길드 버프 재사용시간
	public int 										m_iWantedContiueTime					= 0;//현상수배 지속 시간
	public int										m_iGuildBossAttendCoolTime				= 0;//길드보스 참여 대기 시간
	public int										m_iGuildContinentOccupiedTime			= 0;//길드 대륙 점령 지속 시간
	public Dictionary< int, fcDataInfoOtherType >	m_DataGuildBossInfo						= new Dictionary< int, fcDataInfoOtherType >();//길드보스 정보
	public List< fcDataInfoOtherType >				m_DataGuildRaidReward					= new List< fcDataInfoOtherType >();//길드 레이드 보상
	public Dictionary< int, List< fcDataInfoReward> >
													m_DataGuildBossList					    = new Dictionary< int, List< fcDataInfoReward> >();//길드 보스 정보		
	public Dictionary< int, fcDataInfoReward>		m_DataWantedList						= new Dictionary< int, fcDataInfoReward>();//수배에 나오는 몬스터 리스트
	//각성
	public int										m_iAwakeningStep						= 0;//각성 구간 단계 지수
	public Dictionary< int, Dictionary<int,fcDataInfoAwakening>>
													m_DataAwakening							= new Dictionary<int, Dictionary<int,fcDataInfoAwakening>>();//각성 데이터
	public int										m_iCaratPresentPlayerLevel				= 0;// 캐럿 선물 받을 수 있는 플레이어 레벨
	public int[]									m_ExpeditionSlotPlayerLevelOrCostCaratArray		= new int[ 3 + 3 ]	;// 원정대 슬롯 해금 플레이어 레벨, 가격
	public int[]									m_ExpeditionSlotActionPointArray				= new int[ 6 ]		;// 원정대 슬롯 해금 시 주어지는 기초 행동력
	public int										m_iExpeditionMapChangeCostCarat					= 0;	// 원정대 지역 변경 가격
	public float									m_fExpeditionReturnCostCaratPerMin				= 0f;	// 원정대 지금 귀환 객럿, 60분당
	public int										m_iExpeditionCoolTime							= 0;	// 원정대 대기 시간
	public int										m_iExpeditionCoolTimeResetCostGoldPerMin		= 0;	// 원정대 원정 대기 시간 없애기 60분당
	public fcDataInfoOtherType						m_UpgradeHeroRewardData							;//강화 시 사용되었던 재료를 돌려받는 강화 설정
	public fcDataInfoOtherType						m_CombineHeroRewardData							;//융합 시 사용되었던 재료를 돌려받는 설정
	public int 										m_iTradeItemPlayerLevel							= 0	;// 아이템 경매장에 출품할 수 있는 플레이어 레벨
	public int 										m_iTradeItemCommission							= 0	;// 아이템 경매장 출품 수수료
	public int 										m_iTradeItemMinGold								= 0	;// 아이템 경매장 보증금 최소
	public int 										m_iTradeItemMaxGold								= 0	;// 아이템 경매장 보증금 최대
	public int										m_iChangeItemPieceUnique						= 0;//전설 조각 제작 개수
	public int										m_iChangeItemPieceLegend						= 0;//레전드 조각 제작 개수
	public int 										m_iDungeonRevivalGold							= 0	;// 던전 부활 가격 (던전 1층당 **골드 소모)
	public int 										m_iDungeonRevivalRestrictionFloor				= 0	;// 던전 부활 제한(후반부 층으로 갈 수록 부활 비용이 높아져 해당 층 이전에는 캐럿 부활을 못하게 제한함)
	public int										m_iHeroLevelUp_LimitHeroGrade					= 0;// 레벨업 최대 허용 영웅 등급
	public int										m_iHeroLevelUp_GoldCost							= 0;// 레벨업 골드 비용
	public int[]									m_iHeroLevelUp_HeroGradeConstant				= new int[ 9 ];// 레벨업 영웅 등급별 상수
	private Dictionary<int, int>					_DataDarkCoinBuyCaratCost						= new Dictionary<int, int>();// 어둠의 코인 구매에 소모되는 캐럿
	public int 										m_iHelpBuddyHonorPoint							= 0;// 도움친구 포인트 (1포인트당 골드 비례)
	public int										m_iNormalEndingPlanetKey						= 0;// 노말 엔딩 행성 키
	public int										m_iFrozenEndingPlanetKey						= 0;// 프로즌 엔딩 행성 키
	public int										m_iHeroPromotionNeedGrade						= 0;// 승급재료 영웅 요구 등급
	public int										m_iHeroPromotionNeedTranscendence				= 0;// 승급재료 영웅 요구 초월 수치
	public int										m_iHeroPromotionNeedLevel						= 0;// 승급재료 영웅 요구 레벨
	public int										m_iHeroPromotionLimitGrade						= 0;// 승급 재료 영웅 허용 등급
	public int										m_iHeroTranscendLimitGrade						= 0;// 초월 재료 영웅 허용 등급
	public int										m_iItemPromotionNeedGrade						= 0;// 승급재료 장비 요구 등급
	public int										m_iItemPromotionLimitGrade						= 0;// 승급 재료 장비 허용 등급
	public int										m_iDarkDungeonTimeLimit							= 0;// 어둠의 던전 제한 시간 [초]
	public int										m_iDarkDungeonDefenceReward						= 0;// 어둠의 던전 방어 시 획득 보상 캐럿
	public int										m_iDarkDungeonDefenceLimit						= 0;// 어둠의 던전_입장을 제한합니다.
	public int										m_iDarkDungeonEnterHeroGrade					= 0;// 어둠의 던전 입장을 위한 보유 영웅 등급
	public int										m_iDarkDungeonEnterHeroUpgrade					= 0;// 어둠의 던전 입장을 위한 보유 영웅 강화 단계
	public int										m_iDarkDungeonEnterHeroLevel					= 0;// 어둠의 던전 입장을 위한 보유 영웅 레벨
	public int										m_iDarkDungeonCunsumeVitality					= 0;// 어둠의 던전 입장시 소모되는 생명력
	public int										m_iDarkDungeonRecoverVitality					= 0;// 어둠의 던전 입장시 획득되는 생명력
	public float									m_fDarkDungeonHPRate							= 0f;// 어둠의 던전 적 캐릭터 HP 설정값 [1.0 기본값]
	public int[]									m_iDarkDungeonRevivalCarat						= new int[ 3 ];// 어둠의 던전 부활 비용(리스폰, 새로고침, 재시도)
	public int[]									m_iDarkDungeonHeroRefreshCarat					= new int[ 3 ];// 어둠의 던전 부활 비용(리스폰, 새로고침, 재시도)
	public int[]									m_iDarkDungeonRetryCarat						= new int[ 3 ];// 어둠의 던전 부활 비용(리스폰, 새로고침, 재시도)
	public int										m_iDarkDungeonFailTime							= 0;// 던전 공략 실패설정시간 [5]
	public int										m_iDarkDungeonFailTimeIncludeMargin				= 0;// 던전 공략 실패설정시간 + 여유시간 [5]
	public int										m_iDarkDungeonRematchingGold					= 0;// 어둠의 던전 스테이지 재매칭 비용
	public int										m_iDarkCoinBuyQuantity							= 0;// 어두운 코인 구매 수량
	public int										m_iDarkCoinMaximumNumber						= 0;// 어두운 코인 최대 소지 수량
	private int[]									_DataDarkRaidRewardRank							= new int[ 4 ];// 레이드 보상 순위ㅇ
	private int[]									_DataDarkRaidRewardCoinCount					= new int[ 4 ];// 레이드 어둠의 코인 보상 순위	
	public int																		m_iUsingCommunityLevel							= 0;	// 커뮤니티 거점방송 활성화 레벨
	public int																		m_iUsingCommunityClearTutorialIndex				= 0;	// 커뮤니티 거점방송 활성화 클리어필요 튜토리얼인덱스
	public int 																		m_iUsingEnergyLevel								= 0	;// 에너지 재충전 제한 레벨
	public fcE_MISSION_GRADE_TYPE													m_eEnterWorldBossClearStageGrade				= fcE_MISSION_GRADE_TYPE.fcEMG_NONE;	// 월드 보스 입장 제한 클리어 단계
	public int																		m_iEnterDungeonLevel							= 0;	// 던전: 입장 가능 레벨
	public int																		m_iEnterPVPLevel								= 0;	// PVP 대전: 입장 가능 레벨
	public int																		m_iEnterRealPVPLevel							= 0;	// PVP 진짜 대전: 입장 가능 레벨
	public int																		m_iEnableHeroManagerLevel						= 0;	// 영웅관리메뉴 활성화 필요 레벨
	public int																		m_iDarkRaidParticipation						= 0;	// 어둠의 레이드(캐럿) 참여비
	public float																	m_iDarkRaidHPRate								= 0f;	// 어둠의 레이드(캐럿) 보스몬스터 체력 설정값
	public int																		m_iDarkRaidBattleCount							= 0;	// 어둠의 레이드(캐럿) 최대 전투횟수
	private Dictionary<int, List<fcDataInfoOtherType>>								_DataMaterialBuyCost							= new Dictionary<int, List<fcDataInfoOtherType>>();// 재료 구입에 필요한 캐럿 정보 리스트
	public int 																		m_iBonusHeroShopPlayerLevel						= 5;// 행운의 상점 입장 가능 플레이어 레벨
	private Dictionary<int, fcDataInfoOtherType>									_DataDarkDungeonPVPEnemyHp						= new Dictionary< int, fcDataInfoOtherType >();// 어둠의 던전 PVP적 HP
	private Dictionary< int, fcDataInfoOtherType>									_DataIceQueenDropItemCount						= new Dictionary< int, fcDataInfoOtherType>	();// 설원의 여왕 처치시 아이템 드랍 개수
	private Dictionary< int, fcDataInfoOtherType>									_DataCollectionBuyHeroPrice						= new Dictionary< int, fcDataInfoOtherType>	();// 박물관 영웅 구매 가격
	public int																		m_iGuildRaidBuffBuyCarat						= 0;		// 길드 레이드 배틀 버프 구매 캐럿
	public float																	m_fGuildRaidBuffDamagePlusValue					= 0f;		// 길드 레이드 배틀 버프 데미지 상승값
	public int																		m_iGuildRaidBuffBuyCount						= 0;		// 길드 레이드 배틀 버프 사용 가능 횟수
	public int																		m_iLegendRandomHeroBuyCount						= 0;		// 현재 레전드 랜덤 영웅 소환 횟수
	public int																		m_iLegendRandomHeroResetCaratPlus				= 0;		// 레전드 랜덤영웅 뽑기 리셋 시 추가캐럿
	private Dictionary<int,int>														_DataLegendRandomHeroBuyCost					= new Dictionary<int, int>();// 레전드 랜덤 영웅 구매 비용 정보
	public int																		m_iRecommendCaratShopItemLimitLevel				= 3	;// 추천 아이템 구입자 출력 최대 레벨
	
	// 기본 세팅
	public fcOtherData()
	{
		// Builds every jagged row up front so setters and getters can index without null checks;
		// all values start at 0.
		for( int i = 0 ; i < (int)fcE_GRADE_TYPE.Count ; ++i )
		{
			_DataUpgradeFailedRate[i] = new int[ (int)fcE_GRADE_TYPE.Count ];

			for( int j = 0 ; j < (int)fcE_GRADE_TYPE.Count ; ++j )
				_DataUpgradeFailedRate[i][j] = 0;
		}

		for( int i = 0 ; i < (int)fcE_GRADE_TYPE.Count ; ++i )
		{
			_DataMaxTranscendence[ i ] = 0;
			_DataHeroChangeGold[ i ] = 0;
			_DataHeroChangeCarat[ i ] = 0;
			_DataAccessoryMakeGold[ i ] = 0;
			_DataHeroInviteReward[ i ] = 0;
			// Each grade has 3 item-type slots, matching the 0..2 bound enforced by the disarm
			// setters and getters.
			_DataItemDisarmGold[ i ] = new int[ 3 ];
			_DataItemDisarmCount[ i ] = new int[ 3 ];

			for( int j = 0 ; j < 3 ; ++j )
			{
				_DataItemDisarmGold[ i ][ j ] = 0;
				_DataItemDisarmCount[ i ][ j ] = 0;
			}
		}

		// The array is sized by the number of enum values so it can be indexed directly by
		// fcE_LANGUAGE_TYPE.
		Array languages = Enum.GetValues( typeof( fcE_LANGUAGE_TYPE ) );
		m_GlobalNotSupportLanguageList = new bool[ languages.Length ];
	}

	//상점 퀵배너 시스템
	public Dictionary<int, fcDataInfoOtherData> p_DataShopQuickBanner
	{
		get { return _DataShopQuickBanner; }
	}

	public Dictionary<int, fcDataInfoOtherType> p_DataDarkDungeonPVPEnemyHp
	{
		get { return _DataDarkDungeonPVPEnemyHp; }
	}

	public Dictionary<int, fcDataInfoOtherType> p_DataIceQueenDropItemCount
	{
		get { return _DataIceQueenDropItemCount; }
	}

	public Dictionary< int, fcDataInfoOtherType> p_DataCollectionBuyHeroPrice
	{
		get { return _DataCollectionBuyHeroPrice; }
	}

	/////////////////////
	// Base Function(s)
	public void SetData( fcDataInfoOtherData otherData )
	{
		if( otherData.m_strName == "StartGold" )
		{
			m_iStartGold = otherData.m_iData1;
		}
		//에너지 재충전 속도 초 단위
		else if( otherData.m_strName == "EnergyTime" )
		{
			m_iEnergyTime = otherData.m_iData1;
		}
		//명예 재충전 속도 초 단위
		else if( otherData.m_strName == "StaminaTime" )
		{
			m_iStaminaTime = otherData.m_iData1;
		}
		else if( otherData.m_strName == "StartCarat" )
		{
			m_iStartCarat = otherData.m_iData1;
		}
		else if( otherData.m_strName == "UsePlayerSkillTime" )
		{
			m_fUsePlayerSkillTime = otherData.m_fData1;
		}
		//반격 확률
		else if( otherData.m_strName == "CounterAttack" )
		{
			m_iCounterAttack = otherData.m_iData1;
		}
		//회피 확률
		else if( otherData.m_strName == "Evade" )
		{
			m_iEvade = otherData.m_iData1;
		}
		//회피 시 받는 데미지
		else if( otherData.m_strName == "EvadeDamage" )
		{
			m_fEvadeDamage = otherData.m_fData1;
		}
		//치명타 확률
		else if( otherData.m_strName == "Critical" )
		{
			m_iCritical = otherData.m_iData1;
		}
		//치명타 받는 데미지
		else if( otherData.m_strName == "CriticalDamage" )
		{
			m_fCriticalDamage = otherData.m_fData1;
		}
		//튜토리얼 시스템
		else if( otherData.m_strName == "TutorialKey" )
		{
			m_iTutorialKey = otherData.m_iData1;
		}
		//초기 스테미나
		else if( otherData.m_strName == "MaxHonor" )
		{
			m_iStartMaxHonor = otherData.m_iData1;
		}

		//초기 영웅 키
		else if( otherData.m_strName == "StartHeroKey" )
		{
			m_iStartHeroKey = otherData.m_iData1;
		}
		//시작 덱
		else if( otherData.m_strName == "StartDeckIndex" )
		{
			m_iStartDeckIndex = otherData.m_iData1;
		}
		//초기 캐럿
		else if( otherData.m_strName == "StartCarat" )
		{
			m_iStartCarat = otherData.m_iData1;
		}
		// 필살기 재사용시간 감소 
		else if( otherData.m_strName == "IncMaxHonor" )
		{
			m_iIncMaxHonor = otherData.m_iData1;
		}
		// 마스터 영웅 구입 가격
		else if( otherData.m_strName == "MasterHeroCarat" )
		{
			m_iMasterHeroCarat = otherData.m_iData1;
		}
		// 자동 필살기
		else if( otherData.m_strName == "AutoSkillPlayerLevel" )
		{
			m_iAutoSkillPlayerLevel = otherData.m_iData1;
		}
		// 게임 배속
		else if( otherData.m_strName == "Speed2XPlayerLevel" )
		{
			m_iSpeed2XPlayerLevel = otherData.m_iData1;
		}
		// PvP결투 몬스터 체력 상승 비율
		else if( otherData.m_strName == "PVPHpRate" )
		{
			m_fPVPHpRate = otherData.m_fData1;
		}
		// 강화시 강화수치 올리는 비율
		else if( otherData.m_strName == "StatUpRate" )
		{
			m_fStatUpRate = otherData.m_fData1;
		}
		// 강화FAIL시 강화수치 낮추는 비율
		else if( otherData.m_strName == "StatDownRate" )
		{
			m_fStatDownRate = otherData.m_fData1;
		}
		// 타임어택 카운트다운
		else if( otherData.m_strName == "TimeAttackTime" )
		{
			m_fTimeAttackTime = otherData.m_fData1;
		}
		// 타임어택 스테이지 파괴시 카운트다운
		else if( otherData.m_strName == "TimeAttackClearTime" )
		{
			m_fTimeAttackClearTime = otherData.m_fData1;
		}
		// 월드보스 출현주기
		else if( otherData.m_strName == "WorldBossCount" )
		{
			// The int value is stored into a float field.
			m_iWorldBossCount = otherData.m_iData1;
		}
		// 월드보스 체력 상승 시간 시작 시간
		else if( otherData.m_strName == "WorldBossPowerUpStartTime" )
		{
			m_fWorldBossPowerUpStartTime = otherData.m_fData1;
		}
		// 월드보스 체력 상승 값
		else if( otherData.m_strName == "WorldBossPowerUpStatRate" )
		{
			m_iWorldBossPowerUpStatRate = otherData.m_iData1;
		}
		// 월드보스 체력 상승 텀 타임(1초당)
		else if( otherData.m_strName == "WorldBossPowerUpTermTime" )
		{
			m_fWorldBossPowerUpTermTime = otherData.m_fData1;
		}
		// 타임어택 도전 가능 시간
		else if( otherData.m_strName == "TimeAttackJoinTime" )
		{
			m_iTimeAttackJoinTime = otherData.m_iData1;
		}
		// 타임어택 스테이지 클리어시 보상 점수
		else if( otherData.m_strName == "TimeAttackScoreClear" )
		{
			m_iTimeAttackScoreClear = otherData.m_iData1;
		}
		// 타임어택 생존 영웅 수 점수
		else if( otherData.m_strName == "TimeAttackScoreLiveHero" )
		{
			m_iTimeAttackScoreLiveHero = otherData.m_iData1;
		}
		// 타임어택 남은 몬스터 체력 백분율 점수 보상
		else if( otherData.m_strName == "TimeAttackScoreMonsterHpRate" )
		{
			m_fTimeAttackScoreMonsterHpRate = otherData.m_fData1;
		}
		// TA 입장 레벨
		else if( otherData.m_strName == "EnterTimeAttackLevel" )
		{
			m_iEnterTimeAttackLevel = otherData.m_iData1;
		}
		// TA 점수 획득 포인트
		else if( otherData.m_strName == "TimeAttackPoint" )
		{
			m_iTimeAttackPoint = otherData.m_iData1;
		}		
		// 초월획득 무제한 경험치 상태에서 제한하는 최대 레벨
		else if( otherData.m_strName == "TranscendPlusMaxLevel" )
		{
			m_iTranscendPlusMaxLevel = otherData.m_iData1;
		}
		// 초월 영웅 경험치 비율
		else if( otherData.m_strName == "TrancendHeroExpRate" )
		{
			m_fTrancendHeroExpRate = otherData.m_fData1;
		}
		// 영웅 강화 비용 비율
		else if( otherData.m_strName == "HeroUpgradeGoldRate" )
		{
			m_fHeroUpgradeGoldRate = otherData.m_fData1;
		}
		// 주간 퀘스트 보상
		else if( otherData.m_strName == "WeeklyQuestReward" )
		{
			m_iWeeklyQuestReward = otherData.m_iData1;
		}
		// 특수 던전
		else if( otherData.m_strName == "SpecialDungeonLevel" )
		{
			m_iSpecialDungeonLevel = otherData.m_iData1;
		}
		// 전탑 언어 제외
		else if( otherData.m_strName == "GlobalNotSupportLanguage" )
		{
			// Comma-separated language names; empty pieces from trailing or double commas are
			// skipped. Each flagged language is set true and never reset, so repeated rows
			// accumulate.
			string[] languages = otherData.m_strData1.Split( new char[]{ ',' } );
			for( int i = 0 ; i < languages.Length ; ++i )
			{
				if( languages[i].Length > 0 )
				{
					fcE_LANGUAGE_TYPE language = fcDataType.GetLanguageType( languages[i] );
					// Indexes by the enum's integer value, which relies on the enum values being
					// 0..Length-1 as sized in the constructor.
					m_GlobalNotSupportLanguageList[ (int)language ] = true;
				}
			}
		}
		// 영웅 변환의 판인 경우 영웅 판매 가격에 퍼센트 증가 
		else if( otherData.m_strName == "ChangeHeroSaleHeroGoldRate" )
		{
			m_iChangeHeroSaleHeroGoldRate = otherData.m_iData1;
		}
		// 영웅 변환의 판이 몇 번 이상일 때 이 퍼센트 만큼 판매가격 증가
		else if( otherData.m_strName == "MaxChangeHeroSaleHeroGoldRate" )
		{
			m_iMaxChangeHeroSaleHeroGoldRate = otherData.m_iData1;
		}
		// 월드보스 이벤트 참여 
		else if( otherData.m_strName == "WorldBossLuckyEventNumber" )
		{
			m_iWorldBossLuckyEventNumber = otherData.m_iData1;
		}
		// 월드보스, 길드보스 참여 여부에 따른 성장값의 보너스 
		else if( otherData.m_strName == "WorldBossJoinBonus" )
		{
			m_iWorldBossJoinBonus = otherData.m_iData1;
		}
		// 대전 참여 여부에 따른 성장값의 보너스 
		else if( otherData.m_strName == "ArenaJoinBonus" )
		{
			m_iArenaJoinBonus = otherData.m_iData1;
		}
		// Master이상 영웅 획득시 지급되는 골드
		else if( otherData.m_strName == "HeroMasterRewardGold" )
		{
			m_iHeroMasterRewardGold = otherData.m_iData1;
		}		
		// 길드 생성 레벨
		else if( otherData.m_strName == "CreateGuildLevel" )
		{
			m_iCreateGuildLevel = otherData.m_iData1;
		}		
		// 길드 생성 금액
		else if( otherData.m_strName == "CreateGuildGold" )
		{
			m_iCreateGuildGold = otherData.m_iData1;
		}	
		// 출석 보상 선물에 사용할 보상 그룹 키
		else if( otherData.m_strName == "PresentRewardGroupKey" )
		{
			m_iPresentRewardGroupKey = otherData.m_iData1;
		}	
		// 은신에 더해지는 치명타 확률
		else if( otherData.m_strName == "HideAddCriticalRate" )
		{
			m_iHideAddCriticalRate = otherData.m_iData1;
		}	
		// 아이템 경매장에 출품할 수 있는 플레이어 레벨
		else if( otherData.m_strName == "TradeItemPlayerLevel" )
		{
			m_iTradeItemPlayerLevel = otherData.m_iData1;
		}		
		// 아이템 경매장 출품 수수료
		else if( otherData.m_strName == "TradeItemCommission" )
		{
			m_iTradeItemCommission = otherData.m_iData1;
		}		
		// 아이템 경매장 보증금 최소
		else if( otherData.m_strName == "TradeItemMinGold" )
		{
			m_iTradeItemMinGold = otherData.m_iData1;
		}		
		// 아이템 경매장 보증금 최대
		else if( otherData.m_strName == "TradeItemMaxGold" )
		{
			m_iTradeItemMaxGold = otherData.m_iData1;
		}
		// 던전 부활 가격 (던전 1층당 **골드 소모) 
		else if( otherData.m_strName == "DungeonRevivalGold" )
		{
			m_iDungeonRevivalGold = otherData.m_iData1;
		}
		// 던전 부활 제한(후반부 층으로 갈 수록 부활 비용이 높아져 해당 층 이전에는 캐럿 부활을 못하게 제한함) 
		else if( otherData.m_strName == "DungeonRevivalRestrictionFloor" )
		{
			m_iDungeonRevivalRestrictionFloor = otherData.m_iData1;
		}
		//빅 이벤트 상점 시 에너지 충전 배율
		else if( otherData.m_strName == "BigEventShopRate" )
		{
			m_iBigEventShopRate = otherData.m_iData1;
		}
		//빅 이벤트 상점 지속시간 (분 단위)
		else if( otherData.m_strName == "BigEventShopTime" )
		{
			m_iBigEventShopTime = otherData.m_iData1;
		}
		//광산 추천 광산에서 돈을 낼 수 있는 최대 경험치값
		else if( otherData.m_strName == "RecommendMineMaxPoint" )
		{
			m_iRecommendMineMaxPoint = otherData.m_iData1;
		}
		//광산 추천 광산에서 낼 수 있는 최대 캐럿 금액
		else if( otherData.m_strName == "RecommendMineMaxCarat" )
		{
			m_iRecommendMineMaxCarat = otherData.m_iData1;
		}
		//광산 추천 광산 포인트법 캐럿
		else if( otherData.m_strName == "RecommendMinePointPerCarat" )
		{
			m_iRecommendMinePointPerCarat = otherData.m_iData1;
		}
		//광산 지급 쿨타임
		else if( otherData.m_strName == "MineRewardCoolTime" )
		{
			m_iMineRewardCoolTime = otherData.m_iData1;
		}
		//길드 포인트 최대 보유량
		else if( otherData.m_strName == "GuildMaxPoint" )
		{
			m_iGuildMaxPoint = otherData.m_iData1;
		}
		//월드보스 점수에 비례하여 지급되는 포인트 비율
		else if( otherData.m_strName == "WorldBossGuildPointRate" )
		{
			m_iWorldBossGuildPointRate = otherData.m_iData1;
		}
		//대전 점수에 비례하여 지급되는 포인트 비율
		else if( otherData.m_strName == "ArenaGuildPointRate" )
		{
			m_iArenaGuildPointRate = otherData.m_iData1;
		}
		//명예의 전당 점수에 비례하여 지급되는 포인트 비율
		else if( otherData.m_strName == "StaminaGuildPointRate" )
		{
			m_iStaminaGuildPointRate = otherData.m_iData1;
		}
		//일반 레이드 명예의 전당 점수에 비례하여 지급되는 포인트 비율
		else if( otherData.m_strName == "GuildRaidStaminaGuildPointRate" )
		{
			m_iGuildRaidStaminaGuildPointRate = otherData.m_iData1;
		}
		//길드 보스 처치시 기여도에 비례하여 지급되는 포인트 값
		else if( otherData.m_strName == "GuildBossKillGuildPoint" )
		{
			m_iGuildBossKillGuildPoint = otherData.m_iData1;
		}
		//길드 보스 기여도에 비례하여 지급되는 포인트 비율
		else if( otherData.m_strName == "GuildBossDamageGuildPointRate" )
		{
			m_iGuildBossDamageGuildPointRate = otherData.m_iData1;
		}
		//길드보스 처치시 추가획득 골드
		else if( otherData.m_strName == "GuildBossKillGoldAddRate" )
		{
			m_iGuildBossKillGoldAddRate = otherData.m_iData1;
		}
		//길드보스 처치시 추가획득 경험치
		else if( otherData.m_strName == "GuildBossKillHeroAddRate" )
		{
			m_iGuildBossKillHeroAddRate = otherData.m_iData1;
		}
		//길드보스 처치시 추가획득 아이템 비율
		else if( otherData.m_strName == "GuildBossKillItemAddRate" )
		{
			m_iGuildBossKillItemAddRate = otherData.m_iData1;
		}
		//길드 버프 지속 시간(분단위)
		else if( otherData.m_strName == "GuildBuffDuration" )
		{
			m_iGuildBuffDuration = otherData.m_iData1;
		}
		//길드 버프 재사용시간(분단위)
		else if( otherData.m_strName == "GuildBuffCooltime" )
		{
			m_iGuildBuffCooltime = otherData.m_iData1;
		}
		//현상수배 지속 시간
		else if( otherData.m_strName == "WantedContinueTime" )
		{
			m_iWantedContiueTime = otherData.m_iData1;
		}		
		//길드보스 참여 대기 시간
		else if( otherData.m_strName == "GuildBossAttendCoolTime" )
		{
			m_iGuildBossAttendCoolTime = otherData.m_iData1;
		}
		//길드 대륙 점령 지속 시간
		else if( otherData.m_strName == "GuildContinentOccupiedTime" )
		{
			m_iGuildContinentOccupiedTime = otherData.m_iData1;
		}		
		//각성 구간별 단계 지수
		else if( otherData.m_strName == "AwakeningStep" )
		{
			m_iAwakeningStep = otherData.m_iData1;
		}	
		//캐럿 선물을 받을 수 있는 플레이어 레벨
		else if( otherData.m_strName == "CaratPresentPlayerLevel" )
		{
			m_iCaratPresentPlayerLevel = otherData.m_iData1;
		}
		// 원정대 슬롯 해금 플레이어 레벨
		else if( otherData.m_strName == "ExpeditionSlotPlayerLevel1" )
		{
			// Indices 0-2 hold the unlock levels for slots 1-3; indices 3-5 hold the carat costs
			// for the same slots.
			m_ExpeditionSlotPlayerLevelOrCostCaratArray[ ( 0 ) ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "ExpeditionSlotPlayerLevel2" )
		{
			m_ExpeditionSlotPlayerLevelOrCostCaratArray[ ( 1 ) ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "ExpeditionSlotPlayerLevel3" )
		{
			m_ExpeditionSlotPlayerLevelOrCostCaratArray[ ( 2 ) ] = otherData.m_iData1;
		}
		// 원정대 슬롯 해금 캐럿
		else if( otherData.m_strName == "ExpeditionSlotBuyCostCarat1" )
		{
			m_ExpeditionSlotPlayerLevelOrCostCaratArray[ 3 + ( 0 ) ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "ExpeditionSlotBuyCostCarat2" )
		{
			m_ExpeditionSlotPlayerLevelOrCostCaratArray[ 3 + ( 1 ) ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "ExpeditionSlotBuyCostCarat3" )
		{
			m_ExpeditionSlotPlayerLevelOrCostCaratArray[ 3 + ( 2 ) ] = otherData.m_iData1;
		}
		// 원정대 슬롯 해금 시 주어지는 기초 행동력
		else if( otherData.m_strName == "ExpeditionSlotActionPoint1" )
		{
			m_ExpeditionSlotActionPointArray[ ( 0 ) ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "ExpeditionSlotActionPoint2" )
		{
			m_ExpeditionSlotActionPointArray[ ( 1 ) ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "ExpeditionSlotActionPoint3" )
		{
			m_ExpeditionSlotActionPointArray[ ( 2 ) ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "ExpeditionSlotActionPoint4" )
		{
			m_ExpeditionSlotActionPointArray[ ( 3 ) ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "ExpeditionSlotActionPoint5" )
		{
			m_ExpeditionSlotActionPointArray[ ( 4 ) ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "ExpeditionSlotActionPoint6" )
		{
			m_ExpeditionSlotActionPointArray[ ( 5 ) ] = otherData.m_iData1;
		}
		// 원정대 지역 변경 가격
		else if( otherData.m_strName == "ExpeditionMapChangeCostCarat" )
		{
			m_iExpeditionMapChangeCostCarat = otherData.m_iData1;
		}
		// 원정대 지금 귀환 객럿, 60분당
		else if( otherData.m_strName == "ExpeditionReturnCostCaratPerMin" )
		{
			m_fExpeditionReturnCostCaratPerMin = otherData.m_fData1;
		}
		// 원정대 대기 시간
		else if( otherData.m_strName == "ExpeditionCoolTime" )
		{
			m_iExpeditionCoolTime = otherData.m_iData1;
		}
		// 원정대 원정 대기 시간 없애기 60분당
		else if( otherData.m_strName == "ExpeditionCoolTimeResetCostGoldPerMin" )
		{
			m_iExpeditionCoolTimeResetCostGoldPerMin = otherData.m_iData1;
		}
		// 어둠의 던전 제한 시간
		else if( otherData.m_strName == "DarkDungeonTimeLimit" )
		{
			m_iDarkDungeonTimeLimit = otherData.m_iData1;
		}
		// 어둠의 던전 방어 시 획득 캐럿
		else if( otherData.m_strName == "DarkDungeonDefenceReward" )
		{
			m_iDarkDungeonDefenceReward = otherData.m_iData1;
		}
		// 어둠의 던전_입장을 제한합니다.
		else if( otherData.m_strName == "DarkDungeonDefenceLimit" )
		{
			m_iDarkDungeonDefenceLimit = otherData.m_iData1;
		}
		// 어둠의 던전 입장을 위한 보유 영웅 등급 
		else if( otherData.m_strName == "DarkDungeonEnterHeroGrade" )
		{
			m_iDarkDungeonEnterHeroGrade = otherData.m_iData1;
		}
		// 어둠의 던전 입장을 위한 보유 영웅 강화 단계
		else if( otherData.m_strName == "DarkDungeonEnterHeroUpgrade" )
		{
			m_iDarkDungeonEnterHeroUpgrade = otherData.m_iData1;
		}
		// 어둠의 던전 입장을 위한 보유 영웅 레벨
		else if( otherData.m_strName == "DarkDungeonEnterHeroLevel" )
		{
			m_iDarkDungeonEnterHeroLevel = otherData.m_iData1;
		}
		// 어둠의 던전 입장시 소모되는 생명력
		else if( otherData.m_strName == "DarkDungeonCunsumeVitality" )
		{
			m_iDarkDungeonCunsumeVitality = otherData.m_iData1;
		}
		// 어둠의 던전 입장시 회복되는 생명력
		else if( otherData.m_strName == "DarkDungeonRecoverVitality" )
		{
			m_iDarkDungeonRecoverVitality = otherData.m_iData1;
		}
		// 어둠의 던전 적 캐릭터 HP 설정값
		else if( otherData.m_strName == "DarkDungeonHPRate" )
		{
			m_fDarkDungeonHPRate = otherData.m_fData1;
		}
		// 던전 공략 실패설정시간
		else if( otherData.m_strName == "DarkDungeonFailTime" )
		{
			m_iDarkDungeonFailTime = otherData.m_iData1;
			// The margin value is always derived as the fail time plus 5, so it must be set here
			// and not read from its own row.
			m_iDarkDungeonFailTimeIncludeMargin = m_iDarkDungeonFailTime + 5;
		}
		else if( otherData.m_strName == "DarkDungeonRevivalCarat1" ) // 어둠의 던전 부활 비용
		{
			m_iDarkDungeonRevivalCarat[ 0 ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "DarkDungeonRevivalCarat2" ) // 어둠의 던전 부활 비용
		{
			m_iDarkDungeonRevivalCarat[ 1 ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "DarkDungeonRevivalCarat3" ) // 어둠의 던전 부활 비용
		{
			m_iDarkDungeonRevivalCarat[ 2 ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "DarkDungeonHeroRefreshCarat1" ) // 어둠의 던전 부활 비용
		{
			m_iDarkDungeonHeroRefreshCarat[ 0 ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "DarkDungeonHeroRefreshCarat2" ) // 어둠의 던전 부활 비용
		{
			m_iDarkDungeonHeroRefreshCarat[ 1 ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "DarkDungeonHeroRefreshCarat3" ) // 어둠의 던전 부활 비용
		{
			m_iDarkDungeonHeroRefreshCarat[ 2 ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "DarkDungeonRetryCarat1" ) // 어둠의 던전 부활 비용
		{
			m_iDarkDungeonRetryCarat[ 0 ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "DarkDungeonRetryCarat2" ) // 어둠의 던전 부활 비용
		{
			m_iDarkDungeonRetryCarat[ 1 ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "DarkDungeonRetryCarat3" ) // 어둠의 던전 부활 비용
		{
			m_iDarkDungeonRetryCarat[ 2 ] = otherData.m_iData1;
		}
		else if( otherData.m_strName == "DarkDungeonRematchingGold" ) // 어둠의 던전 스테이지 재매칭 비용
		{
			m_iDarkDungeonRematchingGold = otherData.m_iData1;
		}
		else if( otherData.m_strName == "UsingCommunityLevel" )
		{
			m_iUsingCommunityLevel = otherData.m_iData1;
		}
		else if( otherData.m_strName == "UsingCommunityClearTutorialIndex" )
		{
			m_iUsingCommunityClearTutorialIndex = otherData.m_iData1;
		}
		// 에너지 제한 레벨
		else if( otherData.m_strName == "UsingEnergyLevel" )
		{
			m_iUsingEnergyLevel = otherData.m_iData1;
		}
		// 월드 보스 입장 제한 클리어 단계
		else if( otherData.m_strName == "EnterWorldBossClearMissionGrade" )
		{
			// Table values 0, 1 and 2 map to Normal, Dark and Frozen; anything else leaves entry
			// unrestricted.
			if( otherData.m_iData1 == 0 ) m_eEnterWorldBossClearStageGrade = fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL;
			else if( otherData.m_iData1 == 1 ) m_eEnterWorldBossClearStageGrade = fcE_MISSION_GRADE_TYPE.fcEMG_DARK;
			else if( otherData.m_iData1 == 2 ) m_eEnterWorldBossClearStageGrade = fcE_MISSION_GRADE_TYPE.fcEMG_FROZEN;
			else m_eEnterWorldBossClearStageGrade = fcE_MISSION_GRADE_TYPE.fcEMG_NONE;		// 위에 명시된 값이 아닌 다른 값이면 월드보스 입장 제한 없음
		}
		// 던전 입장 가능 레벨
		else if( otherData.m_strName == "EnterDungeonLevel" )
		{
			m_iEnterDungeonLevel = otherData.m_iData1;
		}
		// PVP 대전 입장 가능 레벨
		else if( otherData.m_strName == "EnterPVPLevel" )
		{
			m_iEnterPVPLevel = otherData.m_iData1;
		}
		// PVP 진짜? 대전 입장 가능 레벨
		else if( otherData.m_strName == "EnterRealPVPLevel" )
		{
			m_iEnterRealPVPLevel = otherData.m_iData1;
		}
		// 영웅관리메뉴 활성화 필요 레벨
		else if( otherData.m_strName == "EnableHeroManagerLevel" )
		{
			m_iEnableHeroManagerLevel = otherData.m_iData1;
		}
		// 어둠의 레이드(캐럿) 참여비
		else if( otherData.m_strName == "DarkRaidParticipation" )
		{
			m_iDarkRaidParticipation = otherData.m_iData1;
		}
		// 어둠의 레이드(캐럿) 보스몬스터 체력 설정값
		else if( otherData.m_strName == "DarkRaidHPRate" )
		{
			m_iDarkRaidHPRate = otherData.m_fData1;
		}
		// 어둠의 레이드(캐럿) 최대 전투횟수
		else if( otherData.m_strName == "DarkRaidBattleCount" )
		{
			m_iDarkRaidBattleCount = otherData.m_iData1;
		}
		// 레벨업 최대 허용 영웅 등급
		else if( otherData.m_strName == "HeroLevelUp_LimitHeroGrade" )
		{
			m_iHeroLevelUp_LimitHeroGrade = otherData.m_iData1;
		}
		// 레벨업 골드 비용
		else if( otherData.m_strName == "HeroLevelUp_GoldCost" )
		{
			m_iHeroLevelUp_GoldCost = otherData.m_iData1;
		}
		// 레벨업 영웅 등급별 상수 - 일반
		else if( otherData.m_strName == "HeroLevelUp_HeroGradeConstant_Normal" )
		{
			m_iHeroLevelUp_HeroGradeConstant[ (int)fcE_GRADE_TYPE.Normal ] = otherData.m_iData1;
		}
		// 레벨업 영웅 등급별 상수 - 레어
		else if( otherData.m_strName == "HeroLevelUp_HeroGradeConstant_Rare" )
		{
			m_iHeroLevelUp_HeroGradeConstant[ (int)fcE_GRADE_TYPE.Rare ] = otherData.m_iData1;
		}
		// 레벨업 영웅 등급별 상수 - 마스터
		else if( otherData.m_strName == "HeroLevelUp_HeroGradeConstant_Master" )
		{
			m_iHeroLevelUp_HeroGradeConstant[ (int)fcE_GRADE_TYPE.Master ] = otherData.m_iData1;
		}
		// 레벨업 영웅 등급별 상수 - 에픽
		else if( otherData.m_strName == "HeroLevelUp_HeroGradeConstant_Epic" )
		{
			m_iHeroLevelUp_HeroGradeConstant[ (int)fcE_GRADE_TYPE.Epic ] = otherData.m_iData1;
		}
		// 레벨업 영웅 등급별 상수 - 유니크
		else if( otherData.m_strName == "HeroLevelUp_HeroGradeConstant_Unique" )
		{
			m_iHeroLevelUp_HeroGradeConstant[ (int)fcE_GRADE_TYPE.Unique ] = otherData.m_iData1;
		}
		// 레벨업 영웅 등급별 상수 - 레전드
		else if( otherData.m_strName == "HeroLevelUp_HeroGradeConstant_Legend" )
		{
			m_iHeroLevelUp_HeroGradeConstant[ (int)fcE_GRADE_TYPE.Legend ] = otherData.m_iData1;
		}
		// 레벨업 영웅 등급별 상수 - 에인션트에픽
		else if( otherData.m_strName == "HeroLevelUp_HeroGradeConstant_AncientEpic" )
		{
			m_iHeroLevelUp_HeroGradeConstant[ (int)fcE_GRADE_TYPE.AncientEpic ] = otherData.m_iData1;
		}
		// 레벨업 영웅 등급별 상수 - 에인션트유니크
		else if( otherData.m_strName == "HeroLevelUp_HeroGradeConstant_AncientUnique" )
		{
			m_iHeroLevelUp_HeroGradeConstant[ (int)fcE_GRADE_TYPE.AncientUnique ] = otherData.m_iData1;
		}
		// 레벨업 영웅 등급별 상수 - 에인션트레전드
		else if( otherData.m_strName == "HeroLevelUp_HeroGradeConstant_AncientLegend" )
		{
			m_iHeroLevelUp_HeroGradeConstant[ (int)fcE_GRADE_TYPE.AncientLegend ] = otherData.m_iData1;
		}
		// 도움친구 포인트
		else if( otherData.m_strName == "HelpBuddyHonor" )
		{
			m_iHelpBuddyHonorPoint = otherData.m_iData1;
		}
		// 노말
		else if( otherData.m_strName == "NormalEndingPlanetKey" )
		{
			m_iNormalEndingPlanetKey = otherData.m_iData1;
		}
		// 프로즌
		else if( otherData.m_strName == "FrozenEndingPlanetKey" )
		{
			m_iFrozenEndingPlanetKey = otherData.m_iData1;
		}
		// 승급재료 영웅 요구 등급
		else if( otherData.m_strName == "HeroPromotionNeedGrade" )
		{
			m_iHeroPromotionNeedGrade = otherData.m_iData1;
		}
		//승급재료 영웅 요구 초월 수치
		else if( otherData.m_strName == "HeroPromotionNeedTranscendence" )
		{
			m_iHeroPromotionNeedTranscendence = otherData.m_iData1;
		}
		//승급재료 영웅 요구 레벨
		else if( otherData.m_strName == "HeroPromotionNeedLevel" )
		{
			m_iHeroPromotionNeedLevel = otherData.m_iData1;
		}
		//승급 재료 영웅 허용 등급
		else if( otherData.m_strName == "HeroPromotionLimitGrade" )
		{
			m_iHeroPromotionLimitGrade = otherData.m_iData1;
		}
		//초월 재료 영웅 허용 등급
		else if( otherData.m_strName == "HeroTranscendItemLimitGrade" )
		{
			m_iHeroTranscendLimitGrade = otherData.m_iData1;
		}
		//승급재료 장비 요구 등급
		else if( otherData.m_strName == "ItemPromotionNeedGrade" )
		{
			m_iItemPromotionNeedGrade = otherData.m_iData1;
		}
		//승급 재료 장비 허용 등급
		else if( otherData.m_strName == "ItemPromotionLimitGrade" )
		{
			m_iItemPromotionLimitGrade = otherData.m_iData1;
		}
		// 어두운 코인 구매 수량
		else if( otherData.m_strName == "DarkCoinBuyQuantity" )
		{
			m_iDarkCoinBuyQuantity = otherData.m_iData1;
		}
		// 어두운 코인 최대 소지 수량
		else if( otherData.m_strName == "DarkCoinMaximumNumber" )
		{
			m_iDarkCoinMaximumNumber = otherData.m_iData1;
		}
		//전설 조각 제작 개수
		else if( otherData.m_strName == "UniqueItemPieceMake" )
		{
			m_iChangeItemPieceUnique = otherData.m_iData1;
		}
		//레전드 조각 제작 개수
		else if( otherData.m_strName == "LegendItemPieceMake" )
		{
			m_iChangeItemPieceLegend = otherData.m_iData1;
		}
		// 레전드 랜덤 영웅 뽑기 가능 횟수
		else if( otherData.m_strName == "LegendRandomHeroBuyCount" )
		{
			m_iLegendRandomHeroBuyCount = otherData.m_iData1;
		}
		// 레전드 랜덤 영웅 뽑기 리셋 추가 캐럿
		else if( otherData.m_strName == "LegendRandomHeroResetCaratPlus" )
		{
			m_iLegendRandomHeroResetCaratPlus = otherData.m_iData1;
		}
		//상점 퀵배너 시스템
		else if( otherData.m_strName == "ShopQuickBannerKey1" )
		{
			// Dictionary.Add throws if the same banner row is loaded twice; slots 0-2 map to keys
			// 1-3.
			_DataShopQuickBanner.Add(0, otherData);
		}
		else if( otherData.m_strName == "ShopQuickBannerKey2" )
		{
			_DataShopQuickBanner.Add(1, otherData);
		}
		else if( otherData.m_strName == "ShopQuickBannerKey3" )
		{
			_DataShopQuickBanner.Add(2, otherData);
		}
		// 행운의 상점 업데이트 가능 플레이어 레벨
		else if( otherData.m_strName == "HeroBonusShopPlayerLevel" )
		{
			m_iBonusHeroShopPlayerLevel = otherData.m_iData1;
		}
		else if( otherData.m_strName == "GuildBossRaid_BuyBuffCaratCost" )
		{
			m_iGuildRaidBuffBuyCarat = otherData.m_iData1;
		}
		else if( otherData.m_strName == "GuildBossRaid_DamageBuffPlusValue" )
		{
			m_fGuildRaidBuffDamagePlusValue = otherData.m_fData1;
		}
		else if( otherData.m_strName == "GuildBossRaid_BuyBuffCount" )
		{
			m_iGuildRaidBuffBuyCount = otherData.m_iData1;
		}
		else if( otherData.m_strName == "RecommendCaratShopItemLimitLevel" )
		{
			m_iRecommendCaratShopItemLimitLevel = otherData.m_iData1;
		}
	}

	//월드 레이드 가격
	public void AddWorldRaidPrice( fcDataInfoOtherType otherType )
	{
		// Replaces an existing entry with the same key, otherwise appends, so reloading a row does
		// not duplicate it.
		for( int i = 0; i < m_DataWorldRaidPrice.Count ; ++i )
		{
			if( m_DataWorldRaidPrice[ i ].m_iKey == otherType.m_iKey )
			{
				m_DataWorldRaidPrice[ i ] = otherType;
				return;
			}
		}

		m_DataWorldRaidPrice.Add( otherType );
	}

	//월드 레이드 등급 정보
	public void AddWorldRaidGrade( fcDataInfoOtherType otherType )
	{
		for( int i = 0; i < m_DataWorldRaidGrade.Count ; ++i )
		{
			if( m_DataWorldRaidGrade[ i ].m_iKey == otherType.m_iKey )
			{
				m_DataWorldRaidGrade[ i ] = otherType;
				return;
			}
		}

		m_DataWorldRaidGrade.Add( otherType );
	}

	//강화 실패 확률 셋팅
	public void SetUpdateFailedRate( fcDataInfoOtherType otherType )
	{
		// Table grades are 1-based; Param2 and Param3 are shifted to the 0-based grade index. Rows
		// outside the range are silently ignored and leave the default 0.
		int mainType = otherType.m_Param2 - 1;
		int subType = otherType.m_Param3 - 1;
		if( mainType < 0 || mainType >= (int)fcE_GRADE_TYPE.Count ) return;
		if( subType < 0 || subType >= (int)fcE_GRADE_TYPE.Count ) return;		

		// Param1 is the rate stored for the (main grade, sub grade) pair.
		_DataUpgradeFailedRate[ mainType ][ subType ] = otherType.m_Param1;
	}
	//강화 실패 확률 가져오기
	public int GetUpgradeFailedRate( int gradeType, int subGradeType )
	{
		// Same-grade pairs never read the table. They return 100 or 0 depending on the event flag,
		// and this check runs before the range checks, so equal out-of-range values still reach
		// the event comparison.
		if( gradeType == subGradeType )
		{
			// With no event the grade field may be -1 or lower; any non-negative grade then fails
			// this test and 0 is returned.
			if( gradeType <= fcSingleton<fcGameEventManager>.Instance.m_iGameEventReinforcementHeroGrade )
			{
				return ( fcSingleton<fcGameEventManager>.Instance.m_bGameEventReinforcementRatePoint ) ? 100 : 0;
			}
			return 0;
		}
		if( gradeType < 0 || gradeType >= (int)fcE_GRADE_TYPE.Count ) return 0;
		if( subGradeType < 0 || subGradeType >= (int)fcE_GRADE_TYPE.Count ) return 0;

		// The event branch needs a non-negative event grade and applies to all grades up to and
		// including it.
		if( fcSingleton<fcGameEventManager>.Instance.m_iGameEventReinforcementHeroGrade > -1 && gradeType <= fcSingleton<fcGameEventManager>.Instance.m_iGameEventReinforcementHeroGrade )
		{
			if( fcSingleton<fcGameEventManager>.Instance.m_bGameEventReinforcementRatePoint )
			{
				// When the event rate-point flag is set, the value comes from
				// fcFormula.UpgradeRate instead of the loaded table.
				return (int)fcFormula.UpgradeRate( (fcE_GRADE_TYPE)gradeType, (fcE_GRADE_TYPE)subGradeType );
			}
			else if( fcSingleton<fcGameEventManager>.Instance.m_iGameEventAddReinforcementPoint > 0 )
			{
				// Scales the table value by the event bonus percent with integer truncation: 30
				// with bonus 50 gives 30*150/100 = 45. The result is not clamped to 100.
				return _DataUpgradeFailedRate[ gradeType ][ subGradeType ] * ( 100 + fcSingleton<fcGameEventManager>.Instance.m_iGameEventAddReinforcementPoint ) / 100;
			}
		}

		return _DataUpgradeFailedRate[ gradeType ][ subGradeType ];
	}

	//최대 초월 횟수 셋팅
	public void SetMaxTranscendence( fcDataInfoOtherType otherType )
	{
		int type = otherType.m_Param1 - 1;
		if( type < 0 || type >= (int)fcE_GRADE_TYPE.Count ) return;

		_DataMaxTranscendence[ type ] = otherType.m_Param2;
	}
	//최대 초월 횟수 가져오기
	public int GetMaxTranscendence( fcE_GRADE_TYPE eGradeType )
	{
		if( (int)eGradeType < 0 || (int)eGradeType >= (int)fcE_GRADE_TYPE.Count ) return 0;

		return _DataMaxTranscendence[ (int)eGradeType ];
	}

	//대전 보상 추가
	public void AddArenaPrice( fcDataInfoOtherType otherType )
	{
		for( int i = 0; i < m_DataArenaRaidPrice.Count ; ++i )
		{
			if( m_DataArenaRaidPrice[ i ].m_iKey == otherType.m_iKey )
			{
				m_DataArenaRaidPrice[ i ] = otherType;
				return;
			}
		}

		m_DataArenaRaidPrice.Add( otherType );
	}

	//월드보스 룰렛 이벤트 보상
	public void AddWorldBossLuckyEvent( fcDataInfoOtherType otherType )
	{
		for( int i = 0; i < m_DataWorldBossLuckyEvent.Count ; ++i )
		{
			if( m_DataWorldBossLuckyEvent[ i ].m_iKey == otherType.m_iKey )
			{
				m_DataWorldBossLuckyEvent[ i ] = otherType;
				return;
			}
		}

		m_DataWorldBossLuckyEvent.Add( otherType );
	}
	//월드보스 룰렛 이벤트 보상 개수 확인
	public int GetWorldBossLuckEventCarat( int iLuckyNumberCount )
	{
		// Returns the first entry whose Param1 equals the count, or 0 if none matches.
		for( int i = 0; i < m_DataWorldBossLuckyEvent.Count ; ++i )
		{
			if( m_DataWorldBossLuckyEvent[ i ].m_Param1 == iLuckyNumberCount )
				return m_DataWorldBossLuckyEvent[ i ].m_Param2;
		}

		return 0;
	}

	//영웅 변환 가격
	public void SetHeroChangePrice( fcDataInfoOtherType otherType )
	{
		int type = otherType.m_Param1 - 1;
		if( type < 0 || type >= (int)fcE_GRADE_TYPE.Count ) return;
		
		_DataHeroChangeGold[ type ] = otherType.m_Param2;
		_DataHeroChangeCarat[ type ] = otherType.m_Param3;
	}

	//영웅 변환할 수 있는 첫 등급
	public fcE_GRADE_TYPE EnableHeroChageGrade()
	{
		// First grade with any nonzero gold or carat price; returns Count when no grade is
		// convertible.
		for( int i = 0 ; i < (int)fcE_GRADE_TYPE.Count ; ++i )
		{
			if( _DataHeroChangeGold[i] > 0 || _DataHeroChangeCarat[i] > 0 )
			{
				return (fcE_GRADE_TYPE)i;
			}
		}

		return fcE_GRADE_TYPE.Count;
	}

	//영웅 변환 가격 가져오기
	public int GetHeroChangeGold( fcE_GRADE_TYPE eGradeType, int iChangeFailedCount = 0 )
	{
		if( (int)eGradeType < 0 || (int)eGradeType >= (int)fcE_GRADE_TYPE.Count ) return 0;

		// Event discount is applied first, integer division truncates: base 1000 with discount 15
		// gives 1000*85/100 = 850. A discount over 100 makes the price negative.
		int gold = _DataHeroChangeGold[ (int)eGradeType ] * ( 100 - fcSingleton<fcGameEventManager>.Instance.m_iGameEventChangeHeroPriceDiscount ) / 100;
		// The failed-attempt reduction applies only to Legend grade and only when a positive
		// failure count is passed; the default of 0 skips it.
		if( iChangeFailedCount > 0 && eGradeType == fcE_GRADE_TYPE.Legend )
		{
			// Reduction grows linearly with failures and is capped by the max rate: rate 5, 4
			// failures gives 20 percent; with max 15 it is held to 15.
			int percent = iChangeFailedCount * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iChangeHeroSaleHeroGoldRate;
			if( percent > fcSingleton<fcDataManager>.Instance.m_OtherData.m_iMaxChangeHeroSaleHeroGoldRate )
			{
				percent = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iMaxChangeHeroSaleHeroGoldRate;
			}
			// Applied after the event discount, so the two compound: 850 with 15 percent gives
			// 850*85/100 = 722.
			gold = gold * ( 100 - percent ) / 100;
		}

		return gold;
	}
	//영웅 변환 캐럿 가져오기
	public int GetHeroChangeCarat( fcE_GRADE_TYPE eGradeType )
	{
		if( (int)eGradeType < 0 || (int)eGradeType >= (int)fcE_GRADE_TYPE.Count ) return 0;

		return _DataHeroChangeCarat[ (int)eGradeType ];
	}

	//악세사리 제작 금액 셋팅.
	public void SetAccessoryMakeGold( fcDataInfoOtherType otherType )
	{
		int type = otherType.m_Param1 - 1;
		if( type < 0 || type >= (int)fcE_GRADE_TYPE.Count ) return;

		_DataAccessoryMakeGold[ type ] = otherType.m_Param2;
	}

	//악세사리 제작 금액 가져오기
	public int GetAccessoryMakeGold( fcE_GRADE_TYPE eGradeType )
	{
		if( (int)eGradeType < 0 || (int)eGradeType >= (int)fcE_GRADE_TYPE.Count ) return 0;

		return _DataAccessoryMakeGold[ (int)eGradeType ] * ( 100 - fcSingleton<fcGameEventManager>.Instance.m_iGameEventAccessoryPriceDiscount ) / 100;
	}

	//대륙 정보
	public void SetContinentInfo( fcDataInfoOtherType otherType )
	{
		// Rows with a negative Param2 are skipped; otherwise the maximum Param3 seen is kept, so
		// order does not matter.
		if( otherType.m_Param2 < 0 ) return;

		if( otherType.m_Param3 > _DataMaxContinentCount )
			_DataMaxContinentCount = otherType.m_Param3;
	}

	//대륙 최대 한계 가져오기
	public int GetContinentMaxCount()
	{
		return _DataMaxContinentCount;
	}

	//초대 보상 셋팅
	public void SetHeroInviteReward( fcDataInfoOtherType otherType )
	{
		int type = otherType.m_Param1 - 1;
		if( type < 0 || type >= (int)fcE_GRADE_TYPE.Count ) return;

		_DataHeroInviteReward[ type ] = otherType.m_Param2;
	}

	//초대 보상 가져오기
	public int GetHeroInviteReward( fcE_GRADE_TYPE eGradeType )
	{
		if( (int)eGradeType < 0 || (int)eGradeType >= (int)fcE_GRADE_TYPE.Count ) return 0;
		return _DataHeroInviteReward[ (int)eGradeType ];
	}

	public int GetBigEventShopGoldValue( int iPurchaseCarat )
	{
		// First band whose inclusive [min, max] contains the amount wins, so overlapping bands
		// resolve to the lower index. Unloaded slots hold 0..0 and match a purchase of 0.
		for( int i = 0 ; i < _DataBigEventShopValue.Length ; ++i )
		{
			if(	_DataBigEventShopMinCarat[ i ] <= iPurchaseCarat && _DataBigEventShopMaxCarat[ i ] >= iPurchaseCarat )
			{
				return _DataBigEventShopValue[ i ];
			}
		}
		return 0;
	}

	public void SetBigEventShopValue( fcDataInfoOtherType otherType )
	{
		// Keys are expected to run from 1700 upward. There is no range check, so any key outside
		// 1700..1703 throws IndexOutOfRangeException.
		int gap = otherType.m_iKey - 1700;

		_DataBigEventShopMinCarat[ gap ] = otherType.m_Param1;
		_DataBigEventShopMaxCarat[ gap ]  = otherType.m_Param2;
		_DataBigEventShopValue[ gap ]  = otherType.m_Param3;
	}

	//던전 층에 따른 부활 골드
	public int GetRevivalGoldInDungeon( int iFloor )
	{
		// Linear in floor: 200 gold per floor at floor 7 gives 1400. There is no overflow guard.
		return m_iDungeonRevivalGold * iFloor;
	}

	//글로벌 채팅 언어 추가
	public void SetGlobalChattingLanguage( fcDataInfoOtherType otherType )
	{
		m_DataChattingLanguageType.Add( otherType.m_strName );
	}

	//현상수배 게시판 정보 가져오기
	public void SetWantedPoint( fcDataInfoOtherType otherType )
	{
		// Param1 is used directly as a 0-based index into 12 slots; out-of-range rows are dropped.
		if( otherType.m_Param1 < 0 || otherType.m_Param1 >= _DataWantedPoint.Length ) return;

		_DataWantedPoint[ otherType.m_Param1 ] = otherType.m_Param2;
	}

	//아이템 무장해제 미션 게시판 정보 가져오기
	public void SetItemPeacePoint( fcDataInfoOtherType otherType )
	{
		if( otherType.m_Param1 < 0 || otherType.m_Param1 >= _DataItemPeacePoint.Length ) return;
		
		_DataItemPeacePoint[ otherType.m_Param1 ] = otherType.m_Param2;
	}

	//현상수배 정보 추가
	public void AddWantedList( fcDataInfoReward data )
	{
		if( data.m_eRewardType == fcE_REWARD_TYPE.Wanted )
		{
			// Dictionary.Add throws on a duplicate monster key. Non-Wanted rewards are ignored.
			m_DataWantedList.Add( data.m_iRewardKey , data );
		}
	}

	//현상수배 몬스터 에 대한 스펙 정보 가져오기
	public int GetWantedInfoLevel( int iMonsterkey )
	{
		fcDataInfoReward data = null;
		if( !m_DataWantedList.TryGetValue( iMonsterkey , out data  ) )
		{
			// An unknown monster defaults to level 1, while the reward-hero lookup defaults to 0.
			return 1;
		}
		return data.m_iParam1;
	}

	public int GetWantedInfoRewardHeroKey( int iMonsterkey )
	{
		fcDataInfoReward data = null;
		if( !m_DataWantedList.TryGetValue( iMonsterkey , out data  ) )
		{
			return 0;
		}
		return data.m_iParam2;
	}

	public void AddMineLevelSection(fcDataInfoOtherType otherType)
	{
		//이미 등록 되어 있다면 덮어 씌우기.
		for( int i = 0 ; i < m_DataMineLevelSection.Count ; ++i )
		{
			if( m_DataMineLevelSection[ i ].m_iKey == otherType.m_iKey )
			{
				m_DataMineLevelSection[ i ] = otherType;
				return;
			}
		}

		m_DataMineLevelSection.Add( otherType );
	}
	//광산 레벨에 의한 구간 정보 가져오기.
	public int GetMineCaratByLevel( int iLevel )
	{
		for( int i = 0 ; i < m_DataMineLevelSection.Count ; ++i )
		{
			// Inclusive level band [Param1, Param2]; the first match by insertion order wins.
			if( m_DataMineLevelSection[ i ].m_Param1 <= iLevel && m_DataMineLevelSection[ i ].m_Param2 >= iLevel )
			{
				return m_DataMineLevelSection[ i ].m_Param3;	
			}
		}
		return 0;
	}

	

	//길드 보스 정보 추가
	public void AddGuildBossInfo( fcDataInfoOtherType data  )
	{
		//이미 등록 되어 있다면 추가하지 않음.
		if( m_DataGuildBossInfo.ContainsKey( data.m_iKey ) )
		{
			return;
		}

		m_DataGuildBossInfo.Add( data.m_iKey, data );
	}
	//길드 보스 정보 가져오기
	private fcDataInfoOtherType GetGuildBossInfo( int iKey )
	{
		fcDataInfoOtherType data = null;
		if( !m_DataGuildBossInfo.TryGetValue( iKey , out data ) )
		{
			return null;
		}
		return data;
	}
	
	//길드 레이드 보상 정보 추가
	public void AddGuildRaidRewardInfo( fcDataInfoOtherType data )
	{
		//이미 등록 되어 있다면 덮어 씌우기.
		for( int i = 0 ; i < m_DataGuildRaidReward.Count ; ++i )
		{
			if( m_DataGuildRaidReward[ i ].m_iKey == data.m_iKey )
			{
				m_DataGuildRaidReward[ i ] = data;
				return;
			}
		}
		m_DataGuildRaidReward.Add( data );
	}

	//길드 보스 정보 추가
	public void AddGuildBossList( fcDataInfoReward data )
	{
		// Groups are created lazily; rows are appended in load order, and duplicates are kept.
		List< fcDataInfoReward > list = GetGuildBossList( data.m_iGroupKey );
		if( list == null )
		{
			list = new List< fcDataInfoReward>();
			m_DataGuildBossList.Add( data.m_iGroupKey , list );
		}
		list.Add( data );
	}
	public List< fcDataInfoReward > GetGuildBossList( int iGroupKey )
	{
		List< fcDataInfoReward > list = null;
		if( !m_DataGuildBossList.TryGetValue( iGroupKey , out list  ) )
		{
			return null;
		}

		return list;
	}
	//행성 키 값 가져오기
	public int GetGuildBossPlanetKey( int iGroupKey , int iBossKey )
	{
		List< fcDataInfoReward > list = GetGuildBossList( iGroupKey );
		if( list == null )
		{
			return 0;
		}
		for( int i = 0  ; i < list.Count ; ++i  )
		{
			if( list[ i ].m_iRewardKey == iBossKey )
			{
				// Param2 of the reward row is the key of an OtherType row whose Param3 is
				// returned.
				fcDataInfoOtherType data =  fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoOtherType>( list[ i ].m_iParam2 , fcE_DATAINFO_TYPE.OtherType );
				if(  data == null )
				{
					return 0;
				}
				return data.m_Param3;
			}
		}
		return 0;
	}
	//보상 정보 가져오기
	public fcDataInfoReward GetGuildBossReward( int iGroupKey , int iBossKey )
	{
		List< fcDataInfoReward > list = GetGuildBossList( iGroupKey );
		if( list == null )
		{
			return null;
		}
		for( int i = 0  ; i < list.Count ; ++i  )
		{
			if( list[ i ].m_iRewardKey == iBossKey )
			{
				return list[ i ];
			}
		}
		return null;
	}

	//길드 버프 정보 추가.
	public void AddGuildBuff( fcDataInfoEventBuff eventBuff )
	{
		// Rows with guild level 0 are not stored.
		if( eventBuff.m_iGuildLevel == 0 )
		{
			return;
		}

		Dictionary< int , fcDataInfoEventBuff > group = GetGuildBuffLevelGroup( eventBuff.m_iGuildLevel ); 
		if( group == null )
		{
			group = new Dictionary< int, fcDataInfoEventBuff>();
			group.Add( eventBuff.m_iKey , eventBuff );
			m_DataGuildBuffInfo.Add( eventBuff.m_iGuildLevel , group );
		}
		else
		{
			// In an existing group the first buff with a key wins; later duplicates are dropped.
			if( !group.ContainsKey( eventBuff.m_iKey ) )
			{
				group.Add( eventBuff.m_iKey , eventBuff );
			}
		}
		
	}

	//길드 버프 단계별 그룹 가져오기.
	public Dictionary<int,fcDataInfoEventBuff> GetGuildBuffLevelGroup( int iLevel )
	{
		Dictionary<int,fcDataInfoEventBuff> infoGroup = null;
		if( !m_DataGuildBuffInfo.TryGetValue( iLevel , out infoGroup ) )
		{
			return null;
		}

		return infoGroup;
	}

	//각성 추가
	public void AddAwakening( fcDataInfoAwakening awakening )
	{
		Dictionary< int , fcDataInfoAwakening > group = GetAwakeningGroup( awakening.m_iGroupKey ); 
		if( group == null )
		{
			group = new Dictionary< int, fcDataInfoAwakening>();
			group.Add( awakening.m_iKey , awakening );
			m_DataAwakening.Add( awakening.m_iGroupKey , group );
		}
		else
		{
			// In an existing group the first awakening with a key wins; later duplicates are
			// dropped.
			if( !group.ContainsKey( awakening.m_iKey ) )
			{
				group.Add( awakening.m_iKey , awakening );
			}
		}
	}
	//각성 그룹 정보 가져오기
	public Dictionary<int,fcDataInfoAwakening> GetAwakeningGroup( int iGroup )
	{
		Dictionary<int,fcDataInfoAwakening> infoGroup = null;
		if( !m_DataAwakening.TryGetValue( iGroup , out infoGroup ) )
		{
			return null;
		}

		return infoGroup;
	}
	
	public void SetItemDisarmGold( fcDataInfoOtherType otherType )
	{
		int type = otherType.m_Param1 - 1;
		if( type < 0 || type >= (int)fcE_GRADE_TYPE.Count ) return;

		// Unlike the grade, the item sub type is taken as 0-based without a shift.
		int subType = otherType.m_Param3;
		if( subType < 0 || subType >= 3 ) return;
		
		_DataItemDisarmGold[ type ][ subType ] = otherType.m_Param2;
	}

	public int GetItemDisarmGold( fcE_GRADE_TYPE eGradeType, fcE_ITEM_TYPE eItemType )
	{
		if( (int)eGradeType < 0 || (int)eGradeType >= (int)fcE_GRADE_TYPE.Count ) return 0;
		if( (int)eItemType < 0 || (int)eItemType >= 3 ) return 0;

		return _DataItemDisarmGold[ (int)eGradeType ][ (int)eItemType ];
	}

	public void SetItemDisarmCount( fcDataInfoOtherType otherType )
	{
		int type = otherType.m_Param1 - 1;
		if( type < 0 || type >= (int)fcE_GRADE_TYPE.Count ) return;

		int subType = otherType.m_Param3;
		if( subType < 0 || subType >= 3 ) return;
		
		_DataItemDisarmCount[ type ][ subType ] = otherType.m_Param2;
	}

	public int GetItemDisarmCount( fcE_GRADE_TYPE eGradeType, fcE_ITEM_TYPE eItemType )
	{
		if( (int)eGradeType < 0 || (int)eGradeType >= (int)fcE_GRADE_TYPE.Count ) return 0;
		if( (int)eItemType < 0 || (int)eItemType >= 3 ) return 0;

		return _DataItemDisarmCount[ (int)eGradeType ][ (int)eItemType ];
	}

	public void SetDarkRaidReward( fcDataInfoOtherType otherType )
	{
		// Param1 is a 1-based rank slot, 1..4. The getter, by contrast, takes a 0-based index.
		if( otherType.m_Param1 <= 0 || otherType.m_Param1 > _DataDarkRaidRewardRank.Length ) return;

		_DataDarkRaidRewardRank[ otherType.m_Param1 - 1 ] = otherType.m_Param2;
		_DataDarkRaidRewardCoinCount[ otherType.m_Param1 - 1 ] = otherType.m_Param3;
	}

	public void SetDarkCoinBuyCaratCost( fcDataInfoOtherType otherType )
	{
		if( otherType.m_Param1 <= 0 ) return;
		// Dictionary.Add throws if the same count is loaded twice.
		_DataDarkCoinBuyCaratCost.Add( otherType.m_Param1, otherType.m_Param2 );
	}
	public void SetLegendRandomHeroBuyCost( fcDataInfoOtherType otherType )
	{
		if( otherType.m_Param1 <= 0 ) return;
		// Dictionary.Add throws if the same count is loaded twice.
		_DataLegendRandomHeroBuyCost.Add( otherType.m_Param1, otherType.m_Param2 );
	}

	public bool GetDarkRaidReward( int grade, ref int rank, ref int coinCount )
	{
		if( grade < 0 || grade >= _DataDarkRaidRewardRank.Length ) return false;

		rank = _DataDarkRaidRewardRank[ grade ];
		coinCount = _DataDarkRaidRewardCoinCount[ grade ];

		return true;
	}
	
	public bool GetDarkCoinBuyCaratCost( int iCount, ref int cost )
	{
		if(iCount <= 0) return false;

		int iCost;

		if( !_DataDarkCoinBuyCaratCost.TryGetValue( iCount, out iCost ) ) return false;
		cost = iCost;
		return true;
	}
	//레전드 랜덤 뽑기 비용
	public bool GetLegendRandomHeroBuyCost( int iCount , ref int cost )
	{
		if(iCount <= 0) return false;

		int iCost;		
		if( !_DataLegendRandomHeroBuyCost.TryGetValue( iCount, out iCost ) ) return false;
		cost = iCost;
		return true;
	}

	//재료 구매 비용 추가
	public void AddMaterialBuyCostData( fcDataInfoOtherType data )
	{
		//잘못된 번호이면 추가하지 않음.
		if( data.m_Param1 <= 0 || data.m_Param2 <= 0 )
		{
			return;
		}

		List< fcDataInfoOtherType >  dataList = GetMaterialBuyCostDataList( data.m_Param1 );
		if( dataList == null )
		{
			dataList = new List< fcDataInfoOtherType>();
			_DataMaterialBuyCost.Add( data.m_Param1,dataList );
		}

		dataList.Add( data );
	}
	//재료 번호에 대한 리스트 가져오기.
	public List< fcDataInfoOtherType > GetMaterialBuyCostDataList( int materialNo )
	{
		List< fcDataInfoOtherType > otherDataList = null;
		if( !_DataMaterialBuyCost.TryGetValue( materialNo , out otherDataList ) )
		{
			return null;
		}

		return otherDataList;
	}

	//재료 구매 비용 가져오기
	public int GetMaterialBuyCost( int materialNo , int buyCount )
	{
		List< fcDataInfoOtherType > dataList = GetMaterialBuyCostDataList( materialNo );
		if( dataList != null )
		{
			// Matches the exact buy count only; there is no interpolation between counts. A count
			// with no row costs 0.
			fcDataInfoOtherType data = dataList.Find( data2 => data2.m_Param2 == buyCount );
			if( data != null )
			{
				return data.m_Param3;
			}
		}
		return 0;
	}

	//어둠의 던전 PVP 적 HP
	public void AddDarkDungeonPVPEnemyHp( fcDataInfoOtherType otherType )
	{
		// Remove then Add makes the last loaded row win.
		if( _DataDarkDungeonPVPEnemyHp.ContainsKey( otherType.m_Param1 ) )
		{
			_DataDarkDungeonPVPEnemyHp.Remove( otherType.m_Param1 );
		}
		_DataDarkDungeonPVPEnemyHp.Add( otherType.m_Param1, otherType );
	}
	public float GetDarkDungeonPVPEnemyHpRate( int stepNum )
	{
		fcDataInfoOtherType data;

		if( _DataDarkDungeonPVPEnemyHp.TryGetValue( stepNum, out data) )
		{
			return data.m_Param4;
		}
		// A missing step falls back to a 1.0 multiplier.
		return 1.0f;
	}

	//설원의 여왕 아이템 드랍 
	public void AddIceQueenDropItemCount( fcDataInfoOtherType otherType )
	{
		if( _DataIceQueenDropItemCount.ContainsKey( otherType.m_Param1 ) )
		{
			_DataIceQueenDropItemCount.Remove( otherType.m_Param1 );
		}
		_DataIceQueenDropItemCount.Add( otherType.m_Param1, otherType );
	}

	//박물관 영웅 구매
	public void AddCollectionBuyHeroPrice( fcDataInfoOtherType otherType )
	{
		if( _DataCollectionBuyHeroPrice.ContainsKey( otherType.m_Param1 ) )
		{
			_DataCollectionBuyHeroPrice.Remove( otherType.m_Param1 );
		}
		_DataCollectionBuyHeroPrice.Add( otherType.m_Param1, otherType );
	}

	//박물관 영웅 구매
	public fcDataInfoOtherType GetCollectionBuyHeroPrice ( fcE_GRADE_TYPE grade )
	{
		fcDataInfoOtherType price;
		// Table keys are 1-based grades, hence the +1.
		if( _DataCollectionBuyHeroPrice.TryGetValue( (int)grade + 1, out price) )
			return price;
		return null;
	}

}
