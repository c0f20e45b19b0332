/*
 * Static logging front with a '+'-separated mask filter: SetMask fills _listMask and CheckMask
 * tests a mask name against it. Log and LogError have empty bodies, so every overload ends without
 * output. The overloads that take args or a detail level pass on only the text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class fcDebug
{
	//--------------------------------------------------------------
	//--------------------------------------------------------------
	static public void SetMask( System.String strInput )
	{
		_listMask.Clear();


		string[] tokens = strInput.Split( new char[]{'+'} );
		for(int i = 0; i < tokens.Length; ++i)
		{
			_listMask.Add( tokens[i] );
		}
	}


	//--------------------------------------------------------------
	//--------------------------------------------------------------
	static public void Log( System.String strLog, System.String strMask = "None" )
	{
	}


	//--------------------------------------------------------------
	//--------------------------------------------------------------
	static public void LogError( System.String strLog, System.String strMask = "None" )
	{
	}

	static public void Log( System.String strLog, object[] args )
	{
		Log( strLog );
	}

	static public void LogError( System.String strLog, object[] args )
	{
		LogError( strLog );
	}

	static public void LogError( System.String strLog, fcE_DebugDetailLevel eLevel )
	{
		LogError( strLog );
	}


	//--------------------------------------------------------------
	//--------------------------------------------------------------
	static private bool CheckMask( System.String strMask )
	{
		// all mask
		if( 0 == _listMask.Count )
		{
			if( "None" != strMask )
				return false;

			return true;
		}

		foreach(var mask in _listMask)
		{	
			if( mask == strMask )
			{
				return true;
			}
		}
		
		return false;
	}


	//------------------------------------------------------------------------------
	//------------------------------------------------------------------------------
	private static List<System.String>	_listMask	= new List<System.String>();
}
