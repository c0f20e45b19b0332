/// <summary>
/// Continents by their index (fcDataInfoPlanet.m_iContinentIndex); the ground continent is 0.
/// </summary>
public enum fcE_CONTINENT_TYPE
{
	fcELC_GROUND = 0,
}
