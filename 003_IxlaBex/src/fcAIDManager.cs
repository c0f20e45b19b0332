/*
 * Reads the Android advertising ID through Unity's Java bridge and caches it in static fields,
 * along with the limit-ad-tracking flag, for the getters to return. Init must run first: until
 * then the ID is empty and the flag false, and any exception during lookup is logged rather than
 * rethrown.
 */
using System;
using UnityEngine;

public class fcAIDManager : fcSingleton<fcAIDManager>
{
	private static string _AID = string.Empty;

	private static bool _bLimitAdTrackingEnabled;

	public void Init()
	{
		try
		{
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					using (AndroidJavaClass androidJavaClass2 = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient"))
					{
						AndroidJavaObject androidJavaObject2 = androidJavaClass2.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", new object[]
						{
							androidJavaObject
						});
						_bLimitAdTrackingEnabled = androidJavaObject2.Call<bool>("isLimitAdTrackingEnabled", new object[0]);
						// When tracking is limited, the ID is never fetched, so getAID keeps
						// returning the empty string.
						if (!_bLimitAdTrackingEnabled)
						{
							_AID = androidJavaObject2.Call<string>("getId", new object[0]).ToString();
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			fcDebug.Log("AIDManager init exception : [ " + ex.ToString() + " ]", "None");
		}
	}

	public string getAID()
	{
		return _AID;
	}

	public bool getLimitAdTrackingEnabled()
	{
		return _bLimitAdTrackingEnabled;
	}
}
