/// <summary>
/// Applies the server's stamina and the seconds until the next stamina update after stamina is
/// spent. SetData reads them. Update stores them in the player info, shows the stamina in the info
/// UI and clears m_isRequestUpdateEnergyStamina.
/// </summary>
public class fcGM_Net_ConsumeStaminaAck : fcGameMessage
{
	private int _iStamina;

	private int _iStaminaTime;

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ConsumeStaminaAck ", "None");
		IxlaBex.ConsumeStaminaAck consumeStaminaAck = new IxlaBex.ConsumeStaminaAck();
		consumeStaminaAck.ByteToPacket(pData);
		this._iStamina = consumeStaminaAck.stamina;
		this._iStaminaTime = consumeStaminaAck.next_stamina_update_second;
	}

	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.m_iStamina = this._iStamina;
		fcSingleton<fcPlayerInfo>.Instance.SetUpdateStaminaTime(this._iStaminaTime);
		fcUIManager.m_InfoUI.SetStamina(this._iStamina, 0);
		fcSingleton<fcPlayerInfo>.Instance.m_isRequestUpdateEnergyStamina = false;
		return false;
	}
}
