/// <summary>
/// Which server the network manager is connecting to; None is the plain game server.
/// </summary>
public enum fcE_CONNECT_SERVER_TYPE
{
	None,
	Gateway_Connecting,
	LoadBalancer_Other,
	LoadBalancer_PVP,
}
