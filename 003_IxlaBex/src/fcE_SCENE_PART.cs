/// <summary>
/// Screen part passed with a screen change; Default is part 0.
/// </summary>
public enum fcE_SCENE_PART
{
	Default = 0,
}
