/// <summary>
/// Collection types of a hero in collection data (m_iCollectionType); 99 keeps the hero out of
/// the collection.
/// </summary>
public enum fcE_HERO_COLLECTION
{
	Ignore = 99,
}
