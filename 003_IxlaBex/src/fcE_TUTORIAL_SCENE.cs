/// <summary>
/// Screen of the main scene as fcTutorialManager.m_iSceneType holds it (fcE_UI_TYPE).
/// </summary>
public enum fcE_TUTORIAL_SCENE
{
	Main = (int)fcE_UI_TYPE.Main,
	Shop = (int)fcE_UI_TYPE.Shop,
}
