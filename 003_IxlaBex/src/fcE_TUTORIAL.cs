/// <summary>
/// Tutorial indices of the content-opening tutorials (the server's tutorial numbers,
/// fcE_GAME_TUTORIAL_TYPE).
/// </summary>
public enum fcE_TUTORIAL
{
	OpenDungeon = (int)fcE_GAME_TUTORIAL_TYPE.OPEN_DUNGEON,
	OpenPVPStep1 = (int)fcE_GAME_TUTORIAL_TYPE.OPEN_PVP,
	OpenPVPStep2 = (int)fcE_GAME_TUTORIAL_TYPE.COMPLETED_PVP,
	OpenExpedition = (int)fcE_GAME_TUTORIAL_TYPE.OPEN_EXPEDITION,
	OpenEventDungeon = (int)fcE_GAME_TUTORIAL_TYPE.OPEN_EVENTDUNGEON,
	OpenTimeAttack = (int)fcE_GAME_TUTORIAL_TYPE.OPEN_TIMEATTACK,
	FirstWorldBoss = (int)fcE_GAME_TUTORIAL_TYPE.OPEN_WORLDRAID,
	OpenDarkRaidBoss = (int)fcE_GAME_TUTORIAL_TYPE.OPEN_DARKWORLDRAID,
}
