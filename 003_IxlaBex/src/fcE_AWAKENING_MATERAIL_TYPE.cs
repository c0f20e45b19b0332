/// <summary>
/// Awakening materials; the value is the index into fcDataInfoPromotion._iMaterials and the
/// player's m_iMaterial (Material5 is _iMaterials[4]).
/// </summary>
public enum fcE_AWAKENING_MATERAIL_TYPE
{
	Material1,
	Material2,
	Material3,
	Material4,
	Material5,
	Material6,
	Material7,
	Max,
}
