/*
 * Handles the reply to a friend invite check. SetData copies the result code along with the
 * stamina, energy and invite-count values from the packet. Update shows the generic failure box
 * for any non-success code, or an invite-complete box otherwise.
 */
using UnityEngine;
using IxlaBex;

public class fcGM_Net_Packet_InviteKakaoBuddyCheckResultAck : fcGameMessage {

	private int	 		_result;
	private int			_resultStamina;
	private int			_resultStaminaUpdateTime;
	private int			_resultEnergy;
	private int			_resultEnergyUpdateTime;
	private int			_totalInviteCount;
	
	public fcGM_Net_Packet_InviteKakaoBuddyCheckResultAck() { }
	public override void SetData( byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_Packet_InviteKakaoBuddyCheckResultAck ", "None");
		InviteKakaoBuddyCheckResultAck ack = new InviteKakaoBuddyCheckResultAck();
		
		ack.ByteToPacket(pData);
		
		this._result 					= ack.result;
		this._resultStamina 			= ack.result_stamina;
		this._resultStaminaUpdateTime 	= ack.next_stamina_update_second;
		this._resultEnergy 				= ack.result_energy;
		this._resultEnergyUpdateTime 	= ack.next_energy_update_second;
		this._totalInviteCount			= (int)ack.total_invite_count;
			
	}
    public override bool Update()
    {
		// Any code other than success shows the failed text and returns before the completion
		// message can appear.
		if(this._result != (int)fcE_RESULTCODE.RESULT_SUCCESS)
		{
			fcSingleton< fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("FailedMessage"),
				fcE_MESSAGEBOX_TYPE.OK, null, 0, false,false);
			
			return  false;
		}
		
		fcSingleton< fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("Friend_Invite_Complete")
				, fcE_MESSAGEBOX_TYPE.OK, null, 0, false,false);
		
        return false;
    }    
}
