/// <summary>
/// Holds one character's integer stats in an array indexed by fcE_STAT_TYPE values, with a named
/// property over each of eight slots. SetStates zeroes the array and rebuilds the base values from
/// character data, level and upgrade level. The other methods then add on top of that: item stats,
/// another stat block, leader bonuses, event buffs and a raid boss percentage boost. Every adder is
/// cumulative, so the result depends on starting from Reset or SetStates before stacking bonuses.
/// Base counter attack, evade and critical come from the shared fcDataManager singleton rather than
/// from the character.
/// </summary>
public class fcCharacterStates
{
    /// <summary>
    /// Sized to fcE_STAT_TYPE.Count, so every stat value below Count has a slot; Count itself is
    /// out of range and AddItemStates uses it as the empty marker.
    /// </summary>
    public int[]        m_StatList = new int[(int)fcE_STAT_TYPE.Count];

    public fcCharacterStates() { }

    //===================================================//

    public int          p_iHP
    {
        get { return m_StatList[(int)fcE_STAT_TYPE.HP];      }
        set { this.m_StatList[(int)fcE_STAT_TYPE.HP] = value; }        
    }

    public int          p_iAttack
    {
        get { return m_StatList[(int)fcE_STAT_TYPE.Attack]; }
        set { this.m_StatList[(int)fcE_STAT_TYPE.Attack] = value; }        
    }

    public int          p_iDefense
    {
        get { return m_StatList[(int)fcE_STAT_TYPE.Defense]; }
        set { this.m_StatList[(int)fcE_STAT_TYPE.Defense] = value; }        
    }

    public int          p_iAttackSpeed
    {
        get { return m_StatList[(int)fcE_STAT_TYPE.AttackSpeed]; }
        set { this.m_StatList[(int)fcE_STAT_TYPE.AttackSpeed] = value; }        
    }

    public int          p_iConcentration
    {
        get { return m_StatList[(int)fcE_STAT_TYPE.Concentration]; }
        set { this.m_StatList[(int)fcE_STAT_TYPE.Concentration] = value; }        
    }

    public int          p_iCounterAttack
    {
        get { return m_StatList[(int)fcE_STAT_TYPE.CounterAttack]; }
        set { this.m_StatList[(int)fcE_STAT_TYPE.CounterAttack] = value; }        
    }

    public int          p_iEvade
    {
        get { return m_StatList[(int)fcE_STAT_TYPE.Evade]; }
        set { this.m_StatList[(int)fcE_STAT_TYPE.Evade] = value; }        
    }

    public int          p_iCritical
    {
        get { return m_StatList[(int)fcE_STAT_TYPE.Critical]; }
        set { this.m_StatList[(int)fcE_STAT_TYPE.Critical] = value; }        
    }

    //===================================================//
    
    public void         Reset()
    {
        // Zeroes every slot, including ones SetStates never assigns such as Concentration, so
        // those start at zero until an item or buff adds to them.
        for (int i=0;i<this.m_StatList.Length;++i)
        {
            this.m_StatList[i] = 0;
        }        
    }

    public void         SetStates(fcDataInfoCharacter  dataCharacter,
                                  int iLevel,
                                  int iUpgradeLevel)
    {
        // Clears leftovers from any earlier call; without it, slots not assigned below would keep
        // stale values.
        this.Reset();

        // Level 1 gives the base value, and each further level adds the per-level growth,
        // truncated once: base 100, growth 12.5 and level 5 give 100 + (int)(12.5 * 4) = 150.
        this.p_iHP                = dataCharacter.m_iHP + (int)((float)dataCharacter.m_LevelStat.m_fHP * (float)(iLevel - 1));     
        this.p_iAttack            = dataCharacter.m_iAttack + (int)((float)dataCharacter.m_LevelStat.m_fAttack * (float)(iLevel - 1));     
        this.p_iDefense           = dataCharacter.m_iDefense + (int)((float)dataCharacter.m_LevelStat.m_fDefense * (float)(iLevel - 1));
        // Attack speed has no level growth and takes the base value as is.
        this.p_iAttackSpeed       = dataCharacter.m_iAttackSpeed;   

                                                                
        int iCounterAttack = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iCounterAttack;
        // Integer division halves the shared value for characters not flagged as starting players,
        // so 15 becomes 7.
        if (!dataCharacter.m_bStartPlayer)
            iCounterAttack = iCounterAttack/2;

        this.p_iCounterAttack     = iCounterAttack;
        this.p_iEvade             = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEvade;
        this.p_iCritical          = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iCritical;
       
        // Upgrades apply only for positive levels. Each formula receives the already level-scaled
        // stat, and its result is added on top.
        if (0 < iUpgradeLevel)
        {
            this.p_iHP              += fcFormula.UpgradeStateHP(iUpgradeLevel, this.p_iHP);
            this.p_iAttack          += fcFormula.UpgradeStateAttack(iUpgradeLevel, this.p_iAttack);
            this.p_iDefense         += fcFormula.UpgradeStateDefense(iUpgradeLevel, this.p_iDefense);
        }  
    }

    public void         AddItemStates(fcDataInfoItem dataItem)
    {
        // Each of the three item stat pairs is skipped when its type is Count or its value is
        // zero. A negative value lowers the stat.
        if ((dataItem.m_eStatType1 != fcE_STAT_TYPE.Count) && (dataItem.m_iStatValue1 != 0))
            this.m_StatList[(int)dataItem.m_eStatType1] += dataItem.m_iStatValue1;

        if ((dataItem.m_eStatType2 != fcE_STAT_TYPE.Count) && (dataItem.m_iStatValue2 != 0))
            this.m_StatList[(int)dataItem.m_eStatType2] += dataItem.m_iStatValue2;

        if ((dataItem.m_eStatType3 != fcE_STAT_TYPE.Count) && (dataItem.m_iStatValue3 != 0))
            this.m_StatList[(int)dataItem.m_eStatType3] += dataItem.m_iStatValue3;        
    }
    
    public void         AddStates(fcCharacterStates addstates)
    {
        // Adds every slot of the other block into this one; the other block is left unchanged.
        for (int i=0;i<this.m_StatList.Length;++i)
        {
            this.m_StatList[i] += addstates.m_StatList[i];
        }
    }
    
    public void         SetLeaderStat(fcDataInfoCharacter dataCharacter)
    {
        // Normal grade gives no leader bonus.
        if (dataCharacter.m_eGradeType == fcE_GRADE_TYPE.Normal)
            return;
    
        // The bonus grows with the grade's enum value minus one. For a grade whose value is 3, the
        // index is 2, so an Attacker adds 50 + 20 = 70 attack and a Hybrid adds 30 + 10 = 40 to
        // both attack and defense; Summon and other classes add nothing.
        int iGradeIndex = (int)(dataCharacter.m_eGradeType) - 1;
        if (dataCharacter.m_eClassType == fcE_CLASS_TYPE.Attacker)          
        {
            //공격력 +
            this.p_iAttack += 50 + (iGradeIndex * 10);
        }
        else if (dataCharacter.m_eClassType == fcE_CLASS_TYPE.Defender)     
        {
            //방어력 +
            this.p_iDefense += 50 + (iGradeIndex * 10);
        }
        else if (dataCharacter.m_eClassType == fcE_CLASS_TYPE.Supporter)    
        {
            //체력 +
            this.p_iHP += 50 + (iGradeIndex * 10);
        }
        else if (dataCharacter.m_eClassType == fcE_CLASS_TYPE.Hybrid) 
        {
            //방어력,공격력 +
            this.p_iAttack += 30 + (iGradeIndex * 5);
            this.p_iDefense += 30 + (iGradeIndex * 5);
        }
        else if (dataCharacter.m_eClassType == fcE_CLASS_TYPE.Summon)                            
            return;
    }   

    public void         SetEventBuffStat(fcDataInfoEventBuff eventBuff)
    {
        // Attack, defense and HP buffs add ten per point of m_Param1, so a parameter of 3 adds 30.
        // The other stat buffs add m_Param1 unscaled, and buff types not listed change nothing.
        if (eventBuff.m_eBuffType == fcE_EVENTBUFF_TYPE.Attack)
        {
            this.p_iAttack += 10*eventBuff.m_Param1;
        }
        else if (eventBuff.m_eBuffType == fcE_EVENTBUFF_TYPE.Defense)
        {
            this.p_iDefense += 10*eventBuff.m_Param1;
        }
        else if (eventBuff.m_eBuffType == fcE_EVENTBUFF_TYPE.HP)
        {
            this.p_iHP += 10*eventBuff.m_Param1;
        }
        else if (eventBuff.m_eBuffType == fcE_EVENTBUFF_TYPE.AttackSpeed)
        {
            this.p_iAttackSpeed += eventBuff.m_Param1;
        }
        else if (eventBuff.m_eBuffType == fcE_EVENTBUFF_TYPE.Evade)
        {
            this.p_iEvade += eventBuff.m_Param1;
        }
        else if (eventBuff.m_eBuffType == fcE_EVENTBUFF_TYPE.CounterAttack)
        {
            this.p_iCounterAttack += eventBuff.m_Param1;
        }
        else if (eventBuff.m_eBuffType == fcE_EVENTBUFF_TYPE.Critical)
        {
            this.p_iCritical += eventBuff.m_Param1;
        }
        else if (eventBuff.m_eBuffType == fcE_EVENTBUFF_TYPE.Concentration)
        {
            this.p_iConcentration += eventBuff.m_Param1;
        }
    }

    public void         SetRaidBossPowerUp(int iPower)
    {
        // iPower is a percentage: 20 gives a rate of 0.2, so attack 500 becomes 500 + 100 = 600
        // and attack speed 13 becomes 13 + (int)2.6 = 15.
        float fRate = (float)iPower * 0.01f;
        this.p_iAttack          += (int)((float)this.p_iAttack * fRate);
        this.p_iAttackSpeed     += (int)((float)this.p_iAttackSpeed * fRate);
    }
}
