
public class fcGM_Net_DeviceChangeAck : fcGameMessage
{
	private int _iResult;

	public fcGM_Net_DeviceChangeAck()
    {
    }
    public override void SetData(byte[] pData)
    {
#if _DEV_LOG
		fcDebug.Log("_NET_RECV_ : fcGM_Net_DeviceChangeAck ");
#endif
        IxlaBex.DeviceChangeAck packet = new IxlaBex.DeviceChangeAck();
        packet.ByteToPacket(pData);
        _iResult = packet.result;
	}
    public override bool Update()
    {
        if (_iResult == 0)
        {
			fcSingleton<fcNetManager>.Instance.Close();
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Transfer_Complete"), fcE_MESSAGEBOX_TYPE.OK, _End);
		}

		return false;
	}

	void _End(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		UnityEngine.Application.Quit();
	}
}
