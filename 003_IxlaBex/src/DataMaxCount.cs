/// <summary>
/// Fixed data counts: the hero collection has 1024 entries (fcPlayerInfo.p_HeroCollection).
/// </summary>
public enum DataMaxCount
{
	MaxHeroCollectionData = 1024,
}
