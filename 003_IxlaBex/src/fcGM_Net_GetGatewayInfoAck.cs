using UnityEngine;

public class fcGM_Net_GetGatewayInfoAck : fcGameMessage
{
    private string _strServerIP;
    private int    _iPort;

    public fcGM_Net_GetGatewayInfoAck()
    {
    }
    public override void SetData(byte[] pData)
    {
#if _DEV_LOG
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetGatewayInfoAck ");
#endif

        IxlaBex.GetGatewayInfoAck packet = new IxlaBex.GetGatewayInfoAck();
        packet.ByteToPacket(pData);
        _strServerIP = fcNetManager.ConvertString(packet.dns);
        _iPort = packet.port;
        fcSingleton<fcNetManager>.Instance.m_eConnectServerType = fcE_CONNECT_SERVER_TYPE.Gateway_Connecting;
	}
    public override bool Update()
    {
		fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_ConnectServer(_strServerIP, _iPort, 0.0f));
        return false;
	}
}
