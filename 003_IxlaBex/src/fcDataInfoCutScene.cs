/*
 * Holds one cut-scene row read from a data sheet: data name, speech text, speech alignment,
 * background image, face image and background music name. Load runs the base load first and passes
 * back its result unless it is Ok. It then reads the columns in a fixed order and returns Fail at
 * the first missing one, so fields read before that point keep their new values. The speech getter
 * hands the stored text to the UI manager's GetEmoticon on every read, so callers never see the
 * raw column text. DoAfterLoad has no further work and reports success.
 */
using UnityEngine;

public class fcDataInfoCutScene : fcDataInfoBase {

//=====================================================================
//      [Variable]
//================================================
	private fcE_Scenario_Image_Align	_eSpeechAlign;

	private string						_strSpeech			= string.Empty;
	private string						_strBackGroundImage	= string.Empty;
	private string						_strFaceImage		= string.Empty;
	private string						_strBGMName			= string.Empty;

//=====================================================================
//      [Method Of Properties]
//================================================
	public string p_strSpeech
	{
		get
		{
			// Nothing is cached here, so GetEmoticon runs again on each access of the property.
			return fcSingleton<fcUIManager>.Instance.GetEmoticon(_strSpeech);
		}
	}
	public fcE_Scenario_Image_Align p_eSpeechAlign
	{
		get
		{
			return _eSpeechAlign;
		}
	}
	public string p_strBackGroundImage
	{
		get
		{
			return _strBackGroundImage;
		}
	}
	public string p_strFaceImage
	{
		get
		{
			return _strFaceImage;
		}
	}
	public string p_strDataName
	{
		get
		{
			// m_strName is inherited, and Load fills it from the DataName column.
			return m_strName;
		}
	}
	public string p_strBGMName
	{
		get
		{
			return _strBGMName;
		}
	}
//=====================================================================
//      [Main Method]
//================================================
	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		// Key가 없으면 실패
		fcE_DATA_LOAD_RESULT loadResult = base.Load( dataSheet );

		if ( loadResult != fcE_DATA_LOAD_RESULT.Ok )
		{
			return loadResult;
		}
		
		// Holds only the raw SpeechAlign text until it is converted to the enum below.
		string strAlign = string.Empty;

		// 데이터 이름
		if ( false == dataSheet.GetData<string>( "DataName", ref m_strName ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// 대화 내용
		if ( false == dataSheet.GetData<string>( "Speech", ref _strSpeech ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// 정렬
		if ( false == dataSheet.GetData<string>( "SpeechAlign", ref strAlign ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// The conversion result is not checked, so whatever GetScenarioAlignType returns for
		// unrecognised text is stored as the alignment.
		_eSpeechAlign = fcDataType.GetScenarioAlignType( strAlign );

		// 배경 이미지
		if ( false == dataSheet.GetData<string>( "BgImage", ref _strBackGroundImage ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// 얼굴 그림
		if ( false == dataSheet.GetData<string>( "FaceImage", ref _strFaceImage ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}


		// 배경 음악
		if (false == dataSheet.GetData<string>("BGMName", ref _strBGMName))
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	public override bool DoAfterLoad()
	{
		return true;
	}
}
