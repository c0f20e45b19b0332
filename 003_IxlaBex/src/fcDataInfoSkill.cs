/*
 * Holds one skill's row from a data sheet, derives behavior flags from it, and formats the tooltip
 * and message text shown to the player. Load reads the columns in a fixed order and stops with
 * Fail at the first read that fails. It then sets the stat, battle-status, rate, buff,
 * apply-timing and damage flags from the abnormal type, target type, turn count and damage rate.
 * DoAfterLoad resolves a summon character through fcDataManager. GetToolTip and GetMessage read
 * the derived flags, so they give meaningful text only after Load; they look up localized
 * templates through fcGameText and replace {placeholders} in them.
 */
using UnityEngine;
using System.Text;

public class fcDataInfoSkill : fcDataInfoBase
{
    /// <summary>
    /// Read from the "SkillType" column through fcDataType.GetSkillType; its name also forms the
    /// "ToolTip_SkillType_" text key.
    /// </summary>
    public fcE_SKILL_TYPE   m_eSkillType;
    /// <summary>
    /// Drives most flags derived in Load, and its name is part of the tooltip and message text
    /// keys.
    /// </summary>
    public fcE_ABNORMAL_TYPE m_eAbnormalType;
    /// <summary>
    /// Base value; GetNumValue adds (level - 1) * m_fLevel_Num to it, truncated to int.
    /// </summary>
    public int              m_iVal_Num;
    public float            m_fLevel_Num;
    /// <summary>
    /// Shown in the tooltip as an absolute value, with a % suffix except for passive AttackSpeed
    /// skills.
    /// </summary>
    public int              m_iVal_Rate;
    /// <summary>
    /// A positive value against an enemy target marks the skill as a damage skill; for allied Buff
    /// skills it is shown as a heal amount.
    /// </summary>
    public int              m_iDamage_Rate;
    /// <summary>
    /// Meaning depends on the abnormal type: the character key for Summon, the HP change for
    /// BloodSucking (its sign picks HP up or down text), the shown value for Revival, extra damage
    /// for Ice and the critical value for Hide.
    /// </summary>
    public int              m_iVal_Param;
    /// <summary>
    /// Above 1, it picks multi-turn tooltip text, and for Damage, Heal and Death it sets the
    /// apply-timing flags in Load.
    /// </summary>
    public int              m_iTurn;
    /// <summary>
    /// Percent chance read by p_IsRateRun; 100 or more always runs.
    /// </summary>
    public int              m_iRun_Rate;
    public int              m_iStartTime;
    public int              m_iCooltime = 20;
    public fcE_USE_TARGET_TYPE m_eTargetType;
    public float            m_fSkillUseTime;
    public float            m_fCriticalTime;
    public string           m_strIconName;
    /// <summary>
    /// Set in DoAfterLoad only for Summon skills; it stays null for every other type.
    /// </summary>
    public fcDataInfoCharacter m_summonCharacter;


    // for damage skill, stat abnormal skill
    public bool             m_bOnApplyBuff;
    /// <summary>
    /// True when the abnormal type lies in the HP..Critical range; m_eStatType is then set as well.
    /// </summary>
    public bool             m_bStatAbnormal;
    /// <summary>
    /// Set in Load only for Concentration, CounterAttack, Evade and Critical.
    /// </summary>
    public bool             m_bComputeRate;
    /// <summary>
    /// True for abnormal types from Provoke to Ice, by enum order.
    /// </summary>
    public bool             m_bBattleStatusAbnormal;
    /// <summary>
    /// Set in Load for Damage and BloodSucking, or for any positive damage rate against an enemy
    /// target.
    /// </summary>
    public bool m_bDamageSkill;
    /// <summary>
    /// Starts true, and Load clears it when p_bEnemyTarget holds, so it reflects the target side
    /// rather than the sheet.
    /// </summary>
    public bool             m_bIsBuff = true;     //enemy target is debuff.
    /// <summary>
    /// Set for Damage, Heal and Death skills lasting more than one turn; the tooltip then picks
    /// term or after turn text.
    /// </summary>
    public bool             m_bBeforeApply = false;

    public string m_strCutSceneName = string.Empty;
    public string m_strCriticalName = string.Empty;
    /// <summary>
    /// Count marks "no stat"; Load replaces it only for stat abnormals.
    /// </summary>
    public fcE_STAT_TYPE    m_eStatType = fcE_STAT_TYPE.Count;
    
    public bool p_IsIgnoreAbnormal
    {
        // True only for battle-status abnormals aimed at enemies (m_bIsBuff false) whose type is
        // not Target; buffs and Target are never ignored.
        get {
            if (!m_bBattleStatusAbnormal)
                return false;

            if (m_bIsBuff || m_eAbnormalType == fcE_ABNORMAL_TYPE.Target)
                return false;

            return true;
        }
    }

    public bool p_IsRateRun
    {
        get
        {
            if (m_iRun_Rate >= 100) return true;

            // Random.Range on ints excludes the upper bound, so it draws 0..99 and a rate of 30
            // succeeds on 30 of 100 values. A rate of 0 or less never succeeds, and each read
            // draws again.
            return (Random.Range(0, 100) < m_iRun_Rate)? true:false;
        }
    }

    // target type.
    public bool p_bEnemyTarget
    {
        get {
            // Load uses this to clear m_bIsBuff and to decide whether a positive damage rate makes
            // a damage skill.
            if (m_eTargetType == fcE_USE_TARGET_TYPE.Enemy              ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyAll           ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyFront           ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyRear          ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyFrontAll      ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyRearAll       ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemySplash        )
                return true;

            return false;
        }
    }

    public bool p_bAllTarget
    {
        get
        {
            // Whole-side targets only; single, splash and single-row types return false.
            if (m_eTargetType == fcE_USE_TARGET_TYPE.OurAll        ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyAll      ||
                m_eTargetType == fcE_USE_TARGET_TYPE.OurFrontAll   ||
                m_eTargetType == fcE_USE_TARGET_TYPE.OurRearAll    ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyFrontAll ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyRearAll )
                return true;

            return false;
        }
    }

    public bool p_bRowTarget
    {
        get
        {
            // Covers both a single row and a whole row on either side.
            if (m_eTargetType == fcE_USE_TARGET_TYPE.OurFront      ||
                m_eTargetType == fcE_USE_TARGET_TYPE.OurRear       ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyFront    ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyRear     ||
                m_eTargetType == fcE_USE_TARGET_TYPE.OurFrontAll   ||
                m_eTargetType == fcE_USE_TARGET_TYPE.OurRearAll    ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyFrontAll ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyRearAll )
                return true;

            return false;
        }
    }

    public bool p_bFrontTarget
    {
        get
        {
            // Subset of p_bRowTarget for front rows.
            if (m_eTargetType == fcE_USE_TARGET_TYPE.OurFront      ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyFront    ||
                m_eTargetType == fcE_USE_TARGET_TYPE.OurFrontAll   ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyFrontAll )
                return true;

            return false;
        }
    }

    public bool p_bRearTarget
    {
        get
        {
            // Subset of p_bRowTarget for rear rows.
            if (m_eTargetType == fcE_USE_TARGET_TYPE.OurRear       ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyRear     ||
                m_eTargetType == fcE_USE_TARGET_TYPE.OurRearAll    ||
                m_eTargetType == fcE_USE_TARGET_TYPE.EnemyRearAll )
                return true;

            return false;
        }
    }

    public bool p_bCounterAttack
    {
        get
        {
            // A damage skill allows a counterattack unless it inflicts Stun, Ice, Fear or Chaos.
            if (m_bDamageSkill &&
                m_eAbnormalType != fcE_ABNORMAL_TYPE.Stun &&
                m_eAbnormalType != fcE_ABNORMAL_TYPE.Ice &&
                m_eAbnormalType != fcE_ABNORMAL_TYPE.Fear &&
                m_eAbnormalType != fcE_ABNORMAL_TYPE.Chaos )
                return true;

            return false;
        }
    }

	//----------------------------------------------------------------------------------
	public override fcE_DATA_LOAD_RESULT Load (fcDataSheet dataSheet )
	{
		// The base class loads first, and any non-Ok result is passed back before this row's
		// columns are read.
		fcE_DATA_LOAD_RESULT eResult = base.Load( dataSheet );
		if( fcE_DATA_LOAD_RESULT.Ok != eResult ) return eResult;
        if (!dataSheet.GetData<string>("Name", ref m_strName)) return fcE_DATA_LOAD_RESULT.Fail;

        // Reused as scratch for each enum column, which fcDataType then converts.
        string strData = string.Empty;
        if (!dataSheet.GetData<string>("SkillType", ref strData)) return fcE_DATA_LOAD_RESULT.Fail;
        m_eSkillType = fcDataType.GetSkillType(strData);

        if (!dataSheet.GetData<string>("AbnormalType", ref strData)) return fcE_DATA_LOAD_RESULT.Fail;
        m_eAbnormalType = fcDataType.GetAbnoralType(strData);

        // A failed read returns Fail at once, so fields read earlier keep their new values while
        // later ones and the derived flags are left unset.
        if (!dataSheet.GetData<int>("Val_Num", ref m_iVal_Num)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<float>("Level_Num", ref m_fLevel_Num)) return fcE_DATA_LOAD_RESULT.Fail;   
        if (!dataSheet.GetData<int>("Val_Rate", ref m_iVal_Rate)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<int>("Damage_Rate", ref m_iDamage_Rate)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<int>("Val_Param", ref m_iVal_Param)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<int>("Turn", ref m_iTurn)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<int>("Run_Rate", ref m_iRun_Rate)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<int>("Cooltime", ref m_iCooltime)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<int>("StartTime", ref m_iStartTime)) return fcE_DATA_LOAD_RESULT.Fail;

        if (!dataSheet.GetData<string>("Target", ref strData)) return fcE_DATA_LOAD_RESULT.Fail;
        m_eTargetType = fcDataType.GetTargetType(strData);
        if (!dataSheet.GetData<float>("PlayTime", ref m_fSkillUseTime)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<float>("CriticalTime", ref m_fCriticalTime)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<string>("CutSceneName", ref m_strCutSceneName)) return fcE_DATA_LOAD_RESULT.Fail;
        if (!dataSheet.GetData<string>("CriticalName", ref m_strCriticalName)) return fcE_DATA_LOAD_RESULT.Fail;
        
        if (!dataSheet.GetData<string>("Icon", ref m_strIconName)) return fcE_DATA_LOAD_RESULT.Fail;

        // Relies on the abnormal enum listing HP..Critical in the same order as the stat enum, so the
        // offset from HP is the stat index; reordering either enum breaks this mapping.
        if( m_eAbnormalType >= fcE_ABNORMAL_TYPE.HP && m_eAbnormalType <= fcE_ABNORMAL_TYPE.Critical )
        {
            // For example, an abnormal type two places past HP gives (fcE_STAT_TYPE)2.
            m_eStatType = (fcE_STAT_TYPE)(m_eAbnormalType - fcE_ABNORMAL_TYPE.HP);
            m_bStatAbnormal = true;
        }

        // Also relies on enum order: every abnormal type declared between Provoke and
        // Ice counts as a battle status.
        if ( m_eAbnormalType >= fcE_ABNORMAL_TYPE.Provoke &&
             m_eAbnormalType <= fcE_ABNORMAL_TYPE.Ice )
        {
            m_bBattleStatusAbnormal = true;
        }

        // Only these four types set m_bComputeRate; every other type leaves it false.
        switch( m_eAbnormalType )
        {
            case fcE_ABNORMAL_TYPE.Concentration:
            case fcE_ABNORMAL_TYPE.CounterAttack:
            case fcE_ABNORMAL_TYPE.Evade:
            case fcE_ABNORMAL_TYPE.Critical:
                m_bComputeRate = true;
                break;
        }

        // This must follow the target read, since p_bEnemyTarget depends on m_eTargetType.
        if( p_bEnemyTarget ) m_bIsBuff = false;

        // For example, Damage with Turn 3 sets both flags, Death with Turn 3 sets only
        // m_bBeforeApply, and any type with Turn 1 sets neither.
        if (m_iTurn > 1 && ( m_eAbnormalType == fcE_ABNORMAL_TYPE.Damage || m_eAbnormalType == fcE_ABNORMAL_TYPE.Heal))
        {
            m_bOnApplyBuff = true;
            m_bBeforeApply = true;
        }
        else if (m_iTurn > 1 && m_eAbnormalType == fcE_ABNORMAL_TYPE.Death)
        {
            m_bBeforeApply = true;
        }

        // For example, Stun with damage rate 50 against Enemy is a damage skill, but the same row
        // against OurAll is not; Damage and BloodSucking count on any target.
        if( (m_iDamage_Rate > 0 && p_bEnemyTarget) ||
               ( m_eAbnormalType == fcE_ABNORMAL_TYPE.Damage ||
                 m_eAbnormalType == fcE_ABNORMAL_TYPE.BloodSucking )) 
            m_bDamageSkill = true;
		
		// eResult is Ok at this point.
		return eResult;
	}

    public override bool DoAfterLoad()
    {
        // Only Summon skills need post-load work; every other type returns true.
        if (m_eAbnormalType == fcE_ABNORMAL_TYPE.Summon)
        {
            // A zero key is reported as a load error instead of being looked up.
            if (m_iVal_Param == 0)
            {
                PrintError("Error!!! ( Val_Param value of " + m_eAbnormalType.ToString() + " abnormaltype is 0 )");
                return false;
            }
            // Looks up the summoned character by key in the Character data.
            m_summonCharacter = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(m_iVal_Param, fcE_DATAINFO_TYPE.Character);
            if (m_summonCharacter == null)
            {
                PrintError("Error!!! ( Not found summon character : key " + m_iVal_Param.ToString() + " )");
                return false;
            }
        }

        return true;
    }

    public string GetToolTip(fcCharacterObject co, bool showNameAndCoolTime = true, bool bshowName = false)
    {
        // A null character yields an empty tooltip.
        if (co == null)
        {
            return string.Empty;
        }

        return GetToolTip(co.p_iLevel, co.p_iDefense, showNameAndCoolTime, bshowName);
    }

    /// <summary>
    /// Builds an optional header line and then one effect text. The effect text comes from a
    /// template chosen by the abnormal type, and the steps below fill its placeholders in a set
    /// order.
    /// </summary>
    public string GetToolTip(int iLevel, int iDefense, bool showNameAndCoolTime = true, bool bshowName = false)
    {
        StringBuilder sb = new StringBuilder();

        if (showNameAndCoolTime)
        {
            // The header is wrapped in [rrggbb]...[-] color tags: yellow for the level and name,
            // green for the cooltime.
            sb.Append("[ffff00]Lv.");
            sb.Append(iLevel.ToString());
            sb.Append(" ");
            sb.Append(m_strName);
            sb.Append("[-]");
            string strCoolTime = string.Empty;
            strCoolTime = fcGameText.Instance.GetText("ToolTip_Cooltime");
            strCoolTime = strCoolTime.Replace("{Value}", m_iCooltime.ToString());
            sb.Append("[00ff00]");
            sb.Append(strCoolTime);
            sb.Append("[-]\n");
        }
        else if (bshowName)
        {
            sb.Append(m_strName);
            sb.Append("\n");
        }

        // EnemySplash skills use their own template keyed by abnormal type and return early,
        // skipping every later substitution.
        if (m_eTargetType == fcE_USE_TARGET_TYPE.EnemySplash)
        {
            StringBuilder target = new StringBuilder();
            target.Append(fcGameText.Instance.GetText("ToolTip_Target_EnemySplash_" + m_eAbnormalType.ToString()));
            target.Replace("{SkillType}", fcGameText.Instance.GetText("ToolTip_SkillType_" + m_eSkillType.ToString()));
            target.Replace("{DamageRate}", m_iDamage_Rate.ToString());
            target.Replace("{ValRate}", m_iVal_Rate.ToString());

            sb.Append(target.ToString());

            return sb.ToString();
        }

        StringBuilder effect = new StringBuilder();

        // abnormal text key
        StringBuilder toolTipKey = new StringBuilder();
        // For example, a Buff with a positive damage rate against an enemy gives
        // "ToolTip_Abn_Buff_Damage", and an allied one gives "ToolTip_Abn_Buff_Heal".
        toolTipKey.Append("ToolTip_Abn_");
        toolTipKey.Append(m_eAbnormalType.ToString());

        if (m_eAbnormalType == fcE_ABNORMAL_TYPE.Buff && m_iDamage_Rate > 0)
        {
            if (p_bEnemyTarget)
                toolTipKey.Append("_Damage");
            else
                toolTipKey.Append("_Heal");
        }
        else if(m_eAbnormalType == fcE_ABNORMAL_TYPE.Ice && m_iVal_Param > 0)
        {
            toolTipKey.Append("_Damage");
        }

        // This suffix is added after the ones above, so an on-hit BloodSucking skill gives
        // "ToolTip_Abn_BloodSucking_OnHit".
        if (m_eAbnormalType == fcE_ABNORMAL_TYPE.BloodSucking && m_eSkillType == fcE_SKILL_TYPE.Onhit)
        {
            toolTipKey.Append("_OnHit");
        }
        effect.Append(fcGameText.Instance.GetText(toolTipKey.ToString()));

        StringBuilder addEffect = new StringBuilder();
        // Ignore abnormal text and effect text
        if (m_bBattleStatusAbnormal || m_bStatAbnormal)
        {
            if (m_bDamageSkill)
            {
                effect.Replace("{Add}", fcGameText.Instance.GetText("ToolTip_Abn_Ignore_Target_Damage"));
                addEffect.Append(fcGameText.Instance.GetText("ToolTip_Abn_Target_Damage"));
            }
            else if (m_bStatAbnormal)
            {
                if(!p_bEnemyTarget)
                {
                    if(m_iDamage_Rate > 0)
                    {
                        string text = string.Empty;
                        text = fcGameText.Instance.GetText("ToolTip_Abn_Ignore_Target_Heal");
                        text = text.Replace("{Heal}", m_iDamage_Rate.ToString());
                        effect.Replace("{Add}", text);
                    }
                }
                addEffect.Append(fcGameText.Instance.GetText("ToolTip_Abn_Ignore_Target_Stat"));
            }
            else
                addEffect.Append(fcGameText.Instance.GetText("ToolTip_Abn_Ignore_Target"));
        }

        // StringBuilder.Replace swaps every occurrence, so once {Target} is filled here, the
        // generic target-type text below finds nothing to replace.
        if (addEffect.Length > 0)
            effect.Replace("{Target}", addEffect.ToString());

        // target 
        effect.Replace("{Target}", fcGameText.Instance.GetText("ToolTip_Target_" + m_eTargetType.ToString()));
        // Clears any {Add} that the branch above did not fill.
        effect.Replace("{Add}", string.Empty);
        // turn 
        if (m_iTurn > 1)
        {
            // Chooses term, after or plain turn wording from the flags set in Load; the count goes
            // into that fragment's own {Turn}.
            StringBuilder turn = new StringBuilder();
            if (m_bOnApplyBuff)
            {
                turn.Append(fcGameText.Instance.GetText("ToolTip_Skill_Turn_Term"));
            }
            else if (m_bBeforeApply)
            {
                turn.Append(fcGameText.Instance.GetText("ToolTip_Skill_Turn_After"));
            }
            else
            {
                turn.Append(fcGameText.Instance.GetText("ToolTip_Skill_Turn"));
            }
            turn.Append(" ");
            turn.Replace("{Turn}", m_iTurn.ToString());
            effect.Replace("{Turn}", turn.ToString());
        }
        else
        {
            effect.Replace("{Turn}", string.Empty);
        }

        // abnormal value , level * val_num + 
        int iValNum = 0;
        // With a zero base value the level formula is skipped. For example, Val_Num 0 with
        // Level_Num 5 shows no level-scaled value.
        if (m_iVal_Num != 0)
        {
            iValNum = GetNumValue(iLevel, iDefense);
        }

        if (iValNum != 0)
        {
            // PlusMinus  "-" is already tostring
            if (m_eAbnormalType == fcE_ABNORMAL_TYPE.Damage || m_eAbnormalType == fcE_ABNORMAL_TYPE.BloodSucking)
            {
                // Damage and BloodSucking put the value into {Damage}, so the attack-rate text
                // below no longer finds that slot. Other types take {Value} first, before
                // m_iVal_Rate can fill it.
                effect.Replace("{Damage}", Mathf.Abs(iValNum).ToString());
            }
            else
            {
                effect.Replace("{Value}", Mathf.Abs(iValNum).ToString());
            }
        }

        if (m_iVal_Rate != 0)
        {
            StringBuilder strAbnormalRate = new StringBuilder();
            strAbnormalRate.Append(Mathf.Abs(m_iVal_Rate).ToString());
            // The % is dropped only when the skill is Passive and the type is AttackSpeed; for
            // example, a passive rate of 15 shows as "15".
            if( m_eSkillType != fcE_SKILL_TYPE.Passive ||
                m_eAbnormalType != fcE_ABNORMAL_TYPE.AttackSpeed)
            {
               strAbnormalRate.Append("%");  
            }
            effect.Replace("{Value}", strAbnormalRate.ToString());
        }

        // attack rate 
        if (m_iDamage_Rate != 0)
        {
            // damage stat ignore abnormaltype
            StringBuilder dr = new StringBuilder();
            // Shown as an absolute value inside its own template.
            dr.Append(fcGameText.Instance.GetText("ToolTip_Abn_Attack_Rate"));
            dr.Replace("{DamageRate}", Mathf.Abs(m_iDamage_Rate).ToString());
            effect.Replace("{Damage}", dr.ToString());
        }
        else
        {
            effect.Replace("{Damage}", string.Empty);
        }

        // rate ignore status
        if (m_bBattleStatusAbnormal ||
            m_eAbnormalType == fcE_ABNORMAL_TYPE.BloodSucking ||
            m_eAbnormalType == fcE_ABNORMAL_TYPE.Damage)
        {
            // The chance text appears only for debuffs; a run rate of 100 or more clears {Rate}
            // instead.
            if (!m_bIsBuff)
            {
                if (m_iRun_Rate < 100)
                {
                    // 확률  확률로 ~
                    StringBuilder rate = new StringBuilder();
                    rate.Append(fcGameText.Instance.GetText("ToolTip_Abn_Ignore_Rate"));
                    rate.Replace("{Value}", m_iRun_Rate.ToString());
                    rate.Append(" ");
                    effect.Replace("{Rate}", rate.ToString());
                }
                else
                {
                    effect.Replace("{Rate}", string.Empty);
                }
            }
        }

        // PlusMinus str (완전히 버프.디버프에 따라 변경)
        if (m_bStatAbnormal)
        {
            // Plus or minus follows m_bIsBuff, so stat skills against enemies show the minus text.
            string sign = fcGameText.Instance.GetText((m_bIsBuff) ? "ToolTip_Value_Plus" : "ToolTip_Value_Minus");
            effect.Replace("{ValuePlus}", sign.ToString());   
        }

        if (m_eAbnormalType == fcE_ABNORMAL_TYPE.Buff)
        {
            string buff = fcGameText.Instance.GetText((m_bIsBuff) ? "ToolTip_DeBuff" : "ToolTip_Buff");
            effect.Replace("{Buff}", buff.ToString());

            if (!p_bEnemyTarget)
            {
                if (m_iDamage_Rate > 0)
                {
                    effect.Replace("{Heal}", m_iDamage_Rate.ToString());
                }
            }
        }
        else if (m_eAbnormalType == fcE_ABNORMAL_TYPE.Revival)
        {
            effect.Replace("{Value}", m_iVal_Param.ToString());
        }
        else if(m_eAbnormalType == fcE_ABNORMAL_TYPE.BloodSucking)
        {
            effect.Replace("{Heal}", Mathf.Abs(m_iVal_Param).ToString());
            // A param of 0 or less picks the HP-down text, and {Heal} shows its absolute value.
            string strPlusMinus = fcGameText.Instance.GetText((m_iVal_Param > 0) ? "ToolTip_Abn_BlooldSucking_HP_Up" : "ToolTip_Abn_BlooldSucking_HP_Down");
            effect.Replace("{HPStatus}", strPlusMinus.ToString());  
        }
        else if( m_eAbnormalType == fcE_ABNORMAL_TYPE.Ice && m_iVal_Param > 0 )
        {
            effect.Replace("{AddDamage}", m_iVal_Param.ToString());
        }
        else if( m_eAbnormalType == fcE_ABNORMAL_TYPE.Hide )
        {
            effect.Replace("{Critical}", m_iVal_Param.ToString());
        }
        
        // skill name last
        effect.Replace("{SkillType}", fcGameText.Instance.GetText("ToolTip_SkillType_" + m_eSkillType.ToString()));
        sb.Append(effect.ToString());

        return sb.ToString();
    }

    /// <summary>
    /// Builds a short message from "Msg_Abn_" plus the abnormal type. BloodSucking with a param of
    /// 0 or less uses the HP-down key, and only {ValuePlus} and {Buff} are filled afterwards.
    /// </summary>
    public string GetMessage()
    {
        string strResult = string.Empty;

        StringBuilder msg = new StringBuilder();
        switch (m_eAbnormalType)
        {
            case fcE_ABNORMAL_TYPE.BloodSucking:
                if (m_iVal_Param > 0)
                {
                    msg.Append(fcGameText.Instance.GetText("Msg_Abn_" + m_eAbnormalType.ToString()));
                }
                else
                {
                    msg.Append(fcGameText.Instance.GetText("Msg_Abn_BlooldSucking_HP_Down"));
                }
                break;
            default:
                msg.Append(fcGameText.Instance.GetText("Msg_Abn_" + m_eAbnormalType.ToString()));
                break;
        }

        // PlusMinus str (완전히 버프.디버프에 따라 변경)
        if (m_bStatAbnormal)
        {
            string sign = string.Empty;
            sign = fcGameText.Instance.GetText((m_bIsBuff) ? "ToolTip_Value_Plus" : "ToolTip_Value_Minus");
            msg.Replace("{ValuePlus}", sign);
        }

        if (m_eAbnormalType == fcE_ABNORMAL_TYPE.Buff)
        {
            string buff = string.Empty;
            buff = fcGameText.Instance.GetText((m_bIsBuff) ? "ToolTip_DeBuff" : "ToolTip_Buff");
            msg.Replace("{Buff}", buff);
        }

        strResult = msg.ToString();
        return strResult;
    }

    public int GetNumValue(int iLevel, int iStatDefense)
    {
        // For example, Val_Num 100, Level_Num 2.5 and level 5 give 100 + (int)(4 * 2.5) = 110;
        // level 1 gives the base value.
        int iValue = m_iVal_Num + (int)((iLevel - 1) * m_fLevel_Num);
        // Heal adds a share of the given defense: 60% for any target except OurAll and 20% for
        // OurAll. For example, defense 50 on a single ally adds 30, so 110 becomes 140; the int
        // casts truncate toward zero.
        if (m_eAbnormalType == fcE_ABNORMAL_TYPE.Heal)
        {
            int iAdd = iStatDefense;
            if (m_eTargetType != fcE_USE_TARGET_TYPE.OurAll)
            {
                iAdd = (int)(iAdd * .6f);
            }
            else
            {
                iAdd = (int)(iAdd * .2f);
            }

            iValue += iAdd;
        }

        return iValue;
    }
}
