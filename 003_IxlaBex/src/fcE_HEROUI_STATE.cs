using jsonP31;
using p31.gext.rkcom;

/// <summary>
/// Values start at zero in declaration order; SubTranscend hides the help button.
/// </summary>
public enum fcE_HEROUI_STATE
{
	ReaderHero = 0,
	Upgarde,

	Combination,
	Transcend,
	SubTranscend,

};
