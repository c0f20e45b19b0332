/*
 * Reads one expedition row into public fields after the base load succeeds. The columns are read
 * in a fixed order: map key, action power, time, player level, map name and icon, the three reward
 * groups, and map rate last. Any missing column returns Fail at once, leaving earlier fields set
 * and later ones at their defaults. DoAfterLoad only reports success.
 */
using UnityEngine;
using System;

public class fcDataInfoExpedition : fcDataInfoBase
{
	public int m_iMapKey;
	public int m_iActionPower;
	public int m_iTime;
	public int m_iPlayerLevel;
	public int m_iMapRate;

	public string m_strMapName = string.Empty;
	public string m_strMapIcon = string.Empty;

	/// <summary>
	/// The size is fixed at three, one slot each for RewardGroup1, RewardGroup2 and RewardGroup3,
	/// so indexes 0 to 2 are valid.
	/// </summary>
	public int[] m_iRewardGroup = new int[3];

//=====================================================================
//      [Main Method]
//================================================
	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		// Key가 없으면 실패
		fcE_DATA_LOAD_RESULT loadResult = base.Load( dataSheet );

		if ( loadResult != fcE_DATA_LOAD_RESULT.Ok )
		{
			return loadResult;
		}

		// Map Key
		if ( false == dataSheet.GetData<int>( "MapKey", ref m_iMapKey ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// Action Power
		if ( false == dataSheet.GetData<int>( "ActionPower", ref m_iActionPower ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// Time
		if ( false == dataSheet.GetData<int>( "Time", ref m_iTime ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// Player Level
		if ( false == dataSheet.GetData<int>( "PlayerLevel", ref m_iPlayerLevel ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// Map Name
		if ( false == dataSheet.GetData<string>( "MapName", ref m_strMapName ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// Map Icon
		if ( false == dataSheet.GetData<string>( "MapIcon", ref m_strMapIcon ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// Reward
		if ( false == dataSheet.GetData<int>( "RewardGroup1", ref m_iRewardGroup[0] ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}
		
		// Reward
		if ( false == dataSheet.GetData<int>( "RewardGroup2", ref m_iRewardGroup[1] ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}
		
		// Reward
		if ( false == dataSheet.GetData<int>( "RewardGroup3", ref m_iRewardGroup[2] ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// Map Rate
		if ( false == dataSheet.GetData<int>( "MapRate", ref m_iMapRate ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	public override bool DoAfterLoad()
	{
		return true;
	}
}
