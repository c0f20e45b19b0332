/*
 * Holds one hero's stored record, its computed stats, its battle state and, once spawned, its
 * Unity object. InitState rebuilds everything in order: base stats from character data, level and
 * upgrade, then the summed item stats, then ComputeTotalStates. That method adds awakening and
 * buff bonuses, applies mode scaling chosen by flags the SetNeed… methods raise, and HP is
 * refilled to the new total. CreateGameObject instantiates the prefab and snapshots each
 * material's shader and alpha so SetAplha can restore them; OnDead and FadeAlpha later fade and
 * destroy that object. Static comparers order hero lists for several deck screens, and the dark
 * dungeon methods show cost prompts whose confirm handlers send revive or recover requests keyed
 * by the hero's uid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcCharacterObject
{
	public const float MAX_ATTACK_SPEED_TIME = 100f;
	public const int MAX_SKILL_COUNT = 3;
	
	/// <summary>
	/// The persistent hero record behind most properties. SetCharacterObjectData copies into it
	/// through SetData rather than swapping the reference, so the instance created here lives as
	/// long as this object.
	/// </summary>
	protected fcCharacterObjectData _Data = new fcCharacterObjectData();	
	/// <summary>
	/// Current HP. InitState refills it to the total HP stat, PlusHp moves it, OnDead zeroes it,
	/// and p_bLive is simply this value being above 0.
	/// </summary>
	protected int _iHP;		// Condition
	/// <summary>
	/// Replaced by SetLevelAndExp with the data manager's value for the level it was given.
	/// </summary>
	protected int _iMaxExp = 100;
	
	/// <summary>
	/// These flags are raised by the SetNeed… methods below and cleared together only by
	/// ResetAdditionalBuffStat. ComputeTotalStates tests the three HP flags as an if/else chain, so
	/// when several are set only the first one scales HP.
	/// </summary>
	private bool m_bNeedAdjustHpForVsPcDeck = false;	// VS PC와의 밸런스 문제로 체력을 조정해야 하는지 여부
	private bool m_bNeedAdjustHpForDarkDungeonDeck = false;	// 던전파티 의뢰인 덱에서 파티 구성용일때는 체력을 조정하면 안됨
	private bool m_bNeedAdjustHpForDarkDungeonEnemyDeck = false;	// 던전 PVP 상대 유저와의 밸런스 문제로 체력을 조정해야 하는지 여부
	private bool m_bNeedComputeGuildBossRaidBuffStat = false;	// 길드보스게파티일때는 능력치 계산을 해줘야함
	/// <summary>
	/// Raised by ComputeDarkDungeonStatRate; when set, ComputeTotalStates multiplies stats by
	/// m_DarkDungeonStatRateArray.
	/// </summary>
	public bool m_bNeedComputeDarkDungeonStat = false;
	
	/// <summary>
	/// Static, so every character shares one lookup; the first constructor to run fills it and
	/// later ones see it non-null.
	/// </summary>
	private static Shader _ShadowShader = null;

	/// <summary>
	/// Snapshot of one material's shader and colour alpha taken at spawn, so SetAplha(false, …) can
	/// put the material back exactly as it was.
	/// </summary>
	private class fcShaderOriginInfo
	{
		public Material m_mat;
		public Shader m_shader;
		public float m_fAlpha = 1;
		
		public fcShaderOriginInfo(Material mat, Shader shader, float fAlpha)
		{
			m_mat = mat;
			m_shader = shader;
			m_fAlpha = fAlpha;
		}
	}

	// Result Value *****************
	public fcCharacterStates m_ItemStates = new fcCharacterStates();	// Item에 의한 항목	[PostBattle시 가져오기 위해]
	/// <summary>
	/// Built by InitState from character data, level and upgrade level. The percentage buffs in
	/// ComputeTotalStates and ComputeAwakeningStat are always taken from these values, not from the
	/// totals.
	/// </summary>
	public fcCharacterStates m_BaseStates = new fcCharacterStates();
	/// <summary>
	/// Rebuilt from scratch on every ComputeTotalStates; every stat property below reads from this.
	/// </summary>
	public fcCharacterStates m_TotalStates = new fcCharacterStates();
	/// <summary>
	/// Accumulated by ComputeAwakeningStat and not reset by InitState; only ResetAdditionalBuffStat
	/// clears it.
	/// </summary>
	public fcCharacterStates m_AwakenigStates = new fcCharacterStates();
	
	// Battle Status *****************
	public fcBattleStatus m_BattleStatus = new fcBattleStatus();		// 지속성 스테이터스
	/// <summary>
	/// HP, attack and defense here are per-mille of the base stat, while the other stats are added
	/// flat. For example, base attack 500 with 200 here adds 500 × 200 × 0.001 = 100 attack.
	/// </summary>
	public fcCharacterStates m_AddBuffStatus = new fcCharacterStates();
	
	/// <summary>
	/// Filled by CreateGameObject and read by SetAplha; it is empty until the object is spawned.
	/// </summary>
	private List<fcShaderOriginInfo> _listShaderOrg = new List<fcShaderOriginInfo>();
	
	private fcAbnormalList _AbnormalList = new fcAbnormalList();
	/// <summary>
	/// Stays -1 until a team assigns a slot; with -1 the low nibble of p_iBattleUid is 0.
	/// </summary>
	private int _iTeamIndex = -1;
	
	// Object ***************	
	public GameObject			m_GameObject = null;
	public fcAnimationController m_AnimationController;
	private CapsuleCollider 	_Collider;
	
	/// <summary>
	/// Offset from the object's origin to its top, set at spawn to the object's up axis times the
	/// collider height.
	/// </summary>
	private Vector3				_vecHeightPos = new Vector3();
	private Vector3 _vSpwanPosition = Vector3.zero;
	private Quaternion _qSpwanRotation = Quaternion.identity;
	
	private int _iTeamID = 0;
	
	/// <summary>
	/// Makes ProcessTimeAttackDead act once. InitState and Revival leave it set.
	/// </summary>
	private bool _bTimeAttakDead = false;
	/// <summary>
	/// Protected so derived classes can set it; p_IsImmunity ORs it with the Immunity status count.
	/// </summary>
	protected bool _bBuffImmunity = false;
	
	public bool m_bNewHero = false;
	public int	m_iDecType = 0;
	public bool m_bNewHeroAchievement = false;
	
	public int m_iDpDamageCount = 0;
	
	/// <summary>
	/// One slot per fcE_ITEM_TYPE; a null slot means nothing equipped and is skipped in stat and
	/// arena point sums.
	/// </summary>
	public fcDataInfoItem[] m_Item = new fcDataInfoItem[(int)fcE_ITEM_TYPE.Max];
	public int m_iMaxTranscendence = 0;
	
	/// <summary>
	/// One multiplier per fcE_DARK_DUNGEON_BUFF_TYPE index. A value of exactly 1 means no change
	/// and is skipped by ComputeTotalStates.
	/// </summary>
	public double[] m_DarkDungeonStatRateArray = new double[4] {1f, 1f, 1f, 1f};
	
	
	/// <summary>
	/// Copies the given record into _Data and runs InitState, so the object leaves here with full
	/// HP and computed stats.
	/// </summary>
	public fcCharacterObject(fcCharacterObjectData objectData)
	{
		SetCharacterObjectData(objectData);
		
		if(_ShadowShader == null)
			_ShadowShader = Shader.Find ("Transparent/Diffuse");
	}
	/// <summary>
	/// Character data is assigned first because the p_iTranscendence setter reads the grade from
	/// it. Upgrade and transcendence are set before SetLevelAndExp because the max-level clamp
	/// depends on transcendence. iUpgradeLevel is stored raw, so it must already be in the packed
	/// level × 100 + points form.
	/// </summary>
	public fcCharacterObject(fcDataInfoCharacter dataCharacter, ulong iUid, int iLevel, fcE_HERO_STATE eHeroState, int iUpgradeLevel, int iTranscendence)
	{
		_Data.m_CharacterData = dataCharacter;
		_Data.m_iUid = iUid;
		_Data.m_eHeroState = eHeroState;
		
		p_iUpgradeLevel = iUpgradeLevel;
		p_iTranscendence = iTranscendence;
		SetLevelAndExp(iLevel, 0);
		InitState(false, false);
		
		if(_ShadowShader == null)
			_ShadowShader = Shader.Find ("Transparent/Diffuse");
	}
	
	public string		p_StrIconTexture	{ get { return _Data.m_CharacterData.m_strIconName; } }
	public int			p_iCharacterKey		{ get {	return _Data.m_CharacterData.m_iKey; } }
	/// <summary>
	/// Appends " +N" when the upgrade level is above 0 (see NameModifier).
	/// </summary>
	public string		p_strCharacterName	{ get { return _Data.m_CharacterData.m_strName + NameModifier(); } }
	public string		p_strCharacterName_LvUpgrade	{ get { return "Lv."+ p_iLevel + " " + _Data.m_CharacterData.m_strName + NameModifier(); } }
	/// <summary>
	/// The trailing "[-]" closes the colour markup opened by the GetColorForString prefix.
	/// </summary>
	public string		p_strCharacterName_LvUpgradeGradeColor	{ get { return fcGAME_TYPE.GetColorForString(p_eGrade) + "Lv."+ p_iLevel + " " + _Data.m_CharacterData.m_strName + NameModifier() + "[-]"; } }
	public string		p_strCharacterName_GradeEmoticonColor	
	{ 
		get	{
			return fcGAME_TYPE.GetGradeName(p_eGrade)  + fcGAME_TYPE.GetColorForString(p_eGrade) + _Data.m_CharacterData.m_strName + "[-]"; 
		} 
	}
	
	public ulong				p_iUid				{ get { return _Data.m_iUid; } }
	public int					p_iTeamID			{ get { return _iTeamID; } set { _iTeamID = value; }}
	/// <summary>
	/// Packs the team ID above the low four bits and the team index plus one into them. Team 2 at
	/// index 1 gives (2 &lt;&lt; 4) | 2 = 34. An index of 15 or more would spill into the team
	/// bits.
	/// </summary>
	public int					p_iBattleUid		{ get { return (_iTeamID << 4) | (_iTeamIndex + 1); } }
	public string		p_strCutSceneName	{ get { return _Data.m_CharacterData.m_strCutSceneName; } }	
	public float			p_fScale			{ get { return _Data.m_CharacterData.m_fScale; } }	
	public int			p_iLevel			{ get {	return _Data.m_iLevel; } }	
	/// <summary>
	/// Transcendence raises the level cap. With a per-step bonus of 5 and transcendence 2, the cap
	/// is 30 + 2 × 5 = 40.
	/// </summary>
	public int			p_iMaxLevel			{ get {	return 30 +  p_iTranscendence * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTranscendPlusMaxLevel; } }	
	public string		p_strResName		{ get {	return _Data.m_CharacterData.m_strResName; } }	
	public string		p_strXmlDataName	{ get {	return _Data.m_CharacterData.m_strXmlDataName; } }	
	public float	p_fAttackPlayTime	{ get {	return _Data.m_CharacterData.m_fAttackPlayTime; } }	
	public fcCharacterObjectData	p_CharacterData		{ get { return _Data;}					}
	public List<fcDataInfoSkill> p_SkillList { get { return _Data.m_CharacterData.m_DataSkillList; } }	
	public fcE_CLASS_TYPE p_eClassType { get { return _Data.m_CharacterData.m_eClassType; } }	
	public fcAbnormalList		p_AbnormalList		{ get { return _AbnormalList;}					}	
	
	public int					p_iExp				{ get {	return _Data.m_iExp; } }	
	public int					p_iMaxExp			{ get {	return _iMaxExp; } }
	
	public fcE_HERO_STATE		p_eHeroState		{ get {	return _Data.m_eHeroState; } }
	public fcE_HERO_ALIVE_STATE	p_eAliveState		{ get {	return _Data.m_eAliveState; } }
	public int					m_iReviveTime;
	/// <summary>
	/// Returns the integer m_iReviveTime widened to float.
	/// </summary>
	public float				p_fReviveRemainTime	{ get {	return m_iReviveTime; } }
	
	public bool					p_bLive				{ get {	return _iHP > 0; } }
	public int					p_iHP 				
	{ 
		get { 
						
			// For the Raid boss the displayed HP comes from the battle manager instead of _iHP.
			// The setter still writes only _iHP.
			if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Raid && fcBattleManager.Instance.p_iRaidBossBattleID == p_iBattleUid)//보스이면 Rate로 뿌려준다.
			{
				return fcBattleManager.Instance.p_iRaidBossCurrentHP;
			}
				
			
			return _iHP;
		}
		set { _iHP = value; }
	}
	public int					p_iMaxHP			 
	{ 
		get 
		{
			// Boss overrides apply only while the BATTLE_VS scene is loaded. Elsewhere, and for
			// non-boss characters, max HP is the total HP stat.
			if(Application.loadedLevel == (int)fcE_GAME_LEVEL.BATTLE_VS)
			{
				if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Raid && fcBattleManager.Instance.p_iRaidBossBattleID == p_iBattleUid)//보스이면 Rate로 뿌려준다.
				{
					// The Raid boss reports a fixed 100 as its maximum, matching the boss value
					// p_iHP returns in Raid mode.
					return 100;
				}
				else if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.DarkRaid && fcBattleManager.Instance.m_iDarkRaidBattleID == p_iBattleUid)//보스이면 Rate로 뿌려준다.
				{
					// The ulong boss maximum is cast down to int here.
					return (int)fcBattleManager.Instance.m_ulDarkRaidBossMaxHP;
				}
				else if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid && fcBattleManager.Instance.m_GuildRaidBossBattleID == p_iBattleUid)//보스이면 Rate로 뿌려준다.
				{
					return fcBattleManager.Instance.m_GuildRaidBossMaxHP;
				}
			}
			return m_TotalStates.m_StatList[(int)fcE_STAT_TYPE.HP];
		} 
	}
	
	/// <summary>
	/// Integer percent that truncates: HP 749 of max 1000 gives 74. A max HP of 0 throws
	/// DivideByZeroException.
	/// </summary>
	public int					p_iHPRate					{ get {	return p_iHP * 100 / p_iMaxHP; } }
	public int					p_iAttack			{ get {	return m_TotalStates.m_StatList[(int)fcE_STAT_TYPE.Attack]; } }
	public int					p_iDefense			{ get {	return m_TotalStates.m_StatList[(int)fcE_STAT_TYPE.Defense]; } }
	public int					p_iAttackSpeed		{ get {	return m_TotalStates.m_StatList[(int)fcE_STAT_TYPE.AttackSpeed]; } }
	public int					p_iConcentration	{ get {	return m_TotalStates.m_StatList[(int)fcE_STAT_TYPE.Concentration]; } }
	public int					p_iEvade				{ get {	return m_TotalStates.m_StatList[(int)fcE_STAT_TYPE.Evade]; } }		
	public int					p_iCounterAttack		{ get {	return m_TotalStates.m_StatList[(int)fcE_STAT_TYPE.CounterAttack]; } }
	public int					p_iCritical			{ get { return m_TotalStates.m_StatList[(int)fcE_STAT_TYPE.Critical]; } }
	
	/// <summary>
	/// Each battle status is a counter; any value above 0 means the state is active.
	/// </summary>
	public bool p_IsInvincible		{ get { return m_BattleStatus.m_iStatus[(int)fcE_BATTLE_STATUS_TYPE.Invincible] > 0;  } }
	/// <summary>
	/// Either a Provoke or a Target status makes the character count as provoking.
	/// </summary>
	public bool p_IsProvoke		{ get { return m_BattleStatus.m_iStatus[(int)fcE_BATTLE_STATUS_TYPE.Provoke] > 0 || m_BattleStatus.m_iStatus[(int)fcE_BATTLE_STATUS_TYPE.Target] > 0;  } }
	
	// 추가 상태들..	=========================
	public bool p_IsStun			{ get { return m_BattleStatus.m_iStatus[(int)fcE_BATTLE_STATUS_TYPE.Stun] > 0;  } }
	public bool p_IsSilence			{ get { return m_BattleStatus.m_iStatus[(int)fcE_BATTLE_STATUS_TYPE.Silence] > 0;  } }
	public bool p_IsFear			{ get { return m_BattleStatus.m_iStatus[(int)fcE_BATTLE_STATUS_TYPE.Fear] > 0;  } }
	public bool p_IsImmunity		{ get { return m_BattleStatus.m_iStatus[(int)fcE_BATTLE_STATUS_TYPE.Immunity] > 0 || _bBuffImmunity;  } }
	public bool p_IsChaos			{ get { return m_BattleStatus.m_iStatus[(int)fcE_BATTLE_STATUS_TYPE.Chaos] > 0;  } }
	public bool p_IsHide			{ get { return m_BattleStatus.m_iStatus[(int)fcE_BATTLE_STATUS_TYPE.Hide] > 0;  } }
	public bool p_IsIce				{ get { return m_BattleStatus.m_iStatus[(int)fcE_BATTLE_STATUS_TYPE.Ice] > 0;  } }	
	
	public float				p_fHeightSize		{ get {	return _Collider.height; } }
	public float				p_fRadiusSize		{ get {	return _Collider.radius; } }
	
	/// <summary>
	/// Fetches the collider on every call and uses its world bounds, so the value follows animation
	/// and scaling.
	/// </summary>
	public Vector3 		p_ObjectCenter	{ get { return m_GameObject.GetComponent<Collider>().bounds.center; } }
	
	public Vector3 		p_vecHeightPos	{ get {	return m_GameObject.transform.position + _vecHeightPos;} }
	public Vector3 		p_Position		{ get { return m_GameObject.transform.position; } }
	public Quaternion 		p_Rotation		{ get { return m_GameObject.transform.rotation; } }
	
	public bool p_bPlayerTeam
	{
		// Compares this character's team ID with the local player's team.
		get { return (p_iTeamID == fcSingleton<fcPlayerInfo>.Instance.m_iTeamID) ? true : false; }
	}
	
	public int p_iTeamIndex	// 자신의 팀에서 몇번째(0, 1, 2) 인지
	{
		get { return _iTeamIndex; }
		set { _iTeamIndex = value; }
	}
	
	public Vector3 p_vSpwanPosition	{ get { return _vSpwanPosition; } }
	public Quaternion p_qSpwanRotation	{ get { return _qSpwanRotation; } }
	
	public DateTime p_dtDarkRaidResurrectionTime { get { return _Data.m_dtDarkRaidResurrectionTime; } set { _Data.m_dtDarkRaidResurrectionTime = value; } }
	/// <summary>
	/// True while the resurrection time is still in the future and the attend count has reached the
	/// configured battle count.
	/// </summary>
	public bool p_bNeedDarkRaidRest { get { return DateTime.Now < _Data.m_dtDarkRaidResurrectionTime && fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkRaidBattleCount <= _Data.m_iDarkRaidAttendCount; } }
	/// <summary>
	/// Once the resurrection time has passed, reads as 0 even though the stored count is unchanged;
	/// the setter always writes the stored count.
	/// </summary>
	public int p_DarkRaidAttendCount { get { return (DateTime.Now < _Data.m_dtDarkRaidResurrectionTime) ? _Data.m_iDarkRaidAttendCount : 0; } set { _Data.m_iDarkRaidAttendCount = value; } }
	
	// Upgrade *************
	public int p_iUpgradeLevel					
	{ 
		// The stored value packs level × 100 + points. A stored 305 reads as upgrade level 3 here
		// and as 5 points in p_iUpgradePoint.
		get { return _Data.m_iUpgradeLevel / 100; }
		set { _Data.m_iUpgradeLevel = value; } 
	}
	
	public int			p_iUpgradePoint		{ get {	return (_Data.m_iUpgradeLevel % 100); } }	
				
	
	public int p_iTranscendence				
	{ 
		get { return _Data.m_iTranscendence; }
		set 
		{ 
			// Must run after m_CharacterData is set, because recomputing the max transcendence
			// reads p_eGrade.
			_Data.m_iTranscendence = value;
			
			m_iMaxTranscendence = fcSingleton<fcDataManager>.Instance.m_OtherData.GetMaxTranscendence(p_eGrade);
		} 
	}	
	public int p_iMaxTranscendence				
	{ 
		get { return m_iMaxTranscendence; }
	}
	
	// 카운터 공격
	public bool p_bRunCounterAttack
	{
		get
		{
			// 스턴, 빙결, 공포, Chaos 상태에서는 카운터 공격 발동 못함
			if(p_bLive == true && p_IsStun == false && p_IsIce == false && p_IsFear == false && p_IsChaos == false && UnityEngine.Random.Range(0, 100) < p_iCounterAttack)
				return true;
			
			return false;
		}
	}
	
	// 회피
	public bool p_IsEvade				{ get {	return	UnityEngine.Random.Range(0, 100) < p_iEvade; } }	
	
	// Hero척도
	public fcE_GRADE_TYPE p_eGrade { get { return _Data.m_CharacterData.m_eGradeType; } }	// 등급		
	
	/// <summary>
	/// Inverse of the upper part of p_iBattleUid: 34 &gt;&gt; 4 gives team 2.
	/// </summary>
	public static int ChangeTeamID(int iBattleUid)
	{
		return iBattleUid >> 4;
	}
	
	/// <summary>
	/// Strips the team bits and undoes the +1. For 34 that is 34 - (2 &lt;&lt; 4) - 1 = index 1.
	/// </summary>
	public static int ChangeTeamIndex(int iBattleUid)
	{
		int iTeamID = ChangeTeamID(iBattleUid);
		return iBattleUid - (iTeamID << 4) - 1;
	}
	
	

	//---------------------------------
	public void SetCharacterObjectData(fcCharacterObjectData objectData)
	{
		// SetData runs first so grade and character data are in place. Transcendence is set before
		// the level so the max-level clamp uses the new cap.
		_Data.SetData(objectData);	
		p_iTranscendence = objectData.m_iTranscendence;
		p_iUpgradeLevel = objectData.m_iUpgradeLevel;
		SetLevelAndExp(objectData.m_iLevel, objectData.m_iExp);
		
		InitState(false, false);
	}
	
	//---------------------------------
	public virtual void InitState(bool bLevelUP = false, bool bPVPReset = false, bool bPowerUp = false, bool bImmunity = false)
	{
		// A level-up recompute keeps active abnormal effects and battle statuses. Every other call
		// clears them.
		if(bLevelUP == false)
		{
			_AbnormalList.Clear(true);
			m_BattleStatus.Reset ();
		}
		
		// Update Basic Stats
		m_BaseStates.SetStates(_Data.m_CharacterData, _Data.m_iLevel, p_iUpgradeLevel);
		
		ComputeItemStates();
		ComputeTotalStates(bPVPReset);
		
		// Refills HP to the new total, so any recompute through InitState also heals the
		// character.
		_iHP = m_TotalStates.p_iHP;
	}
	public void ComputeItemStates()
	{	
		// Item Stat	
		m_ItemStates.Reset();
		// Sums every equipped slot; empty slots add nothing.
		for(int i = 0 ; i != (int)fcE_ITEM_TYPE.Max ; ++i)
		{
			if(m_Item[i] == null)
				continue;
			
			m_ItemStates.AddItemStates(m_Item[i]);
		}		
	}
	/// <summary>
	/// Rebuilds totals as base + items + awakening, then the buff bonuses. After that it applies
	/// mode adjustments in a fixed order: HP deck scaling, the guild raid attack multiplier, then
	/// the dark dungeon multipliers. Later multipliers act on values already scaled by earlier
	/// ones. It does not touch _iHP.
	/// </summary>
	public virtual void ComputeTotalStates(bool bPVPReset = false)
	{
		// Total Stat
		m_TotalStates.Reset();
		m_TotalStates.AddStates(m_BaseStates);
		m_TotalStates.AddStates(m_ItemStates);
		m_TotalStates.AddStates(m_AwakenigStates);
		// Per-mille of base: base HP 2000 with a buff of 150 adds (int)(2000 × 150 × 0.001) = 300.
		m_TotalStates.p_iHP 			+= (int)((float)m_BaseStates.p_iHP 			* (float)m_AddBuffStatus.p_iHP * 0.001f);
		m_TotalStates.p_iAttack 		+= (int)((float)m_BaseStates.p_iAttack 		* (float)m_AddBuffStatus.p_iAttack * 0.001f);
		m_TotalStates.p_iDefense 		+= (int)((float)m_BaseStates.p_iDefense 	* (float)m_AddBuffStatus.p_iDefense * 0.001f);
		
		m_TotalStates.p_iAttackSpeed 	+= m_AddBuffStatus.p_iAttackSpeed;
		m_TotalStates.p_iEvade 			+= m_AddBuffStatus.p_iEvade;
		m_TotalStates.p_iCounterAttack	+= m_AddBuffStatus.p_iCounterAttack;
		m_TotalStates.p_iCritical 		+= m_AddBuffStatus.p_iCritical;
		m_TotalStates.p_iConcentration 	+= m_AddBuffStatus.p_iConcentration;
		
		
		// With bPVPReset true the PVP HP rate is skipped, and because of the else-if the other two
		// HP flags are not tried either.
		if(m_bNeedAdjustHpForVsPcDeck == true)	// PVP 체력비율 밸런스 조정
		{
			if(bPVPReset == false)
			{
				m_TotalStates.p_iHP = (int)(m_TotalStates.p_iHP * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fPVPHpRate);
			}
		}
		else if(m_bNeedAdjustHpForDarkDungeonDeck == true)
		{
			m_TotalStates.p_iHP = (int)(m_TotalStates.p_iHP * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fDarkDungeonHPRate);
		}
		else if(m_bNeedAdjustHpForDarkDungeonEnemyDeck == true)
			m_TotalStates.p_iHP = (int)(m_TotalStates.p_iHP * fcSingleton<fcDataManager>.Instance.m_OtherData.GetDarkDungeonPVPEnemyHpRate(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDarkDungeon+1));
		
		// The loop reads only step index 0, handled as the attack buff, and a step of 0 applies
		// nothing. With step 3 and a plus value of 5 the rate is (100 + 15) × 0.01 = 1.15, so
		// attack 1000 becomes 1150.
		if(m_bNeedComputeGuildBossRaidBuffStat == true)
		{
			fcGuildRaidBuffInfo stRaidBuffInfo = fcSingleton<fcGuildManager>.Instance.GetGuildRaidBuffInfo(fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet);
			
			if(stRaidBuffInfo != null)
			{
				for(int i = 0; i < 1; ++i)
				{
					if(stRaidBuffInfo._uGuildRaidBuffSteps[i] == 0)
					{
						continue;
					}
					
					fcE_GuildRaidBuffType raidBuffType = (fcE_GuildRaidBuffType)i;
					
					switch(raidBuffType)
					{
						case fcE_GuildRaidBuffType.GRBT_ATTACK:
							{	
								double fRate = (100 + (float)stRaidBuffInfo._uGuildRaidBuffSteps[i] * (float)fcSingleton<fcDataManager>.Instance.m_OtherData.m_fGuildRaidBuffDamagePlusValue) * 0.01f;
							
								m_TotalStates.p_iAttack = (int)(m_TotalStates.p_iAttack * fRate);
							}
							break;
					}
				}
			}
		}
		
		// Applied after the guild raid buff. Each of the four rates multiplies its stat and
		// truncates; a rate of exactly 1 is skipped.
		if(m_bNeedComputeDarkDungeonStat)
		{
			double fRate = 1;
			for(int i = 0; i < 4; ++i)
			{
				fRate = m_DarkDungeonStatRateArray[i];
				if(fRate == 1)
					continue;
				
				switch((fcE_DARK_DUNGEON_BUFF_TYPE)i)
				{
				case fcE_DARK_DUNGEON_BUFF_TYPE.Attack:
					m_TotalStates.p_iAttack = (int)(m_TotalStates.p_iAttack * fRate);
					break;
				case fcE_DARK_DUNGEON_BUFF_TYPE.Defense:
					m_TotalStates.p_iDefense = (int)(m_TotalStates.p_iDefense * fRate);
					break;
				case fcE_DARK_DUNGEON_BUFF_TYPE.HP:
					m_TotalStates.p_iHP = (int)(m_TotalStates.p_iHP * fRate);
					break;
				case fcE_DARK_DUNGEON_BUFF_TYPE.AttackSpeed:
					m_TotalStates.p_iAttackSpeed = (int)(m_TotalStates.p_iAttackSpeed * fRate);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Only Passive skills count. HP, attack and defense gain a percentage of the base stat: rate
	/// 20 on base attack 500 adds 100. The other stats gain the raw rate value. Each call adds
	/// again, and nothing is recomputed here, so totals change only at the next ComputeTotalStates
	/// or InitState.
	/// </summary>
	public virtual void ComputeAwakeningStat(fcDataInfoSkill skill)
	{
		if(skill == null || skill.m_eSkillType != fcE_SKILL_TYPE.Passive )
			return;
		
		double fRate = skill.m_iVal_Rate * 0.01f;
		switch(skill.m_eAbnormalType)
		{
		case fcE_ABNORMAL_TYPE.HP:
			m_AwakenigStates.m_StatList[(int)fcE_STAT_TYPE.HP] += (int)(m_BaseStates.p_iHP * fRate);
			break;
		case fcE_ABNORMAL_TYPE.Attack:
			m_AwakenigStates.m_StatList[(int)fcE_STAT_TYPE.Attack] += (int)(m_BaseStates.p_iAttack * fRate);
			break;
		case fcE_ABNORMAL_TYPE.Defense:
			m_AwakenigStates.m_StatList[(int)fcE_STAT_TYPE.Defense] += (int)(m_BaseStates.p_iDefense * fRate);
			break;
		case fcE_ABNORMAL_TYPE.AttackSpeed:	
			m_AwakenigStates.m_StatList[(int)fcE_STAT_TYPE.AttackSpeed] += skill.m_iVal_Rate;
			break;
		case fcE_ABNORMAL_TYPE.Concentration:
			m_AwakenigStates.m_StatList[(int)fcE_STAT_TYPE.Concentration] += skill.m_iVal_Rate;
			break;
		case fcE_ABNORMAL_TYPE.CounterAttack:	
			m_AwakenigStates.m_StatList[(int)fcE_STAT_TYPE.CounterAttack] += skill.m_iVal_Rate;
			break;	
		case fcE_ABNORMAL_TYPE.Evade:		
			m_AwakenigStates.m_StatList[(int)fcE_STAT_TYPE.Evade] += skill.m_iVal_Rate;
			break;		
		case fcE_ABNORMAL_TYPE.Critical:	
			m_AwakenigStates.m_StatList[(int)fcE_STAT_TYPE.Critical] += skill.m_iVal_Rate;
			break;
		}	
	}
	
	
	/// <summary>
	/// Setting a flag has no effect until the next ComputeTotalStates.
	/// </summary>
	public void SetNeedAdjustHpForVsPcDeck()
	{
		m_bNeedAdjustHpForVsPcDeck = true;
	}
	public void SetNeedAdjustHpForDarkDungeonDeck()
	{
		m_bNeedAdjustHpForDarkDungeonDeck = true;
	}
	public void SetNeedAdjustHpForDarkDungeonEnemyDeck()
	{
		m_bNeedAdjustHpForDarkDungeonEnemyDeck = true;
	}
	public void SetNeedComputeGuildBossRaidBuffStat()
	{
		m_bNeedComputeGuildBossRaidBuffStat = true;
	}
	
	/// <summary>
	/// Clears buffs, awakening bonuses, all mode flags and dark dungeon rates, then runs InitState
	/// with defaults. That call also clears abnormal effects and battle statuses and refills HP.
	/// </summary>
	public void ResetAdditionalBuffStat()
	{
		m_AddBuffStatus.Reset();
		m_AwakenigStates.Reset();
		m_bNeedAdjustHpForVsPcDeck = false;
		m_bNeedAdjustHpForDarkDungeonDeck = false;
		m_bNeedAdjustHpForDarkDungeonEnemyDeck = false;
		m_bNeedComputeGuildBossRaidBuffStat = false;
		m_bNeedComputeDarkDungeonStat = false;
		for(int i = 0; i < 4; ++i)
			m_DarkDungeonStatRateArray[i] = 1;
		InitState();
	}
	
	/// <summary>
	/// Raises the dark dungeon flag and refills all four rates from the player's buff grades, but
	/// does not recompute totals. A grade of 0 or less leaves the rate at 1. Otherwise a buff value
	/// of 10 gives (100 + 10) × 0.01 = 1.1.
	/// </summary>
	public void ComputeDarkDungeonStatRate()
	{
		m_bNeedComputeDarkDungeonStat = true;
		int BASE_RATE = 100;
		fcE_DARK_DUNGEON_BUFF_TYPE type = fcE_DARK_DUNGEON_BUFF_TYPE.Attack;
		int grade = 0;
		int rate = 0;

		for(int i = 0; i < 4; ++i)
		{
			m_DarkDungeonStatRateArray[i] = 1;
			type = (fcE_DARK_DUNGEON_BUFF_TYPE)i;
			grade = fcSingleton<fcPlayerInfo>.Instance.GetDarkDungeonBuffGrade(type);
			if(grade <= 0 && 100 <= BASE_RATE)
				continue;
			rate = fcSingleton<fcDataManager>.Instance.GetDarkDungeonBuffValue(type, grade);
			m_DarkDungeonStatRateArray[i] = (BASE_RATE + rate) * 0.01;
		}
	}
					
	/// <summary>
	/// Cubes the grade and squares the level and item grades, with each enum shifted by 1. Grade
	/// value 2, upgrade level 1, level 10 and only armour of grade value 1 equipped gives 3³ × 2 +
	/// 3 × 10² + 2² = 54 + 300 + 4 = 358.
	/// </summary>
	public int GetArenaPoint()
	{
		int iLevel = p_iLevel;
		int iUpgradeLevel = p_iUpgradeLevel + 1;
		int iGrade = (int)p_eGrade + 1;
		
		int iItem1Grade = m_Item[(int)fcE_ITEM_TYPE.Armor]==null?0:(int)m_Item[(int)fcE_ITEM_TYPE.Armor].m_eGradeType + 1;
		int iItem2Grade = m_Item[(int)fcE_ITEM_TYPE.Weapon]==null?0:(int)m_Item[(int)fcE_ITEM_TYPE.Weapon].m_eGradeType + 1;
		int iItem3Grade = m_Item[(int)fcE_ITEM_TYPE.Accessory]==null?0:(int)m_Item[(int)fcE_ITEM_TYPE.Accessory].m_eGradeType + 1;
		
		int iTotalPoint = iGrade*iGrade*iGrade*iUpgradeLevel + iGrade*(iLevel*iLevel) + (iItem1Grade*iItem1Grade + iItem2Grade*iItem2Grade+ iItem3Grade*iItem3Grade);
		return iTotalPoint;
	}
	
	//GameObject **********************	
	public void CreateGameObject(Vector3 spwanPosition, Quaternion spwanRotation)
	{
		// A second call only logs and returns; the existing object, position and effects stay as
		// they were.
		if(m_GameObject != null)
		{	
			fcDebug.Log("Already Create GameObject : " + p_strResName);
			return;
		}
		
		GameObject original = fcSingleton<fcResourceManager>.Instance.LoadPrefab(p_strResName);
		if(original == null)
		{
			fcDebug.LogError("Error CreateGameObject load failed : " + p_strResName);
			return;
		}	
	
		m_GameObject = GameObject.Instantiate(original, spwanPosition, spwanRotation) as GameObject;
		if(null == m_GameObject)
		{	
			fcDebug.LogError("Error CreateGameObject Instantiate GameObject failed : " + p_strResName);
			return;
		}
		
		// Restores the prefab's name, since Instantiate appends "(Clone)".
		m_GameObject.name = original.name;
		
		// Multiplies the prefab's own scale by the character data scale.
		m_GameObject.transform.localScale = new Vector3 ( m_GameObject.transform.localScale.x * p_fScale, m_GameObject.transform.localScale.y * p_fScale,  m_GameObject.transform.localScale.z * p_fScale);
		
		// The cast requires the prefab's collider to be a CapsuleCollider; any other collider type
		// throws InvalidCastException.
		_Collider = (CapsuleCollider)m_GameObject.GetComponent<Collider>();
		_vecHeightPos = m_GameObject.transform.up * p_fHeightSize;
		
		// The shadow is created before the renderer scan, and the scan skips it by its "Shadow"
		// name so alpha changes never touch it.
		g_EffectManager.CreateShadow(m_GameObject, _Collider.bounds.size);
		
		// Reuses an animation controller already on the prefab; otherwise it adds one.
		m_AnimationController = m_GameObject.GetComponent<fcAnimationController>();
		if(m_AnimationController == null)
			m_AnimationController = m_GameObject.AddComponent<fcAnimationController>();
		m_AnimationController.LoadData(_Data.m_CharacterData.m_strXmlDataName);
		
		_vSpwanPosition = spwanPosition;
		_qSpwanRotation = spwanRotation;
		
		// Both effects are parented before the renderer scan, so any non-particle renderers they
		// carry are snapshotted too.
		TranscendEffect(true);
		ClassEffect(true);
		
		_listShaderOrg.Clear();
		Renderer[] renderList = m_GameObject.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderList.Length; i++)
		{
			// Reading .material gives each renderer its own material instance, so later shader
			// swaps affect only this character.
			if(renderList[i].material == null)
				continue;
			if(renderList[i].GetType() == typeof(ParticleSystemRenderer))
				continue;
			if(renderList[i].gameObject.name == "Shadow")
				continue;
			
			float fAlpha = 1f;
			// Materials without a _Color property are recorded with alpha 1.
			if(renderList[i].material.HasProperty("_Color"))
			{
				fAlpha = renderList[i].material.color.a;
			}
			_listShaderOrg.Add(new fcShaderOriginInfo(renderList[i].material, renderList[i].material.shader, fAlpha));
		}
	}
	/// <summary>
	/// Nulling the reference makes later calls do nothing and lets the other methods' null checks
	/// treat the character as unspawned. Unity performs the Destroy itself at the end of the frame.
	/// </summary>
	public void DestroyGameObject()
	{
		if(m_GameObject)
		{
			GameObject.Destroy(m_GameObject);
			m_GameObject = null;
		}
	}
	
	//-----------------
	public virtual void Revival()
	{
		// Only a dead character is revived. The default InitState clears statuses and refills HP
		// before the animation plays.
		if(p_bLive == false)
		{
			InitState();
			
			if(m_GameObject != null)
			{
				m_AnimationController.Play("Win", "Idle", 0.3f);
			}
		}
	}
	
		
	/// <summary>
	/// Pass a negative value for damage. HP above the maximum is clamped, but HP at or below 0 is
	/// not. With bDeadProcess false, HP 50 hit by -80 stays at -30 and only the time-attack kill
	/// scoring runs.
	/// </summary>
	public void PlusHp(int iHp, bool bDeadProcess = true)
	{	
		_iHP += iHp;
		if(_iHP > p_iMaxHP)
		{	
			_iHP = p_iMaxHP;
		}
		else if(_iHP <= 0)
		{
			if(bDeadProcess == true)
			{
				OnDead();
			}
			else
			{
				ProcessTimeAttackDead();
			}
		}
	}
	
	/// <summary>
	/// Acts only on the first call. In TimeAttack mode, the death of a character not on the local
	/// player's team adds a kill score equal to its max HP.
	/// </summary>
	public void ProcessTimeAttackDead()
	{
		if(_bTimeAttakDead == false)
		{
			_bTimeAttakDead = true;
				
			if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.TimeAttack)
			{
				if(p_iTeamID != fcSingleton<fcPlayerInfo>.Instance.m_iTeamID)
				{
					fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_SetTimeAttackModeScore(fcE_TIMEATTACK_SCORE_TYPE.Kill, p_iMaxHP));
				}
			}
		}		
	}
		
	/// <summary>
	/// Scores the time-attack kill first, then zeroes HP and clears abnormal effects and statuses
	/// before the death animation plays.
	/// </summary>
	public virtual void OnDead()
	{
		ProcessTimeAttackDead();
		
		_iHP = 0;
		_AbnormalList.Clear(true);
		
		m_BattleStatus.Reset ();

		AnimationState state = null;
		if(m_AnimationController != null)
		{
			state = m_AnimationController.Play("Death", string.Empty, 0.3f);
		}
		
		// Decides whether the body fades. In the single-play tutorial it fades except on PVP maps,
		// and tutorial 2 has its own rule. Otherwise it fades only off PVP and dark dungeon maps.
		// Only characters outside the local player's team fade.
		bool fadeOut = false;
		if(fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
		{
			fadeOut = !fcTutorialBattleManager.Instance.p_IsPvpMap;
			if(fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.p_iTutorialIndex == 2)
			{
				fcTutorial_PrologueBattle prologue = (fcTutorial_PrologueBattle)fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial;
				// In tutorial 2, the enemy whose key matches the fourth character of team 1 during
				// monster phase 1 plays Stun and does not fade; every other death there fades.
				if(fcSingleton<fcPlayerInfo>.Instance.m_iTeamID != p_iTeamID && prologue.p_iMonsterPhase == 1 && 
					p_iCharacterKey == fcTutorialBattleManager.Instance.m_TeamList[1].GetCharacter(3).p_iCharacterKey)
				{
					fadeOut = false;
					m_AnimationController.Play("Stun", string.Empty, 0.3f);	
				}
				else
				{
					fadeOut = true;
				}
			}
		}
		else
		{
			fadeOut = !fcBattleManager.Instance.p_IsPvpMap && !fcBattleManager.Instance.p_IsDarkDungeonMap;
		}
		
		if(fadeOut && fcSingleton<fcPlayerInfo>.Instance.m_iTeamID != p_iTeamID)
		{
			// The fade waits for the death clip's length, or 1 second if no clip state was
			// returned, then takes 2 seconds.
			FadeAlpha(2f, state != null ? state.length : 1f);
		}
		
		fcBattleManagerBase battleManager;
		if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial ()) 
		{
			battleManager = fcTutorialBattleManager.Instance;
		}
		else
		{
			battleManager = fcBattleManager.Instance;
		}
		
		fcE_MISSION_MODE_TYPE eMode = battleManager.p_MissionModeType;
		int key = battleManager.m_GuildRaidBossKey;
		
		// When the guild raid boss dies, its raid UI value is set to 0.
		if(eMode == fcE_MISSION_MODE_TYPE.GuildBossRaid && key == p_iCharacterKey && fcUIManager.m_BattleUI != null)
		{
			fcUIManager.m_BattleUI.p_scRaid.SetData(0);
		}
	}	
	
	/// <summary>
	/// Works in two passes. First it deactivates the objects of all particle renderers. Then it
	/// gives each remaining non-shadow renderer an fcColorControl that fades to alpha 0 and calls
	/// DestroyGameObject after the delay. Every control gets the same callback; the null check in
	/// DestroyGameObject lets it run more than once without effect.
	/// </summary>
	public void FadeAlpha(float fFadeTime, float fDelayTime)
	{
		if(m_GameObject == null)
			return;
		
		Renderer[] renderList = m_GameObject.GetComponentsInChildren<Renderer>();
		
		for (int i = 0; i < renderList.Length; i++)
		{
			if(renderList[i].material == null)
				continue;
			if(renderList[i].GetType() == typeof(ParticleSystemRenderer))
				renderList[i].gameObject.SetActive(false);
		}
		
		for (int i = 0; i < renderList.Length; i++)
		{
			if(renderList[i].material == null)
				continue;
			if(renderList[i].GetType() == typeof(ParticleSystemRenderer))
				continue;
			if(renderList[i].gameObject.name == "Shadow")
				continue;
			
			fcColorControl colorControl = renderList[i].gameObject.AddComponent<fcColorControl>();
			colorControl.m_FadeCommand = true;
			colorControl.SetDelayTime(fDelayTime, DestroyGameObject);
			colorControl.m_FadeTime = fFadeTime;
			colorControl.p_bOnlyThis = true;
			colorControl.m_NextColor = new Color(1, 1, 1, 0);
			// The starting colour comes from _IlluminCol, then _Color, then white for "Flicker"
			// shaders, else gray. It is written into _Color below, and only then is the target
			// alpha set to 0.
			if(renderList[i].material.HasProperty("_IlluminCol"))
			{
				colorControl.m_NextColor = renderList[i].material.GetColor("_IlluminCol");
			}
			else if(renderList[i].material.HasProperty("_Color"))
			{
				colorControl.m_NextColor = renderList[i].material.GetColor("_Color");
			}
			else if(renderList[i].material.shader.name.Contains("Flicker") == true)
			{
				colorControl.m_NextColor = Color.white;
			}
			else
			{
				colorControl.m_NextColor = Color.gray;
			}

			// Materials not already on an "_Alpha" shader are switched to the battle manager's
			// alpha variant so the fade can show.
			if(renderList[i].material.shader.name.Contains("_Alpha") == false)
				renderList[i].material.shader =  fcBattleManager.Instance.GetCharacterAlphaShader(renderList[i].material.shader.name);
			
			renderList[i].material.SetColor("_Color", colorControl.m_NextColor);
			colorControl.m_NextColor.a = 0;
			
		}
	}
	
	/// <summary>
	/// Acts only on materials snapshotted at spawn. With bSet true it switches each to an alpha
	/// shader and applies fAlpha. With bSet false it restores the original shader and alpha,
	/// ignoring the fAlpha passed in.
	/// </summary>
	public void SetAplha(bool bSet, float fAlpha)
	{
		if(m_GameObject == null)
			return;
		
		for (int i = 0; i < _listShaderOrg.Count; i++)
		{
			fcShaderOriginInfo org = _listShaderOrg[i];
			if(bSet)
			{
				if(org.m_mat.shader.name.Contains("_Alpha") == false)
					org.m_mat.shader =  fcBattleManager.Instance.GetCharacterAlphaShader(org.m_mat.shader.name);
			}
			else
			{
				org.m_mat.shader = org.m_shader;
				fAlpha = org.m_fAlpha;
			}
			
			if(org.m_mat.HasProperty("_Color"))
			{
				Color col = org.m_mat.color;
				col.a = fAlpha;
				org.m_mat.SetColor("_Color", col);
			}
		}		
	}
	
	/// <summary>
	/// Toggles every child renderer, including the shadow and particles, without changing any
	/// material.
	/// </summary>
	public void ShowRender(bool bShow)
	{
		if(m_GameObject != null)
		{
			Renderer[] renderList = m_GameObject.GetComponentsInChildren<Renderer>();			
			foreach(Renderer r in renderList)
			{
				r.enabled = bShow;
			}
		}
	}

	//---------------------------
	public virtual void SetLevelAndExp(int iLevel, int iExp)
	{
		// Max EXP is looked up for the level passed in, before any clamp. Only starting-player
		// heroes are clamped. With a cap of 35, level 40 becomes 35 with EXP set to level 40's max
		// EXP.
		_Data.m_iLevel = iLevel;
		_Data.m_iExp = iExp;
		
		_iMaxExp = fcSingleton<fcDataManager>.Instance.GetHeroMaxExp(iLevel);
		
		if(_Data.m_iLevel >= p_iMaxLevel && p_CharacterData.m_CharacterData.m_bStartPlayer)
		{
			_Data.m_iLevel = p_iMaxLevel;
			_Data.m_iExp = _iMaxExp;
		}
	}
	
	/// <summary>
	/// Changes only the stored EXP; the level and max EXP stay as they were.
	/// </summary>
	public void SetExp(int iExp)
	{
		_Data.m_iExp = iExp;
	}
		
	/// <summary>
	/// Returns null when the character is not spawned; otherwise the effect uses the character's
	/// rotation and scale.
	/// </summary>
	public fcEffectObject CreateBattleEffect(fcE_BATTLE_EFFECT effectType, fcE_CHARACTER_EFFECT_POSITION posType = fcE_CHARACTER_EFFECT_POSITION.BasePosition)
	{
		if(m_GameObject == null)
			return null;
		
		Vector3 pos = _GetCharacterEffectPos(posType);
		
		return g_EffectManager.CreateBattleEffect(effectType, pos, p_Rotation, p_fScale);
	}
	
	
	//=============================
	public bool FindAbnormal(int iIndex, fcDataInfoSkill dataSkill)
	{
		if(iIndex >= _AbnormalList.m_AbnormalList.Count)
			return false;
		
		return _AbnormalList.m_AbnormalList[iIndex].m_DataSkill == dataSkill ? true : false;
	}
	
	/// <summary>
	/// Picks the buff or debuff effect name. An empty name creates nothing. A one-shot effect is
	/// created but null is returned; only continuous effects are parented to the character and
	/// returned to the caller.
	/// </summary>
	public fcEffectObject CreateAbnormalEffect(fcE_ABNORMAL_TYPE eAbnType, bool bIsBuff = true)
	{
		if(m_GameObject == null)
			return null;
		
		fcAbnormalInfo info = fcSingleton<fcDataManager>.Instance.m_AbnormalInfoList[(int)eAbnType];
		if(info == null)	return null;
				
		string strEffectName = string.Empty;
		if(bIsBuff == true)
		{
			strEffectName = info.m_strBuffEffect;
		}
		else
		{
			strEffectName = info.m_strDebuffEffect;
		}
		
		if(strEffectName != string.Empty)
		{				
			Vector3 pos = _GetCharacterEffectPos(info.m_eEffectPos);
			
			fcEffectObject effect = g_EffectManager.CreateEffect(strEffectName, pos, p_Rotation, p_fScale);
			if(info.m_bContinueEffect == true)
			{
				effect.transform.parent = m_GameObject.transform;
				return effect;
			}
		}
		
		return null;
	}
	public bool IsContinueAbnormalEffect(fcE_ABNORMAL_TYPE eAbnType)
	{
		fcAbnormalInfo info = fcSingleton<fcDataManager>.Instance.m_AbnormalInfoList[(int)eAbnType];
		if(info == null)	return false;
		
		return info.m_bContinueEffect;
	}
	
	/// <summary>
	/// BasePosition, and any type not listed, uses the object's origin. UpPosition uses the top
	/// offset, Center the collider centre, and ForwardPosition the centre pushed forward by the
	/// collider radius.
	/// </summary>
	private Vector3 _GetCharacterEffectPos(fcE_CHARACTER_EFFECT_POSITION ePosType)
	{
		Vector3 pos = p_Position;
		
		if(ePosType == fcE_CHARACTER_EFFECT_POSITION.UpPosition)
			pos = p_vecHeightPos;
		else if(ePosType == fcE_CHARACTER_EFFECT_POSITION.ForwardPosition)
			pos = p_ObjectCenter + m_GameObject.transform.forward*p_fRadiusSize;
		else if(ePosType == fcE_CHARACTER_EFFECT_POSITION.Center)
			pos = p_ObjectCenter;
		
		return pos;
	}
	
	/// <summary>
	/// A key of 0, or one the data manager cannot find, empties the slot. Stats are recomputed but
	/// current HP is not refilled, so max HP may change while _iHP stays put.
	/// </summary>
	public void SetItem(fcE_ITEM_TYPE ePos, int itemKey)
	{
		fcDataInfoItem pItem = null;
		if(itemKey != 0)
		{
			fcDataInfoItem data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(itemKey, fcE_DATAINFO_TYPE.Item);
			if(data != null)
			{
				pItem = data;
			}
		}
		
		m_Item[(int)ePos] = pItem;
		
		ComputeItemStates();
		ComputeTotalStates(false);
	}	
	
	//----------------------
	public string NameModifier()
	{		
		if(p_iUpgradeLevel > 0)
		{
			return " +" + p_iUpgradeLevel.ToString();
		}
		return string.Empty;
	}
	
	
	// 리더버프
	public string GetLeaderBuffString()
	{
		if(p_CharacterData.m_CharacterData.m_eGradeType == fcE_GRADE_TYPE.Normal)	
		{	
			return fcSingleton<fcGameText>.Instance.GetText("Leader_NoBuff");
		}	
		else
		{
			string strDefault = fcSingleton<fcGameText>.Instance.GetText("Leader_Buff");
			string strResult = string.Empty;
			string strOneResult = string.Empty;
			
			fcCharacterStates charStates = new fcCharacterStates();
			charStates.SetLeaderStat(_Data.m_CharacterData);
			
			if(charStates.p_iAttack > 0 && charStates.p_iDefense > 0)
			{
				strOneResult = fcSingleton<fcGameText>.Instance.GetText("Leader_Attack_Defense");
				// "0.##" prints up to two decimals and drops trailing zeros.
				strOneResult = strOneResult.Replace("{Value}", string.Format("{0:0.##}", charStates.p_iAttack*0.1f));
				strResult += strOneResult;
			}
			else if(charStates.p_iAttack > 0)
			{
				strOneResult = fcSingleton<fcGameText>.Instance.GetText("Leader_Attack");
				strResult = strOneResult.Replace("{Value}", string.Format("{0:0.##}", charStates.p_iAttack*0.1f));
			}
			else if(charStates.p_iDefense > 0)
			{
				strOneResult = fcSingleton<fcGameText>.Instance.GetText("Leader_Defense");
				strResult = strOneResult.Replace("{Value}", string.Format("{0:0.##}", charStates.p_iDefense*0.1f));
			}
			else if(charStates.p_iHP > 0)
			{
				strOneResult = fcSingleton<fcGameText>.Instance.GetText("Leader_HP");
				strResult = strOneResult.Replace("{Value}", string.Format("{0:0.##}", charStates.p_iHP*0.1f));
			}		
			
			strDefault = strDefault.Replace("{Value}", strResult);
			return strDefault;
		}
	}
	
	/// <summary>
	/// Always removes the previous effect first, so bCreate false just clears it. It must run after
	/// CreateGameObject because the new effect is parented to m_GameObject.
	/// </summary>
	public void TranscendEffect(bool bCreate = true)
	{
		// 초월 Effect.
		if(_transcendEffect != null)
			GameObject.Destroy(_transcendEffect.gameObject);
		if(bCreate == false)
			return;
		
		if(p_iTranscendence > 0)
		{
			fcE_BATTLE_EFFECT eEffect = g_EffectManager.GetTranscendEffect(p_iTranscendence);
			// MAX is the "no effect" answer for this transcendence level.
			if(eEffect != fcE_BATTLE_EFFECT.MAX)
			{
				_transcendEffect = CreateBattleEffect(eEffect);
				_transcendEffect.gameObject.transform.parent = m_GameObject.transform;
			}
		}
	}
	private fcEffectObject _transcendEffect = null;
	
	/// <summary>
	/// Same remove-then-recreate pattern as TranscendEffect, but the effect is chosen by grade and
	/// created even at transcendence 0.
	/// </summary>
	public void ClassEffect(bool bCreate = true)
	{
		if(_classEffect != null)
			GameObject.Destroy(_classEffect.gameObject);
		if(bCreate == false)
			return;
		
		fcE_BATTLE_EFFECT eEffect = g_EffectManager.GetHeroGradeEffect(p_eGrade);
		if(eEffect != fcE_BATTLE_EFFECT.MAX)
		{
			_classEffect = CreateBattleEffect(eEffect);
			_classEffect.gameObject.transform.parent = m_GameObject.transform;
		}
	}
	private fcEffectObject _classEffect = null;
	
	// 정렬용
	public static int GetHeroOrder(fcCharacterObject x, fcCharacterObject y) 
	{
		if (x.p_eGrade != y.p_eGrade)
		{
			return (int)y.p_eGrade - (int)x.p_eGrade;
		}

		if (x.p_iLevel != y.p_iLevel)
		{
			return y.p_iLevel - x.p_iLevel;
		}
	
		if(x.p_iUpgradeLevel != y.p_iUpgradeLevel)
		{
			return y.p_iUpgradeLevel - x.p_iUpgradeLevel;
		}
		
		return x.p_iCharacterKey - y.p_iCharacterKey;
	}
	
	/// <summary>
	/// Lower hero-state value comes first. Then heroes meeting the dark dungeon entry conditions
	/// come first, then those for which CanHeroAttendDarkDungeon returns true, then those in the
	/// party. After that dead heroes come first, then lower vitality, and finally GetHeroOrder.
	/// </summary>
	public static int GetHeroOrder_DarkDungeonAttack(fcCharacterObject x, fcCharacterObject y) 
	{
		if(x.p_eHeroState != y.p_eHeroState)
		{
			return (int)x.p_eHeroState - (int)y.p_eHeroState;
		}
				
		bool bConditionX = x.p_bIsDarkDungeonConditions;
		bool bConditionY = y.p_bIsDarkDungeonConditions;
		
		if(bConditionX != bConditionY)	// 던전파티 의뢰인 조건을 충족시키는 마리가 더 낮은쪽으로
		{
			return bConditionX == true ? -1 : 1;
		}
		
		bool bImPossibleToAttendedX = fcSingleton<fcPlayerInfo>.Instance.CanHeroAttendDarkDungeon(x);
		bool bImPossibleToAttendedY = fcSingleton<fcPlayerInfo>.Instance.CanHeroAttendDarkDungeon(y);
		
		if(bImPossibleToAttendedX != bImPossibleToAttendedY)
		{
			return bImPossibleToAttendedX == true ? -1 : 1;
		}
		
		bool bIsAttendedX = false;
		bool bIsAttendedY = false;
		
		// While the deck panel is open its current deck decides party membership; otherwise the
		// player's saved party does. An index of 0 or more means the hero is in it.
		if(null != fcUIManager.m_HeroUI && null != fcUIManager.m_HeroUI.p_scDeckPanel && fcUIManager.m_HeroUI.p_scDeckPanel.gameObject.activeInHierarchy)
		{
			bIsAttendedX = 0 <= fcUIManager.m_HeroUI.p_scDeckPanel.GetDeckIndex(x);
			bIsAttendedY = 0 <= fcUIManager.m_HeroUI.p_scDeckPanel.GetDeckIndex(y);
		}
		else
		{	// 파티탭에서 볼 때는 UI상에 있는 덱으로, 열려 있지 않을때는 FcPlayerInfo(DarkDungeonPartyHero)에 있는 걸로 판단		
			bIsAttendedX = 0 <= fcSingleton<fcPlayerInfo>.Instance.IsDarkDungeonAttackPartyHero(x);
			bIsAttendedY = 0 <= fcSingleton<fcPlayerInfo>.Instance.IsDarkDungeonAttackPartyHero(y);
		}
		
		if(bIsAttendedX != bIsAttendedY)
		{
			return bIsAttendedX == true ? -1 : 1;
		}
		
		// 들어있지 않은 유닛들...
		if(x.p_bDarkDungeonDead != y.p_bDarkDungeonDead)
		{
			return x.p_bDarkDungeonDead == true ? -1 : 1;
		}
		
		if(x.p_iDarkDungeonVitality != y.p_iDarkDungeonVitality)
		{
			return x.p_iDarkDungeonVitality - y.p_iDarkDungeonVitality;
		}
		
		return GetHeroOrder(x, y);
	}
	
	/// <summary>
	/// Same as the attack order without the hero-state, attendability, death and vitality steps,
	/// and it checks the defense party instead.
	/// </summary>
	public static int GetHeroOrder_DarkDungeonDefense(fcCharacterObject x, fcCharacterObject y) 
	{				
		bool bConditionX = x.p_bIsDarkDungeonConditions;
		bool bConditionY = y.p_bIsDarkDungeonConditions;
		
		if(bConditionX != bConditionY)	// 던전파티 의뢰인 조건을 충족시키는 마리가 더 낮은쪽으로
		{
			return bConditionX == true ? -1 : 1;
		}
		
		bool bIsAttendedX = false;
		bool bIsAttendedY = false;
		
		if(null != fcUIManager.m_HeroUI && null != fcUIManager.m_HeroUI.p_scDeckPanel && fcUIManager.m_HeroUI.p_scDeckPanel.gameObject.activeInHierarchy)
		{
			bIsAttendedX = 0 <= fcUIManager.m_HeroUI.p_scDeckPanel.GetDeckIndex(x);
			bIsAttendedY = 0 <= fcUIManager.m_HeroUI.p_scDeckPanel.GetDeckIndex(y);
		}
		else
		{	// 파티탭에서 볼 때는 UI상에 있는 덱으로, 열려 있지 않을때는 FcPlayerInfo(DarkDungeonPartyHero)에 있는 걸로 판단		
			bIsAttendedX = 0 <= fcSingleton<fcPlayerInfo>.Instance.IsDarkDungeonDefensePartyHero(x);
			bIsAttendedY = 0 <= fcSingleton<fcPlayerInfo>.Instance.IsDarkDungeonDefensePartyHero(y);
		}
		
		if(bIsAttendedX != bIsAttendedY)
		{
			return bIsAttendedX == true ? -1 : 1;
		}
		
		return GetHeroOrder(x, y);
	}
	
	
	/// <summary>
	/// Party members come first, then heroes not resting. After that, when attend counts differ and
	/// x has reached the battle limit, x goes after y. Otherwise the higher count goes first: with
	/// a limit of 3, x = 1 and y = 2 returns 1, so y leads.
	/// </summary>
	public static int GetHeroOrder_DarkRaid(fcCharacterObject x, fcCharacterObject y)
	{
		bool bIsAttendedX = false;
		bool bIsAttendedY = false;
		
		if(null != fcUIManager.m_HeroUI && null != fcUIManager.m_HeroUI.p_scDeckPanel && fcUIManager.m_HeroUI.p_scDeckPanel.gameObject.activeInHierarchy)
		{
			bIsAttendedX = 0 <= fcUIManager.m_HeroUI.p_scDeckPanel.GetDeckIndex(x);
			bIsAttendedY = 0 <= fcUIManager.m_HeroUI.p_scDeckPanel.GetDeckIndex(y);
		}
		else
		{	// 파티탭에서 볼 때는 UI상에 있는 덱으로, 열려 있지 않을때는 FcPlayerInfo(DarkRaid)에 있는 걸로 판단		
			bIsAttendedX = 0 <= fcSingleton<fcPlayerInfo>.Instance.IsDarkRaidPartyHero(x);
			bIsAttendedY = 0 <= fcSingleton<fcPlayerInfo>.Instance.IsDarkRaidPartyHero(y);
		}
		
		if(bIsAttendedX != bIsAttendedY)
		{
			return bIsAttendedX == true ? -1 : 1;
		}
		// 출전하지 않은 녀석들..
		bool bNeedDarkRaisRestX = x.p_bNeedDarkRaidRest;
		bool bNeedDarkRaisRestY = y.p_bNeedDarkRaidRest;
		
		if(bNeedDarkRaisRestX != bNeedDarkRaisRestY)	// 단련중인놈 뒤로
		{
			return bNeedDarkRaisRestX == true ? 1 : -1;
		}
		
		int attendCountX = x.p_DarkRaidAttendCount;
		int attendCountY = y.p_DarkRaidAttendCount;
		
		if(attendCountX != attendCountY)
		{
			if(attendCountX >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkRaidBattleCount)
				return 1;
			else
				return attendCountX < attendCountY ? 1 : -1;
		}
		
		return GetHeroOrder(x, y);
	}
	
	/// <summary>
	/// Only steps 0 to 2 are valid; any other step returns null.
	/// </summary>
	public fcDataInfoSkill GetAwakeningSkill(int iAwakeningStep)
	{
		if(0 <= iAwakeningStep && iAwakeningStep < 3)
		{
			return _Data.m_AwakeningSkill [iAwakeningStep];
		}
		return null;
	}
	
	/// <summary>
	/// Every entry is followed by "\n\n", and the final two characters are trimmed off. With no
	/// skills and no name added, the builder is empty and Remove throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public string GetSkillDescString(bool addCharacterName)
	{
		System.Text.StringBuilder stb = new System.Text.StringBuilder ();
		
		if(addCharacterName == true)
		{
			stb.Append(p_strCharacterName_LvUpgradeGradeColor + "\n\n");
		}
		
		foreach(fcDataInfoSkill info in _Data.m_CharacterData.m_DataSkillList)
		{
			// Tooltips are built from the current level and total defense.
			stb.Append(info.GetToolTip(p_iLevel, m_TotalStates.p_iDefense) + "\n\n");
		}
		
		stb.Remove(stb.Length - 2, 2);
		
		return stb.ToString();
	}
	
	public bool p_bIsDarkDungeonConditions
	{
		get 
		{
			// The hero qualifies only when grade, level and upgrade level each meet the configured
			// minimums.
			if(
				(int)p_eGrade < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkDungeonEnterHeroGrade ||
				p_iLevel < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkDungeonEnterHeroLevel ||
				p_iUpgradeLevel < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkDungeonEnterHeroUpgrade
			)
			{
				return false;
			}
			
			return true;
		}
	}
	public int p_iDarkDungeonVitality
	{
		get { return _Data.m_iDarkDungeonVitality; }
		set { _Data.m_iDarkDungeonVitality = value; }
	}
	public float p_fDarkDungeonVitalityRate
	{
		// Vitality runs up to 100, so 45 gives 0.45. Below 30 the hero needs rest, and at 100 or
		// more it counts as full.
		get { return p_iDarkDungeonVitality / 100.0f; }
	}
	public bool p_bDarkDungeonVitalityNeedRest
	{
		get { return p_iDarkDungeonVitality < 30; }
	}
	public bool p_bDarkDungeonVitalityFull
	{
		get { return 100 <= p_iDarkDungeonVitality; }
	}
	public bool p_bDarkDungeonAttended
	{
		get { return _Data.m_bDarkDungeonAttended; }
		set { _Data.m_bDarkDungeonAttended = value; }
	}
	public bool p_bDarkDungeonDead
	{
		get { return _Data.m_bDarkDungeonDead; }
		set { _Data.m_bDarkDungeonDead = value; }
	}
	public int p_iDarkDungeonResurrectCount
	{
		get { return _Data.m_iDarkDungeonResurrectCount; }
		set { _Data.m_iDarkDungeonResurrectCount = value; }
	}
	
	public int p_iDarkDungeonRecoveryCount
	{
		get { return _Data.m_iDarkDungeonRecoveryCount; }
		set { _Data.m_iDarkDungeonRecoveryCount = value; }
	}

	/// <summary>
	/// Restores full vitality and clears the attended and dead flags and both paid-use counters.
	/// </summary>
	public void ResetDarkDungeon()
	{	// 의뢰 클리어또는 실패시 호출되는 초기화.		
		p_iDarkDungeonVitality = 100;
		p_bDarkDungeonAttended = false;
		p_bDarkDungeonDead = false;
		p_iDarkDungeonResurrectCount = 0;
		p_iDarkDungeonRecoveryCount = 0;
	}
	
	/// <summary>
	/// Shows one of three outcomes: a note when everything is cleared, a revive offer for a dead
	/// hero, or an HP recovery offer for a living one. Each paid action allows 3 uses. The price is
	/// read from the cost arrays at the current count, so those arrays need at least 3 entries, and
	/// the remaining count shown is 3 minus uses.
	/// </summary>
	public void CheckAndSendDarkDungeonReviveOrRecoverPacket()
	{
		if(fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonAllClear)
		{//모두를 클리어 한 상태기 때문에 안해도 됨.			
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Hero_AllClearSoNoNeed"), fcE_MESSAGEBOX_TYPE.OK);
		}
		else if(p_bDarkDungeonDead)
		{//죽어 있으면 살아주어야	
			if(3 <= p_iDarkDungeonResurrectCount)
			{// 부활 가능 횟수 초과
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Hero_CantRessurect"), fcE_MESSAGEBOX_TYPE.OK);
			}
			else
			{	// 부활 해줌
				string message = fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Hero_Ressurect");
				message = message.Replace("{Price}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkDungeonRevivalCarat[p_iDarkDungeonResurrectCount]));
				message = message.Replace("{Hero}", p_strCharacterName);
				message = message.Replace("{Carat}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat));
				message = message.Replace("{RemainCount}", (3 - p_iDarkDungeonResurrectCount).ToString());
				
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(message, fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_DarkDungeonRessurect);
			}
		}
		else
		{//살아 있으면 체력을 회복해 주어야
			if(3 <= p_iDarkDungeonRecoveryCount)
			{	// 회복 가능 횟수 초과
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Hero_CantRecover"), fcE_MESSAGEBOX_TYPE.OK);
			}
			else if(p_bDarkDungeonVitalityFull)
			{	// 기력이 전부 채워져 있음.
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Hero_NoNeedRecover"), fcE_MESSAGEBOX_TYPE.OK);
			}
			else
			{	// 회복 해줌
				string strText = fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Hero_Recover");
				strText = strText.Replace("{Price}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkDungeonHeroRefreshCarat[p_iDarkDungeonRecoveryCount]));
				strText = strText.Replace("{Hero}", p_strCharacterName);
				strText = strText.Replace("{Carat}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat));
				strText = strText.Replace("{RemainCount}", (3 - p_iDarkDungeonRecoveryCount).ToString());
				
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_DarkDungeonRecover);
			}
		}
	}
	
	/// <summary>
	/// On OK, the price is checked again at the count current when the button is pressed. If the
	/// carat check fails nothing is sent; otherwise the request goes out with this hero's uid. The
	/// local counters are not changed here.
	/// </summary>
	private void MessageBoxHandle_DarkDungeonRessurect(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)//크리스탈체크
		{
			if(false == fcPaymentConfirm.CheckCarat(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkDungeonRevivalCarat[p_iDarkDungeonResurrectCount]) )
				return;
				
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkDungeon.ResurrectDarkDungeonHeroReq(p_iUid);
		}
	}
	/// <summary>
	/// Mirrors the revive handler, using the refresh price at the current recovery count.
	/// </summary>
	private void MessageBoxHandle_DarkDungeonRecover(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)//크리스탈체크
		{
			if(false == fcPaymentConfirm.CheckCarat(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkDungeonHeroRefreshCarat[p_iDarkDungeonRecoveryCount]) )
				return;
			
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkDungeon.RecoveryDarkDungeonHeroReq(p_iUid);
		}
	}
}
