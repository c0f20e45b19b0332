/// <summary>
/// Holds two public integer reward amounts, one for stamina and one for energy.
/// </summary>
public class fcKakaoInviteBonusInfo
{
	public int reward_stamina;

	public int reward_energy;
}
