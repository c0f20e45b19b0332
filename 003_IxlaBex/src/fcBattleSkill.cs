/*
 * Tracks battle skill cooldowns. fcBattleSkillInfo times one skill, and fcBattleSkillController
 * keeps ten fixed slots plus an extra list, which its Update advances every frame. Each skill also
 * shares one controller-wide timer. A skill is usable when its own time plus the shared time
 * reaches its cooldown plus the shared maximum. Because both timers clamp at their maxima, using
 * any skill resets the shared timer and so holds back every skill.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One skill's cooldown, counting up to the skill's m_iCooltime; it is ready on reaching it.
/// </summary>
public class fcBattleSkillInfo {

	public fcDataInfoSkill	m_DataSkill;			//틀스킬.

	public fcCharacterObject	m_Hero;				//영웅.

	
	public float			_fCurrnetCoolTime;		//현재스킬 쿨리타임.
	public float			_fMaxCooltime;			//최대 쿨타임.

	public float	p_fCurrnetTime {
		get {
			return _fCurrnetCoolTime;
		}
		set {
			_fCurrnetCoolTime = value;
		}
	}

	public float	p_fMaxTime {
		get {
			return _fMaxCooltime;
		}
	}

	/// <summary>
	/// False once the timer has reached the maximum, so a zero maximum is never running.
	/// </summary>
	public bool		p_IsRunCooltime {
		get {
			return _fCurrnetCoolTime < _fMaxCooltime;
		}
	
	}
	public float	p_fRemainCoolTime {
		get {
			return _fMaxCooltime - _fCurrnetCoolTime;
		}	
	}

	/// <summary>
	/// The timer starts at cooldown minus start time. For example, cooldown 10 and start 3 start at
	/// 7, so the skill is first ready after 3 seconds. A start time larger than the cooldown gives
	/// a negative start and a longer first wait.
	/// </summary>
	public void Set(fcCharacterObject co , fcDataInfoSkill dataSkill) {
		m_Hero = co;
		m_DataSkill = dataSkill;

		float fStartTime = 0f;
		if (m_DataSkill != null) {
			_fMaxCooltime = (float) m_DataSkill.m_iCooltime;
			fStartTime = _fMaxCooltime;
			//스킬 시작시간과 	fStartTime.
			if (m_DataSkill.m_iStartTime > 0) {
				fStartTime -= ((float) m_DataSkill.m_iStartTime);
			}

		}
		_fCurrnetCoolTime = fStartTime;
	}
	public void UpdateTime() {
		// Clamping keeps p_fRemainCoolTime from going below zero.
		_fCurrnetCoolTime += Time.deltaTime;
		if (_fCurrnetCoolTime > _fMaxCooltime) {
			_fCurrnetCoolTime = _fMaxCooltime;
		}
	}

	/// <summary>
	/// Restarts the full cooldown, used after the skill fires.
	/// </summary>
	public void ResetTime() {
		//강제 0리셋.
		_fCurrnetCoolTime = 0f;
	}

	/// <summary>
	/// Fills the timer so the skill is ready at once.
	/// </summary>
	public void SkillInit() {
		_fCurrnetCoolTime = _fMaxCooltime;
	}
}

public class fcBattleSkillController {

	/// <summary>
	/// Shared by all skills, counted up to _fUseMaxSkillTime and zeroed when any skill is used.
	/// </summary>
	float           _fUseSkillTime;				//스킬시간.(공유)
	float			_fUseMaxSkillTime;				
	
	bool			_bSkillWait;       //스킬대기 상태인가.

	//총 들어가는 stillInfoList.
	fcBattleSkillInfo[] _SkillInfoList = new fcBattleSkillInfo[10];

	//더 많은 스킬 FlowNPC에서 스킬을 두개 주기 때문이다.
	public List<fcBattleSkillInfo> m_MoreSkillInfoList = new List<fcBattleSkillInfo>();
	

	#region 생성자 & 프라퍼티.
	/// <summary>
	/// All ten slots are created up front, so indices 0–9 never hit null. Init reads
	/// fcDataManager's data here and uses the non-player maximum.
	/// </summary>
	public fcBattleSkillController() {

		for(int i = 0 ; i < 10; ++i) {
			_SkillInfoList[i] = new fcBattleSkillInfo();
		}

		Init(false);
	}

	public bool		p_IsSkillWait { 
		get {
			return _bSkillWait;
		}
	}
	public float	p_fUseSkillTime {
		set {
			_fUseSkillTime = value;		
		}
	}
	public float	p_fRemianSkillTime {
		get {
			return _fUseMaxSkillTime - _fUseSkillTime;
		}	
	}
	#endregion

	#region 일반 함수들(함수들을 일반화 시키자).
	public void SetSkillWait(bool bWait , bool bResetTime = false) {
		_bSkillWait = bWait;
		if ( bResetTime) {
			_fUseSkillTime = 0f;
		}
	}
	/// <summary>
	/// Non-players wait 2 seconds longer. For example, a player time of 5 gives 7.
	/// </summary>
	public void Init(bool bPlayer) {
		_fUseSkillTime = 0f;
		_fUseMaxSkillTime = fcSingleton<fcDataManager>.Instance.m_OtherData.m_fUsePlayerSkillTime;
		if (bPlayer==false) {
			_fUseMaxSkillTime += 2f;
		}		
		_bSkillWait = false;
	}

	/// <summary>
	/// iSlotIndex is 0–4. The first skill goes to iSlotIndex and the second to iSlotIndex+5, so
	/// slot 2 uses indices 2 and 7. Later skills go to the extra list only when bMoreSkill is true.
	/// Otherwise that list is cleared, and with bMoreSkill it keeps growing across calls.
	/// </summary>
	public void SetSkillInfo(fcCharacterObject co , int iSlotIndex , bool bMoreSkill = false) {
		if (iSlotIndex < 0 || iSlotIndex >= 5) 	return;

		//초기화.
		_SkillInfoList [iSlotIndex].Set(null, null);
		_SkillInfoList [iSlotIndex + 5].Set(null, null);
		

		//갱신.
		if (co !=null) {						
			for(int i =0 ; i < co.p_SkillList.Count; ++i) {
				fcDataInfoSkill dataSkill = co.p_SkillList [i];
				if (i < 2) {				
					_SkillInfoList [iSlotIndex + 5 * i].Set(co, dataSkill);
				} else if (bMoreSkill) {
					fcBattleSkillInfo addSkillInfo = new fcBattleSkillInfo();
					addSkillInfo.Set(co , dataSkill);
					m_MoreSkillInfoList.Add(addSkillInfo);					
				}
				
			}
		}
		if ( bMoreSkill == false ) {
			m_MoreSkillInfoList.Clear();		
		}
		
	}
	#endregion

	#region 게임진행 함수들.
	#region Get.
	/// <summary>
	/// Indices 0–9 are fixed slots, and 10 upward map into the extra list, so 12 reads its third
	/// entry. Negative or past-the-end indices give null.
	/// </summary>
	public fcDataInfoSkill GetUseSkill(int iIndex) {		
		if ( iIndex < 0 ) {
			return null;
		} else if (iIndex >= (5 * 2)) {
			int iMoreIndex = iIndex - 10;

			if ( iMoreIndex < m_MoreSkillInfoList.Count) {					
				return m_MoreSkillInfoList[iMoreIndex].m_DataSkill;
			}
			return null;			
		}		
		return _SkillInfoList [iIndex].m_DataSkill;
	}
	public fcCharacterObject GetUseSkillHero(int iIndex) {
		if ( iIndex < 0 ) {
			return null;
		} else if (iIndex >= (5 * 2)) {
			int iMoreIndex = iIndex - 10;
			if ( iMoreIndex < m_MoreSkillInfoList.Count) {					
				return m_MoreSkillInfoList[iMoreIndex].m_Hero;
			}
			return null;			
		}		
		return _SkillInfoList [iIndex].m_Hero;
	}

	/// <summary>
	/// Own time plus shared time, compared against GetSkillMaxTime by IsUseSkillTime.
	/// </summary>
	public float GetSkillCurrentTime(int iIndex) {
		if ( iIndex < 0 ) {
			return 0f;
		} else if (iIndex >= (5 * 2)) {
			int iMoreIndex = iIndex - 10;
			if ( iMoreIndex < m_MoreSkillInfoList.Count) {					
				return m_MoreSkillInfoList[iMoreIndex].p_fCurrnetTime + _fUseSkillTime;
			}
			return 0f;			
		}	

		return _SkillInfoList [iIndex].p_fCurrnetTime + _fUseSkillTime;
	}


	public void SetSkillCurrnetTime(int iIndex , float fTime) {		
		if ( iIndex < 0 ) {
			return;
		} else if (iIndex >= (5 * 2)) {
			int iMoreIndex = iIndex - 10;
			if ( iMoreIndex < m_MoreSkillInfoList.Count) {					
				m_MoreSkillInfoList[iMoreIndex].p_fCurrnetTime = fTime;				
			}
			return;			
		}			
		
		_SkillInfoList [iIndex].p_fCurrnetTime = fTime;		
	}


	public float GetSkillMaxTime(int iIndex) {
		if ( iIndex < 0 ) {
			return 0f;
		} else if (iIndex >= (5 * 2)) {
			int iMoreIndex = iIndex - 10;			
			if ( iMoreIndex < m_MoreSkillInfoList.Count) {					
				return m_MoreSkillInfoList[iMoreIndex].p_fMaxTime + _fUseMaxSkillTime;					
			}
			return 0f;			
		}
		return _SkillInfoList [iIndex].p_fMaxTime + _fUseMaxSkillTime;
	}



	public bool IsUseSkillTime(int iIndex) {
		if ( iIndex < 0 )	 return false;
			
		// Cooldown 10 with a shared maximum of 5 needs a total of 15, which, with both clamped,
		// means both timers are full.
		return GetSkillCurrentTime(iIndex) >= GetSkillMaxTime(iIndex);
	}

	/// <summary>
	/// Restarts this skill and the shared timer, delaying every skill. An extra index past the list
	/// changes nothing.
	/// </summary>
	public void ResetUseSkillTime(int iIndex) {
		if ( iIndex < 0 ) {
			return;
		} else if (iIndex >= (5 * 2)) {
			int iMoreIndex = iIndex - 10;
			if ( iMoreIndex < m_MoreSkillInfoList.Count) {					
				m_MoreSkillInfoList[iMoreIndex].ResetTime();
				_fUseSkillTime = 0f;
			}
			return;			
		}
		
		_SkillInfoList [iIndex].ResetTime();
		_fUseSkillTime = 0f;		
	}

	/// <summary>
	/// Makes the skill usable immediately by filling both timers.
	/// </summary>
	public void InitSkillTime(int iIndex) {
		if ( iIndex < 0 ) {
			return;
		} else if (iIndex >= (5 * 2)) {
			int iMoreIndex = iIndex - 10;
			if ( iMoreIndex < m_MoreSkillInfoList.Count) {					
				m_MoreSkillInfoList[iMoreIndex].SkillInit();
				_fUseSkillTime = _fUseMaxSkillTime;
			}
			return;			
		}
		
		_SkillInfoList [iIndex].SkillInit();	
		_fUseSkillTime = _fUseMaxSkillTime;
	}

	#endregion

	public void Update() {
		//스킬 Update.
		_UpdateUseSkillItemTime();
	}
	/// <summary>
	/// The shared timer advances first, then every fixed and extra skill.
	/// </summary>
	public void _UpdateUseSkillItemTime() {		
		_fUseSkillTime += Time.deltaTime;
		if (_fUseSkillTime > _fUseMaxSkillTime) {
			_fUseSkillTime = _fUseMaxSkillTime;		
		}
		for(int i = 0; i < 10; ++i) {
			_SkillInfoList [i].UpdateTime();
		}
		if (m_MoreSkillInfoList.Count > 0) {

			foreach(fcBattleSkillInfo addSkillInfo in m_MoreSkillInfoList) {
				addSkillInfo.UpdateTime();
			}
		}
	}

	//UI부분에서 표현하는 게이지 관련함수(충전형과 설치형은 UI보여주는게 다를수 있다)
	public float GetShowSkillCurrentTime(int iIndex) {
		// The gauge follows whichever wait is longer. With 4 seconds left on its own cooldown and
		// 2 on the shared one, it shows the skill's own timer, and GetShowSkillMaxTime picks the
		// matching maximum.
		if ( iIndex < 0 || iIndex >= 10) 	return 0f;

		if ( _SkillInfoList[iIndex].m_DataSkill == null)  return 0f;
		

		if ( _SkillInfoList[iIndex].p_IsRunCooltime && _SkillInfoList[iIndex].p_fRemainCoolTime > p_fRemianSkillTime)
				return _SkillInfoList [iIndex].p_fCurrnetTime;
			
		return _fUseSkillTime;
		
	}


	public float GetShowSkillMaxTime(int iIndex) {
		if ( iIndex < 0 || iIndex >= 10) 	return 0f;

		if ( _SkillInfoList[iIndex].m_DataSkill == null)  return 0f;
		
		if ( _SkillInfoList[iIndex].p_IsRunCooltime && _SkillInfoList[iIndex].p_fRemainCoolTime > p_fRemianSkillTime)
				return _SkillInfoList [iIndex].p_fMaxTime;
		
			return _fUseMaxSkillTime;
		
	}

	/// <summary>
	/// Reports only the skill's own cooldown and ignores the shared timer.
	/// </summary>
	public bool GetSkillRunCoolTime(int iIndex) {
		if ( iIndex < 0 || iIndex >= 10) 	return false;
		if ( _SkillInfoList[iIndex].m_DataSkill == null)  return false;
		return _SkillInfoList[iIndex].p_IsRunCooltime;
	}
	#endregion

}
