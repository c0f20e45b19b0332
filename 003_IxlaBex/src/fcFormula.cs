/*
 * Static game balance formulas for sale prices, upgrade odds and costs, experience rewards and
 * time conversions. Each is a plain calculation from its arguments, except UpgradeGold, which also
 * reads the service type and a rate from fcDataManager. Grade enums are used as their integer
 * values, so the enum's numeric order drives every grade term.
 */
using UnityEngine;
using System;

public static class fcFormula
{
    public static int SellHero(fcE_GRADE_TYPE eGrade, int iLevel)
    {
        // The level part equals (iLevel - 1) * 50, so grade 1 at level 5 gives 200 + 600 + 200 =
        // 1000.
        int iGrade = (int)eGrade;

        // 기본 : 200 ( 0등급 )
        // 등급 : 600
        // 레벨 : 3레벨부터 50

        return 200 + (iGrade * 600) + (50 + ((iLevel - 2) * 50));
    }

    public static int SellItem( fcE_GRADE_TYPE eGrade )
    {
        // Half the base-plus-grade price, truncated: grade 2 gives (200 + 1200) / 2 = 700.
        int iGrade = (int)eGrade;

        // 기본 : 200 ( 0등급 )
        // 등급 : 600
        return (200 + ( iGrade * 600 )) / 2;
    }

	
	public static int ReviveGold(int hero_level, fcE_GRADE_TYPE eGrade)
	{
		// 10 gold per level, so level 3 gives 30.
		return 10+(hero_level-1)*10;
	}


    public static float UpgradeRate(fcE_GRADE_TYPE eMainGrade, fcE_GRADE_TYPE eSubGrade)
    {
		//100%, 50%, 25%, 10%, 1%,0.1%
        float[] f = new float[] { 100.0f, 50.0f, 25.0f, 10.0f, 1.0f,0.1f };

		// The grade gap indexes the table, clamped to 0..5. Main 3 over sub 1 gives 25%, while a
		// sub grade at or above the main gives 100%.
		int higher_then_main = (int)eMainGrade - (int)eSubGrade;
		int realRatio = Mathf.Max(0, higher_then_main);
		realRatio = Mathf.Min(5, realRatio);

        return f[realRatio];
    }  

    public static int UpgradeGold( fcE_GRADE_TYPE eGrade, int iUpgrade )
    {		
		float grade = (int)eGrade;
		if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.VALREVO && (int)eGrade < 3 ) // Until class 2
		{
			// Grade 2 at upgrade 1 gives 4 * 400 * rate = 1600 * rate, truncated toward zero.
			return (int)( (1 + grade * 1.5f) * (200 + iUpgrade*200) * fcDataManager.Instance.m_OtherData.m_fHeroUpgradeGoldRate);
		}
		else
		{
			return (int)( (1 + grade * 1.2f) * (500 + iUpgrade*300) * fcDataManager.Instance.m_OtherData.m_fHeroUpgradeGoldRate);
		}
    }
    
    // 조합비용
	public static int CombinationGold( fcE_GRADE_TYPE eGrade )
	{	
        return 0;
    }

    // 초월비용 추가cost 5000+등급x2000  x (1 +등급x0.5)
	public static int TranscendGold( fcE_GRADE_TYPE eGrade )
	{	
		float grade = (int)eGrade;
		// Grade 2 gives 9000 * 2 = 18000.
		return (int)( (5000 + grade * 2000) * (1+ grade * 0.5f) );
	}
    // 강화 스탯 증가량
    public static int UpgradeStateAttack(int iUpgrade, int iState)
    {
        // 10% of the stat per upgrade, truncated: stat 55 at upgrade 3 gives 165 / 10 = 16.
        int iValue = (iState * iUpgrade ) / 10;
        return iValue;
    }
    public static int UpgradeStateDefense(int iUpgrade, int iState)
    {
        int iValue = (iState * iUpgrade ) / 10;
        return iValue;

    }
    public static int UpgradeStateHP(int iUpgrade, int iState)
    {
        int iValue = (iState * iUpgrade ) / 10;
        return iValue;
    }

    public static int UpgradeCount(fcE_GRADE_TYPE eGrade)
    {
        int iGrade = (int)eGrade;
        // Grade 3 allows 11.
        return 5 + (iGrade * 2);
    }

	public static int UpgradeCountCharge(fcE_GRADE_TYPE eGrade)
	{
		int iGrade = (int)eGrade;
		// Grade 0 gives 0 and grade 3 gives 7.
		return (int)Math.Pow(2, iGrade)-1;
	}
	// RL 만들기 비용
	public static int MakingAccessory(fcE_GRADE_TYPE eGrade)
	{
		int iGrade = (int)eGrade;
		// Grade 2 gives 3000.
		return (1+iGrade)*1000;
	}

	// 변신비용
	public static int ChangeHero(fcE_GRADE_TYPE eGrade)
	{
		int iGrade = (int)eGrade;
		return (1+iGrade)*1000;
	}

    public static long ToUnixtime(DateTime date)
    {
        DateTime unixStartTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Subtraction ignores DateTime.Kind, so the input is counted as if it were UTC;
        // Convert.ToInt64 rounds fractional seconds to the nearest whole rather than truncating.
        return Convert.ToInt64((date - unixStartTime).TotalSeconds);
    }

    public static void ConvertTimeInfoSeconds( int iSeconds, out int iDay, out int iHour, out int iMinute, out int iSecond )
    {
        // 90061 seconds gives 1 day, 1 hour, 1 minute and 1 second.
        iDay = iSeconds / ( 60 * 60 * 24 );
        iHour = ( iSeconds - ( iDay * 60 * 60 * 24 ) ) / ( 60 * 60 );
        iMinute = ( iSeconds / 60 ) % 60;
        iSecond = ( iSeconds % 60 );
    }

	public static int ReviveHeroTime( int iLevel, bool bGold)
	{
        if (bGold)
        {
            // Level 3 gives 85 with gold and (45 + 80) * 2 = 250 without.
            return 45 + ((iLevel - 1) * 20);
        }
        else
        {
            return (45 + ((iLevel - 1) * 40)) * 2;
        }
	}

    public static int ExpandSlotNeedGold(int iLevel)
    {
        // Only levels 20 through 199 have a price, others give -1; level 30 costs 300 * 11 = 3300.
        if (iLevel < 20 || iLevel >= 200)
        {
            return -1;
        }
        return iLevel * 10 * ( iLevel - 19 );
    }

    public static int AddHeroExp(int iMonsterLevel, fcE_GRADE_TYPE eMonsterGrade)
    {
        // The float product is truncated before doubling, so the result is always even.
        return (int)(iMonsterLevel * ( (int)eMonsterGrade + 1 ) * 1.4f) * 2;
    }

    public static int AddPlayerExp(fcE_MISSION_MODE_TYPE eMissionType, int iSpaceIndex, int iContinentIndex, int iMissionIndex, bool bWin)
    {
        int iResult = 10;

        switch( eMissionType )
        {
            case fcE_MISSION_MODE_TYPE.Normal:
                // Space
                if( iSpaceIndex > 0 )
                {
                    iResult = 80;
                }
                else
                {
                    // Continent 2, mission 3 gives 1 + 10 + 2 = 13, or 6 on a loss.
                    iResult = 1 + ( iContinentIndex - 1 ) * 10 + ( iMissionIndex - 1 );
                }
            break;

            case fcE_MISSION_MODE_TYPE.Hell:        
            case fcE_MISSION_MODE_TYPE.Event:
                iResult = 80;
            break;

            case fcE_MISSION_MODE_TYPE.PVP:
                iResult = 6;
            break;

            case fcE_MISSION_MODE_TYPE.Dungeon:
                iResult = iMissionIndex;
            break;

            case fcE_MISSION_MODE_TYPE.Raid:
			case fcE_MISSION_MODE_TYPE.GuildBossRaid:
			case fcE_MISSION_MODE_TYPE.DarkRaid:
                iResult = 10;
            break;

            case fcE_MISSION_MODE_TYPE.DarkDungeon:
                // These return before the loss halving, so they give 1 whether won or lost.
                return 1;

            default:
                return 1;
        }

        if( false == bWin )
            iResult /= 2;

        return iResult;
    }   
}
