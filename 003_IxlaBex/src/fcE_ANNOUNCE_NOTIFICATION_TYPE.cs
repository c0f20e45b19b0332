/// <summary>
/// Kind of a world announcement, as AnnounceNotificationAck.notification_type carries it.
/// </summary>
public enum fcE_ANNOUNCE_NOTIFICATION_TYPE
{
	Buy_Hero,
}
