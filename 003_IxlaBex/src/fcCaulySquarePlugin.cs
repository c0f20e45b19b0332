/*
 * Forwards offerwall calls from C# to a Java plugin object through Unity's AndroidJavaObject. Init
 * must run first because it creates the shared static handle. Every other method returns early, or
 * returns false, while that handle is null, so calls made before Init are dropped.
 */
using UnityEngine;

public class fcCaulySquarePlugin 
{
	public fcCaulySquarePlugin()
	{
	}

	public static void Init(string strAppCode)
	{
		// Calling Init again replaces the handle with a new Java object, which is then initialised
		// with the given code.
		_CaulySquare = new AndroidJavaObject("com.valrelio.caulysquareplugin.CaulySquarePlugin");
		_CaulySquare.Call("Init", strAppCode);	
	}

	public static void SetCustomID(string strCustomID)
	{
		if(_CaulySquare == null)
			return;

		_CaulySquare.Call("SetCustomID", strCustomID);
	}

	public static void RequestOfferStatus()
	{
		if(_CaulySquare == null)
			return;

		_CaulySquare.Call("requestOfferStatus");
	}

	public static bool IsOfferwall()
	{
		if(_CaulySquare == null)
			return false;

		return _CaulySquare.Call<bool>("IsOfferwall");
	}

	public static void ShowOfferwall()
	{
		if(_CaulySquare == null)
			return;

		_CaulySquare.Call("showOfferWallScreen");
	}

	public static void RewardExecution()
	{
		if(_CaulySquare == null)
			return;

		_CaulySquare.Call("giveRewardtoUserWhenExecution");		
	}

	public static void RewardAction()
	{
		if(_CaulySquare == null)
			return;

		_CaulySquare.Call("giveRewardtoUserWhenAction");	
	}

	private static AndroidJavaObject _CaulySquare = null;
}
