/*
 * Models timed battle effects that one server character puts on another: stat changes, damage over
 * time, heals, revival, instant death, buff theft and ice. It also holds the turn order for normal
 * attacks and a record of how a player uses a skill. CreateAbnoraml picks a subclass from the
 * skill's abnormal type, and SetInfo binds the skill data, attacker, target and damage type. After
 * that, StartApply applies the effect once with First, Update runs once per turn to advance or
 * expire it, and EndApply undoes it with End or Remove. Apply checks that the target is alive and
 * passes to SetApplyAbnormal, which does the shared work and reports every visible change to the
 * battle room. Battle-status effects share a per-target counter array, so stacked copies switch a
 * status on only at the first set and off only at the last unset.
 * fcServerBattleNormalAttackOrderInfo rebuilds, sorts and sends the order of living heroes from
 * two teams of five slots.
 */
using System;
using System.Collections.Generic;

// 공격으로 나오는 어빌리티들 ... 여러 ...

public class fcServerAbnormalType
{
    /// <summary>
    /// Skill table row that drives the whole effect: its turns, flags, rates and abnormal type.
    /// Nearly every member reads it, so SetInfo must assign it before anything is applied.
    /// </summary>
    public fcDataInfoSkill m_DataSkill;
    public fcServerCharacterObject m_TargetObject;        // 타겟 ...
    /// <summary>
    /// Character that cast the effect. Its level and defense feed _ComputeValue, it is the side the
    /// damage formula attacks from, it receives the BloodSucking heal, and it becomes the
    /// counterattack target.
    /// </summary>
    public fcServerCharacterObject m_AttackObject;

    /// <summary>
    /// Stat delta that is added to the target's m_AddStates on set and subtracted on unset. It is
    /// computed only while it is zero, so the same amount is removed as was added. The Heal
    /// subclass uses it for the HP it restores.
    /// </summary>
    protected int _iAddValue;
    /// <summary>
    /// Cached damage per application. Zero means it has not been computed yet; after
    /// _ComputeDamageValue runs on a damage skill it is at least 1.
    /// </summary>
    protected int _iDamageValue;

    /// <summary>
    /// Turn counter that starts at 1 and is compared with m_iTurn in Update. For example, with
    /// m_iTurn 3 the first two Update calls tick (the counter goes to 2, then 3) and the third
    /// removes the effect. A BeforeApply skill starts at 2 after StartApply, so it gets one tick
    /// fewer.
    /// </summary>
    protected int _iCurrentTurn = 1;
    protected int _iAttackerLevel = 1;

    public bool m_bRemove;                            // 지속성 제거 여부 ...

    public fcDAMAGE_TYPE m_eDamageType;            // 데미지 타입 저장...

    /// <summary>
    /// Set to true after this instance increments the target's battle-status counter and back to
    /// false after it decrements it. This pairs every increment with exactly one decrement, even if
    /// Apply is called repeatedly.
    /// </summary>
    public bool m_bSetAbnormal;                    // on, off 해야하는지...

    public bool m_bCounterAttack;                // 반격 ...
    protected bool m_bFixedDeadDamage;            // 즉사 데미지 여부 ...

    public int p_iTurn     { get { return m_DataSkill.m_iTurn; } }

    public bool p_bIsBuff  { get { return m_DataSkill.m_bIsBuff; } }
    public bool p_bOnApplyBuff    { get { return m_DataSkill.m_bOnApplyBuff; } }
    

    public bool p_bBeforeApply  { get { return m_DataSkill.m_bBeforeApply; } }

    /// <summary>
    /// For BeforeApply skills other than Death the counter is advanced first, so the first
    /// application itself counts as a turn. The result comes from Apply: false means a dead target
    /// or a resisted effect in the base class, and most subclasses always return false.
    /// </summary>
    public virtual bool StartApply()
    {
        if ( m_DataSkill.m_bBeforeApply && m_DataSkill.m_eAbnormalType != fcE_ABNORMAL_TYPE.Death )
        {
            ++_iCurrentTurn;
        }

        return Apply( true, fcABNORMAL_APPLY_TYPE.First );
    }

    public virtual void EndApply( bool bRemoveBuff = false )
    {
        // When an OnApplyBuff effect expires naturally, it runs a final set pass tagged End
        // instead of undoing. Every other case, including any forced removal, calls Apply with
        // false to undo.
        bool bApply = false;
        if ( p_bOnApplyBuff == true && bRemoveBuff == false )
        {
            bApply = true;
        }

        fcABNORMAL_APPLY_TYPE eApplyType = fcABNORMAL_APPLY_TYPE.End;
        // Forced removal uses the Remove tag, which AddApplyTargetInfo drops, so the undo sends no
        // report. BeforeApply effects that are not battle-status return here and are not undone at
        // all.
        if ( bRemoveBuff == true )
        {
            eApplyType = fcABNORMAL_APPLY_TYPE.Remove;
            if ( m_DataSkill.m_bBeforeApply == true && m_DataSkill.m_bBattleStatusAbnormal == false )
            {
                return;
            }
        }

        Apply( bApply, eApplyType );
    }

    public virtual void OnApply()
    {
        // (작열) 중이면 공격 ...              
        if ( p_bOnApplyBuff == true )
        {
            Apply( true, fcABNORMAL_APPLY_TYPE.TermApply );
        }
    }

    //////////////////////////////////////////////////////////////////////////
            
    // 어빌리티 체크...(100%이면 체크하지 않음)
    public static bool CheckApply( fcDataInfoSkill dataSkill, fcServerCharacterObject targetObject, ref fcABNORMAL_APPLY_TYPE eApplyType )
    {
        // Decides whether a skill's abnormal part lands. It fails in four cases: an immune target
        // against a non-buff skill whose type is not Buff, Damage or BloodSucking, or is Damage
        // lasting more than one turn; a target flagged m_bNoAbnormal against a skill with
        // p_IsIgnoreAbnormal; a raid boss against Death; and any skill with p_IsIgnoreAbnormal
        // true and p_IsRateRun false. On failure eApplyType becomes Ignore unless it was End,
        // which is kept as End.
        if ( targetObject.p_IsImmunity == true && dataSkill.m_bIsBuff == false )
        {
            if ( ( dataSkill.m_eAbnormalType != fcE_ABNORMAL_TYPE.Buff && dataSkill.m_eAbnormalType != fcE_ABNORMAL_TYPE.Damage && dataSkill.m_eAbnormalType != fcE_ABNORMAL_TYPE.BloodSucking ) || ( dataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Damage && dataSkill.m_iTurn > 1 ) )
            {
                if ( eApplyType != fcABNORMAL_APPLY_TYPE.End )
                {
                    eApplyType = fcABNORMAL_APPLY_TYPE.Ignore;
                }

                return false;
            }
        }

        if ( targetObject.p_CharacterData.m_CharacterData.m_bNoAbnormal == true && dataSkill.p_IsIgnoreAbnormal == true )
        {
            if ( eApplyType != fcABNORMAL_APPLY_TYPE.End )
            {
                eApplyType = fcABNORMAL_APPLY_TYPE.Ignore;
            }

            return false;
        }

        // 레이드 보스에서는 즉사 안 먹힘~
        if ( targetObject.p_bServerRaidBoss == true && dataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Death )
        {
            if ( eApplyType != fcABNORMAL_APPLY_TYPE.End )
            {
                eApplyType = fcABNORMAL_APPLY_TYPE.Ignore;
            }

            return false;
        }

        // 무시...
        if ( dataSkill.p_IsIgnoreAbnormal == true && dataSkill.p_IsRateRun == false )
        {
            if ( eApplyType != fcABNORMAL_APPLY_TYPE.End )
            {
                eApplyType = fcABNORMAL_APPLY_TYPE.Ignore;
            }

            return false;
        }

        return true;
    }

    //////////////////////////////////////////////////////////////////////////
    // 수치 계산 ...

    // 계산 수치...
    protected int _ComputeValue( int iBaseValue )
    {
        // The result is iBaseValue times m_iVal_Rate percent, truncated, plus the flat GetNumValue
        // from the attacker's level and defense. For example, a base of 2000 at rate 15 gives 300
        // plus the flat part. A rate of 0 skips the percentage entirely.
        int iValue = 0;
        int iLevel = m_AttackObject.p_iLevel;
        if ( m_DataSkill.m_iVal_Rate != 0 )
        {
            iValue = (int)( (float)iBaseValue * (float)m_DataSkill.m_iVal_Rate * 0.01f );
        }

        iValue += m_DataSkill.GetNumValue( iLevel, m_AttackObject.p_iDefense );

        return iValue;
    }

    private void _ComputeAddValue()
    {
        // Runs only when the skill names a real stat, not the Count sentinel. With m_bComputeRate
        // the base is 100, so rate 20 yields 20 plus the flat part. Otherwise the base is the
        // target's base stat at that index, so a base of 500 at rate 20 yields 100 plus the flat
        // part.
        if ( m_DataSkill.m_eStatType != fcE_STAT_TYPE.Count )
        {
            int iBaseValue = 100;
            if ( m_DataSkill.m_bComputeRate == false )
            {
                iBaseValue = m_TargetObject.m_BaseStates.m_StatList[(int)m_DataSkill.m_eStatType];
            }

            _iAddValue = _ComputeValue( iBaseValue );
        }
    }

    protected void _ComputeDamageValue()
    {
        // Does nothing for non-damage skills. With a damage rate, the battle room's
        // attacker-versus-target formula is scaled by that percent, so 400 at rate 150 gives 600;
        // without one, the flat m_iVal_Num is used. Fixed death overrides the result with the
        // target's current HP, and any result of zero or less becomes 1.
        if ( m_DataSkill.m_bDamageSkill == true )
        {
            if ( m_DataSkill.m_iDamage_Rate != 0 )
            {
                int iDamageValue = fcServerBattleRoom.ComputeDamageValue( m_AttackObject, m_TargetObject );
                _iDamageValue = (int)( (float)iDamageValue * (float)m_DataSkill.m_iDamage_Rate * 0.01f );
            }
            else
            {
                _iDamageValue = m_DataSkill.m_iVal_Num;
            }

            // 강제로 즉사 ...
            if ( m_bFixedDeadDamage == true )
            {
                _iDamageValue = m_TargetObject.p_iHP;
            }

            if ( _iDamageValue <= 0 )
            {
                _iDamageValue = 1;
            }
        }
    }
    protected fcDAMAGE_TYPE _GetDamageByDamageType( fcABNORMAL_APPLY_TYPE eApplyType, ref int iDamage )
    {
        // Scales only the local copy, so _iDamageValue keeps the unscaled base. On First, Critical
        // multiplies by the global m_fCriticalDamage and Miss by m_fEvadeDamage, both truncated.
        // On TermApply, positive damage is labelled Poison; everything else keeps the stored type.
        if ( eApplyType == fcABNORMAL_APPLY_TYPE.First )
        {
            if ( m_eDamageType == fcDAMAGE_TYPE.Critical )
            {
                iDamage = (int)( iDamage * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fCriticalDamage );
            }
            else if ( m_eDamageType == fcDAMAGE_TYPE.Miss )
            {
                iDamage = (int)( iDamage * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fEvadeDamage );
            }
        }
        else if ( eApplyType == fcABNORMAL_APPLY_TYPE.TermApply )
        {
            if ( iDamage > 0 )
            {
                return fcDAMAGE_TYPE.Poison;
            }
        }

        return m_eDamageType;
    }

    private bool _CheckCounterAttack( fcABNORMAL_APPLY_TYPE eApplyType )
    {
        // 반격 ...
        if ( eApplyType == fcABNORMAL_APPLY_TYPE.First && m_bCounterAttack == true && m_bFixedDeadDamage == false )
        {
            m_bCounterAttack = false;

            if ( m_TargetObject.p_iTeamID != m_AttackObject.p_iTeamID && m_TargetObject.p_bRunCounterAttack == true )
            {
                return m_TargetObject.m_BattleRoom.SetCounterAttacker( m_TargetObject, m_AttackObject );
            }
        }

        return false;
    }

    //////////////////////////////////////////////////////////////////////////
                
    public virtual bool Apply( bool bSet, fcABNORMAL_APPLY_TYPE eApplyType )
    {
        // The base version gives nothing to a dead target. Subclasses replace this entry point
        // with their own handling.
        if ( m_TargetObject.p_bLive == false )
        {
            return false;
        }

        return SetApplyAbnormal( bSet, eApplyType );
    }


    // 공통으로 수치가 적용되는 것들...
    public bool SetApplyAbnormal( bool bSet, fcABNORMAL_APPLY_TYPE eApplyType )
    {
        // Index into the target's battle-status counters; for example, an abnormal type value of
        // 11 maps to slot 3. For other effects it stays 0 and is never used.
        int iBattleStatusAbnormal = 0;
        if ( m_DataSkill.m_bBattleStatusAbnormal == true )
        {
            iBattleStatusAbnormal = (int)m_DataSkill.m_eAbnormalType - 8;  // 배틀 스테이터스 어빌리티는 8번 이후부터 시작한다.
        }

        if ( bSet == true )
        {
            // A battle-status effect sets only once while it is already set. Stat and damage
            // effects run on every set call, which is how TermApply ticks deal repeated damage.
            if ( m_bSetAbnormal == false || m_DataSkill.m_bBattleStatusAbnormal == false )
            {
                fcDAMAGE_TYPE eDamageType = fcDAMAGE_TYPE.Normal;
                int iDamage = 0;

                bool bCounterAttack = false;

                // Lazy, one-time computation. The cached values are reused by later ticks and by
                // the unset path, so a stat change is reverted by exactly the amount that was
                // applied.
                if ( m_DataSkill.m_bStatAbnormal == true && _iAddValue == 0 )
                {
                    _ComputeAddValue();
                }

                // 데미지 표시 ...
                if ( m_DataSkill.m_bDamageSkill == true && _iDamageValue == 0 )
                {
                    _ComputeDamageValue();
                }

                // Damage lands before the resistance check, so a resisted abnormal still hurts. An
                // invincible target takes nothing, and the report then shows 0 and a Normal type.
                if ( _iDamageValue != 0 )
                {
                    if ( m_TargetObject.p_IsInvincible == false )
                    {
                        iDamage = _iDamageValue;
                        eDamageType = _GetDamageByDamageType( eApplyType, ref iDamage );

                        m_TargetObject.Damage( iDamage );
                    }

                    fcABNORMAL_APPLY_TYPE eNewApplyType = eApplyType;
                    // Resistance is checked only on First and only for effects that carry damage.
                    // On failure the damage is still reported with the Ignore or End tag, and the
                    // method returns false before any stat or status changes.
                    if ( eApplyType == fcABNORMAL_APPLY_TYPE.First && CheckApply( m_DataSkill, m_TargetObject, ref eNewApplyType ) == false )
                    {
                        bCounterAttack = _CheckCounterAttack( eApplyType );

                        AddApplyTargetInfo( eNewApplyType, -iDamage, eDamageType, bCounterAttack );
                        return false;
                    }

                    // 어빌리티 적용후 뱀파이어 ...
                    if ( m_DataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.BloodSucking && m_DataSkill.p_IsRateRun == true )
                    {
                        this._HealTarget( m_AttackObject, m_DataSkill.m_iVal_Param );
                    }
                }

                bCounterAttack = false;
                // Needs both the skill's p_bCounterAttack and the per-hit m_bCounterAttack flag,
                // which _CheckCounterAttack reads and clears.
                if ( m_DataSkill.p_bCounterAttack == true && m_bFixedDeadDamage == false )
                {
                    // 반격 ...
                    bCounterAttack = _CheckCounterAttack( eApplyType );
                }

                if ( m_DataSkill.m_bBattleStatusAbnormal == true )
                {
                    // 어빌리티 적용 체크 ...
                    if ( m_TargetObject.m_BattleStatus.m_iStatus[iBattleStatusAbnormal] == 0 )
                    {
                        AddApplyTargetInfo( eApplyType, -iDamage, eDamageType, bCounterAttack );

                        // 회피 어빌리티인 경우에는 스텟을 임시로 올려준다.
                        if ( m_DataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Hide )
                        {
                            m_TargetObject.m_AddStates.m_StatList[7] += m_DataSkill.m_iVal_Param;
                        }
                    }
                    else
                    {
                        if ( iDamage != 0 )
                        {
                            AddApplyTargetInfo( fcABNORMAL_APPLY_TYPE.NotApply, -iDamage, eDamageType, bCounterAttack );
                        }
                    }

                    // 회피 어빌리티 적용시 도발 해제 ...
                    if ( m_DataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Hide )
                    {
                        m_TargetObject.m_AbnormalList.RemoveBuff( fcE_ABNORMAL_TYPE.Provoke );
                        m_TargetObject.m_AbnormalList.RemoveBuff( fcE_ABNORMAL_TYPE.Target );
                    }

                    // Counts how many copies are active. The matching decrement is in the unset
                    // branch, guarded by m_bSetAbnormal.
                    ++m_TargetObject.m_BattleStatus.m_iStatus[iBattleStatusAbnormal];
                    m_bSetAbnormal = true;
                }
                else
                {
                    // 스테이터스 어빌리티 계산 ...
                    if ( m_DataSkill.m_bStatAbnormal == true && _iAddValue != 0 )
                    {
                        // 받는놈에게 적용...
                        m_TargetObject.m_AddStates.m_StatList[(int)m_DataSkill.m_eStatType] += _iAddValue;
                        m_TargetObject.ComputeTotalStates();

                        // 아군에게 힐하는 버프라면 힐입력 ...
                        if ( m_DataSkill.p_bEnemyTarget == false && m_DataSkill.m_iDamage_Rate > 0 )
                        {
                            _HealTarget( m_TargetObject, m_DataSkill.m_iDamage_Rate );
                        }
                    }

                    AddApplyTargetInfo( eApplyType, -iDamage, eDamageType, bCounterAttack );
                }
            }
        }
        else
        {
            // Unset acts for a battle-status effect only if this copy set it, and always for other
            // effects.
            if ( m_bSetAbnormal == true || m_DataSkill.m_bBattleStatusAbnormal == false )
            {
                if ( m_DataSkill.m_bBattleStatusAbnormal == true )
                {
                    --m_TargetObject.m_BattleStatus.m_iStatus[iBattleStatusAbnormal];

                    // 어빌리티 해체 체크 ...
                    if ( m_TargetObject.m_BattleStatus.m_iStatus[iBattleStatusAbnormal] == 0 )
                    {
                        AddApplyTargetInfo( eApplyType, 0, fcDAMAGE_TYPE.Normal );

                        // 회피 어빌리티인 경우에는 스텟을 원상복귀 시킨다.
                        if ( m_DataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Hide )
                        {
                            m_TargetObject.m_AddStates.m_StatList[7] -= m_DataSkill.m_iVal_Param;
                        }
                    }

                    m_bSetAbnormal = false;
                }
                else
                {
                    // 스테이터스 어빌리티 계산 ...
                    if ( m_DataSkill.m_bStatAbnormal == true && _iAddValue != 0 )
                    {
                        // 받는놈에게 적용...
                        m_TargetObject.m_AddStates.m_StatList[(int)m_DataSkill.m_eStatType] -= _iAddValue;
                        m_TargetObject.ComputeTotalStates();
                    }

                    // Under Remove the report is dropped by AddApplyTargetInfo, so the stat still
                    // reverts but nothing is sent.
                    AddApplyTargetInfo( eApplyType, 0, fcDAMAGE_TYPE.Normal );
                }
            }
        }

        return true;
    }

    public void Update()
    {
        // Called once per turn. At or past m_iTurn the effect takes itself off the target's list;
        // otherwise it advances a turn and ticks.
        if ( _iCurrentTurn >= m_DataSkill.m_iTurn )
        {
            m_TargetObject.m_AbnormalList.Remove( this );
        }
        else
        {
            ++_iCurrentTurn;

            OnApply();
        }
    }

    //////////////////////////////////////////////////////////////////////////

    // 스테이터스가 적용되는 것들...
    protected void _HealTarget( fcServerCharacterObject target, int iHealValue )
    {
        // 최대 체력 비율 ...
        int iHealHp = (int)( (float)target.p_iMaxHP * (float)iHealValue * 0.01f );

        // 마이너스로 체력 뺄 때에는 0보다 작지않도록 ...
        if ( iHealHp < 0 && target.p_iHP + iHealHp <= 0 )
        {
            // A negative heal is clamped so the target keeps 1 HP. For example, with 300 HP and
            // -400 the change becomes -299. A change that would land exactly on 0 is clamped too.
            iHealHp = -target.p_iHP + 1;    // 1만 남겨두기 ...
        }

        // iHealValue is a percent of the target's max HP. The change goes straight to the battle
        // room as TermApply with the HP after the change, bypassing this object's own report
        // filter.
        target.PlusHp( iHealHp );
        target.m_BattleRoom.AddApplyTargetInfo( m_DataSkill.m_iKey, fcABNORMAL_APPLY_TYPE.TermApply, fcDAMAGE_TYPE.Normal, target.p_iBattleUid, target.p_iHP, iHealHp, false );
    }

    //////////////////////////////////////////////////////////////////////////

    // ************************************** 파생
    public static fcServerAbnormalType CreateAbnoraml( fcDataInfoSkill dataSkill, fcServerCharacterObject attacker, fcServerCharacterObject target, fcDAMAGE_TYPE eDamageType, bool bCounterAttack = false, bool bFixedDeadDamage = false )
    {
        fcServerAbnormalType abnormalTemp = null;
        // Factory that picks the subclass by abnormal type; every type not listed uses the base
        // class with its default behavior.
        switch ( dataSkill.m_eAbnormalType )
        {
            case fcE_ABNORMAL_TYPE.Heal: abnormalTemp = new fcServerAbnoramlType_Heal(); break;
            case fcE_ABNORMAL_TYPE.Revival: abnormalTemp = new fcServerAbnoramlType_Revival(); break;
            case fcE_ABNORMAL_TYPE.Buff: abnormalTemp = new fcServerAbnoramlType_Buff(); break;
            case fcE_ABNORMAL_TYPE.Summon: abnormalTemp = new fcServerAbnoramlType_Summon(); break;
            case fcE_ABNORMAL_TYPE.Death: abnormalTemp = new fcServerAbnoramlType_Death(); break;
            case fcE_ABNORMAL_TYPE.BuffSteal: abnormalTemp = new fcServerAbnoramlType_BuffSteal(); break;
            case fcE_ABNORMAL_TYPE.Ice: abnormalTemp = new fcServerAbnoramlType_Ice(); break;
            default: abnormalTemp = new fcServerAbnormalType(); break;
        }

        abnormalTemp.SetInfo( dataSkill, attacker, target, eDamageType, bCounterAttack, bFixedDeadDamage );

        return abnormalTemp;
    }

    /// <summary>
    /// Only copies the arguments in. Cached values and the turn counter are not reset, so this is
    /// meant for a fresh instance.
    /// </summary>
    public void SetInfo( fcDataInfoSkill dataSkill, fcServerCharacterObject attacker, fcServerCharacterObject target, fcDAMAGE_TYPE eDamageType, bool bCounterAttack, bool bFixedDeadDamage = false )
    {
        m_DataSkill = dataSkill;
        m_AttackObject = attacker;
        m_TargetObject = target;
        m_eDamageType = eDamageType;
        m_bCounterAttack = bCounterAttack;
        m_bFixedDeadDamage = bFixedDeadDamage;
    }

    public void AddApplyTargetInfo( fcABNORMAL_APPLY_TYPE eApplyType, int iPlusHp, fcDAMAGE_TYPE eDamageType = fcDAMAGE_TYPE.Normal, bool bCounterAttack = false )
    {
        // Remove is dropped silently. Ignore and Failed send skill key 0, so the report carries no
        // skill. iPlusHp is negative for damage, and the HP sent is the value after the change. A
        // missing target or battle room only logs an error.
        if ( eApplyType == fcABNORMAL_APPLY_TYPE.Remove )
        {
            // 제거되는경우 적용하지 않는다.
        }
        else if ( m_TargetObject != null )
        {
            if ( m_TargetObject.m_BattleRoom != null )
            {
                int iSkillKey = m_DataSkill.m_iKey;
                if ( eApplyType == fcABNORMAL_APPLY_TYPE.Ignore || eApplyType == fcABNORMAL_APPLY_TYPE.Failed )
                {
                    iSkillKey = 0;
                }

                if ( this.m_DataSkill != null )
                {
                    m_TargetObject.m_BattleRoom.AddApplyTargetInfo( iSkillKey, eApplyType, eDamageType, m_TargetObject.p_iBattleUid, m_TargetObject.p_iHP, iPlusHp, bCounterAttack );
                }
                else
                {
                    fcDebug.LogError( "m_DataSkill is null", "None" );
                }
            }
            else
            {
                fcDebug.LogError( "room is null target team(" + m_TargetObject.p_iTeamID.ToString() + ")", "None" );
            }
        }
        else
        {
            fcDebug.LogError( "m_TargetObject is null", "None" );
        }
    }

    // 서버에서 사용할 어빌리티 타겟 체크 ...
    public static bool CheckSkillTarget( fcServerCharacterObject attacker, fcDataInfoSkill dataSkill, fcServerCharacterObject targetObject, bool bUseAI, bool bCheck )
    {
        // 살아있으면 제한
        if ( dataSkill != null && dataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Revival )
        {
            // Revival accepts only dead targets and skips every other rule. Every other skill, and
            // a null skill, rejects dead targets.
            if ( targetObject.p_bLive == true )
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        // 살아있지 않으면 제한 ...
        else if ( targetObject.p_bLive == false )
        {
            return false;
        }

        // 본인 제한 (상대 지정의 스킬에 대해서만 적용) ...
        if ( dataSkill != null && dataSkill.p_bEnemyTarget == true && attacker == targetObject )
        {
            // An enemy-target skill can never pick its own caster.
            return false;
        }

        // 얼음에 걸린 캐릭터는 어빌리티 타겟으로 지정되지 않습니다.
        if ( targetObject.p_IsIce == true )
        {
            // An iced target can be picked only by an ally-target skill of type Buff; a null skill
            // rejects it.
            if ( dataSkill == null )
            {
                return false;
            }
            else
            {
                if ( dataSkill.p_bEnemyTarget == true )
                {
                    return false;    // 상대 지정의 스킬은 지정할 수 없습니다.
                }
                else
                {
                    if ( dataSkill.m_eAbnormalType != fcE_ABNORMAL_TYPE.Buff )
                    {
                        return false;   // 아군 지정의 스킬은 (버프 + 도적의 은신)만 지정할 수 있습니다.
                    }
                }
            }
        }

        // 은신에 걸린 캐릭터는 어빌리티 타겟으로 지정되지 않습니다.
        if ( targetObject.p_IsHide == true )
        {
            // A hidden target can be picked by an enemy skill only if that skill hits all targets,
            // and by any ally skill except Provoke.
            if ( dataSkill == null )
            {
                return false;
            }
            else
            {
                if ( dataSkill.p_bEnemyTarget == true )
                {
                    if ( dataSkill.p_bAllTarget == false )    // 상대 지정의 스킬은 전체 대상이 아닐 때만 지정할 수 있다.
                    {
                        return false;
                    }
                }
                else        // 아군 지정의 스킬은 도발 대상일 수 없다.
                {
                    if ( dataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Provoke )
                    {
                        return false;
                    }
                }
            }
        }


        // 데미지를 가하는 스킬이 아닌경우 ...
        if ( dataSkill != null )
        {
            bool bAllTarget = dataSkill.p_bAllTarget;      // 전체대상인가
            // Healing-style skills are those with a damage rate and either a stat change or a run
            // rate below 100. When they target allies, AI use skips allies above 70 percent HP,
            // unless the skill hits all targets and bCheck is false.
            if ( dataSkill.m_iDamage_Rate > 0 && ( dataSkill.m_bStatAbnormal == true || dataSkill.m_iRun_Rate < 100 ) )
            {
                if ( dataSkill.p_bEnemyTarget == false )
                {
                    if ( bUseAI == true && ( bAllTarget == false || bCheck == true ) )    // 전체아니면, 체크 ...AI에서 체력이 " 70 % 이상 "인 아군
                    {
                        if ( targetObject.p_iHPRate > 70 )
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                // The remaining rules apply per abnormal type. Most of them act only for AI use
                // and with bCheck, and they reject a target that already has the effect or has
                // capped the stat.
                switch ( dataSkill.m_eAbnormalType )
                {
                    case fcE_ABNORMAL_TYPE.Revival:     // 부활시 아군이 살아있으면 무효 ....
                        break;

                    case fcE_ABNORMAL_TYPE.Heal:             // 체력이 "  70 % 이상" 인 아군      ... 결국 힐(전체 아닐때, 체크)은 제한
                    {
                        if ( bUseAI == true && ( bAllTarget == false || bCheck == true ) )    // 전체아니면, 체크 ...AI에서 체력이 " 70 % 이상 "인 아군
                        {
                            if ( targetObject.p_iHPRate > 70 )
                            {
                                return false;
                            }
                        }
                    } break;

                    case fcE_ABNORMAL_TYPE.Provoke:      // 자신 , 도발 상태인 아군 
                    {
                        // The AI does not provoke with itself when already provoking, or when
                        // below both 50 percent HP and 650 HP.
                        if ( attacker == targetObject && bUseAI == true )
                        {
                            if ( targetObject.p_IsProvoke == true || ( targetObject.p_iHPRate < 50 && targetObject.p_iHP < 650 ) )   // 체력이  50 % 이하인 경우
                            {
                                return false;
                            }
                        }
                    } break;

                    case fcE_ABNORMAL_TYPE.Target:			//무적 , 도발 상태인 아군
                    {
                        if ( bUseAI == true )
                        {
                            if ( targetObject.p_IsInvincible == true || targetObject.p_IsProvoke == true )
                            {
                                return false;
                            }
                        }
                    } break;

                    case fcE_ABNORMAL_TYPE.Buff:
                        {
                            // Passes only when the target has an effect matching the skill's
                            // inverted m_bIsBuff flag; otherwise it is rejected.
                            if ( targetObject.m_AbnormalList.IsBuff( !dataSkill.m_bIsBuff ) == false )
                            {
                                return false;
                            }
                        }
                        break;

                    case fcE_ABNORMAL_TYPE.BuffSteal: // 걸려있는 버프가 없음 ...
                        {
                            // 제한조건 버프가 있어야함
                            if ( targetObject.m_AbnormalList.IsBuff( true ) == false )
                            {
                                return false;
                            }
                        }
                        break;

                    case fcE_ABNORMAL_TYPE.Stun: // 디버프 중 "  기절 " or "  카오스 " 상태인 적                            
                        {
                            // Single-target stun is skipped when the target is already stunned or
                            // in chaos. Outside AI use this applies only to targets that are not
                            // provoking.
                            if ( bAllTarget == false )
                            {
                                if ( targetObject.p_IsStun == true || targetObject.p_IsChaos == true )
                                {
                                    if ( ( bUseAI == true ) || ( bUseAI == false && targetObject.p_IsProvoke == false ) )  // 서버는 AI아닌데... 간간이 잘못들어오는게 있기에 한번 체크 ...   
                                    {
                                        return false;
                                    }
                                }
                            }

                        }
                        break;

                    case fcE_ABNORMAL_TYPE.Silence: // 디버프 중 "  침묵 " 상태인 적 
                        {
                            if ( bAllTarget == false )
                            {
                                if ( targetObject.p_IsSilence == true )
                                {
                                    if ( ( bUseAI == true ) || ( bUseAI == false && targetObject.p_IsProvoke == false ) )  // 서버는 AI아닌데... 간간이 잘못들어오는게 있기에 한번 체크 ...   
                                    {
                                        return false;
                                    }
                                }
                            }

                        }
                        break;

                    case fcE_ABNORMAL_TYPE.Fear: // 디버프 중 "  공포 " 상태인 적
                        {
                            if ( bAllTarget == false )
                            {
                                if ( targetObject.p_IsFear == true )
                                {
                                    if ( ( bUseAI == true ) || ( bUseAI == false && targetObject.p_IsProvoke == false ) )  // 서버는 AI아닌데... 간간이 잘못들어오는게 있기에 한번 체크 ...   
                                    {
                                        return false;
                                    }
                                }
                            }

                        }
                        break;

                    case fcE_ABNORMAL_TYPE.Concentration:    //(WaitTurn, 집중) 100%인 적 (둔화, 질식, 부식, 카오스(집중이 0일때))
                        {
                            if ( bUseAI == true && targetObject.p_iConcentration >= 100 )
                            {
                                if ( bUseAI == true && bCheck )
                                {
                                    return false;
                                }
                            }
                        }
                        break;


                    case fcE_ABNORMAL_TYPE.Invincible:        //(Target , 저항)이 <무적 또는 4/3> 상태인 적
                        {
                            if ( bUseAI == true )
                            {
                                if ( targetObject.p_IsInvincible == true )
                                {
                                    if ( bUseAI == true && bCheck )
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                        break;

                    case fcE_ABNORMAL_TYPE.Immunity:         //(HalfApplyAbnormal , 면역) 상태인 적 
                        {
                            if ( bUseAI == true )
                            {
                                if ( targetObject.p_IsImmunity == true )
                                {
                                    if ( bUseAI == true && bCheck )
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                        break;

                    case fcE_ABNORMAL_TYPE.Chaos:            //(Chaos , 혼란 , 몽환) 상태인 적 
                        {
                            if ( bAllTarget == false )
                            {
                                if ( targetObject.p_IsChaos == true || targetObject.p_IsStun == true )
                                {
                                    if ( ( bUseAI == true ) || ( bUseAI == false && targetObject.p_IsProvoke == false ) )  // 서버는 AI아닌데... 간간이 잘못들어오는게 있기에 한번 체크 ...   
                                    {

                                        return false;
                                    }
                                }
                            }
                        }
                        break;

                    case fcE_ABNORMAL_TYPE.Hide:            //(Hide , 은신) 상태인 적 
                        {
                            if ( bUseAI == true )
                            {
                                if ( targetObject.p_IsHide == true )
                                {
                                    if ( bUseAI == true && bCheck )
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                        break;

                    case fcE_ABNORMAL_TYPE.Evade:            //(Evade, 회피 '은신'으로 이름 변경)
                        {
                            if ( bUseAI == true && dataSkill.m_iVal_Rate > 0 && targetObject.p_iEvade >= 100 )
                            {
                                if ( bUseAI == true && bCheck )
                                {
                                    return false;
                                }
                            }
                        }
                        break;

                    case fcE_ABNORMAL_TYPE.Critical:      //(Critical, 크리티컬)이 <  <명중 = VALUE> 상태인 적
                        {
                            if ( bUseAI == true && dataSkill.m_iVal_Rate > 0 && targetObject.p_iCritical >= 100 )
                            {
                                if ( bUseAI == true && bCheck )
                                {
                                    return false;
                                }
                            }
                        }
                        break;

                    case fcE_ABNORMAL_TYPE.CounterAttack:           //(CounterAttack, 반격)이 < <치명 = VALUE>  상태인 적
                        {
                            if ( bUseAI == true && dataSkill.m_iVal_Rate > 0 && targetObject.p_iCounterAttack >= 100 )
                            {
                                if ( bUseAI == true && bCheck )
                                {
                                    return false;
                                }
                            }
                        }
                        break;

                    case fcE_ABNORMAL_TYPE.Attack:             // 공격력 공격력b, 공격력 감소, 공격력b 감소, 공격상승또는하락b, 공격하락b 
                        {
                            if ( bUseAI == true )
                            {
                                // CheckLimitStatValue compares the current value with the base
                                // value for the buff direction; false means the stat is at its
                                // limit and the AI skips the target.
                                if ( bUseAI == true && bCheck && fcSingleton<fcDataManager>.Instance.CheckLimitStatValue( targetObject.p_iAttack, targetObject.m_BaseStates.p_iAttack, dataSkill.m_bIsBuff ) == false )
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    case fcE_ABNORMAL_TYPE.Defense:            //방어력 방어력b, 방어력 감소, 방어력b 감소, 방어상승또는하락b, 방어하락b
                        {
                            if ( bUseAI == true )
                            {
                                if ( bUseAI == true && bCheck && fcSingleton<fcDataManager>.Instance.CheckLimitStatValue( targetObject.p_iDefense, targetObject.m_BaseStates.p_iDefense, dataSkill.m_bIsBuff ) == false )
                                {
                                    return false;
                                }
                            }
                        }
                        break;


                    case fcE_ABNORMAL_TYPE.AttackSpeed:            //공격속도 공격속도b, 공격속도 감소, 공격속도b 감소, 공속감소b, 공속상승또는하락b, 공속하락b 
                        {
                            if ( bUseAI == true )
                            {
                                if ( bUseAI == true && bCheck && fcSingleton<fcDataManager>.Instance.CheckLimitStatValue( targetObject.p_iAttackSpeed, targetObject.m_BaseStates.p_iAttackSpeed, dataSkill.m_bIsBuff ) == false )
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                }
            }
        }

        return true;
    }
}


// Heal
public class fcServerAbnoramlType_Heal : fcServerAbnormalType
{
    // 즉시 사용 힐 스킬 ...
    public override bool Apply( bool bSet, fcABNORMAL_APPLY_TYPE eApplyType )
    {
        // Instant heal applied only on set: max HP times the rate, plus the flat part, computed
        // once. The unset path changes nothing and returns true.
        if ( m_TargetObject.p_bLive == false )
        {
            return false;
        }

        if ( bSet == true )
        {
            if ( _iAddValue == 0 )
            {
                _iAddValue = _ComputeValue( m_TargetObject.p_iMaxHP );
            }
            m_TargetObject.PlusHp( _iAddValue );
            AddApplyTargetInfo( eApplyType, _iAddValue, fcDAMAGE_TYPE.Normal );
        }

        return true;
    }
}

// Revival
public class fcServerAbnoramlType_Revival : fcServerAbnormalType
{
    public override bool Apply( bool bSet, fcABNORMAL_APPLY_TYPE eApplyType )
    {
        // Acts only on dead targets. After Revival, HP is set to m_iVal_Param percent of max HP,
        // so 5000 max at 30 gives 1500. It always returns false.
        if ( bSet == true && m_TargetObject.p_bLive == false )
        {
            m_TargetObject.Revival();

            m_TargetObject.p_iHP = (int)( (float)m_TargetObject.p_iMaxHP * (float)m_DataSkill.m_iVal_Param * 0.01f );
            AddApplyTargetInfo( eApplyType, 0, fcDAMAGE_TYPE.Normal );
        }

        return false;
    }
}

// Buff
public class fcServerAbnoramlType_Buff : fcServerAbnormalType
{
    public override bool Apply( bool bSet, fcABNORMAL_APPLY_TYPE eApplyType )
    {
        if ( m_TargetObject.p_bLive == false )
        {
            return false;
        }

        // An optional damage rate makes the buff also hit an enemy or heal an ally. The damage
        // value is recomputed on every set rather than reused from the cache. It always returns
        // false.
        if ( bSet == true )
        {
            // 같은 버프의 지속턴수갱신+ 다른 버프(은신) 해제
            m_TargetObject.m_AbnormalList.RemoveBuff( !p_bIsBuff );
            AddApplyTargetInfo( eApplyType, 0, fcDAMAGE_TYPE.Normal );

            if ( m_DataSkill.m_iDamage_Rate > 0 )
            {
                if ( m_DataSkill.p_bEnemyTarget == true )
                {
                    _ComputeDamageValue();
                    if ( _iDamageValue != 0 )
                    {
                        if ( m_TargetObject.p_IsInvincible == false )
                        {
                            // 기본 miss 데미지는 normal 로 변경
                            if ( m_eDamageType == fcDAMAGE_TYPE.Miss )
                            {
                                if ( m_TargetObject.p_IsEvade == false )
                                {
                                    m_eDamageType = fcDAMAGE_TYPE.Normal;
                                }
                            }

                            int iDamage = _iDamageValue;
                            fcDAMAGE_TYPE eDamageType = fcDAMAGE_TYPE.Normal;
                            eDamageType = _GetDamageByDamageType( eApplyType, ref iDamage );
                            m_TargetObject.Damage( iDamage );
                            // Reported as First whatever the caller's tag, so the client shows a
                            // fresh hit.
                            AddApplyTargetInfo( fcABNORMAL_APPLY_TYPE.First, -iDamage, eDamageType );
                        }
                    }
                }
                else
                {
                    _HealTarget( m_TargetObject, m_DataSkill.m_iDamage_Rate );
                }
            }
        }

        return false;
    }
}

// BuffSteal
public class fcServerAbnoramlType_BuffSteal : fcServerAbnormalType
{
    // 가장 최근 버프를 뺏어온다.
    public override bool Apply( bool bSet, fcABNORMAL_APPLY_TYPE eApplyType )
    {
        if ( m_TargetObject.p_bLive == false )
        {
            return false;
        }

        if ( bSet == true )
        {
            // 최근 버프를 찾는다.
            fcServerAbnormalType stealAbnormal = m_TargetObject.m_AbnormalList.RemoveBuffAndGet( true );
            if ( stealAbnormal != null )
            {
                // 기존 버프 어빌리티를 제거한다.                
                stealAbnormal.Apply( false, fcABNORMAL_APPLY_TYPE.End );

                stealAbnormal.m_AttackObject = m_AttackObject;
                stealAbnormal.m_TargetObject = m_AttackObject;
                AddApplyTargetInfo( eApplyType, 0, fcDAMAGE_TYPE.Normal );

                // 어빌리티를 받는사람에게 넣어준다.
                if ( stealAbnormal.m_DataSkill.m_bBeforeApply == true )
                {
                    m_AttackObject.m_AbnormalList.m_AbnormalList.Add( stealAbnormal );
                    stealAbnormal.AddApplyTargetInfo( fcABNORMAL_APPLY_TYPE.First, 0, fcDAMAGE_TYPE.Normal );
                }
                else
                {
                    m_AttackObject.m_AbnormalList.Add( stealAbnormal );
                }
            }
        }

        return false;
    }
}

// Summon
public class fcServerAbnoramlType_Summon : fcServerAbnormalType
{
    public override bool Apply( bool bSet, fcABNORMAL_APPLY_TYPE eApplyType )
    {
        if ( m_TargetObject.p_bLive == false )
        {
            return false;
        }

        if ( bSet == true )
        {
        }

        return false;
    }
}


// Death
public class fcServerAbnoramlType_Death : fcServerAbnormalType
{
    public override bool Apply( bool bSet, fcABNORMAL_APPLY_TYPE eApplyType )
    {
        if ( m_TargetObject.p_bLive == false )
        {
            return false;
        }

        if ( bSet == true )
        {
            fcABNORMAL_APPLY_TYPE eNewApplyType = eApplyType;
            // Kills at once only when the effect is not resisted and lasts one turn. Otherwise it
            // is handled as a normal timed effect through SetApplyAbnormal.
            if ( CheckApply( m_DataSkill, m_TargetObject, ref eNewApplyType ) == true && m_DataSkill.m_iTurn == 1 )   // 중독은 즉사.
            {
                Death();
                return false;
            }

            return SetApplyAbnormal( bSet, eApplyType );
        }
        else
        {
            // A forced Remove undoes the effect normally, while any other unset, such as natural
            // expiry, kills the target.
            if ( eApplyType == fcABNORMAL_APPLY_TYPE.Remove )
            {
                SetApplyAbnormal( bSet, eApplyType );
            }
            else
            {
                Death();
            }
        }

        return false;
    }

    private void Death()
    {
        // 즉사시킨다.
        int iHp = m_TargetObject.p_iHP;
        m_TargetObject.OnDead();

        AddApplyTargetInfo( fcABNORMAL_APPLY_TYPE.Dead, -iHp, fcDAMAGE_TYPE.Normal );
    }
}

// 얼음
public class fcServerAbnoramlType_Ice : fcServerAbnormalType
{
    public override bool Apply( bool bSet, fcABNORMAL_APPLY_TYPE eApplyType )
    {
        if ( m_TargetObject.p_bLive == false )
        {
            return false;
        }

        // On natural expiry, ice deals one final tick before the unset pass.
        if ( eApplyType == fcABNORMAL_APPLY_TYPE.End )
        {
            OnApply();
        }

        return SetApplyAbnormal( bSet, eApplyType );
    }

    public override void OnApply()
    {
        if ( m_TargetObject.p_bLive == false )
        {
            return;
        }

        // 턴마다 마이너스 할 힐 비율 ...
        if ( m_DataSkill.m_iVal_Param <= 0 )
        {
            return;
        }

        // Tick damage is m_iVal_Param percent of the cached damage, so 400 at 25 gives 100. The
        // floor of 1 means every tick hurts, even when no damage was ever cached.
        int iDamage = (int)( (float)_iDamageValue * (float)m_DataSkill.m_iVal_Param * 0.01f );
        if ( iDamage <= 0 )
        {
            iDamage = 1;
        }

        m_TargetObject.Damage( iDamage );
        AddApplyTargetInfo( fcABNORMAL_APPLY_TYPE.TermApply, -iDamage, fcDAMAGE_TYPE.Poison );        // 작열이므로 Poison 타입으로 ...
    }
}



//////////////////////////////////////////////////////////////////////////
//////////////////////////////////////////////////////////////////////////


public class fcOrderInfo
{
    /// <summary>
    /// One row in the turn order: the hero, skill key 0 for a normal attack, and the value the list
    /// is sorted by.
    /// </summary>
    public fcServerCharacterObject m_Hero;
    public int m_iSkillKey;
    public int m_iAttackValue;
}

public class fcServerBattleNormalAttackOrderInfo
{
    /// <summary>
    /// Rebuilt from scratch on every update and kept in descending order after a sort.
    /// </summary>
    public List<fcOrderInfo> m_NormalAttackOrderList = new List<fcOrderInfo>();

    /// <summary>
    /// The initial order is built from attack speed, not gauges; then the list is sorted and sent.
    /// </summary>
    public void StartNormalAttackOrderList( fcServerTeam[] teamList )
    {
        // 공격 값을 채운다.
        UpdateNormalAttackValue( teamList, false, false );

        // 전투순서 정렬하기 ...
        this.SortNormalAttackOrderList();

        // 클라이언트에 값을 전송 ...
        this.SendNormalAttackOrderList();
    }


    /// <summary>
    /// With bAttackValue false the value is attack speed. With it true the value is the attack
    /// gauge, advanced through UpdateAttackValue only when bUpdate is set and the previous leader
    /// was below 100. That check reads the old list before it is cleared.
    /// </summary>
    public void UpdateNormalAttackValue( fcServerTeam[] teamList, bool bAttackValue, bool bUpdate )
    {
        // 1등 공격값이 100을 넘었으면 증가시키지 않아야 함 ...
        if ( m_NormalAttackOrderList.Count > 0 )
        {
            fcOrderInfo orderInfo = m_NormalAttackOrderList[0];
            if ( orderInfo.m_iAttackValue >= 100 )
            {
                bUpdate = false;
            }
        }

        m_NormalAttackOrderList.Clear();

        // 일단 모든 영웅들 때려넣기 ... 값을 계산해서 ...
        for ( int i = 0; i < 2; i++ )
        {
            // Walks exactly two team entries and five slots each, skipping null teams, empty slots
            // and dead heroes.
            fcServerTeam team = teamList[i];

            if ( team != null ) // null일수 있다. ... AI
            {
                for ( int j = 0; j < 5; j++ )
                {
                    fcServerCharacterObject Character = team.m_CharacterObjectList[j];

                    // 살아있는 놈들만 ...
                    if ( Character != null && Character.p_bLive == true )
                    {
                        int iValue = 0;
                        if ( bAttackValue == true )
                        {
                            if ( bUpdate == true )
                            {
                                iValue = Character.UpdateAttackValue();
                            }
                            else
                            {
                                iValue = Character.p_iAttackValue;
                            }
                        }
                        else
                        {
                            iValue = Character.p_iAttackSpeed;
                        }

                        fcOrderInfo orderInfo = new fcOrderInfo();
                        orderInfo.m_Hero = Character;
                        orderInfo.m_iSkillKey = 0;      // 평타는 스킬인덱스 0 ... * 주의 *
                        orderInfo.m_iAttackValue = iValue;

                        m_NormalAttackOrderList.Add( orderInfo );
                    }
                }
            }
        }
    }

    public void SortNormalAttackOrderList()
    {
        // Sorts descending by value, then by attack speed, then by higher grade. The final
        // tie-break puts the lower battle uid first, so ties keep a fixed order.
        m_NormalAttackOrderList.Sort( ( x, y ) =>
        {
            if ( x.m_iAttackValue == y.m_iAttackValue )
            {
                if ( x.m_Hero.p_iAttackSpeed == y.m_Hero.p_iAttackSpeed )
                {
                    if ( x.m_Hero.p_eGrade == y.m_Hero.p_eGrade )
                    {
                        return x.m_Hero.p_iBattleUid.CompareTo( y.m_Hero.p_iBattleUid );
                    }
                    else
                    {
                        return -x.m_Hero.p_eGrade.CompareTo( y.m_Hero.p_eGrade );
                    }
                }
                else
                {
                    return -x.m_Hero.p_iAttackSpeed.CompareTo( y.m_Hero.p_iAttackSpeed );
                }
            }
            else
            {
                return -x.m_iAttackValue.CompareTo( y.m_iAttackValue );
            }
        }
        );
    }

    public void SendNormalAttackOrderList()
    {
        List<int> uidList = new List<int>();
        foreach ( fcOrderInfo orderInfo in m_NormalAttackOrderList )
        {
            uidList.Add( orderInfo.m_Hero.p_iBattleUid );
        }

        // Sends the battle uids in sorted order; nothing is sent when no hero is alive.
        if ( uidList.Count > 0 )
        {
            fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_SetNormalAttackOrderListAck( uidList.ToArray() ) );
        }
    }

    public void UpdateNormalAttackOrderList( fcServerTeam[] teamList )
    {
        // 현재 공격 게이지 값들을 갱신하여 전투 순서 다시 정하기 ...
        this.UpdateNormalAttackValue( teamList, true, false );
        this.SortNormalAttackOrderList();
        this.SendNormalAttackOrderList();
    }
}

//
// 유저가 어빌리티 사용할때 사용
//
public class fcUsePlayerSkillInfo
{
    /// <summary>
    /// Team that uses the skill and the index of the skill in that team's list.
    /// </summary>
    public fcServerTeam m_Team;
    public int m_iSkillIndex;

    /// <summary>
    /// When set, every hit of this use is treated as critical.
    /// </summary>
    public bool m_bFixedAllCritical;      // ServerBattleRoom usePlayerSkill 할때 확인

    public bool m_bFixedDamageType;       // 데미지 타입을 고정시켜서 보내줌 ...
    public bool m_bFixedDeadDamage;       // 즉사시키는 데미지 고정 ...

    public fcDAMAGE_TYPE m_eDamageType;   // m_bFixedDamageType 가 true 일때 참조

    public List<int> m_FixedTargetList;   // 타겟을 고정시켜서 보낸다. ( 복수 )

    public bool m_bUseAI = true;          // 어빌리티 사용할때 AI로 사용하는 것인지 체크해서 AI면 제한 타겟을 사용하지 않는다.
}
