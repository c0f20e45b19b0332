/*
 * Loads the localized message file and game data file for the current language and serves text by
 * key. It also provides name-validation checks and helpers that turn day, hour, minute and second
 * counts into display strings. Init must run before Load, because Load reads the file names that
 * Init builds. Messages are stored in a dictionary keyed by the key string's hash code, so Load
 * and GetText must hash keys the same way. Two reusable StringBuilders are shared by all the time
 * formatting methods.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

public class fcGameText : fcSingleton<fcGameText> 
{
	public const string MESSAGE_LIST_LOAD_NAME = 	"GameText_";
	public const string GAMEDATA_TXT_LOAD_NAME =	"GameData_";

	List<string> _GameTipList = new List<string>();
	
	public List<string> m_GameDataTextList = new List<string>();

	/// <summary>
	/// Slot 0 holds the message file name and slot 1 the game data file name. Both are set by Init
	/// from the language type.
	/// </summary>
	string[] _strPathNames = new string[2];
	public string[] p_strPathNames{ get{ return _strPathNames; } }

	public void Init()
	{
		_strPathNames[0] = MESSAGE_LIST_LOAD_NAME 	+ fcGameServiceInfo.LANGUAGE_TYPE.ToString() + ".txt";
		_strPathNames[1] = GAMEDATA_TXT_LOAD_NAME 	+ fcGameServiceInfo.LANGUAGE_TYPE.ToString() + ".txt";
	}
	
	/// <summary>
	/// Returns false with strError set if either file fails to load, a line has no tab, or a key
	/// repeats. Each line is split at its first tab into a key and a value.
	/// </summary>
	public bool Load( ref string strError )
	{

		// GameText.txt 를 읽어서 TextList 를 구성한다. //
		fcDataLoader loader = new fcDataLoader();
		List<string> messageList = new List<string>();
		if( !loader.LoadTextList( _strPathNames[0] , ref messageList , ref strError ))
			return false;

		int iTabIndex = 0 ;
		string strKeyString = string.Empty;
		string strValueString , strInvoke;

		string strTipPhone = string.Empty;
		strTipPhone = "_GAME_TIP_PHONE_";

		foreach (var line in messageList)
		{
			// Every line must contain a tab. Load stops at the first line without one.
			iTabIndex = line.IndexOf("\t");
			if(iTabIndex == -1 )
			{
				strError = "Error LoadText(Not found Tab!) : " + _strPathNames[0]+"("+line+")";
				return false;
			}

			strKeyString 		= line.Substring(0 , iTabIndex );
			// The value keeps everything after the first tab, with every tab removed.
			strValueString 		= line.Substring(iTabIndex);
			strValueString 		= strValueString.Replace("\t" , string.Empty);

			// Tip keys never enter the message dictionary. Only tips marked ALL or PHONE are kept,
			// and other tip keys are dropped.
			if(strKeyString.Contains("_GAME_TIP_"))
			{
				if(strKeyString.Contains("_GAME_TIP_ALL_"))
				{
					_GameTipList.Add(strValueString);
				}
				else if(strKeyString.Contains(strTipPhone))
				{
					_GameTipList.Add(strValueString);
				}
			}
			else
			{
				
				// The duplicate check compares hash codes. Two different keys with the same hash
				// code are rejected as duplicates.
				if (_TextList.TryGetValue (strKeyString.GetHashCode (), out strInvoke)) 
				{
					strError = "Error Duplicate key : " + _strPathNames[0] + "("+line+")";
					return false;
				}
				_TextList.Add( strKeyString.GetHashCode(),  strValueString );

			}

		}


		//GameData_**.txt 를 읽어서 m_GameDataTextList 를 구성한다.
		if( !loader.LoadTextList( _strPathNames[1] , ref m_GameDataTextList , ref strError ))
				return false;

		return true;
	}




	/// <summary>
	/// Message text keyed by the hash code of its key string.
	/// </summary>
	Dictionary< int, string > _TextList = new Dictionary< int, string >();
	
		/// <summary>
		/// A missing key logs an error and returns an empty string, so replacing placeholders on
		/// the result never fails on null.
		/// </summary>
		public string GetText( string strKey )
	{
		string strData;
		if( _TextList.TryGetValue( strKey.GetHashCode() , out strData ))
			return strData;
		
		fcDebug.LogError("Not Found Message! : " + strKey, "None");
		return string.Empty;
	}

	/// <summary>
	/// Picks a random tip using Unity's integer Random.Range, whose upper bound is excluded. At
	/// least one tip must have been loaded.
	/// </summary>
	public string GetGameTip()
	{
		int i = UnityEngine.Random.Range(0 , _GameTipList.Count);
		return _GameTipList[i];
	}

	/// <summary>
	/// Returns true when a name should be rejected. Empty names are always rejected. Digits and
	/// ASCII letters always pass. For KOR and JPN, any other character outside the listed code
	/// ranges is rejected. Other languages accept every character.
	/// </summary>
	public bool IsFilterName(string strString)
	{
		if(strString.Length <= 0 ) return true;
		
		char cData;
		foreach(var s in strString)
		{
			cData = s;
			
			if ( cData >= '0' && cData <='9')
				continue;
			
			if ( cData >='a' && cData <= 'z' )
				continue;
			
			if ( cData >='A' && cData <= 'Z' )
				continue;

			if( fcGameServiceInfo.LANGUAGE_TYPE == fcE_LANGUAGE_TYPE.KOR )
			{
				if(cData < 44032 || cData > 55203)
					return true;		
			}	
			else if(fcGameServiceInfo.LANGUAGE_TYPE == fcE_LANGUAGE_TYPE.JPN)
			{
				// For JPN, a character passes if it falls in any one of the three ranges and is
				// rejected only when it is outside all of them.
				if(cData < 19968 || cData > 40911)
				{
					if(cData < 12352 || cData > 12447)
					{
						if(cData < 12448 || cData > 12543)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Each character of the input must have a glyph in the label's bitmap font. At the first
	/// missing glyph, an OK message box is shown with the whole text filled into {name}, and the
	/// method returns false.
	/// </summary>
	public bool CheckSupportCharacter( UIInput input )
	{
		for ( int i = 0 ; i < input.text.Length ; ++ i )
		{
			if( input.label.font.bmFont.GetGlyph((int)input.text[i]) == null )
			{
				string msg = fcGameText.Instance.GetText("NotSupportNickName");
				msg = msg.Replace("{name}", input.text);

				fcUIManager.Instance.ShowMessageBox(msg ,fcE_MESSAGEBOX_TYPE.OK , null, 0.0f , false , false);
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The pattern uses *, so an empty string also matches and returns true. IsNumber behaves the
	/// same.
	/// </summary>
	public bool IsEnglishNumber(string strText)
	{
		string strRule = "^[a-zA-Z0-9]*$";
		return System.Text.RegularExpressions.Regex.IsMatch(strText , strRule);
	}

	public bool IsSpecialCharcter(string strName)
	{
		// The filter text is placed inside the character class as it is, so it must be valid
		// within square brackets. The method returns true when the name contains any character
		// outside letters, digits and that set.
		string strRule = "^[a-zA-Z0-9" + fcGameText.Instance.GetText("SpectialCharacterFilter") + "]*$";
		return !System.Text.RegularExpressions.Regex.IsMatch(strName , strRule);
	}

	public bool IsNumber(string strText)
	{
		string strRule = "^[0-9]*$";
		return System.Text.RegularExpressions.Regex.IsMatch(strText , strRule);
	}

	/// <summary>
	/// Scratch buffers reused by every time method, which saves allocations but means calls must
	/// not overlap.
	/// </summary>
	StringBuilder _strTemp1 = new StringBuilder();
	StringBuilder _strTemp2 = new StringBuilder();
	/// <summary>
	/// Fills the {Day}, {Hours}, {Minutes} and {Seconds} placeholders from unit texts chosen by
	/// bOtherUnitString. Minutes appear only when there are zero days, and seconds only when there
	/// are zero days and zero hours. For example, 1 day, 3 hours and 20 minutes give the Day text
	/// with 1 and then a space and the Hours text with 3, while minutes and seconds are emptied.
	/// </summary>
	public string GetTimeString(string strMessage , int iDays , int iHours ,int iMinutes , int iSeconds , bool bOtherUnitString = false)
	{
		_strTemp1.Remove(0 , _strTemp1.Length);
		_strTemp1.Append(strMessage);
		
		// When all counts are zero or less, {Day} becomes "00:00" and the later {Day} replacement
		// has nothing left to replace.
		if(iDays <= 0 && iHours <= 0 && iMinutes <= 0 && iSeconds <=0 )
		{
			_strTemp1.Replace("{Day}" , "00:00" );
			_strTemp1.Replace("{Hours}" , string.Empty);
			_strTemp1.Replace("{Minutes}" , string.Empty);
			_strTemp1.Replace("{Seconds}" , string.Empty);
		}

		if(iDays> 0 )
		{
			_strTemp2.Remove(0, _strTemp2.Length);
			_strTemp2.Append(fcGameText.Instance.GetText(bOtherUnitString ? "Day2" : "Day"));
			_strTemp2.Replace("{Value}" , iDays.ToString());
			
			_strTemp1.Replace("{Day}" , _strTemp2.ToString());
		}
		else
		{
			_strTemp1.Replace("{Day}" , string.Empty);
		}

		if(iHours> 0 )
		{
			_strTemp2.Remove(0, _strTemp2.Length);
			_strTemp2.Append(fcGameText.Instance.GetText(bOtherUnitString ? "Hours2" : "Hours"));
			_strTemp2.Replace("{Value}" , iHours.ToString());

			if(iDays > 0 )
			{
				_strTemp2.Insert(0 , " ");
			}
			
			_strTemp1.Replace("{Hours}" , _strTemp2.ToString());
		}
		else
		{
			_strTemp1.Replace("{Hours}" , string.Empty);
		}

		// Minutes are dropped as soon as any days remain.
		if(iDays == 0 && iMinutes> 0 )
		{
			_strTemp2.Remove(0, _strTemp2.Length);
			_strTemp2.Append(fcGameText.Instance.GetText(bOtherUnitString ? "Minutes2" : "Minutes"));
			_strTemp2.Replace("{Value}" , iMinutes.ToString());

			if(iDays > 0 || iHours > 0 )
			{
				_strTemp2.Insert(0 , " ");
			}
			
			_strTemp1.Replace("{Minutes}" , _strTemp2.ToString());
		}
		else
		{
			_strTemp1.Replace("{Minutes}" , string.Empty);
		}
		
		// Seconds show only below one hour.
		if(iDays == 0 && iHours == 0 && iSeconds> 0 )
		{
			_strTemp2.Remove(0, _strTemp2.Length);
			_strTemp2.Append(fcGameText.Instance.GetText(bOtherUnitString ? "Seconds2" : "Seconds"));
			_strTemp2.Replace("{Value}" , iSeconds.ToString());

			if(iDays > 0 || iHours > 0 || iMinutes > 0)
			{
				_strTemp2.Insert(0 , " ");
			}
			
			_strTemp1.Replace("{Seconds}" , _strTemp2.ToString());
		}
		else
		{
			_strTemp1.Replace("{Seconds}" , string.Empty);
		}

		return _strTemp1.ToString();
	}

	/// <summary>
	/// Replaces {Time} with the largest non-zero unit only. For example, 0 days, 2 hours and 30
	/// minutes give just the Hours text with 2, and all zeros give an empty {Time}.
	/// </summary>
	public string GetOnePartTimeString(string strMessage , int iDays , int iHours ,int iMinutes , int iSeconds)
	{
		_strTemp1.Remove(0 , _strTemp1.Length);

		if(iDays > 0 )
		{
			_strTemp1.Append(fcGameText.Instance.GetText("Day"));
			_strTemp1.Replace("{Value}" , iDays.ToString());

		}
		else if(iHours> 0 )
		{
			_strTemp1.Append(fcGameText.Instance.GetText("Hours"));
			_strTemp1.Replace("{Value}" , iHours.ToString());
		}
		else if(iMinutes> 0 )
		{
			_strTemp1.Append(fcGameText.Instance.GetText("Minutes"));
			_strTemp1.Replace("{Value}" , iMinutes.ToString());
		}
		else if(iSeconds> 0 )
		{
			_strTemp1.Append(fcGameText.Instance.GetText("Seconds"));
			_strTemp1.Replace("{Value}" , iSeconds.ToString());
		}

		strMessage = strMessage.Replace("{Time}" ,_strTemp1.ToString());

		return strMessage;
	}
	

	/// <summary>
	/// Days are folded into two-digit-or-more hours. For example, 1 day, 2 hours, 5 minutes and 7
	/// seconds give 26, 05 and 07.
	/// </summary>
	public string GetTimeStringCountDown(int iDays , int iHours , int iMinutes , int iSeconds)
	{
		_strTemp1.Remove(0, _strTemp1.Length);
		_strTemp1.Append(fcGameText.Instance.GetText("CountDown_RemainTimeType2"));

		_strTemp1.Replace("{Hours}", (iDays*24 + iHours).ToString("00"));
		_strTemp1.Replace("{Minutes}", iMinutes.ToString("00"));
		_strTemp1.Replace("{Seconds}", iSeconds.ToString("00"));

		return _strTemp1.ToString();
	}
}
