using UnityEngine;

/// <summary>
/// One dark dungeon floor and the planet (map) it is fought on.
/// </summary>
public class fcDataInfoDarkDungeon : fcDataInfoBase
{
	public int						m_iFloor			= 0;
	public int						m_iPlanetKey		= 0;

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;

		if(!dataSheet.GetData("Floor", ref m_iFloor))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("PlanetKey", ref m_iPlanetKey))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}
}
