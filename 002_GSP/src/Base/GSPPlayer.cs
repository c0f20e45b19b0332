/*
 * Wraps a server-side player record and looks player records up by id, by a list of ids, or by
 * name. Each lookup builds a request dictionary holding a "uri" and its "params". It sends that as
 * JSON through GSPJsonBinder.SynchronousRequest, turns the reply's "result" entry into a
 * GSPResult, and wraps its "player" or "players" entry in GSPPlayer objects. The properties read
 * from the attribute dictionary handed to the GSPObject base constructor. Each lookup has a
 * blocking form with out parameters and a callback form that runs the blocking form through
 * NZAsyncManager and hands its outputs to the callback on the main thread.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Valrinor.Base;
using GSP.Internal;

namespace GSP.Base
{
	public class GSPPlayer : GSPObject
	{
		/// <summary>
		/// Attribute keys in the player dictionary; keyForId and keyForName also name the request
		/// parameters for the id and name lookups.
		/// </summary>
		private	const	string	keyForId		= "playerId";
		private	const	string	keyForName		= "name";
		private const	string	keyForAppId		= "appId";
		private	const	string	keyForCustomProperty	= "customProperty";

		public string id
		{
			get { return (string)getAttribute(keyForId); }
		}

		public string name
		{
			get { return (string)getAttribute(keyForName); }
		}

		/// <summary>
		/// True only when the stored appId equals GSPSystem.getAppId(); an exception from the cast
		/// or that call is logged and yields false.
		/// </summary>
		public bool hasPlayed
		{
			get
			{
				try {
					string appId = (string)getAttribute(keyForAppId);
					string currentAppId = GSPSystem.getAppId();
					return (currentAppId == appId);
				} catch (Exception e) {
					GSPDebug.Log ("Exception : " + e);
				}

				return false;
			}
		}

		/// <summary>
		/// The customProperty attribute is a nested dictionary; a missing attribute, an absent key,
		/// or a non-string value (whose cast throws and is caught) all give "", while a stored null
		/// comes back as null.
		/// </summary>
		public virtual string getCustomProperty(string key)
		{
			try {
				Dictionary<string, object> customProperty = (Dictionary<string, object>)getAttribute(keyForCustomProperty);
				if (customProperty != null && customProperty.ContainsKey(key)) {
					return (string)customProperty[key];
				}
			} catch (Exception e) {
				GSPDebug.Log ("Exception : " + e);
			}

			return "";
		}

		/// <summary>
		/// Used by getPlayer and getPlayerWithName as the empty player they return when an
		/// exception is caught.
		/// </summary>
		public GSPPlayer()
		{
			//nothing to do
		}
		
		public GSPPlayer(Dictionary<string, object> dic) : base(dic)
		{
			//nothing to do
		}
		
		/// <summary>
		/// Blocks the calling thread until the server replies, so callers that must stay responsive
		/// use the callback overload.
		/// </summary>
		public static GSPResult getPlayer (string playerId, out GSPPlayer player)
		{
			GSPDebug.Enter ("GSPPlayer::getPlayer", playerId);
			
			Dictionary<string, object>	dicForRequest;
			dicForRequest = new Dictionary<string, object>() {
				{"uri", "GSP://player.getPlayer"},
				{"params", new Dictionary<string, object>() {
						{keyForId, playerId}
					}
				}
			};
			
			string resultText = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(dicForRequest));
			// This parse runs before the try block, so only failures in the steps below become an
			// internal-error result.
			Dictionary<string, object>	dicForResult = GSPJsonParser.JsonToObject<Dictionary<string, object>>(resultText);
			GSPResult		result = null;
			player = null;

			try {
				// When the first parser's dictionary has no "result" key, the raw reply text is
				// parsed again with GSPMiniJsonParser and that dictionary is used instead.
				if (dicForResult.ContainsKey("result") == false) {
					dicForResult.Clear();	// free
					dicForResult = GSPMiniJsonParser.GetDictionary (resultText);
				}
				result = new GSPResult((Dictionary<string, object>)dicForResult["result"]);
				// player stays null when the result is not a success or the reply carries no
				// "player" entry.
				if (result.isSuccess() && dicForResult.ContainsKey("player")) {
					player = new GSPPlayer((Dictionary<string, object>)dicForResult["player"]);
				}
			} catch (Exception e) {
				GSPDebug.Log ("Exception : " + e);
				// On any caught exception the result holds the internal-error code and the
				// exception text, and player is an empty GSPPlayer rather than null.
				result = new GSPResult (GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
				player = new GSPPlayer();
			}
			
			GSPDebug.Leave ("GSPPlayer::getPlayer - " + result);
			
			return result;
		}
		
		/// <summary>
		/// Returns at once; action is called later and is not checked for null here.
		/// </summary>
		public static void getPlayer (string playerId, Action<GSPResult, GSPPlayer> action)
		{
			GSPDebug.Enter ("GSPPlayer::getPlayer<async>", playerId);
			
			NZAsyncManager.Instance.RunAsync (delegate() {
				GSPPlayer player;
				GSPResult result = getPlayer (playerId, out player);
				// Hands the result and player from the worker back so the callback runs on the
				// main thread.
				NZAsyncManager.Instance.QueueOnMainThread (delegate() {
					GSPDebug.Callback ("GSPPlayer::getPlayer<async> - " + result);
					action (result, player);
				});
			});
			
			GSPDebug.Leave ("GSPPlayer::getPlayer<async>");
		}
		
		public static GSPResult getPlayers (string[] playerIds, out Dictionary<string, GSPPlayer> players)
		{
			// Logs playerIds.ToString(), the array's type name, not the ids.
			GSPDebug.Enter ("GSPPlayer::getPlayers", playerIds.ToString());

			Dictionary<string, object>	dicForRequest;
			dicForRequest = new Dictionary<string, object>() {
				{"uri", "GSP://player.getPlayers"},
				{"params", new Dictionary<string, object>() {
						{"playerIds", playerIds}
					}
				}
			};
			
			string resultText = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(dicForRequest));
			Dictionary<string, object>	dicForResult = GSPJsonParser.JsonToObject<Dictionary<string, object>>(resultText);
			GSPResult		result = null;
			players = null;

			try {
				if (dicForResult.ContainsKey("result") == false) {
					dicForResult.Clear();	// free
					dicForResult = GSPMiniJsonParser.GetDictionary (resultText);
				}
				result = new GSPResult((Dictionary<string, object>)dicForResult["result"]);
				if (result.isSuccess() && dicForResult.ContainsKey("players")) {
					players = new Dictionary<string, GSPPlayer>();
					Dictionary<string, object> dicForPlayers = (Dictionary<string, object>)dicForResult["players"];
					// Each key of the reply's "players" object becomes the key for its GSPPlayer
					// in the output dictionary.
					foreach (KeyValuePair<string, object> entry in dicForPlayers) {
						players.Add(entry.Key, new GSPPlayer((Dictionary<string, object>)entry.Value));
					}
				}
			} catch (Exception e) {
				GSPDebug.Log ("Exception : " + e);
				result = new GSPResult (GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
				// Unlike the single-player lookups, players is null after a caught exception.
				players = null;
			}
			
			GSPDebug.Leave ("GSPPlayer::getPlayers - " + result);
			
			return result;
		}
		
		public static void getPlayers (string[] playerIds, Action<GSPResult, Dictionary<string, GSPPlayer>> action)
		{
			GSPDebug.Enter ("GSPPlayer::getPlayers<async>", playerIds.ToString());
			
			NZAsyncManager.Instance.RunAsync (delegate() {
				Dictionary<string, GSPPlayer> players;
				GSPResult result = getPlayers (playerIds, out players);
				NZAsyncManager.Instance.QueueOnMainThread (delegate() {
					GSPDebug.Callback ("GSPPlayer::getPlayers<async> - " + result);
					action (result, players);
				});
			});
			
			GSPDebug.Leave ("GSPPlayer::getPlayers<async>");
		}

		/// <summary>
		/// Same flow as getPlayer, but the server matches on the name sent under keyForName.
		/// </summary>
		public static GSPResult getPlayerWithName (string name, out GSPPlayer player)
		{
			GSPDebug.Enter ("GSPPlayer::getPlayerWithName");
			
			Dictionary<string, object> dicForRequest;
			dicForRequest = new Dictionary<string, object>() {
				{"uri", "GSP://player.getPlayerWithName"},
				{"params", new Dictionary<string, object>() {
						{keyForName, name}
					}
				}
			};
			
			string resultText = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(dicForRequest));
			Dictionary<string, object> dicForResult = GSPJsonParser.JsonToObject<Dictionary<string, object>>(resultText);
			GSPResult		result = null;
			player = null;
			
			try {
				if (dicForResult.ContainsKey("result") == false) {
					dicForResult.Clear();	// free
					dicForResult = GSPMiniJsonParser.GetDictionary (resultText);
				}
				result = new GSPResult((Dictionary<string, object>)dicForResult["result"]);
				if (result.isSuccess() && dicForResult.ContainsKey("player")) {
					player = new GSPPlayer((Dictionary<string, object>)dicForResult["player"]);
				}
			} catch (Exception e) {
				GSPDebug.Log ("Exception : " + e);
				result = new GSPResult (GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
				player = new GSPPlayer();
			}
			
			GSPDebug.Leave ("GSPPlayer::getPlayerWithName - " + result);
			
			return result;
		}

		/// <summary>
		/// Runs getPlayerWithName on the async manager and delivers its outputs on the main thread;
		/// action is not checked for null.
		/// </summary>
		public static void getPlayerWithName (string name, Action<GSPResult, GSPPlayer> action)
		{
			GSPDebug.Enter ("GSPPlayer::getPlayerWithName<async>");
			
			NZAsyncManager.Instance.RunAsync (delegate() {
				GSPPlayer player;
				GSPResult result = getPlayerWithName (name, out player);
				NZAsyncManager.Instance.QueueOnMainThread (delegate() {
					GSPDebug.Callback ("GSPPlayer::getPlayerWithName<async> - " + result);
					action (result, player);
				});
			});
			
			GSPDebug.Leave ("GSPPlayer::getPlayerWithName<async>");
		}
	}
}
