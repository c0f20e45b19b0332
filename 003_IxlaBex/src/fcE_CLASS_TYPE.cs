/// <summary>
/// Hero class; fcDataType.GetClassType matches the sheet text against the member names below Count.
/// </summary>
public enum fcE_CLASS_TYPE
{
	None,
	Attacker,
	Defender,
	Supporter,
	Hybrid,
	Summon,
	Count,
}
