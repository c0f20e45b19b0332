/// <summary>
/// fcUIManager.ChangeScene screen indices (fcE_UI_TYPE).
/// </summary>
public static class fcE_UIMode
{
	public const int HeroInfo = (int)fcE_UI_TYPE.Hero;
	public const int Mission = (int)fcE_UI_TYPE.SelectMission;
}
