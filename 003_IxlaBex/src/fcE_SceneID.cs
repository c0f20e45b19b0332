/// <summary>
/// fcUIManager.ChangeScene screen indices (fcE_UI_TYPE).
/// </summary>
public static class fcE_SceneID
{
	public const int Stage = (int)fcE_UI_TYPE.SelectMission;
	public const int Hero = (int)fcE_UI_TYPE.Hero;
}
