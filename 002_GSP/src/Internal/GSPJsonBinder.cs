/*
 * Sends one JSON request string through a native library and returns the JSON reply as a string.
 * The three native entry points are used in a fixed order: the request yields a handle, the handle
 * yields the reply length, and a buffer sized from that length is then filled. Any failure along
 * the way becomes a JSON error reply, so callers get text with a result object either way.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using System.Collections.Generic;
using GSP.Internal;
using GSP;

namespace GSP.Internal
{
    internal class GSPJsonBinder
    {
        private const string nativeLibName = "GSPJsonBinder";

        [DllImport(nativeLibName, EntryPoint = "GSPSynchronousRequest", CallingConvention = CallingConvention.Cdecl)]
        private static extern int internal_synchronousRequest(string request);

        [DllImport(nativeLibName, EntryPoint = "GSPGetResponseLength", CallingConvention = CallingConvention.Cdecl)]
        private static extern int internal_getResponseLength(int responseHandle);

        [DllImport(nativeLibName, EntryPoint = "GSPGetResponse", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool internal_getResponse(int responseHandle, StringBuilder strBuilder, int bufferSize);
        
        public static string SynchronousRequest(string request)
        {
            GSPDebug.Enter("GSPJsonBinder::SynchronousRequest - " + request);
            
            try
            {
                // Get Response Handle
                int responseHandle = internal_synchronousRequest(request);
                // A zero handle is treated as a failed request and is checked before the handle is
                // used for anything else.
                if (0 == responseHandle)
                    throw new System.Exception("internal_synchronousRequest failure");
                
                // Get Response Length
                int responseLength = internal_getResponseLength(responseHandle);
                if (0 >= responseLength)
                    throw new System.Exception("internal_getResponseLength returned 0");
                
                // Get Response
                StringBuilder strBuilder = new StringBuilder(responseLength + 1);
                if(false == internal_getResponse(responseHandle, strBuilder, strBuilder.Capacity))
                    throw new System.Exception("internal_getResponse failure");
                
                GSPDebug.Leave("GSPJsonBinder::SynchronousRequest - " + strBuilder);
                return strBuilder.ToString();
            }
            catch (System.Exception e)
            {
                GSPDebug.Log("Exception : " + e.ToString());

                // The error reply has the same shape as a normal reply, with result.code set to
                // -99 and the exception text as description. That way the callers' shared parsing
                // still finds a result key.
                var data = new Dictionary<string, object>()
                {
                    {
                        "result", new Dictionary<string, object>()
                        {
                            {"code", -99},
                            {"description", e.ToString()}
                        }
                    }
                };

                GSPDebug.Leave("GSPJsonBinder::SynchronousRequest");
                return GSPJsonParser.ObjectToJson(data);
            }
        }
    }
}
