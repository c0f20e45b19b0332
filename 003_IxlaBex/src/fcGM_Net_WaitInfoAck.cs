using System;

public class fcGM_Net_WaitInfoAck : fcGameMessage
{
	private int _iWaitCont;

	public fcGM_Net_WaitInfoAck()
    {
    }
    public override void SetData(byte[] pData)
    {
#if _DEV_LOG
		fcDebug.Log("_NET_RECV_ : fcGM_Net_WaitInfoAck ");
#endif
        IxlaBex.WaitInfoAck packet = new IxlaBex.WaitInfoAck();
		packet.ByteToPacket(pData);
		_iWaitCont = packet.order;
    }
    public override bool Update()
    {
		fcSingleton<fcNetManager>.Instance.ResetConnectInfo(true);
		string strWait = fcSingleton<fcGameText>.Instance.GetText("ConnecctServerWaitCount");
		strWait = strWait.Replace("{n}", _iWaitCont.ToString());
		fcUIManager.m_LoginUI.ShowWaitCount(strWait);
        return false;
	}
}
