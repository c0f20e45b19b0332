/// <summary>
/// Applies the server's energy figures after energy is spent. SetData reads the energy, the seconds
/// until the next energy update and the time attack point. Update writes them into the player info,
/// passing the seconds to SetUpdateEnergy, and shows the energy in the info UI.
/// </summary>
public class fcGM_Net_ConsumeEnergyAck : fcGameMessage
{
	private int _iEnergy;

	private int _iEngeryTime;

	private int _iTimeAttackPoint;

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ConsumeEnergyAck ", "None");
		IxlaBex.ConsumeEnergyAck consumeEnergyAck = new IxlaBex.ConsumeEnergyAck();
		consumeEnergyAck.ByteToPacket(pData);
		this._iEnergy = consumeEnergyAck.energy;
		this._iEngeryTime = consumeEnergyAck.next_energy_update_second;
		this._iTimeAttackPoint = consumeEnergyAck.time_attack_point;
	}

	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.m_iEnergy = this._iEnergy;
		fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackPoint = this._iTimeAttackPoint;
		fcSingleton<fcPlayerInfo>.Instance.SetUpdateEnergy(this._iEngeryTime);
		fcUIManager.m_InfoUI.SetEnergy(this._iEnergy, 0);
		return false;
	}
}
