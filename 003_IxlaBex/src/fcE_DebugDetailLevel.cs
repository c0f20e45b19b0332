/// <summary>
/// Detail level of a debug log line.
/// </summary>
public enum fcE_DebugDetailLevel
{
	None,
}
