/// <summary>
/// Parameters of a world announcement: AnnounceNotificationAck.parameters holds 3.
/// </summary>
public enum fcE_ANNOUNCE_PARAM_TYPE
{
	Max = 3,
}
