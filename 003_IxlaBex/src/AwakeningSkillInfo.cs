/// <summary>
/// Builds the localized description text for one merged awakening-skill entry, where each numeric
/// field is held as a min/max range instead of a single value. GetToolTip picks a text template key
/// from the abnormal type and a few skill flags, fetches it through fcGameText, and then fills
/// placeholders such as {Target}, {Add}, {Turn}, {Damage}, {Value}, {Rate} and {Heal} with either a
/// single number or a "min~max" range. Flags such as enemy target, buff and stat abnormal come from
/// the fcDataInfoSkill record found by m_iKey, while the numbers come from this entry's ranges.
/// Several placeholders can be written by more than one step, so the order of the Replace calls
/// decides which text wins.
/// </summary>
public class AwakeningSkillInfo
{ 
	/// <summary>
	/// Key of the skill record that first created this entry; GetToolTip reads that record's flags
	/// and scaling.
	/// </summary>
	public int m_iKey;
	public fcE_SKILL_TYPE m_eSkillType;
	public fcE_ABNORMAL_TYPE m_eAbnormalType;
	public fcE_USE_TARGET_TYPE m_eTargetType;
	/// <summary>
	/// Each Min/Max pair is the smallest and largest value of one skill field over all merged
	/// skills; the two are equal when only one skill contributed.
	/// </summary>
	public int m_iDamage_Rate_Min;

	public int m_iDamage_Rate_Max;

	public int m_iVal_Param_Min;

	public int m_iVal_Param_Max;

	public int m_iTurn_Min;

	public int m_iTurn_Max;

	public int m_iRun_Rate_Min;

	public int m_iRun_Rate_Max;

	public int m_iVal_Num_Min;

	public int m_iVal_Num_Max;

	public int m_iVal_Rate_Min;

	public int m_iVal_Rate_Max;

	public string GetToolTip(int iLevel, int iDefense)
	{
		fcDataInfoSkill skillInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(this.m_iKey, fcE_DATAINFO_TYPE.Skill);
		// An unknown key yields an empty tooltip rather than a partly filled template.
		if (skillInfo == null)
		{
			return string.Empty;
		}
		System.Text.StringBuilder strTooltip = new System.Text.StringBuilder();
		System.Text.StringBuilder strDetailToolTip = new System.Text.StringBuilder();
		System.Text.StringBuilder strToolTip = new System.Text.StringBuilder();
		// Template key is "ToolTip_Abn_" plus the enum name and an optional suffix; for example, a
		// Buff with a damage rate max of 20 on a non-enemy target gives "ToolTip_Abn_Buff_Heal".
		strToolTip.Append("ToolTip_Abn_");
		strToolTip.Append(this.m_eAbnormalType.ToString());
		if (this.m_eAbnormalType == fcE_ABNORMAL_TYPE.Buff && 0 < this.m_iDamage_Rate_Max)
		{
			if (skillInfo.p_bEnemyTarget)
			{
				strToolTip.Append("_Damage");
			}
			else
			{
				strToolTip.Append("_Heal");
			}
		}
		else if (this.m_eAbnormalType == fcE_ABNORMAL_TYPE.Ice && 0 < this.m_iVal_Param_Max)
		{
			strToolTip.Append("_Damage");
		}
		if (this.m_eAbnormalType == fcE_ABNORMAL_TYPE.BloodSucking && this.m_eSkillType == fcE_SKILL_TYPE.Onhit)
		{
			strToolTip.Append("_OnHit");
		}
		// From here on the template is edited with StringBuilder.Replace, which replaces every
		// occurrence and does nothing when a placeholder is absent.
		strDetailToolTip.Append(fcSingleton<fcGameText>.Instance.GetText(strToolTip.ToString())); 

		System.Text.StringBuilder strAbnormalTarget = new System.Text.StringBuilder();
		// These branches fill {Add} and choose a special {Target} text before the generic target
		// and {Add} replacements run.
		if (skillInfo.m_bBattleStatusAbnormal || skillInfo.m_bStatAbnormal)
		{
			if (skillInfo.m_bDamageSkill)
			{
				strDetailToolTip.Replace("{Add}", fcSingleton<fcGameText>.Instance.GetText("ToolTip_Abn_Ignore_Target_Damage"));
				strAbnormalTarget.Append(fcSingleton<fcGameText>.Instance.GetText("ToolTip_Abn_Target_Damage"));
			}
			else if (skillInfo.m_bStatAbnormal)
			{
				if (!skillInfo.p_bEnemyTarget && 0 < this.m_iDamage_Rate_Max)
				{
					string strHealAdd = string.Empty; 
					strHealAdd = fcSingleton<fcGameText>.Instance.GetText("ToolTip_Abn_Ignore_Target_Heal");
					if (this.m_iDamage_Rate_Min == this.m_iDamage_Rate_Max)
					{
						strHealAdd = strHealAdd.Replace("{Heal}", this.m_iDamage_Rate_Min.ToString());
					}
					else
					{
						strHealAdd = strHealAdd.Replace("{Heal}", this.m_iDamage_Rate_Min.ToString() + "~" + this.m_iDamage_Rate_Max.ToString());
					}
					strDetailToolTip.Replace("{Add}", strHealAdd);
				}
				strAbnormalTarget.Append(fcSingleton<fcGameText>.Instance.GetText("ToolTip_Abn_Ignore_Target_Stat"));
			}
			else
			{
				strAbnormalTarget.Append(fcSingleton<fcGameText>.Instance.GetText("ToolTip_Abn_Ignore_Target"));
			}
		}
		if (0 < strAbnormalTarget.Length)
		{
			strDetailToolTip.Replace("{Target}", strAbnormalTarget.ToString());
		}
		// Only reaches {Target} when the special text above was empty, because an earlier Replace
		// already consumed the placeholder.
		strDetailToolTip.Replace("{Target}", fcSingleton<fcGameText>.Instance.GetText("ToolTip_Target_" + this.m_eTargetType.ToString()));
		// Clears any {Add} that no branch filled.
		strDetailToolTip.Replace("{Add}", string.Empty);

		
		// Turn text appears only when the longest duration exceeds one turn; for example, turns 2
		// and 3 give "2~3" plus a trailing space, while 0 or 1 removes {Turn}.
		if (1 < this.m_iTurn_Max)
		{
			System.Text.StringBuilder StrTmp = new System.Text.StringBuilder();
			if (skillInfo.m_bOnApplyBuff)
			{
				StrTmp.Append(fcSingleton<fcGameText>.Instance.GetText("ToolTip_Skill_Turn_Term"));
			}
			else if (skillInfo.m_bBeforeApply)
			{
				StrTmp.Append(fcSingleton<fcGameText>.Instance.GetText("ToolTip_Skill_Turn_After"));
			}
			else
			{
				StrTmp.Append(fcSingleton<fcGameText>.Instance.GetText("ToolTip_Skill_Turn"));
			}
			StrTmp.Append(" ");
			if (this.m_iTurn_Min == this.m_iTurn_Max)
			{
				StrTmp.Replace("{Turn}", this.m_iTurn_Min.ToString());
			}
			else
			{
				StrTmp.Replace("{Turn}", this.m_iTurn_Min.ToString() + "~" + this.m_iTurn_Max.ToString());
			}

			strDetailToolTip.Replace("{Turn}", StrTmp.ToString());
		}
		else
		{
			strDetailToolTip.Replace("{Turn}", string.Empty);
		}

		int iValueMin = 0;
		int iValueMax = 0;
		int iOrgNum = 0;
		// Temporarily swaps m_iVal_Num on the looked-up skill record so GetNumValue scales the max
		// and then the min count by level and defense, then puts the original value back.
		if (0 != this.m_iVal_Num_Max)
		{
			iOrgNum = skillInfo.m_iVal_Num;
			skillInfo.m_iVal_Num = this.m_iVal_Num_Max;
			iValueMax = skillInfo.GetNumValue(iLevel, iDefense);
			skillInfo.m_iVal_Num = this.m_iVal_Num_Min;
			iValueMin = skillInfo.GetNumValue(iLevel, iDefense);
			skillInfo.m_iVal_Num = iOrgNum;
		}
		// Shown as absolute values, so min -5 and max -8 render as "5~8"; Damage and BloodSucking
		// write to {Damage}, and other types write to {Value}.
		if (0 != iValueMax)
		{
			if (this.m_eAbnormalType == fcE_ABNORMAL_TYPE.Damage ||
				this.m_eAbnormalType == fcE_ABNORMAL_TYPE.BloodSucking)
			{
				if (System.Math.Abs(iValueMin) == System.Math.Abs(iValueMax))
				{
					strDetailToolTip.Replace("{Damage}", System.Math.Abs(iValueMin).ToString());
				}
				else
				{
					strDetailToolTip.Replace("{Damage}", System.Math.Abs(iValueMin).ToString() + "~" + System.Math.Abs(iValueMax).ToString());
				}
			}
			else
			{
				if (System.Math.Abs(iValueMin) == System.Math.Abs(iValueMax))
				{
					strDetailToolTip.Replace("{Value}", System.Math.Abs(iValueMin).ToString());
				}
				else
				{
					strDetailToolTip.Replace("{Value}", System.Math.Abs(iValueMin).ToString() + "~" + System.Math.Abs(iValueMax).ToString());
				}
			}
		}

		// Writes only into a {Value} still left after the scaled value above; a percent sign is
		// added except for passive AttackSpeed entries, so 10 and 15 give "10~15%".
		if (0 != this.m_iVal_Rate_Max)
		{
			System.Text.StringBuilder StrVal = new System.Text.StringBuilder();
			if (System.Math.Abs(this.m_iVal_Rate_Min) == System.Math.Abs(this.m_iVal_Rate_Max))
			{
				StrVal.Append(System.Math.Abs(this.m_iVal_Rate_Min).ToString());
			}
			else
			{
				StrVal.Append(System.Math.Abs(this.m_iVal_Rate_Min).ToString() + "~" + System.Math.Abs(this.m_iVal_Rate_Max).ToString());
			}
			if (this.m_eSkillType != fcE_SKILL_TYPE.Passive || this.m_eAbnormalType != fcE_ABNORMAL_TYPE.AttackSpeed)
			{
				StrVal.Append('%');
			}
			strDetailToolTip.Replace("{Value}", StrVal.ToString());
		}
		// If {Damage} survived the scaled-value step, it receives the attack-rate text; for
		// example, rates 120 and 150 fill {DamageRate} with "120~150". With no damage rate, it is
		// removed.
		if (0 != this.m_iDamage_Rate_Max)
		{
			System.Text.StringBuilder StrDamageRate = new System.Text.StringBuilder();
			StrDamageRate.Append(fcSingleton<fcGameText>.Instance.GetText("ToolTip_Abn_Attack_Rate"));
			if (System.Math.Abs(this.m_iDamage_Rate_Min) == System.Math.Abs(this.m_iDamage_Rate_Max))
			{
				StrDamageRate.Replace("{DamageRate}", System.Math.Abs(this.m_iDamage_Rate_Min).ToString());
			}
			else
			{
				StrDamageRate.Replace("{DamageRate}", System.Math.Abs(this.m_iDamage_Rate_Min).ToString() + "~" + System.Math.Abs(this.m_iDamage_Rate_Max).ToString());
			}
			strDetailToolTip.Replace("{Damage}", StrDamageRate.ToString());
		}
		else
		{
			strDetailToolTip.Replace("{Damage}", string.Empty);
		}
		if (skillInfo.m_bBattleStatusAbnormal || this.m_eAbnormalType == fcE_ABNORMAL_TYPE.BloodSucking ||
			this.m_eAbnormalType == fcE_ABNORMAL_TYPE.Damage)
		{
			if (!skillInfo.m_bIsBuff)
			{
				// A max run rate of 100 or more removes {Rate}. Buff entries skip this block, so
				// any {Rate} in their template stays unfilled.
				if (this.m_iRun_Rate_Max < 100)
				{
					System.Text.StringBuilder strRunRate = new System.Text.StringBuilder();
					strRunRate.Append(fcSingleton<fcGameText>.Instance.GetText("ToolTip_Abn_Ignore_Rate"));
					if (this.m_iRun_Rate_Min == this.m_iRun_Rate_Max)
					{
						strRunRate.Replace("{Value}", this.m_iRun_Rate_Min.ToString());
					}
					else
					{
						strRunRate.Replace("{Value}", this.m_iRun_Rate_Min.ToString() + "~" + this.m_iRun_Rate_Max.ToString());
					}
					strRunRate.Append(" ");
					strDetailToolTip.Replace("{Rate}", strRunRate.ToString());
				}
				else
				{
					strDetailToolTip.Replace("{Rate}", string.Empty);
				}
			}
		}

		if (skillInfo.m_bStatAbnormal)
		{
			string strValuePlus = fcSingleton<fcGameText>.Instance.GetText(skillInfo.m_bIsBuff ? "ToolTip_Value_Plus" : "ToolTip_Value_Minus");
			strDetailToolTip.Replace("{ValuePlus}", strValuePlus.ToString());
		}

		// The remaining type-specific placeholders are filled from the m_iVal_Param range, with
		// one branch per abnormal type.
		if (this.m_eAbnormalType == fcE_ABNORMAL_TYPE.Buff)
		{
			string strBuff = fcSingleton<fcGameText>.Instance.GetText(skillInfo.m_bIsBuff ? "ToolTip_DeBuff" : "ToolTip_Buff");
			strDetailToolTip.Replace("{Buff}", strBuff.ToString());
			if (!skillInfo.p_bEnemyTarget && 0 < this.m_iDamage_Rate_Max)
			{
				if (this.m_iDamage_Rate_Min == this.m_iDamage_Rate_Max)
				{
					strDetailToolTip.Replace("{Heal}", this.m_iDamage_Rate_Min.ToString());
				}
				else
				{
					strDetailToolTip.Replace("{Heal}", this.m_iDamage_Rate_Min.ToString() + "~" + this.m_iDamage_Rate_Max.ToString());
				}
			}
		}
		else if (this.m_eAbnormalType == fcE_ABNORMAL_TYPE.Revival)
		{
			if (this.m_iVal_Param_Min == this.m_iVal_Param_Max)
			{
				strDetailToolTip.Replace("{Value}", this.m_iVal_Param_Min.ToString());
			}
			else
			{
				strDetailToolTip.Replace("{Value}", this.m_iVal_Param_Min.ToString() + "~" + this.m_iVal_Param_Max.ToString());
			}
		}
		else if (this.m_eAbnormalType == fcE_ABNORMAL_TYPE.BloodSucking)
		{
			if (System.Math.Abs(this.m_iVal_Param_Min) == System.Math.Abs(this.m_iVal_Param_Max))
			{
				strDetailToolTip.Replace("{Heal}", System.Math.Abs(this.m_iVal_Param_Min).ToString());
			}
			else
			{
				strDetailToolTip.Replace("{Heal}", System.Math.Abs(this.m_iVal_Param_Min).ToString() + "~" + System.Math.Abs(this.m_iVal_Param_Max).ToString());
			}
			// The sign of the max param chooses between the HP-up and HP-down text.
			string strHPStatus = fcSingleton<fcGameText>.Instance.GetText(0f < this.m_iVal_Param_Max ? "ToolTip_Abn_BlooldSucking_HP_Up" : "ToolTip_Abn_BlooldSucking_HP_Down");
			strDetailToolTip.Replace("{HPStatus}", strHPStatus.ToString());
		}
		else if (this.m_eAbnormalType == fcE_ABNORMAL_TYPE.Ice && 0 < this.m_iVal_Param_Max)
		{
			// Ice always shows "min~max", even when both values are equal.
			strDetailToolTip.Replace("{AddDamage}", this.m_iVal_Param_Min.ToString() + "~" + this.m_iVal_Param_Max.ToString());
		}
		else if (this.m_eAbnormalType == fcE_ABNORMAL_TYPE.Hide)
		{
			if (this.m_iVal_Param_Min == this.m_iVal_Param_Max)
			{
				strDetailToolTip.Replace("{Critical}", this.m_iVal_Param_Min.ToString());
			}
			else
			{
				strDetailToolTip.Replace("{Critical}", this.m_iVal_Param_Min.ToString() + "~" + this.m_iVal_Param_Max.ToString());
			}
		}

		// The skill-type label is filled last and applies to every template that contains
		// {SkillType}.
		strDetailToolTip.Replace(
			"{SkillType}", fcSingleton<fcGameText>.Instance.GetText("ToolTip_SkillType_" + this.m_eSkillType.ToString()));

		strTooltip.Append(strDetailToolTip.ToString());

		return strTooltip.ToString();
	}	
}
