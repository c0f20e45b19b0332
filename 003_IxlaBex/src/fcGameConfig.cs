/*
 * Stores settings in PlayerPrefs under a prefixed key as invariant-culture text, so a value saved
 * as 1.5 reads back as 1.5 under any system culture; each typed Get parses that text back.
 * EncodeTripleDES and DecodeTripleDES share one key and IV, held in static fields after the first
 * call, so the two only match while the stored value stays the same.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The game's settings, kept in PlayerPrefs as invariant-culture strings under "HH_Config_" +
/// key, and the TripleDES wrapping of the texts the game downloads and keeps. The TripleDES key
/// and IV are made at random on first use and kept in PlayerPrefs.
/// </summary>
public static class fcGameConfig
{
	private const string	KEY_PREFIX		= "HH_Config_";
	private const string	CRYPT_KEY		= "HH_ConfigCryptKey";

	private static byte[]	_CryptKey		= null;
	private static byte[]	_CryptIV		= null;

	public static void Set( string strKey, object value )
	{
		// A null value is stored as an empty string, which every numeric and bool Get then fails
		// to parse.
		PlayerPrefs.SetString( KEY_PREFIX + strKey, Convert.ToString( value, CultureInfo.InvariantCulture ) );
	}

	public static bool Get( string strKey, ref string strValue )
	{
		if( PlayerPrefs.HasKey( KEY_PREFIX + strKey ) == false )
		{
			return false;
		}
		strValue	= PlayerPrefs.GetString( KEY_PREFIX + strKey );
		return true;
	}

	public static bool Get( string strKey, ref int iValue )
	{
		string	strValue	= string.Empty;
		// A missing key returns false and leaves iValue as it was. A key that is present but
		// doesn't parse also returns false, but TryParse has then set iValue to 0.
		return Get( strKey, ref strValue ) && int.TryParse( strValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue );
	}

	public static bool Get( string strKey, ref uint uiValue )
	{
		string	strValue	= string.Empty;
		return Get( strKey, ref strValue ) && uint.TryParse( strValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out uiValue );
	}

	public static bool Get( string strKey, ref long lValue )
	{
		string	strValue	= string.Empty;
		return Get( strKey, ref strValue ) && long.TryParse( strValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out lValue );
	}

	public static bool Get( string strKey, ref float fValue )
	{
		string	strValue	= string.Empty;
		return Get( strKey, ref strValue ) && float.TryParse( strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue );
	}

	public static bool Get( string strKey, ref bool bValue )
	{
		string	strValue	= string.Empty;
		// Set stores a bool as "True" or "False", and bool.TryParse accepts either regardless of
		// case.
		return Get( strKey, ref strValue ) && bool.TryParse( strValue, out bValue );
	}

	public static void Delete( string strKey )
	{
		PlayerPrefs.DeleteKey( KEY_PREFIX + strKey );
	}

	public static void Save()
	{
		// Set and Delete change PlayerPrefs in memory; this call writes them to disk.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// strText as bytes of encoding, TripleDES-encrypted, as Base64.
	/// </summary>
	public static string EncodeTripleDES( string strText, Encoding encoding )
	{
		using( TripleDES des = _CreateTripleDES() )
		using( ICryptoTransform encryptor = des.CreateEncryptor() )
		{
			byte[]	bytes	= encoding.GetBytes( strText );
			return Convert.ToBase64String( encryptor.TransformFinalBlock( bytes, 0, bytes.Length ) );
		}
	}

	/// <summary>
	/// The reverse of EncodeTripleDES.
	/// </summary>
	public static string DecodeTripleDES( string strText, Encoding encoding )
	{
		using( TripleDES des = _CreateTripleDES() )
		using( ICryptoTransform decryptor = des.CreateDecryptor() )
		{
			byte[]	bytes	= Convert.FromBase64String( strText );
			// Text that is not valid Base64 throws FormatException from Convert.FromBase64String.
			return encoding.GetString( decryptor.TransformFinalBlock( bytes, 0, bytes.Length ) );
		}
	}

	private static TripleDES _CreateTripleDES()
	{
		if( _CryptKey == null )
		{
			// 24 key bytes and 8 IV bytes, made once and kept.
			byte[]	keyIV	= null;
			if( PlayerPrefs.HasKey( CRYPT_KEY ) )
			{
				keyIV		= Convert.FromBase64String( PlayerPrefs.GetString( CRYPT_KEY ) );
			}
			// A stored value of any length other than 32 bytes is replaced, and texts encoded with
			// the old key can no longer be decoded.
			if( keyIV == null || keyIV.Length != 32 )
			{
				keyIV		= RandomNumberGenerator.GetBytes( 32 );
				PlayerPrefs.SetString( CRYPT_KEY, Convert.ToBase64String( keyIV ) );
				PlayerPrefs.Save();
			}
			// Bytes 0-23 become the key and bytes 24-31 become the IV.
			_CryptKey		= new byte[24];
			_CryptIV		= new byte[8];
			Array.Copy( keyIV, 0, _CryptKey, 0, 24 );
			Array.Copy( keyIV, 24, _CryptIV, 0, 8 );
		}

		// A new TripleDES object is made on every call and disposed by the caller's using; only
		// the byte arrays are cached.
		TripleDES des	= TripleDES.Create();
		des.Key			= _CryptKey;
		des.IV			= _CryptIV;
		des.Mode		= CipherMode.CBC;
		des.Padding		= PaddingMode.PKCS7;
		return des;
	}
}
