/*
 * Sends a purchase request to a native billing library through P/Invoke, adding fixed mode and
 * gateway arguments to the caller's values, and returns the native result code.
 */
using System;
using System.Runtime.InteropServices;
public class BillingAppPlugin
{
    [DllImport("BillingAppWrapper", EntryPoint = "NATIVE_Start_Billing", CallingConvention = CallingConvention.Cdecl)]
    private static extern int NATIVE_Start_Billing(string appId, string server, string details, string mode, string gatewayServer, string gatewayAppId);

    public static int BuyItem(string strAppID, string strServer, string strDetails)
    {
        // Stays -1 if the native call throws, such as when the library cannot be loaded; otherwise
        // the native code passes through unchanged.
        int result = -1;
        string strMode = "0";
        string strECOMMERCE_SDK_GATEWAY_SERVER = "0x0000";
        string strECOMMERCE_SDK_GATEWAY_APPID = "YOUR_GATEWAY_APP_ID";
        try
        {
            result = NATIVE_Start_Billing(strAppID, strServer, strDetails, strMode, strECOMMERCE_SDK_GATEWAY_SERVER, strECOMMERCE_SDK_GATEWAY_APPID);
        }
        catch (Exception)
        {
        }
        return result;
    }
}
