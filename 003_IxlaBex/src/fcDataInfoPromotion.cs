/*
 * Holds one promotion table row: a promotion type number, a hero grade and a seven-slot material
 * array. Load reads the base columns and maps the HeroGrade text to a grade. It then reads the
 * promotion type and the Material5 to Material7 columns into slots 4 to 6, while slots 0 to 3 keep
 * the zeros set by the constructor.
 */
using UnityEngine;

public class fcDataInfoPromotion : fcDataInfoBase
{
	public int						_iPromotionType		= 0;
	/// <summary>
	/// Count works as the unset value. It stays only when the HeroGrade text matches none of the
	/// listed grade names.
	/// </summary>
	public fcE_GRADE_TYPE			_eHeroGrade			= fcE_GRADE_TYPE.Count;
	public int[]					_iMaterials			= new int[7];

	public fcDataInfoPromotion()
	{
		for(int nCount = 0; nCount < 7; ++nCount)
		{
			_iMaterials[nCount] = 0;
		}
	}

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;

		string strTemp = string.Empty;
		if(!dataSheet.GetData("HeroGrade", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;

		// The text must equal an enum member name exactly, so "Rare" maps to Rare. An unmatched
		// string does not make the load fail.
		if(strTemp == fcE_GRADE_TYPE.Normal.ToString())						_eHeroGrade = fcE_GRADE_TYPE.Normal;
		else if(strTemp == fcE_GRADE_TYPE.Rare.ToString())					_eHeroGrade = fcE_GRADE_TYPE.Rare;
		else if(strTemp == fcE_GRADE_TYPE.Epic.ToString())					_eHeroGrade = fcE_GRADE_TYPE.Epic;
		else if(strTemp == fcE_GRADE_TYPE.Unique.ToString())				_eHeroGrade = fcE_GRADE_TYPE.Unique;
		else if(strTemp == fcE_GRADE_TYPE.Legend.ToString())				_eHeroGrade = fcE_GRADE_TYPE.Legend;
		else if(strTemp == fcE_GRADE_TYPE.AncientEpic.ToString())			_eHeroGrade = fcE_GRADE_TYPE.AncientEpic;
		else if(strTemp == fcE_GRADE_TYPE.AncientUnique.ToString())			_eHeroGrade = fcE_GRADE_TYPE.AncientUnique;
		else if(strTemp == fcE_GRADE_TYPE.AncientLegend.ToString())			_eHeroGrade = fcE_GRADE_TYPE.AncientLegend;

		if(!dataSheet.GetData("PromotionType", ref _iPromotionType))
			return fcE_DATA_LOAD_RESULT.Fail;

		// Column numbers start at 1 and array indices at 0, so MaterialN goes to index N-1, e.g.
		// Material5 into index 4.
		if(!dataSheet.GetData("Material5", ref _iMaterials[4]))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Material6", ref _iMaterials[5]))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Material7", ref _iMaterials[6]))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}
}
