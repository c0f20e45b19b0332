/*
 * Each public method tags its text and passes it with a level to Write, where the static logLevel
 * decides whether it reaches Debug.Log.
 */
using UnityEngine;

namespace Valrinor.Base
{
	/// <summary>
	/// Level-filtered log through the engine's Debug.Log. Enter, Leave and Callback log at DEBUG,
	/// Verbose at VERBOSE and Error at ERROR; NONE logs nothing.
	/// </summary>
	public static class NZDebug
	{
		/// <summary>
		/// Member order matters, because Write compares levels as numbers, so each level also lets
		/// through every level above it in this list.
		/// </summary>
		public enum LogLevel
		{
			NONE,
			ERROR,
			DEBUG,
			VERBOSE
		}

		/// <summary>
		/// With the default NONE, nothing is logged until a caller raises this shared field.
		/// </summary>
		public static LogLevel logLevel = LogLevel.NONE;

		public static void Enter(string method)
		{
			Write(LogLevel.DEBUG, "[Enter] " + method);
		}

		public static void Enter(string method, string messages)
		{
			Write(LogLevel.DEBUG, "[Enter] " + method + " : " + messages);
		}

		public static void Leave(string method)
		{
			Write(LogLevel.DEBUG, "[Leave] " + method);
		}

		public static void Leave(string method, string messages)
		{
			Write(LogLevel.DEBUG, "[Leave] " + method + " : " + messages);
		}

		public static void Callback(string method)
		{
			Write(LogLevel.DEBUG, "[Callback] " + method);
		}

		public static void Callback(string method, string messages)
		{
			Write(LogLevel.DEBUG, "[Callback] " + method + " : " + messages);
		}

		public static void Verbose(string log)
		{
			Write(LogLevel.VERBOSE, "[Verbose] " + log);
		}

		public static void Error(string log)
		{
			Write(LogLevel.ERROR, "[Error] " + log);
		}

		private static void Write(LogLevel level, string log)
		{
			// With logLevel DEBUG (2), Error (1) and Enter (2) log but Verbose (3) does not.
			if (logLevel >= level) {
				Debug.Log(log);
			}
		}
	}
}
