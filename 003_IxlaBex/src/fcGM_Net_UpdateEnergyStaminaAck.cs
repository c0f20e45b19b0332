/*
 * Syncs energy and stamina with the server. SetData stores both values and the seconds until each
 * next regen. Update writes them to the player info, starts the regen timers, refreshes the info
 * bar only when loaded level 2 is active, and clears m_isRequestUpdateEnergyStamina.
 */
using UnityEngine;

public class fcGM_Net_UpdateEnergyStaminaAck : fcGameMessage
{
	private int						energy;
	private int						stamina;
	private int						remainEnergyCoolTime;
	private int						remainStaminaCoolTime;

	public fcGM_Net_UpdateEnergyStaminaAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_UpdateEnergyStaminaAck");

		IxlaBex.UpdateEnergyStaminaAck			kAck = new IxlaBex.UpdateEnergyStaminaAck();

		kAck.ByteToPacket(pData);

		this.energy = kAck.energy;
		this.stamina = kAck.stamina;
		this.remainEnergyCoolTime = kAck.next_energy_update_second;
		this.remainStaminaCoolTime = kAck.next_stamina_update_second;
	}
	
	public override bool Update()
    {
		fcSingleton<fcPlayerInfo>.Instance.m_iStamina		= this.stamina;
		fcSingleton<fcPlayerInfo>.Instance.m_iEnergy		= this.energy;
		fcSingleton<fcPlayerInfo>.Instance.SetUpdateEnergy(this.remainEnergyCoolTime);
		fcSingleton<fcPlayerInfo>.Instance.SetUpdateStaminaTime(this.remainStaminaCoolTime);

		// Application.loadedLevel is the index of the loaded scene; in any other scene only the
		// stored values change.
		if (Application.loadedLevel == 2)
		{
			fcUIManager.m_InfoUI.SetStamina(fcSingleton<fcPlayerInfo>.Instance.m_iStamina, 0);
			fcUIManager.m_InfoUI.SetEnergy(fcSingleton<fcPlayerInfo>.Instance.m_iEnergy, 0);
		}

		// The request flag is cleared last, after the new values and timers are in place.
		fcSingleton<fcPlayerInfo>.Instance.m_isRequestUpdateEnergyStamina = false;
        return false;
    }
}
