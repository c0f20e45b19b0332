/// <summary>
/// fcUIManager.ChangeScene screen indices (fcE_UI_TYPE).
/// </summary>
public static class fcE_GAME_STATE
{
	public const int VISIT = (int)fcE_UI_TYPE.Visit;
}
