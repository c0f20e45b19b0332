/*
 * Measures nested, named time sections by wall clock and writes them as one indented tree to the
 * Unity log. Start resets the data and opens a session, and each AddStart must be matched by an
 * AddEnd with the same key, in stack order. A section opened inside another is stored under that
 * parent, so the same key can appear in several branches. Repeated sections add to one entry's
 * total time and call count. End prints the session length and every entry.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class fcTestProfiler : fcSingleton< fcTestProfiler >
{
	private long	_lStart;
	private bool	_bProfile				= false;
	private string	_strProfileName			= string.Empty;
	private Dictionary< string, Profile_Info >
					_mapProfile				= new Dictionary< string, Profile_Info >();
	private List< Profile_Info >
					_listParent				= new List< Profile_Info >();

	public void Start( string strName )
	{
		_strProfileName			= strName;
		_lStart					= System.DateTime.Now.Ticks;

		_mapProfile.Clear();
		_listParent.Clear();
		_bProfile				= true;
	}

	public void AddStart( string strKey )
	{
		if( _bProfile == false )
		{
			return;
		}

		Profile_Info	parentProfile	= null;
		if( _listParent.Count > 0 )
		{
			parentProfile		= _listParent[ _listParent.Count - 1 ];
		}

		Profile_Info	profile	= null;
		if( parentProfile == null )
		{
			// Top-level sections live in _mapProfile. Nested ones live in their parent's
			// _mapChild, so timings are kept per call path.
			if( _mapProfile.ContainsKey( strKey ) == false )
			{
				_mapProfile.Add( strKey, new Profile_Info() );
			}

			profile	= _mapProfile[ strKey ];
		}
		else
		{
			// Only a key that repeats its direct parent is rejected. The same key deeper in the
			// stack is still accepted.
			if( parentProfile.m_strKey == strKey )
			{
				Debug.LogError( "Profile overlap - " + strKey );
				return;
			}

			if( parentProfile._mapChild.ContainsKey( strKey ) == false )
			{
				parentProfile._mapChild.Add( strKey, new Profile_Info() );
			}

			profile = parentProfile._mapChild[ strKey ];
		}

		profile.m_lStart			= System.DateTime.Now.Ticks;
		profile.m_strKey			= strKey;
		// Counts calls even if the matching AddEnd never comes, in which case the time is not
		// added.
		++profile.m_iCount;
		_listParent.Add( profile );
	}

	public void AddEnd( string strKey )
	{
		if( _bProfile == false )
		{
			return;
		}

		Profile_Info	profile	= null;
		if( _listParent.Count > 0 )
		{
			profile		= _listParent[ _listParent.Count - 1 ];
		}

		// Ends must close the most recently opened section. A wrong key is logged and ignored,
		// leaving the stack unchanged.
		if( profile == null || profile.m_strKey != strKey )
		{
			Debug.LogError( "Profile not found - " + strKey );
			return;
		}

		_listParent.Remove( profile );
		TimeSpan		timeSpan	= new TimeSpan( System.DateTime.Now.Ticks - profile.m_lStart );
		// Ticks are 100 ns units, and the span is added in seconds to the running total.
		profile.m_dbAccumTime		+= timeSpan.TotalSeconds;
	}

	private void _TimePrint( Profile_Info parentInfo, int iDepth, ref string strPrint )
	{
		string	strDepth	= string.Empty;
		for( int iCnt = 0; iCnt < iDepth; ++iCnt )
		{
			strDepth	+= "\t";
		}

		foreach( KeyValuePair< string, Profile_Info > Child in parentInfo._mapChild )
		{
			strPrint	+= strDepth + "- " + Child.Key + " : " + Child.Value.m_dbAccumTime.ToString() + "," + Child.Value.m_iCount.ToString() + "\n";
			_TimePrint( Child.Value, iDepth + 1, ref strPrint );
		}
	}

	public void End()
	{
		if( _bProfile == false )
		{
			return;
		}

		_bProfile		= false;
		string			strPrint		= string.Empty;

		TimeSpan		timeSpan		= new TimeSpan( System.DateTime.Now.Ticks - _lStart );
		strPrint	+= "[" + _strProfileName + "] - " + timeSpan.TotalSeconds.ToString() + "\n";

		foreach( KeyValuePair< string, Profile_Info > item in _mapProfile )
		{
			// Top-level lines get one tab, and their children start at depth 2, so each level is
			// indented one more tab than its parent.
			strPrint	+= "\t" + "- " + item.Key + " : " + item.Value.m_dbAccumTime.ToString() + "," + item.Value.m_iCount.ToString() + "\n";
			_TimePrint( item.Value, 2, ref strPrint );
		}

		strPrint		+= "[" + _strProfileName + "] - End";

		Debug.Log( strPrint );
	}

	private class Profile_Info
	{
		public long	m_lStart;
		public double	m_dbAccumTime	= 0;
		public int	m_iCount		= 0;
		public string	m_strKey		= string.Empty;
		public Dictionary< string, Profile_Info >
					_mapChild		= new Dictionary< string, Profile_Info >();
	}
}
