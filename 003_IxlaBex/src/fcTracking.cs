/*
 * Starts or stops tracking through static calls on an Android Java plugin class, creating a new
 * AndroidJavaClass on every call. GoogleTracking calls _googleTracking and then the start call.
 */
using UnityEngine;

public class fcTracking : MonoBehaviour
{
	private const string _pluginName = "com.valrelio.tracking.Plugin";

	public static void GoogleTracking()
	{
		AndroidJavaClass jc = new AndroidJavaClass(_pluginName);
		jc.CallStatic("_googleTracking");
		GoogleTracking_Start();	
	}
	
	public static void GoogleTracking_Start()
	{
		AndroidJavaClass jc = new AndroidJavaClass(_pluginName);
		jc.CallStatic("_googleTracking_Start");
	}
	
	public static void GoogleTracking_Stop()
	{
		AndroidJavaClass jc = new AndroidJavaClass(_pluginName);
		jc.CallStatic("_googleTracking_Stop");
	}

}
