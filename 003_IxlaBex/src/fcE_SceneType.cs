/// <summary>
/// fcUIManager.ChangeScene screen indices (fcE_UI_TYPE).
/// </summary>
public static class fcE_SceneType
{
	public const int FriendPanel = (int)fcE_UI_TYPE.Friend;
}
