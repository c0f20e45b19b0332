/// <summary>
/// Brings energy, stamina and the seconds until each next refresh up to date from the server.
/// SetData only reads the four values. Update stores them in the player info, passing the seconds
/// to SetUpdateEnergy and SetUpdateStaminaTime, and shows both values in the info UI. It then sets
/// the notification manager's p_bSetStamina flag and clears m_isRequestUpdateEnergyStamina.
/// m_InfoUI is used without a null check, so it must exist.
/// </summary>
public class fcGM_Net_GetLatestEnergyStaminaAck : fcGameMessage
{
	private int _iEnergy;

	private int _iStamina;

	private int _iEngeryTime;

	private int _iStaminaTime;

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetLatestEnergyStaminaAck ", "None");
		IxlaBex.GetLatestEnergyStaminaAck getLatestEnergyStaminaAck = new IxlaBex.GetLatestEnergyStaminaAck();
		getLatestEnergyStaminaAck.ByteToPacket(pData);
		this._iEnergy = getLatestEnergyStaminaAck.energy;
		this._iStamina = getLatestEnergyStaminaAck.stamina;
		this._iEngeryTime = getLatestEnergyStaminaAck.next_energy_update_second;
		this._iStaminaTime = getLatestEnergyStaminaAck.next_stamina_update_second;
	}

	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.m_iEnergy = this._iEnergy;
		fcSingleton<fcPlayerInfo>.Instance.m_iStamina = this._iStamina;
		fcSingleton<fcPlayerInfo>.Instance.SetUpdateEnergy(this._iEngeryTime);
		fcSingleton<fcPlayerInfo>.Instance.SetUpdateStaminaTime(this._iStaminaTime);
		fcUIManager.m_InfoUI.SetEnergy(this._iEnergy, 0);
		fcUIManager.m_InfoUI.SetStamina(this._iStamina, 0);
		fcSingleton<fcNotificationManager>.Instance.p_bSetStamina = true;
		fcSingleton<fcPlayerInfo>.Instance.m_isRequestUpdateEnergyStamina = false;
		return false;
	}
}
