/// <summary>
/// Skill button index the prologue battle guides the player to.
/// </summary>
public enum fcE_TUTORIAL_SCRIPT_CLICK_BUTTON
{
	PrologueBattle_1,
	PrologueBattle_2,
}
