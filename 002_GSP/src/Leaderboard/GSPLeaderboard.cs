/*
 * Represents one leaderboard record and calls the server to load a leaderboard, page through its
 * ranked scores, read the local player's score and report a new score. Requests are dictionaries
 * of "uri" and "params" serialized to JSON and sent synchronously through GSPJsonBinder. In each
 * reply, "result" becomes a GSPResult and the payload entries are wrapped in GSPLeaderboard or
 * GSPScore. The instance methods send the leaderboard's own attribute dictionary m_dic as the
 * "leaderboard" parameter, so they depend on the attributes the instance was built from, such as
 * those getLeaderboard returns. Each operation has a callback form that runs the blocking form
 * through NZAsyncManager and invokes the callback, when not null, on the main thread.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valrinor.Base;

using GSP.Base;
using GSP.Internal;

namespace GSP.Leaderboard
{
	public sealed class GSPLeaderboard : GSPObject
	{
		/// <summary>
		/// Values for the playerScope argument of getLeaderboard; the chosen string is sent to the
		/// server unchanged under keyForPlayerScope.
		/// </summary>
		public const string GSP_LEADERBOARD_PLAYER_SCOPE_ALL = "";
		public const string	GSP_LEADERBOARD_PLAYER_SCOPE_COUNTRY_ETC = "zz";
		public const string	GSP_LEADERBOARD_PLAYER_SCOPE_COUNTRY_KR = "kr";
		public const string	GSP_LEADERBOARD_PLAYER_SCOPE_COUNTRY_US = "us";
		public const string	GSP_LEADERBOARD_PLAYER_SCOPE_COUNTRY_AU = "au";
		public const string	GSP_LEADERBOARD_PLAYER_SCOPE_COUNTRY_CA = "ca";
		public const string	GSP_LEADERBOARD_PLAYER_SCOPE_COUNTRY_DE = "de";
		public const string	GSP_LEADERBOARD_PLAYER_SCOPE_COUNTRY_ES = "es";
		public const string	GSP_LEADERBOARD_PLAYER_SCOPE_COUNTRY_FR = "fr";
		public const string	GSP_LEADERBOARD_PLAYER_SCOPE_COUNTRY_GB = "gb";
		public const string	GSP_LEADERBOARD_PLAYER_SCOPE_COUNTRY_IT = "it";

		//Time scope of leaderboaard
		public enum GSPLeaderboardTimeScope
		{
			/// <summary>
			/// getLeaderboard sends a member as its int value, which follows declaration order from
			/// 0 to 3, and the timeScope property casts the stored attribute back to this enum.
			/// </summary>
			GSP_LEADERBOARD_TIME_SCOPE_DAILY,
			GSP_LEADERBOARD_TIME_SCOPE_WEEKLY,
			GSP_LEADERBOARD_TIME_SCOPE_MONTHLY,
			GSP_LEADERBOARD_TIME_SCOPE_ALLTIME
		}

		//Attribute Key
		private	const	string	keyForScoreCode	= "scoreCode";
		/// <summary>
		/// Attribute keys in the leaderboard dictionary; keyForScoreCode, keyForTimeScope and
		/// keyForPlayerScope also name request parameters.
		/// </summary>
		private	const	string	keyForName	= "name";
		private	const	string	keyForResetTime = "resetTime";
		private	const	string	keyForPlayerScope = "playerScope";
		private	const	string	keyForTimeScope = "timeScope";

		public string scoreCode
		{
			get { return (string)getAttribute(keyForScoreCode); }
		}

		public string name
		{
			get { return (string)getAttribute(keyForName); }
		}

		public double resetTime
		{
			// The division by 1000L is integer division done before the conversion to double, so a
			// stored 1500 becomes 1 and then 1.0; the sub-second part is dropped.
			get { return Convert.ToDouble(Convert.ToInt64(getAttribute(keyForResetTime)) / 1000L); }
		}

		public string playerScope
		{
			get { return (string)getAttribute(keyForPlayerScope); }
		}

		public GSPLeaderboardTimeScope timeScope
		{
			// The cast unboxes the stored object directly, so it succeeds when the attribute is
			// boxed as this enum or as an int.
			get { return (GSPLeaderboardTimeScope)getAttribute(keyForTimeScope); }
		}

		public GSPLeaderboard()
		{
			//nothing to do
		}

		public GSPLeaderboard(Dictionary<string, object> dic) : base(dic)
		{
			//nothing to do
		}

		/// <summary>
		/// Blocks until the server replies; timeScope, playerScope and scoreCode are passed through
		/// without checks.
		/// </summary>
		public static GSPResult getLeaderboard (string scoreCode, GSPLeaderboardTimeScope timeScope, string playerScope, out GSPLeaderboard leaderboard)
		{
			GSPDebug.Enter("GSPLeaderboard::getLeaderboard");

			Dictionary<string, object>	dicForRequest;
			dicForRequest = new Dictionary<string, object>() {
				{"uri", "GSP://leaderboard.getLeaderboard"},
				{"params", new Dictionary<string, object>() {
						{keyForScoreCode, scoreCode},
						{keyForTimeScope, (int)timeScope},
						{keyForPlayerScope, playerScope}
					}
				}
			};
			
			string resultText = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(dicForRequest));

			Dictionary<string, object> dicForResult = GSPJsonParser.JsonToObject<Dictionary<string, object>>(resultText);

			GSPResult	result = null;
			leaderboard = null;

			try {
				// If the first parser's dictionary lacks "result", the raw reply is parsed again
				// with GSPMiniJsonParser and that dictionary replaces it.
				if (dicForResult.ContainsKey("result") == false) {
					dicForResult.Clear();	// free
					dicForResult = GSPMiniJsonParser.GetDictionary (resultText);
				}
				result = new GSPResult((Dictionary<string, object>)dicForResult["result"]);
				// leaderboard stays null unless the result succeeds and the reply includes
				// "leaderboard"; after a caught exception it is also null.
				if (result.isSuccess() && dicForResult.ContainsKey("leaderboard")) {
					leaderboard = new GSPLeaderboard((Dictionary<string, object>)dicForResult["leaderboard"]);
				}
			} catch (Exception e) {
				GSPDebug.Log ("Exception : " + e);
				result = new GSPResult (GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
			}

			GSPDebug.Leave ("GSPLeaderboard::getLeaderboard - " + result);

			return result;
		}

		/// <summary>
		/// Returns at once; the worker runs the blocking getLeaderboard and the callback runs on
		/// the main thread only if action is not null.
		/// </summary>
		public static void getLeaderboard (string scoreCode, GSPLeaderboardTimeScope timeScope, string playerScope, Action<GSPResult, GSPLeaderboard> action)
		{
			GSPDebug.Enter ("GSPLeaderboard::getLeaderboard<async>");
			
			NZAsyncManager.Instance.RunAsync (delegate() {
				GSPLeaderboard leaderboard;
				GSPResult		result = getLeaderboard (scoreCode, timeScope, playerScope, out leaderboard);
				NZAsyncManager.Instance.QueueOnMainThread (delegate() {
					GSPDebug.Callback ("GSPLeaderboard::getLeaderboard<async> - " + result);
					if (action != null)
						action (result, leaderboard);
				});
			});
			
			GSPDebug.Leave ("GSPLeaderboard::getLeaderboards<async>");
		}

		/// <summary>
		/// begin and count go to the server as given, with no range checks here, and the server
		/// selects the page of scores.
		/// </summary>
		public GSPResult getRankedScores (int begin, int count, out GSPScore[] scores)
		{
			GSPDebug.Enter ("GSPLeaderboard::getRankedScores");
			
			Dictionary<string, object>	dicForRequest;
			dicForRequest = new Dictionary<string, object>() {
				{"uri", "GSP://leaderboard.getRankedScores"},
				{"params", new Dictionary<string, object>() {
						{"leaderboard", this.m_dic},
						{"begin", begin},
						{"count", count}
					}
				}
			};
			
			string			resultText = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(dicForRequest));
			Dictionary<string, object>	dicForResult = GSPJsonParser.JsonToObject<Dictionary<string, object>>(resultText);
			GSPResult		result = null;
			// scores stays null when the call fails, the reply has no "scores", or an exception is
			// caught.
			scores = null;

			try {
				if (dicForResult.ContainsKey("result") == false) {
					dicForResult.Clear();	// free
					dicForResult = GSPMiniJsonParser.GetDictionary (resultText);
				}
				result = new GSPResult((Dictionary<string, object>)dicForResult["result"]);
				if (result.isSuccess() && dicForResult.ContainsKey("scores")) {
					// The reply's "scores" must be an object array; a reply with three entries
					// yields a GSPScore array of length 3 in the same order.
					object[]	dicForScores = (object[])dicForResult["scores"];
					scores = new GSPScore[dicForScores.GetLength (0)];
					for (int i = 0; i < dicForScores.GetLength (0); i++) {
						// The "as" cast means an element that is not a dictionary reaches the
						// GSPScore constructor as null instead of throwing here.
						scores[i] = new GSPScore (dicForScores[i] as Dictionary<string, object>);
					}
				}
			} catch (Exception e) {
				GSPDebug.Log ("Exception : " + e);
				result = new GSPResult (GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
			}
			
			GSPDebug.Leave ("GSPLeaderboard::getScores - " + result);
			
			return result;
		}

		public void getRankedScores (int begin, int count, Action<GSPResult, GSPScore[]> action) {
			GSPDebug.Enter ("GSPLeaderboard::getRankedScores<async>");
			
			NZAsyncManager.Instance.RunAsync (delegate() {
				GSPScore[] scores;
				GSPResult		result = getRankedScores (begin, count, out scores);
				NZAsyncManager.Instance.QueueOnMainThread (delegate() {
					GSPDebug.Callback ("GSPLeaderboard::getRankedScores<async> - " + result);
					if (action != null)
						action (result, scores);
				});
			});
			
			GSPDebug.Leave ("GSPLeaderboard::getRankedScores<async>");
		}

		/// <summary>
		/// Asks for the local player's score on this leaderboard and the number of entries on it,
		/// returned as two independent outputs.
		/// </summary>
		public GSPResult getLocalPlayerScore (out GSPScore localPlayerScore, out int leaderboardSize)
		{
			GSPDebug.Enter ("GSPLeaderboard::getLocalPlayerScore");
			
			Dictionary<string, object>	dicForRequest;
			dicForRequest = new Dictionary<string, object>() {
				{"uri", "GSP://leaderboard.getLocalPlayerScore"},
				{"params", new Dictionary<string, object>() {
						{"leaderboard", this.m_dic}
					}
				}
			};
			
			string resultText = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(dicForRequest));
			Dictionary<string, object>	dicForResult = GSPJsonParser.JsonToObject<Dictionary<string, object>>(resultText);

			GSPResult	result = null;
			localPlayerScore = null;
			// Defaults of null and 0 are what callers see when the call fails or either entry is
			// absent from a successful reply.
			leaderboardSize = 0;

			try {
				if (dicForResult.ContainsKey("result") == false) {
					dicForResult.Clear();	// free
					dicForResult = GSPMiniJsonParser.GetDictionary (resultText);
				}
				result = new GSPResult((Dictionary<string, object>)dicForResult["result"]);
				if (result.isSuccess()) {
					if (dicForResult.ContainsKey("localPlayerScore")) {
						localPlayerScore = new GSPScore((Dictionary<string, object>)dicForResult["localPlayerScore"]);
					}
					if (dicForResult.ContainsKey("leaderboardSize")) {
						// The cast unboxes directly, so the parsed value must be a boxed int; any
						// other boxed type throws and becomes an internal-error result.
						leaderboardSize = (int)dicForResult["leaderboardSize"];
					}
				}
			} catch (Exception e) {
				GSPDebug.Log ("Exception : " + e);
				result = new GSPResult (GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
			}

			GSPDebug.Leave ("GSPLeaderboard::getLocalPlayerScore - " + result);
			
			return result;
		}
		
		/// <summary>
		/// Delivers the score and size from the blocking call to action on the main thread; a null
		/// action is skipped.
		/// </summary>
		public void getLocalPlayerScore (Action<GSPResult, GSPScore, int> action) {
			GSPDebug.Enter ("GSPLeaderboard::getLocalPlayerScore<async>");
			
			NZAsyncManager.Instance.RunAsync (delegate() {
				GSPScore	localPlayerScore;
				int			leaderboardSize = 0;
				GSPResult					result = getLocalPlayerScore (out localPlayerScore, out leaderboardSize);
				NZAsyncManager.Instance.QueueOnMainThread (delegate() {
					GSPDebug.Callback ("GSPLeaderboard::getLocalPlayerScore<async> - " + result);
					if (action != null)
						action (result, localPlayerScore, leaderboardSize);
				});
			});
			
			GSPDebug.Leave ("GSPLeaderboard::getLocalPlayerScore<async>");
		}

		/// <summary>
		/// Sends only the score code and the long value; the reply's "result" is the only thing
		/// read back.
		/// </summary>
		public static GSPResult reportScore (string scoreCode, long valueOfScore)
		{
			GSPDebug.Enter ("GSPLeaderboard::reportScore");
			
			Dictionary<string, object>	dicForRequest;
			dicForRequest = new Dictionary<string, object>() {
				{"uri", "GSP://leaderboard.reportScore"},
				{"params", new Dictionary<string, object>() {
						{keyForScoreCode, scoreCode},
						{"valueOfScore", valueOfScore}
					}
				}
			};
			
			string resultText = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(dicForRequest));
			Dictionary<string, object>	dicForResult = GSPJsonParser.JsonToObject<Dictionary<string, object>>(resultText);
			GSPResult		result = null;
			
			try {
				if (dicForResult.ContainsKey("result") == false) {
					dicForResult.Clear();	// free
					dicForResult = GSPMiniJsonParser.GetDictionary (resultText);
				}
				result = new GSPResult((Dictionary<string, object>)dicForResult["result"]);
			} catch (Exception e) {
				GSPDebug.Log ("Exception : " + e);
				result = new GSPResult (GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
			}
			
			GSPDebug.Leave ("GSPLeaderboard::reportScore - " + result);
			
			return result;
		}
		
		/// <summary>
		/// Runs reportScore on the async manager and passes its result to action on the main thread
		/// when action is not null.
		/// </summary>
		public static void reportScore (string scoreCode, long valueOfScore, Action<GSPResult> action) {
			GSPDebug.Enter ("GSPLeaderboard::reportScore<async>");
			
			NZAsyncManager.Instance.RunAsync (delegate() {
				GSPResult		result = reportScore (scoreCode, valueOfScore);
				NZAsyncManager.Instance.QueueOnMainThread (delegate() {
					GSPDebug.Callback ("GSPLeaderboard::reportScore<async> - " + result);
					if (action != null)
						action (result);
				});
			});
			
			GSPDebug.Leave ("GSPLeaderboard::reportScore<async>");
		}		
	}
}
