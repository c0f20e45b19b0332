
public class fcGM_Net_AnnounceAck : fcGameMessage
{
	private string _Notify;

	public fcGM_Net_AnnounceAck()
    {
    }
    public override void SetData(byte[] pData)
    {
#if _DEV_LOG
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AnnounceAck ");
#endif
        IxlaBex.AnnounceAck packet = new IxlaBex.AnnounceAck();
		packet.ByteToPacket(pData);
        _Notify = fcNetManager.ConvertString(packet.message);
    }
    public override bool Update()
    {
        if (_Notify.Length > 0)
			fcSingleton<fcUIManager>.Instance.GameNotifyMessage(_Notify);

		return false;
	}
}
