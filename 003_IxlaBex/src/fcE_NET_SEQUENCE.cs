/// <summary>
/// Why the server sent a list reply (the ack's sequence byte).
/// </summary>
public enum fcE_NET_SEQUENCE
{
	_NET_ACTION_GET_LIST,
}
