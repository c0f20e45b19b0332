/*
 * Computes HMAC-SHA256 tokens and holds numeric codes for game events and log fields.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class fcGSPTokenManager {

	/// <summary>
	/// Key and message are encoded as ASCII, where each non-ASCII character becomes '?'. The
	/// 32-byte digest is returned as a 44-character Base64 string.
	/// </summary>
	public static string CreateToken (string strParam,string secretKey) 
	{	
		using (HMACSHA256 generator = new HMACSHA256(Encoding.ASCII.GetBytes(secretKey))) 
		{
			byte[] hash = generator.ComputeHash(Encoding.ASCII.GetBytes(strParam));
			return System.Convert.ToBase64String(hash);
		}
	}	
}

public class fcGSPManager : fcSingleton<fcGSPManager>
{

	public enum fce_GSP_EVENT_CODE : uint
	{
		AppStart		= 0x00000001,
		AppEnd			= 0x00000002,
		PlayStart		= 0x00000003,
		PlayEnd			= 0x00000004,
		LevelUp			= 0x00000005,
	}

	/// <summary>
	/// Field codes run from 1 to 10 (0x0A), each one distinct.
	/// </summary>
	public enum fce_GSP_LOG_INDEX : uint
	{
		EventCode		= 0x00000001,
		Level			= 0x00000002,
		Stage			= 0x00000003,
		Playtime		= 0x00000004,
		Gamepoint		= 0x00000005,
		ItemId			= 0x00000006,
		ItemChange		= 0x00000007,
		ItemAmount		= 0x00000008,
		MissionStart	= 0x00000009,
		MissionEnd		= 0x0000000A,
	}
	
	public void SendLog(params uint[] values)
	{

	}

	public string GetLocalPlayerID()
	{
		return string.Empty;
	}

	public string GetUID()
	{
		string strUID = string.Empty;
		
		return strUID;
	}

	public bool BuyItem(string strProductID)
	{
		return true;
	}
}
