/// <summary>
/// Tutorial indices (fcE_GAME_TUTORIAL_TYPE). Index_Found_fcDanName is the prologue battle, after
/// which the player goes on to make a character instead of loading the main scene.
/// </summary>
public enum fcE_TutorialIndex
{
	Index_Found_fcDanName = (int)fcE_GAME_TUTORIAL_TYPE.PROLOGUE_BATTLE,
}
