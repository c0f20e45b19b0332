/*
 * A singleton through NZSingletonGO whose public fields hold appId, appSecret and the debug level.
 * They default to empty strings and GSP_DEBUG_LEVEL_NONE.
 */
using Valrinor.Base;

namespace GSP
{
	public sealed class GSPSDKManager : NZSingletonGO<GSPSDKManager>
	{
		public string appId = "";
		public string appSecret = "";
		public GSPSystem.GSPDebugLevel debugLevel = GSPSystem.GSPDebugLevel.GSP_DEBUG_LEVEL_NONE;
	}
}
