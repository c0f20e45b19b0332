/// <summary>
/// Scene index (Application.loadedLevel) of the battle scene, 4.
/// </summary>
public enum fcE_GAME_LEVEL
{
	BATTLE_VS = 4,
}
