
public class fcGM_Net_InvitedFacebookFriendAck : fcGameMessage
{
	byte _byResult;

	public fcGM_Net_InvitedFacebookFriendAck()
    {
    }
    public override void SetData(byte[] pData)
	{
#if _DEV_LOG
		fcDebug.Log("_NET_RECV_ : InvitedFacebookFriendAck ");
#endif
        IxlaBex.InvitedFacebookFriendAck packet = new IxlaBex.InvitedFacebookFriendAck();
        packet.ByteToPacket(pData);
        _byResult = packet.is_success;	
	}
	public override bool Update()
	{
		if(_byResult == 0)
		{
			fcFacebookManager.Instance.m_ulInvitation_no = 0;
		}
		return false;
	}
}
