using Valrinor.Base;

namespace GSP
{
	/// <summary>
	/// SDK-wide settings. The app id is the one kept by the scene's GSPSDKManager, which is also
	/// the id passed to GSPSession.initialize.
	/// </summary>
	public sealed class GSPSystem
	{
		public enum GSPDebugLevel
		{
			GSP_DEBUG_LEVEL_NONE,
			GSP_DEBUG_LEVEL_ERROR,
			GSP_DEBUG_LEVEL_DEBUG,
			GSP_DEBUG_LEVEL_VERBOSE
		}

		public static string getAppId()
		{
			return GSPSDKManager.Instance.appId;
		}
	}
}
