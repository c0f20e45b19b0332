/*
 * Reads one emoticon row: after the base load succeeds, it reads the Key column as an int and
 * casts it to the emoticon enum. It then reads Code2 and SymbolCode, returning Fail at the first
 * missing column.
 */
using UnityEngine;

public class fcDataInfoEmoticon : fcDataInfoBase
{
	/// <summary>
	/// Stays at Count until Load casts a key into it.
	/// </summary>
	public fcE_UI_EMOTICON_LIST m_eEmoticonType = fcE_UI_EMOTICON_LIST.Count;
	public int m_iCode;
	public string m_SymbolCode;

	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		// 부모 클래스의 Load호출
		fcE_DATA_LOAD_RESULT loadResult = base.Load( dataSheet );

		if ( loadResult != fcE_DATA_LOAD_RESULT.Ok )
		{
			return loadResult;
		}

		// Key를 가져온다.
		if ( false ==dataSheet.GetData<int>( "Key", ref m_iKey ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// The cast is unchecked, so any integer key is stored, even one outside the enum's defined
		// values.
		m_eEmoticonType = ( fcE_UI_EMOTICON_LIST )m_iKey;

		// Code2를 가져온다.
		if ( false == dataSheet.GetData<int>( "Code2", ref m_iCode ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		// SymbolCode를 가져온다.
		if ( false == dataSheet.GetData<string>( "SymbolCode", ref m_SymbolCode ) )
		{
			return fcE_DATA_LOAD_RESULT.Fail;
		}

		return fcE_DATA_LOAD_RESULT.Ok;
	}
}
