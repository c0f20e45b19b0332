/// <summary>
/// fcUIManager.ChangeScene screen indices (fcE_UI_TYPE). FriendPanel: the hero screen, whose code in
/// friend mode (fcUIM_Visit.p_bFriendMode) lists the visited friend's heroes (fcFriendManager.m_HaveHeroList).
/// </summary>
public static class fcE_SceneType
{
	public const int FriendPanel = (int)fcE_UI_TYPE.Hero;
}
