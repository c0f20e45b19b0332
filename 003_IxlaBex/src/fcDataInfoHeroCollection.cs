/*
 * Reads one hero collection row: name, image, order, present type and value, a Show flag and eight
 * hero keys, all of them required columns. DoAfterLoad, run once the character rows are loaded,
 * replaces the keys with fcDataInfoCharacter objects from the data manager. It skips zero keys and
 * fails on the first key that no character matches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One hero collection group: up to eight heroes (Hero1..Hero8, 0 is an empty slot) and the
/// present for completing the group.
/// </summary>
public class fcDataInfoHeroCollection : fcDataInfoBase
{
	/// <summary>
	/// Sizes _iHeroKey and sets the Hero1..HeroN columns Load requires.
	/// </summary>
	private const int				HERO_COUNT			= 8;

	public string					m_strImage			= string.Empty;
	public int						m_iOrder			= 0;
	public fcE_PRESENT_TYPE			m_ePresentType		= fcE_PRESENT_TYPE.Count;
	public int						m_iPresentValue		= 0;
	public List<fcDataInfoCharacter>	m_HeroList		= new List<fcDataInfoCharacter>();

	/// <summary>
	/// Set by the collection screen when every hero of the group is collected.
	/// </summary>
	public bool						m_bAllCollection	= false;

	/// <summary>
	/// True only until Load, which always overwrites it from the required Show column; IsShow reads
	/// it.
	/// </summary>
	private bool					_bShow				= true;
	private int[]					_iHeroKey			= new int[HERO_COUNT];

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;

		if(!dataSheet.GetData("Name", ref m_strName))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Image", ref m_strImage))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Order", ref m_iOrder))
			return fcE_DATA_LOAD_RESULT.Fail;

		string strTemp = string.Empty;
		if(!dataSheet.GetData("PresentType", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_ePresentType = fcDataType.GetPresentType(strTemp);

		if(!dataSheet.GetData("PresentValue", ref m_iPresentValue))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Show", ref _bShow))
			return fcE_DATA_LOAD_RESULT.Fail;

		for(int i = 0; i < HERO_COUNT; ++i)
		{
			if(!dataSheet.GetData("Hero" + (i + 1).ToString(), ref _iHeroKey[i]))
				return fcE_DATA_LOAD_RESULT.Fail;
		}

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	public override bool DoAfterLoad()
	{
		// Cleared first, so a repeat call rebuilds the list. On failure the list keeps the heroes
		// found before the missing key, and a row with every key zero ends with an empty list and
		// success.
		m_HeroList.Clear();
		for(int i = 0; i < HERO_COUNT; ++i)
		{
			if(_iHeroKey[i] == 0)
				continue;

			fcDataInfoCharacter character = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(_iHeroKey[i], fcE_DATAINFO_TYPE.Character);
			if(character == null)
			{
				PrintError("Error!!! ( Not found hero : key " + _iHeroKey[i].ToString() + " )");
				return false;
			}
			m_HeroList.Add(character);
		}
		return true;
	}

	public bool IsShow()
	{
		return _bShow;
	}
}
