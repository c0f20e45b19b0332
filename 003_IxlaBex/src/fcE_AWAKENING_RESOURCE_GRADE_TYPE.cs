/// <summary>
/// Awakening resources by the index fcUIManager.GetAwakeningResourceIcon takes
/// (2 Hardnium, 3 HardniumGreen, 5 Advancement, 6 RandomAdvancement, 7 Enhancement).
/// </summary>
public enum fcE_AWAKENING_RESOURCE_GRADE_TYPE
{
	Grade_3 = 2,
	Grade_4 = 3,
	Grade_6 = 5,
	Grade_7 = 6,
	Grade_8 = 7,
}
