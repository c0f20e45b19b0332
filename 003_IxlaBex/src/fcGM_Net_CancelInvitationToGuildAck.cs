/// <summary>
/// Acknowledgement whose payload is ignored: SetData reads nothing, and Update only writes a
/// receive log line and returns false.
/// </summary>
public class fcGM_Net_CancelInvitationToGuildAck : fcGameMessage
{
	//

	#region Constructor

	public fcGM_Net_CancelInvitationToGuildAck() { }
	
	#endregion

	//

	#region SetData

	public override void SetData(byte[] pData)
	{
	}

	#endregion

	#region Update

	public override bool Update()
	{
		fcDebug.Log ("_NET_RECV_ : fcGM_Net_CancelInvitationToGuildAck", "None");

		return false;
	}

	#endregion
}
