/// <summary>
/// Waiting times, in seconds.
/// </summary>
public static class fcE_TIME_OPTION
{
	/// <summary>
	/// How long an energy/stamina update request stays pending before another may be sent.
	/// </summary>
	public const int uObjectReqWaitTime = 10;
}
