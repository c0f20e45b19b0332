/*
 * Holds one scenario speech line: a portrait image name stored in the base name field, an
 * alignment, the speech text, and the planet and stage it belongs to. The fields are private and
 * exposed read-only through getters.
 */
using UnityEngine;

// 시나리오
public class fcDataInfoScenario : fcDataInfoBase
{
	private fcE_Scenario_Image_Align	_eAlign;
	private int						_iPlanet	= 0;
	private int						_iStage		= 0;

	private string					_strSpeech	= string.Empty;

	public fcDataInfoScenario()
	{

	}

	public string p_strSpeech
	{
        // The raw text goes through the UI manager's emoticon lookup on every read, and the stored
        // speech string is left as loaded.
        get { return fcSingleton<fcUIManager>.Instance.GetEmoticon(_strSpeech);}
	}
    public fcE_Scenario_Image_Align p_eAlign
	{
		get { return _eAlign;}
	}
	public int p_iPlanet
	{
		get { return _iPlanet;}
	}
	public int p_iStage
	{
		get { return _iStage;}
	}
	
	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;
		
		// 이미지
		string strTemp = string.Empty;
		// The Image column goes into the inherited m_strName, so for these rows the name field
		// holds the image name.
		if(!dataSheet.GetData("Image", ref m_strName))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Align", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;

		_eAlign = fcDataType.GetScenarioAlignType(strTemp);

		if(!dataSheet.GetData("Speech", ref _strSpeech))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Planet", ref _iPlanet))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Stage", ref _iStage))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	/// <summary>
	/// There is nothing to do after loading; returning true reports success.
	/// </summary>
	public override bool DoAfterLoad()
	{

		return true;
	}
	
}
