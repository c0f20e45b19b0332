/*
 * Reads one cost row from a data sheet: the hero grade text becomes a grade enum, then the
 * awakening step, gold, carat and six material amounts are read. Every one is a required column,
 * so the row fails at the first one GetData can't read.
 */
using UnityEngine;

/// <summary>
/// The gold, carat and materials one awakening step costs for heroes of one grade.
/// </summary>
public class fcDataInfoAwakeningResource : fcDataInfoBase
{
	/// <summary>
	/// Stays Count until Load replaces it with GetGradeType's result for the HeroGrade text.
	/// </summary>
	public fcE_GRADE_TYPE			m_eHeroGrade		= fcE_GRADE_TYPE.Count;
	public int						m_iAwakeningStep	= 0;
	public int						m_iGold				= 0;
	public int						m_iCarat			= 0;
	public int						m_iMaterial1		= 0;
	public int						m_iMaterial2		= 0;
	public int						m_iMaterial3		= 0;
	public int						m_iMaterial4		= 0;
	public int						m_iMaterial5		= 0;
	public int						m_iMaterial6		= 0;

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;

		string strTemp = string.Empty;
		if(!dataSheet.GetData("HeroGrade", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eHeroGrade = fcDataType.GetGradeType(strTemp);

		if(!dataSheet.GetData("AwakeningStep", ref m_iAwakeningStep))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Gold", ref m_iGold))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Carat", ref m_iCarat))
			return fcE_DATA_LOAD_RESULT.Fail;

		// Material1 to Material6 are six separate columns read in order, so a sheet without
		// Material6 still fails the row after the first five are already set.
		if(!dataSheet.GetData("Material1", ref m_iMaterial1))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Material2", ref m_iMaterial2))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Material3", ref m_iMaterial3))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Material4", ref m_iMaterial4))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Material5", ref m_iMaterial5))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Material6", ref m_iMaterial6))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}
}
