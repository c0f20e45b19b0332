/*
 * Base handler: constructing one registers it with fcNetManager; lookups default to null.
 */
using IxlaBex;

public class fcPacketHandler
{
	public fcPacketHandler()
	{
		fcNetManager.AddHandler(this);
	}

	public virtual fcGameMessage FindPaketMessage(PacketType eType)
	{
		return null;
	}
}
