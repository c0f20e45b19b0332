/*
 * Reads a hero level row: the base load runs first, then the Exp column goes into m_iExp. Fail is
 * returned if Exp is missing.
 */
using UnityEngine;

public class fcDataInfoHeroLevel : fcDataInfoBase
{
	/// <summary>
	/// Stays 0 unless Load reads it.
	/// </summary>
	public int m_iExp;

	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		// Key가 없으면 실패
		fcE_DATA_LOAD_RESULT loadResult = base.Load( dataSheet );

		if ( loadResult != fcE_DATA_LOAD_RESULT.Ok )
		{
			return loadResult;
		}

		// 경험치
		if ( false == dataSheet.GetData<int>( "Exp", ref m_iExp ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		return fcE_DATA_LOAD_RESULT.Ok;
	}
}
