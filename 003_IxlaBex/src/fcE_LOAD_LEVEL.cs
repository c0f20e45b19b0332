/// <summary>
/// Scene index (Application.loadedLevel, fcTutorialManager.m_iLoadedLevel): 2 is the main scene
/// with the UI screens, 4 the battle scene.
/// </summary>
public enum fcE_LOAD_LEVEL
{
	UI = 2,
	BATTLE = 4,
}
