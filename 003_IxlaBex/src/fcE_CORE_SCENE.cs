/// <summary>
/// Scene index (fcTutorialManager.m_iLoadedLevel) of the normal game screens: the main scene, 2.
/// </summary>
public enum fcE_CORE_SCENE
{
	NormalMode = 2,
}
