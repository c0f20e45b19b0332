/// <summary>
/// Screen numbers: E_SCENE_NO are fcUIManager.ChangeScene screen indices (fcE_UI_TYPE).
/// </summary>
public static class fcE_DEFINE
{
	public enum E_SCENE_NO
	{
		_0_LOBBY = (int)fcE_UI_TYPE.Main,
	}
}
