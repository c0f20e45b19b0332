/*
 * Shows the outcome of a carat hero present request. SetData keeps the result code and the
 * present's attachment type. Update shows a success or failure message box, and on success it
 * raises the gift notification on the main UI.
 */
using IxlaBex;

public class fcGM_Net_Packet_SendCaratHeroPresentAck : fcGameMessage
{	
	private byte 		_result;								// 결과 코드
	private byte		_attach_type; // 선물 아이템 타입.

	public fcGM_Net_Packet_SendCaratHeroPresentAck() {}
	public override void SetData( byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_Packet_SendCaratHeroPresentAck ", "None");
		SendCaratHeroPresentAck ack = new SendCaratHeroPresentAck();		
		
		ack.ByteToPacket(pData);
		this._result = ack.result;
		this._attach_type = ack.attach_type;

	}	
    public override bool Update()
    {
		if(this._result == (byte)fcE_RESULTCODE.RESULT_SUCCESS)
		{
			// The four hero-related present types get the plain success text; any other type gets
			// the same text with its numeric type appended, so type 7 ends in "(7)".
			switch( (fcE_PRESENT_TYPE)_attach_type )
			{
			case fcE_PRESENT_TYPE.PT_CaratHeroKey :
			case fcE_PRESENT_TYPE.PT_CaratHeroListKey:
			case fcE_PRESENT_TYPE.HeroKey:
			case fcE_PRESENT_TYPE.PT_CollectionHeroKey:
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("SendCaratHeroPresent"),
				fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);

				break;
			default :
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("SendCaratHeroPresent") + "("+ _attach_type.ToString() +")" ,
				fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);
				
				break;
			}

			// On success the player's gift notify flag is set, and then the main UI redraws its
			// notifications.
			fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Gift, true);
			fcUIManager.m_MainUI.NotifyUI();
        }
		else
		{
            // On failure the numeric result code is appended in parentheses to the failed text,
            // for example "(3)".
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("FailedMessage") + "("+ _result.ToString() +")" ,
            fcE_MESSAGEBOX_TYPE.OK, null, 0, false, false);			
		}
		
        return false;
    }
}
