/// <summary>
/// LOBBY, Part and BATTLE are compared with Application.loadedLevel (and with
/// fcUIManager.p_iCurScene, the loaded level); READY, Shop, CashShop and FriendInvite are
/// fcUIManager.ChangeScene screen indices (fcE_UI_TYPE).
/// </summary>
public enum fcE_SCENE_INDEX
{
	LOBBY = fcGAME_TYPE.MainScene,
	Part = fcGAME_TYPE.MainScene,
	BATTLE = fcGAME_TYPE.BattleScene,

	Shop = (int)fcE_UI_TYPE.Shop,
	CashShop = (int)fcE_UI_TYPE.Shop,
	FriendInvite = (int)fcE_UI_TYPE.Friend_Invite_Facebook,
	READY = (int)fcE_UI_TYPE.Hero,
}
