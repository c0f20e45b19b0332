/// <summary>
/// Tutorial index of the prologue battle (the server's tutorial number, fcE_GAME_TUTORIAL_TYPE).
/// </summary>
public enum fcE_TUTORIAL_TYPE
{
	PrologueBattle = (int)fcE_GAME_TUTORIAL_TYPE.PROLOGUE_BATTLE,
}
