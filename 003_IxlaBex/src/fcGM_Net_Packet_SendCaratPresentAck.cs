/*
 * Shows the result of a carat present request. SetData keeps only the result code. On success,
 * Update shows a success box and has the carat present panel under the mail UI close and delete
 * its gift item; for any other code it shows the failed text.
 */
using IxlaBex;

public class fcGM_Net_Packet_SendCaratPresentAck : fcGameMessage
{	
	private byte _result;								// 결과 코드
	
	public fcGM_Net_Packet_SendCaratPresentAck() {}
	public override void SetData( byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_Packet_SendCaratPresentAck ", "None");
		SendCaratPresentAck ack = new SendCaratPresentAck();		
		
		ack.ByteToPacket(pData);
		this._result = ack.result;
		
	}	
    public override bool Update()
    {
		if(this._result == (byte)fcE_RESULTCODE.RESULT_SUCCESS)
		{
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(
            fcSingleton<fcGameText>.Instance.GetText("CaratPresent_Succeed"),
            fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);

				fcUIManager.m_MailUI.p_scCaratPresentPanel.CloseAndDeleteGiftItem();
        }
		else
		{
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(
            fcSingleton<fcGameText>.Instance.GetText("FailedMessage"),
            fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);
		}
		
        return false;
    }
}
