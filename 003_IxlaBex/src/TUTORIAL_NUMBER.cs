/// <summary>
/// Tutorial indices passed to fcPlayerInfo.IsCompletedTutorial. BATTLE_START is the second stage
/// tutorial, the one that leads the player to the main screen's battle start button.
/// </summary>
public static class TUTORIAL_NUMBER
{
	public const int BATTLE_START = (int)fcE_GAME_TUTORIAL_TYPE.SECOND_STAGE_BATTLE;
}
