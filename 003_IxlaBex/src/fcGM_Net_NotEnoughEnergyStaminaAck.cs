/// <summary>
/// Handles the server's answer when energy or stamina runs short. SetData reads a result code plus
/// energy, stamina and their refresh seconds. Update stores and shows all four values. It then
/// calls fcPaymentConfirm.CheckEnergy when the result is 0, and CheckStamina for any other result.
/// Finally it resets the battle result's mission control to None and clears
/// m_isRequestUpdateEnergyStamina.
/// </summary>
public class fcGM_Net_NotEnoughEnergyStaminaAck : fcGameMessage
{
	private int _iResult;

	private int _iEnergy;

	private int _iStamina;

	private int _iEngeryTime;

	private int _iStaminaTime;

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_NotEnoughEnergyStaminaAck ", "None");
		IxlaBex.NotEnoughEnergyStaminaAck notEnoughEnergyStaminaAck = new IxlaBex.NotEnoughEnergyStaminaAck();
		notEnoughEnergyStaminaAck.ByteToPacket(pData);
		this._iResult = notEnoughEnergyStaminaAck.result;
		this._iEnergy = notEnoughEnergyStaminaAck.energy;
		this._iStamina = notEnoughEnergyStaminaAck.stamina;
		this._iEngeryTime = notEnoughEnergyStaminaAck.next_energy_update_second;
		this._iStaminaTime = notEnoughEnergyStaminaAck.next_stamina_update_second;
	}

	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.m_iEnergy = this._iEnergy;
		fcSingleton<fcPlayerInfo>.Instance.m_iStamina = this._iStamina;
		fcSingleton<fcPlayerInfo>.Instance.SetUpdateEnergy(this._iEngeryTime);
		fcSingleton<fcPlayerInfo>.Instance.SetUpdateStaminaTime(this._iStaminaTime);
		fcUIManager.m_InfoUI.SetEnergy(this._iEnergy, 0);
		fcUIManager.m_InfoUI.SetStamina(this._iStamina, 0);
		if (this._iResult == 0)
		{
			fcPaymentConfirm.CheckEnergy(1, false);
		}
		else
		{
			fcPaymentConfirm.CheckStamina(1, false);
		}
		fcUIManager.m_BattleUI.p_scResult.EnableMissionControl(fcE_Mission_Control.None);
		fcSingleton<fcPlayerInfo>.Instance.m_isRequestUpdateEnergyStamina = false;
		return false;
	}
}
