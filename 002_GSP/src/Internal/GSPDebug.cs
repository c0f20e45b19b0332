/*
 * A static logging facade that forwards each call to the base library's NZDebug and keeps its own
 * copy of the chosen level so it can be read back. Setting debugLevel also pushes the matching
 * NZDebug log level. Log writes on NZDebug's verbose channel and Error on its error channel.
 * Enter, Leave and Callback mark method entry, exit and callback points, with an optional message.
 */
using UnityEngine;


namespace GSP.Internal
{
    /// <summary>
    /// @class GSPDebug
    /// </summary>
    internal class GSPDebug
    {
        /// <summary>
        /// Backing field for the getter. It holds whatever was last set, even when the switch below
        /// finds no matching NZDebug level.
        /// </summary>
        static private GSPSystem.GSPDebugLevel _debugLevel;
        static public GSPSystem.GSPDebugLevel debugLevel
        {
            get
            {
                return _debugLevel;
            }
            
            set
            {
                _debugLevel = value;

                // Maps each of the four levels one to one. Any other value reaches default and
                // leaves NZDebug's level as it was, so the two levels can then disagree.
                switch (debugLevel)
                {
                    case GSPSystem.GSPDebugLevel.GSP_DEBUG_LEVEL_NONE:
                        Valrinor.Base.NZDebug.logLevel = Valrinor.Base.NZDebug.LogLevel.NONE;
                        break;
                        
                    case GSPSystem.GSPDebugLevel.GSP_DEBUG_LEVEL_ERROR:
                        Valrinor.Base.NZDebug.logLevel = Valrinor.Base.NZDebug.LogLevel.ERROR;
                        break;
                        
                    case GSPSystem.GSPDebugLevel.GSP_DEBUG_LEVEL_DEBUG:
                        Valrinor.Base.NZDebug.logLevel = Valrinor.Base.NZDebug.LogLevel.DEBUG;
                        break;

                    case GSPSystem.GSPDebugLevel.GSP_DEBUG_LEVEL_VERBOSE:
                        Valrinor.Base.NZDebug.logLevel = Valrinor.Base.NZDebug.LogLevel.VERBOSE;
                        break;
                    default:
                        break;
                }
            }
        }

        //-----------------------------------
        // public method
        //-----------------------------------
        public static void Enter(string method)
        {
            Valrinor.Base.NZDebug.Enter(method);
        }
        
        public static void Enter(string method, string messages)
        {
            Valrinor.Base.NZDebug.Enter(method, messages);
        }

        public static void Leave(string method)
        {
            Valrinor.Base.NZDebug.Leave(method);
        }

        public static void Leave(string method, string messages)
        {
            Valrinor.Base.NZDebug.Leave(method, messages);
        }

        public static void Callback(string method)
        {
            Valrinor.Base.NZDebug.Callback(method);
        }

        public static void Callback(string method, string messages)
        {
            Valrinor.Base.NZDebug.Callback(method, messages);
        }

        /// <summary>
        /// The catch blocks across this code call Log, so caught exceptions are reported on the
        /// verbose channel, not as errors.
        /// </summary>
        public static void Log(string log)
        {
            Valrinor.Base.NZDebug.Verbose(log);
        }

        public static void Error(string log)
        {
            Valrinor.Base.NZDebug.Error(log);
        }
    }
}
