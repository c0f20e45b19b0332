using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Buff, DeBuff, State 등의 정보를 관리하는 리스트
/// </summary>
public class fcAbnormalList
{
	/// <summary>
	/// 모두 초기화 시키는 플래그
	/// </summary>
	bool _bAbnormalClear = false;

	/// <summary>
	/// 보유 중인 BD 리스트
	/// </summary>
	public List<fcAbnormalType> m_AbnormalList = new List<fcAbnormalType>();

	/// <summary>
	/// 갱신 시 삭제해야 하는 BD 리스트
	/// </summary>
	List<fcAbnormalType> _RemoveAbnormalList = new List<fcAbnormalType>();

/////////////////////////////////////////////////////////////////////////////////////////
// 생성자

#region Constructor

	/// <summary>
	/// 생성자
	/// </summary>
	//----------------------------------------------------
	public fcAbnormalList() {}

#endregion //Constructor

/////////////////////////////////////////////////////////////////////////////////////////
// 일반 함수

#region Functions

	/// <summary>
	/// 등록
	/// </summary>
	/// <param name="iDataSkillKey">조건 처리할 어빌리티</param>
	/// <param name="target">타겟 객체</param>
	/// <param name="bFirstApply">첫 적용 여부</param>
	//----------------------------------------------------
	public void Add(int iDataSkillKey, fcCharacterObject target, bool bFirstApply)
	{
		fcDataInfoSkill info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(iDataSkillKey, fcE_DATAINFO_TYPE.Skill);

		if (info != null)
		{
			fcAbnormalType _Add = fcAbnormalType.CreateAbnoraml(info, target);

			if (_Add != null)
			{
				_Add.Apply(true, bFirstApply);

				// Only abilities lasting more than one turn are kept, and only on first
				// application. One-turn abilities and re-applications still run Apply, but nothing
				// tracks them for later removal.
				if (_Add.m_DataSkill.m_iTurn > 1 && bFirstApply == true)
				{
					m_AbnormalList.Add(_Add);
				}
			}
		}
	}

	/// <summary>
	/// 삭제
	/// </summary>
	/// <param name="iDataSkillKey">조건 처리할 어빌리티</param>
	//----------------------------------------------------
	public void Remove(int iDataSkillKey)
	{
		fcDataInfoSkill info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(iDataSkillKey, fcE_DATAINFO_TYPE.Skill);

		if (info != null)
		{
			foreach(fcAbnormalType _Abnormal in m_AbnormalList)
			{
				// A battle-status ability matches any entry with the same abnormal type, not just
				// the same key. This lets a different skill that sets the same status lift it.
				// Only the first match is removed.
				if (_Abnormal.m_DataSkill.m_iKey == iDataSkillKey || 
					(info.m_bBattleStatusAbnormal && _Abnormal.m_DataSkill.m_eAbnormalType == info.m_eAbnormalType)
				   )
				{
					_Remove(_Abnormal);

					break;
				}								
			}		

			// The entry was only marked by _Remove, so this call takes it out of m_AbnormalList
			// after the foreach has finished. Removing it inside the loop would invalidate the
			// enumerator.
			UpdateRemoveAbnormalList();
		}
	}

	/// <summary>
	/// 스킬비트 속성에 의해 삭제
	/// </summary>
	/// <param name="bIsBuff">버프 성공 여부</param>
	//----------------------------------------------------
	public void RemoveBuff(bool bIsBuff)
	{
		if (m_AbnormalList.Count > 0)
		{
			foreach(fcAbnormalType _Abnormal in m_AbnormalList)
			{
				if (_Abnormal.p_bIsBuff == bIsBuff)
				{
					// _Remove only queues the entry; the actual removal waits until
					// UpdateRemoveAbnormalList runs after the loop.
					_Remove(_Abnormal);
				}
			}
		}

		// This runs even when nothing matched. In that case it still flushes anything queued
		// earlier, or finishes a pending Clear.
		UpdateRemoveAbnormalList();
	}

	/// <summary>
	/// 스킬비트 속성에 의해 삭제
	/// </summary>
	/// <param name="eAbnType">버프 타입</param>
	//----------------------------------------------------
	public void RemoveBuff(fcE_ABNORMAL_TYPE eAbnType)
	{
		if (m_AbnormalList.Count > 0)
		{
			foreach(fcAbnormalType _Abnormal in m_AbnormalList)
			{
				if (_Abnormal.m_DataSkill.m_eAbnormalType == eAbnType)
				{
					_Remove(_Abnormal);
				}
			}
		}

		UpdateRemoveAbnormalList();
	}

	/// <summary>
	/// 삭제
	/// </summary>
	/// <param name="removeAbn">조건 처리할 어빌리티</param>
	//----------------------------------------------------
	public void _Remove(fcAbnormalType removeAbn)
	{
		// The state is undone first, and only then flagged as removed. Later flushes check
		// m_bRemove and skip a second Apply(false) on entries already flagged.
		removeAbn.Apply(false, false);
		removeAbn.m_bRemove = true;

		//페이즈 종료시 정리해버림
		_RemoveAbnormalList.Add(removeAbn);
	}

	/// <summary>
	/// 전체 삭제
	/// </summary>
	/// <param name="bImmediately">즉시 삭제 여부(연출 제어)</param>
	//----------------------------------------------------
	public void Clear(bool bImmediately = false)
	{
		// The flag makes the next UpdateRemoveAbnormalList wipe every entry, whether it was queued
		// or not.
		_bAbnormalClear = true;

		if (bImmediately == true)
		{
			UpdateRemoveAbnormalList();
		}
		else
		{
			// In the deferred path, entries are only flagged here and their states stay applied.
			// The flagged branch of UpdateRemoveAbnormalList later stops only their effects. It
			// does not run Apply(false) on them.
			foreach(fcAbnormalType _Abnormal in m_AbnormalList)
			{
				_Abnormal.m_bRemove = true;
			}
		}
	}

	/// <summary>
	/// BD에 대한 리스트 업데이트
	/// </summary>
	//----------------------------------------------------
	public void UpdateRemoveAbnormalList()
	{
		// A pending Clear overrides the queued list. Entries never removed still get Apply(false).
		// Entries already flagged only have their effect stopped.
		if (_bAbnormalClear == true)
		{
			foreach (fcAbnormalType _Abnormal in m_AbnormalList) 
			{
				if (_Abnormal.m_bRemove == false)
				{
					_Abnormal.Apply(false, false);
					_Abnormal.m_bRemove = true;
				}
				else
				{
					_Abnormal.ProcessEffect(false, false);
				}
			}

			// Queued entries are dropped together with the main list, so nothing is undone twice.
			m_AbnormalList.Clear();
			_RemoveAbnormalList.Clear();

			_bAbnormalClear = false;
		}
		else if (_RemoveAbnormalList.Count > 0) 
		{
			foreach (fcAbnormalType _Abnormal in _RemoveAbnormalList) 
			{
				// Entries queued by _Remove are already flagged, so Apply(false) here only runs
				// for entries that were added to the queue without going through _Remove.
				if (_Abnormal.m_bRemove == false)
				{
					_Abnormal.Apply(false, false);
					_Abnormal.m_bRemove = true;
				}

				// Removing by reference does nothing when the entry is no longer in
				// m_AbnormalList, for example after a Clear.
				m_AbnormalList.Remove(_Abnormal);
			}

			_RemoveAbnormalList.Clear();
		}
	}

#endregion //Functions
}

/// <summary>
/// BD에 대한 처리
/// </summary>
public class fcAbnormalType
{
	/// <summary>
	/// 적용 중인 스킬의 정보
	/// </summary>
	public fcDataInfoSkill m_DataSkill = null;

	/// <summary>
	/// 이 BD 를 적용될 타겟
	/// </summary>
	public fcCharacterObject m_TargetObject = null;

	/// <summary>
	/// 이 BD 를 적용시킨 EffectObject
	/// </summary>
	public fcEffectObject m_EffectObject = null;

	/// <summary>
	/// 지속 턴을 지운 상태인지 여부
	/// </summary>
	public bool m_bRemove = false;

	/// <summary>
	/// Buff 스킬인지 여부
	/// </summary>
	public bool p_bIsBuff
	{
		get
		{
			return (m_DataSkill.m_bIsBuff);
		}
	}

	/// <summary>
	/// BD 타입
	/// </summary>
	public fcE_ABNORMAL_TYPE p_eAbnType
	{
		get
		{
			return (m_DataSkill.m_eAbnormalType);
		}
	}

/////////////////////////////////////////////////////////////////////////////////////////
// 생성자

#region Constructor

	/// <summary>
	/// 생성자
	/// </summary>
	//----------------------------------------------------
	public fcAbnormalType() {}

#endregion //Constructor

/////////////////////////////////////////////////////////////////////////////////////////
// 일반 함수

#region Functions

	/// <summary>
	/// BD 적용
	/// </summary>
	/// <param name="bSet">적용 여부(해제 포함)</param>
	/// <param name="bFirstApply">최초 적용 여부</param>
	/// <param name="bContinueBattle">전투 계속 진행 여부</param>
	//----------------------------------------------------
	public virtual void Apply(bool bSet, bool bFirstApply, bool bContinueBattle = false)
	{
		//전투 상태 설정
		if (m_DataSkill.m_bBattleStatusAbnormal == true)
		{
			// Battle-status types map onto the m_iStatus slots by their enum value minus 8, so a
			// type whose value is 10 writes slot 2. Such a type must therefore have a value of at
			// least 8, and the slot array must be long enough to hold the result.
			int _iStatus = (int)m_DataSkill.m_eAbnormalType - 8;

			if (bSet == true)
			{
				m_TargetObject.m_BattleStatus.m_iStatus[_iStatus] = 1;
			}
			else
			{
				m_TargetObject.m_BattleStatus.m_iStatus[_iStatus] = 0;
			}
		}

		//이펙트 처리
		ProcessEffect(bSet, bFirstApply, bContinueBattle);

		//캐릭터 애니메이션 변경 처리
		if (p_eAbnType == fcE_ABNORMAL_TYPE.Stun)
		{
			if (m_TargetObject.p_bLive == true)
			{
				// The stun pose is played, or returned to Idle, with a 0.3 blend. If the target is
				// also frozen, the new clip is paused at once so the freeze still holds.
				AnimationState _As = m_TargetObject.m_AnimationController.Play((bSet == true) ? "Stun" : "Idle", string.Empty, 0.3f);

				if (m_TargetObject.p_IsIce == true)
				{
					_As.speed = 0f;
				}
			}
		}
		else if (p_eAbnType == fcE_ABNORMAL_TYPE.Ice)
		{
			// Lifting the freeze runs even on a dead target, so the animation speed and the stop
			// flag are always restored.
			if (m_TargetObject.p_bLive == true || bSet == false)
			{
				if (m_TargetObject.m_AnimationController != null)
				{
					AnimationState _As = m_TargetObject.m_AnimationController.p_CurrentAnimationState;

					if (_As != null)
					{
						if (bSet == true)
						{
							_As.speed = 0f;
							// The flag keeps the animation controller from resuming when it moves
							// on to the next clip while the freeze lasts.
							m_TargetObject.m_AnimationController.p_bNextAnimationStop = true;
						}
						else
						{
							_As.speed = m_TargetObject.m_AnimationController.GetAnimationSpeed(_As);
							m_TargetObject.m_AnimationController.p_bNextAnimationStop = false;
						}
					}
				}
			}
		}
		else if (p_eAbnType == fcE_ABNORMAL_TYPE.Hide)
		{
			if (bSet == true)
			{
				//보이지 않게 되면 도발, 타겟 스킬 해제
				m_TargetObject.p_AbnormalList.RemoveBuff(fcE_ABNORMAL_TYPE.Provoke);
				m_TargetObject.p_AbnormalList.RemoveBuff(fcE_ABNORMAL_TYPE.Target);
			}

			if (m_TargetObject.p_bLive == true || bSet == false)
			{
				// Fading out is skipped for dead targets, but restoring alpha always runs on
				// release.
				fcBattleManager.Instance.SetCharacterAlpha(bSet, m_TargetObject.p_iTeamID, m_TargetObject.p_iTeamIndex);
			}
		}
	}

	/// <summary>
	/// 전투 출력
	/// </summary>
	/// <param name="bSet">적용 여부(해제 포함)</param>
	/// <param name="bFirstApply">최초 적용 여부</param>
	/// <param name="bContinueBattle">전투 계속 진행 여부</param>
	//----------------------------------------------------
	public void ProcessEffect(bool bSet, bool bFirstApply, bool bContinueBattle = false)
	{
		//이펙트 출력
		if (bSet == true)
		{
			//턴이 지나도 이펙트가 이어지는 경우에만 추가
			if (bContinueBattle == false || m_TargetObject.IsContinueAbnormalEffect(p_eAbnType) == true)
			{
				fcEffectObject _Effect = m_TargetObject.CreateAbnormalEffect(p_eAbnType, p_bIsBuff);

				// Only the first-application effect is kept, so release destroys that one. Effects
				// created on later calls are not tracked here.
				if (bFirstApply == true && m_EffectObject == null)
				{
					m_EffectObject = _Effect;
				}
			}
		}
		else
		{
			if (m_EffectObject != null)
			{
				// A delay of 0 ends the looping effect right away on release.
				m_EffectObject.SetDestroyLoop(0f);
				m_EffectObject = null;
			}
		}
	}

	/// <summary>
	/// 종류별 BD 객체 생성
	/// </summary>
	/// <param name="dataSkill">data 스킬</param>
	/// <param name="co">대상 객체</param>
	/// <returns>BD 객체</returns>
	//----------------------------------------------------
	public static fcAbnormalType CreateAbnoraml(fcDataInfoSkill dataSkill, fcCharacterObject co)
	{
		// Types without a dedicated subclass fall back to the base class. The base class handles
		// battle status, effects and the Stun, Ice and Hide animations.
		fcAbnormalType type = null;

		//Buff와 Debuff는 정보, 처리 타입이 같기에 Buff타입으로 통일
		switch (dataSkill.m_eAbnormalType) 
		{
			case fcE_ABNORMAL_TYPE.Heal:
				type = new fcAbnormalType ();
				break;
			
			case fcE_ABNORMAL_TYPE.Damage:
				type = new fcAbnoramlType_Damage();
				break;

			case fcE_ABNORMAL_TYPE.BloodSucking:
				type = new fcAbnoramlType_BloodSucking();
				break;
			
			case fcE_ABNORMAL_TYPE.Revival:
				type = new fcAbnoramlType_Revival();
				break;

			case fcE_ABNORMAL_TYPE.Buff:
				type = new fcAbnoramlType_Buff();
				break;

			case fcE_ABNORMAL_TYPE.BuffSteal:
				type = new fcAbnoramlType_BuffSteal();
				break;

			case fcE_ABNORMAL_TYPE.Summon:
				type = new fcAbnoramlType_Summon();
				break;

			case fcE_ABNORMAL_TYPE.Death:
				type = new fcAbnoramlType_Death();
				break;
			
			default:
				type = new fcAbnormalType ();
				break;
		}

		// Every instance gets its skill data and target here, before it is returned. Apply and the
		// properties dereference both without a null check.
		type.SetInfo(dataSkill, co);

		return type;
	}

	/// <summary>
	/// 정보 설정
	/// </summary>
	//----------------------------------------------------
	public virtual void SetInfo(fcDataInfoSkill dataSkill, fcCharacterObject co)
	{
		m_DataSkill = dataSkill;
		m_TargetObject = co;
	}

	/// <summary>
	/// 입력받은 기준값에 대해 공식처리 한 값 리턴
	/// </summary>
	/// <param name="iBaseValue">기준값</param>
	/// <returns>계산된 값</returns>
	//----------------------------------------------------
	protected int _ComputeValue(int iBaseValue)
	{
		int _returnValue = 0;

		if( m_DataSkill.m_iVal_Rate != 0 )
		{
			// The rate is a percentage applied in float and then truncated, and the flat value is
			// always added afterwards. For example, a base of 250 at rate 30 with a flat value of
			// 5 gives 75 + 5 = 80. A rate of 0 returns only the flat value.
			_returnValue = (int)((float)iBaseValue * (float)m_DataSkill.m_iVal_Rate * 0.01f);
		}

		_returnValue += m_DataSkill.m_iVal_Num;
	
		return _returnValue;
	}
#endregion //Functions
}

#region 비트 파생 클래스
/// <summary>
/// BD 상속 클래스 : 대미지
/// </summary>
public class fcAbnoramlType_Damage : fcAbnormalType
{

/////////////////////////////////////////////////////////////////////////////////////////
// 생성자

	/// <summary>
	/// 생성자
	/// </summary>
	//----------------------------------------------------
	public fcAbnoramlType_Damage() {}

#region Functions

	/// <summary>
	/// BD 적용
	/// </summary>
	/// <param name="bSet">적용 여부(해제 포함)</param>
	/// <param name="bFirstApply">최초 적용 여부</param>
	/// <param name="bContinueBattle">전투 계속 진행 여부</param>
	//----------------------------------------------------
	public override void Apply(bool bSet, bool bFirstApply, bool bContinueBattle = false)
	{
		//2턴 이상 지속되는 대미지 지속 이펙트 처리
		//중도 재 전투이면 처리하지 않음
		if (bSet == true && bContinueBattle == false && m_DataSkill.m_iTurn > 1)
		{
			m_TargetObject.CreateAbnormalEffect(fcE_ABNORMAL_TYPE.Damage, false);
		}
	}

#endregion //Functions

}

/// <summary>
/// BD 상속 클래스 : 흡혈
/// </summary>
public class fcAbnoramlType_BloodSucking : fcAbnormalType
{

/////////////////////////////////////////////////////////////////////////////////////////
// 생성자

	/// <summary>
	/// 생성자
	/// </summary>
	//----------------------------------------------------
	public fcAbnoramlType_BloodSucking() {}

#region Functions

	/// <summary>
	/// BD 적용
	/// </summary>
	/// <param name="bSet">적용 여부(해제 포함)</param>
	/// <param name="bFirstApply">최초 적용 여부</param>
	/// <param name="bContinueBattle">전투 계속 진행 여부</param>
	//----------------------------------------------------
	public override void Apply(bool bSet, bool bFirstApply, bool bContinueBattle = false)
	{
		// The effect plays only on first application. Releasing it does nothing.
		if (bSet == true && bFirstApply == true)
		{
			m_TargetObject.CreateAbnormalEffect(fcE_ABNORMAL_TYPE.BloodSucking, false);
		}
	}

#endregion //Functions

}

/// <summary>
/// BD 상속 클래스 : 되살리기
/// </summary>
public class fcAbnoramlType_Revival : fcAbnormalType
{

/////////////////////////////////////////////////////////////////////////////////////////
// 생성자

	/// <summary>
	/// 생성자
	/// </summary>
	//----------------------------------------------------
	public fcAbnoramlType_Revival() {}

#region Functions

	/// <summary>
	/// BD 적용
	/// </summary>
	/// <param name="bSet">적용 여부(해제 포함)</param>
	/// <param name="bFirstApply">최초 적용 여부</param>
	/// <param name="bContinueBattle">전투 계속 진행 여부</param>
	//----------------------------------------------------
	public override void Apply(bool bSet, bool bFirstApply, bool bContinueBattle = false)
	{
		if (bSet == true)
		{
			// The target is revived before its HP is set, so the new HP lands on a living
			// character. HP is m_iVal_Param percent of max HP, truncated. For example, max HP 1000
			// at 35 gives 350.
			m_TargetObject.Revival();
			m_TargetObject.CreateAbnormalEffect(fcE_ABNORMAL_TYPE.Revival, true);			
			m_TargetObject.p_iHP = (int)((float)m_TargetObject.p_iMaxHP * (float)m_DataSkill.m_iVal_Param * 0.01f);
			// Both the gauge and the abnormal icons are refreshed, since revival changes HP and
			// the state shown.
			fcUIManager.m_BattleUI.UpdateHpGauge(m_TargetObject);
			fcUIManager.m_BattleUI.UpdateAbnormal(m_TargetObject);

		}
	}

#endregion //Functions

}

/// <summary>
/// BD 상속 클래스 : 버프
/// </summary>
public class fcAbnoramlType_Buff : fcAbnormalType
{

/////////////////////////////////////////////////////////////////////////////////////////
// 생성자

	/// <summary>
	/// 생성자
	/// </summary>
	//----------------------------------------------------
	public fcAbnoramlType_Buff() {}

#region Functions

	/// <summary>
	/// BD 적용
	/// </summary>
	/// <param name="bSet">적용 여부(해제 포함)</param>
	/// <param name="bFirstApply">최초 적용 여부</param>
	/// <param name="bContinueBattle">전투 계속 진행 여부</param>
	//----------------------------------------------------
	public override void Apply(bool bSet, bool bFirstApply, bool bContinueBattle = false)
	{
		if (bSet == true)
		{
			//버프/디버프는 서로 적용될 수 없음
			m_TargetObject.p_AbnormalList.RemoveBuff(!p_bIsBuff);
			m_TargetObject.CreateAbnormalEffect(fcE_ABNORMAL_TYPE.Buff, p_bIsBuff);
		}
	}

#endregion //Functions

}

/// <summary>
/// BD 상속 클래스 : 버프강탈
/// </summary>
public class fcAbnoramlType_BuffSteal : fcAbnormalType
{

/////////////////////////////////////////////////////////////////////////////////////////
// 생성자

	/// <summary>
	/// 생성자
	/// </summary>
	//----------------------------------------------------
	public fcAbnoramlType_BuffSteal() {}

#region Functions

	/// <summary>
	/// BD 적용
	/// </summary>
	/// <param name="bSet">적용 여부(해제 포함)</param>
	/// <param name="bFirstApply">최초 적용 여부</param>
	/// <param name="bContinueBattle">전투 계속 진행 여부</param>
	//----------------------------------------------------
	public override void Apply(bool bSet, bool bFirstApply, bool bContinueBattle = false)
	{
		if (bSet == true)
		{			
			m_TargetObject.CreateAbnormalEffect(fcE_ABNORMAL_TYPE.BuffSteal, p_bIsBuff);
		}
	}

#endregion //Functions

}

/// <summary>
/// BD 상속 클래스 : 소환
/// </summary>
public class fcAbnoramlType_Summon : fcAbnormalType
{

/////////////////////////////////////////////////////////////////////////////////////////
// 생성자

	/// <summary>
	/// 생성자
	/// </summary>
	//----------------------------------------------------
	public fcAbnoramlType_Summon() {}

#region Functions

	/// <summary>
	/// BD 적용
	/// </summary>
	/// <param name="bSet">적용 여부(해제 포함)</param>
	/// <param name="bFirstApply">최초 적용 여부</param>
	/// <param name="bContinueBattle">전투 계속 진행 여부</param>
	//----------------------------------------------------
	public override void Apply(bool bSet, bool bFirstApply, bool bContinueBattle = false)
	{
		if (bSet == true)
		{			
		}
	}

#endregion //Functions

}

/// <summary>
/// BD 상속 클래스 : 사망
/// </summary>
public class fcAbnoramlType_Death : fcAbnormalType
{

	#region Constructor

	/////////////////////////////////////////////////////////////////////////////////////////
	// 생성자

	/// <summary>
	/// 생성자
	/// </summary>
	//----------------------------------------------------
	public fcAbnoramlType_Death() {}

	#endregion //Constructor

	#region Functions

	/// <summary>
	/// BD 적용
	/// </summary>
	/// <param name="bSet">적용 여부(해제 포함)</param>
	/// <param name="bFirstApply">최초 적용 여부</param>
	/// <param name="bContinueBattle">전투 계속 진행 여부</param>
	//----------------------------------------------------
	public override void Apply(bool bSet, bool bFirstApply, bool bContinueBattle = false)
	{
		//2턴 이상 지속되는 경우 이펙트 처리
		if (m_DataSkill.m_iTurn > 1)
		{
			//전투를 계속하기 위한 설정이므로, 연속해서 출력함
			ProcessEffect(bSet, bFirstApply, false);
		}
	}

	#endregion //Functions
}
#endregion
