/// <summary>
/// Game text keys passed to fcGameText.GetText.
/// </summary>
public static class fcTextKey
{
	/// <summary>
	/// Each value equals its constant's name, so code and text sheet share one spelling, and
	/// changing a value changes which text GetText looks up.
	/// </summary>
	public const string Full_Remain_Time = "Full_Remain_Time";
	public const string Shop_LimitCash = "Shop_LimitCash";
	public const string Help_Stamina = "Help_Stamina";
	public const string Help_Energy = "Help_Energy";
	public const string Help_Gold = "Help_Gold";
	public const string Help_Carat = "Help_Carat";
	public const string Help_Honor = "Help_Honor";
	public const string Msg_NotEnoughUsingLevel_Energy = "Msg_NotEnoughUsingLevel_Energy";
	public const string Cash_ExtraExp = "Cash_ExtraExp";
	public const string Cash_ExtraExp100 = "Cash_ExtraExp100";
	public const string Cash_ExtraExp200 = "Cash_ExtraExp200";
	public const string Cash_ExtraExp400 = "Cash_ExtraExp400";
	public const string Cash_Speed4X = "Cash_Speed4X";
}
