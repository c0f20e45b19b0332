using System;
using System.Collections.Generic;
using GSP.Internal;
using Valrinor.Base;

namespace GSP.Base
{
	public sealed class GSPLocalPlayer : GSPPlayer
	{
		public static GSPResult getLocalPlayer(out GSPLocalPlayer localPlayer)
		{
			GSPDebug.Enter("GSPLocalPlayer::getLocalPlayer");
			
			var request = new Dictionary<string, System.Object>() {
				{"uri", "GSP://localPlayer.getLocalPlayer"}
			};
			
			var output = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
			var dicResult = GSPJsonParser.JsonToObject<Dictionary<string, System.Object>>(output);

			GSPResult result = null;
			localPlayer = null;
			try {
				// If the first parse produced no "result", the raw text is parsed again with
				// MiniJSON. If that also yields null, the indexer below throws, and the catch
				// reports an internal error.
				if (!dicResult.ContainsKey("result")) {
					dicResult.Clear();
					dicResult = GSPMiniJsonParser.GetDictionary(output);
				}

				result = new GSPResult((Dictionary<string, System.Object>)dicResult["result"]);

				// localPlayer stays null on a failure code or when the reply has no "localPlayer"
				// entry, so callers must check both the result and the out value.
				if (result.isSuccess() && dicResult.ContainsKey("localPlayer")) {
					localPlayer = new GSPLocalPlayer((Dictionary<string, System.Object>)dicResult["localPlayer"]);
				}
			} catch (Exception e) {
				GSPDebug.Log("Exception : " + e);
				result = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
				// On an exception the out value is an empty player, not null, so the two failure
				// paths hand back different things.
				localPlayer = new GSPLocalPlayer();
			}
			
			GSPDebug.Leave("GSPLocalPlayer::getLocalPlayer - " + result);
			
			return result;
		}
		
		public static void getLocalPlayer(System.Action<GSPResult, GSPLocalPlayer> action)
		{
			GSPDebug.Enter("GSPLocalPlayer::getLocalPlayer<async>");
			
			// The blocking call runs off the main thread, and action is queued back to the main
			// thread. Enter and Leave are logged when the work is scheduled, not when it finishes.
			NZSingletonGO<NZAsyncManager>.Instance.RunAsync(() => {
				GSPLocalPlayer player;
				GSPResult result = getLocalPlayer(out player);
				NZSingletonGO<NZAsyncManager>.Instance.QueueOnMainThread(() => {
					GSPDebug.Callback("GSPLocalPlayer::getLocalPlayer<async> - " + result);
					action(result, player);
				});
			});
			
			GSPDebug.Leave("GSPLocalPlayer::getLocalPlayer<async>");
		}

		private const string keyForPrivateProperty = "privateProperty";

		private GSPLocalPlayer () {}

		private GSPLocalPlayer (Dictionary<string, System.Object> dic) 
			: base(dic) {}
		
		/// <summary>
		/// Looks in the nested "privateProperty" dictionary first and falls back to the base
		/// lookup. Any exception, such as a value that is not a string, is logged and yields "".
		/// </summary>
		public override string getCustomProperty (string key) {
			try {
				var dicValue = (Dictionary<string, System.Object>)getAttribute(keyForPrivateProperty);
				if (dicValue != null && dicValue.ContainsKey(key)) {
					return (string)dicValue[key];
				} else {
					return base.getCustomProperty(key);
				}
			} catch (Exception e) {
				GSPDebug.Log("Exception : " + e);
			}
			
			return "";
		}

		/// <summary>
		/// Overloads without isPrivate pass false.
		/// </summary>
		public GSPResult setCustomProperty(string key, string property) {
			return setCustomProperty(key, property, false);
		}
		
		/// <summary>
		/// Sends the whole attribute dictionary m_dic along with key, value and isPrivate. This
		/// method does not write the value into m_dic itself.
		/// </summary>
		public GSPResult setCustomProperty(string key, string property, bool isPrivate) {
			GSPDebug.Enter("GSPLocalPlayer::setCustomProperty");
				
			var request = new Dictionary<string, System.Object>() {
				{"uri"		, "GSP://localPlayer.setCustomProperty"},
				{"params"	, new Dictionary<string, System.Object>() {
					{"localPlayer"	, m_dic},
					{"key"			, key},
					{"property"		, property},
					{"isPrivate"	, isPrivate}
				}}
			};
			
			var output = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
			var dicResult = GSPJsonParser.JsonToObject<Dictionary<string, System.Object>>(output);

			GSPResult result = null;
			try {
				if (!dicResult.ContainsKey("result")) {
					dicResult.Clear();
					dicResult = GSPMiniJsonParser.GetDictionary(output);
				}
				result = new GSPResult((Dictionary<string, System.Object>)dicResult["result"]);
			} catch (Exception e) {
				GSPDebug.Log("Exception : " + e);
				result = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
			}
			
			GSPDebug.Leave("GSPLocalPlayer::setCustomProperty - " + result);
			
			return result;
		}

		public void setCustomProperty(string key, string property, System.Action<GSPResult> action) {
			setCustomProperty(key, property, false, action);
		}
		
		public void setCustomProperty(string key, string property, bool isPrivate, System.Action<GSPResult> action) {
			GSPDebug.Enter("GSPLocalPlayer::setCustomProperty<async>");
			
			NZSingletonGO<NZAsyncManager>.Instance.RunAsync(() => {
				GSPResult result = setCustomProperty(key, property, isPrivate);
				NZSingletonGO<NZAsyncManager>.Instance.QueueOnMainThread(() => {
					GSPDebug.Callback("GSPLocalPlayer::setCustomProperty<async> - " + result);
					action(result);
				});
			});
			
			GSPDebug.Leave("GSPLocalPlayer::setCustomProperty<async>");
		}
	}
}
