/*
 * Static session calls against the GSP layer. initialize sends appId, appSecret and Unity's
 * persistentDataPath, while uninitialize, checkIn and getAuthToken send requests with no
 * parameters. Each serializes its request, sends it synchronously, re-parses the reply with
 * MiniJSON when "result" is absent, and turns exceptions raised while reading into an
 * internal-error result. checkIn also has a callback overload that runs on a worker and posts the
 * callback to the main thread.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GSP.Internal;
using Valrinor.Base;

namespace GSP.Base
{
	public sealed class GSPSession
	{
		public static GSPResult initialize (string appId, string appSecret)
		{
			GSPDebug.Enter("GSPSession::initialize");

			var request = new Dictionary<string, System.Object>() {
				{"uri"		, "GSP://initialize"},
				{"params"	, new Dictionary<string, System.Object>() {
					{"appId"		, appId},
					{"appSecret"	, appSecret},
					{"resPath"      , Application.persistentDataPath}
				}}
			};

			var output = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
			var dicResult = GSPJsonParser.JsonToObject<Dictionary<string, System.Object>>(output);

			GSPResult result = null;
			try {
				// This is the same fallback as in the other calls: a second parse with MiniJSON,
				// and if that returns null, the indexer throws into the catch.
				if (!dicResult.ContainsKey("result")) {
					dicResult.Clear();
					dicResult = GSPMiniJsonParser.GetDictionary(output);
				}
				result = new GSPResult((Dictionary<string, System.Object>)dicResult["result"]);
			} catch (Exception e) {
				GSPDebug.Log("Exception : " + e);
				result = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
			}

			GSPDebug.Leave("GSPSession::initialize - " + result);

			return result;
		}
		
		public static GSPResult uninitialize ()
		{
			GSPDebug.Enter("GSPSession::uninitialize");
			
			var request = new Dictionary<string, System.Object>() {
				{"uri", "GSP://uninitialize"}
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

			GSPDebug.Leave("GSPSession::uninitialize - " + result);
			
			return result;
		}
		
		public static GSPResult checkIn ()
		{
			GSPDebug.Enter("GSPSession::checkIn");
			
			var request = new Dictionary<string, System.Object>() {
				{"uri", "GSP://session.checkIn"}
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

			GSPDebug.Leave("GSPSession::checkIn - " + result);
			
			return result;
		}
		
		public static void checkIn (System.Action<GSPResult> action) {
			GSPDebug.Enter("GSPSession::checkIn<async>");
			
			// The blocking checkIn runs off the main thread, and only the callback is queued back
			// to it.
			NZSingletonGO<NZAsyncManager>.Instance.RunAsync(() => {
				GSPResult result = checkIn();
				NZSingletonGO<NZAsyncManager>.Instance.QueueOnMainThread(() => {
					GSPDebug.Callback("GSPSession::checkIn<async> - " + result);
					action(result);
				});
			});
			
			GSPDebug.Leave("GSPSession::checkIn<async>");
		}
		
		/// <summary>
		/// Returns only the token string, and the GSPResult is just logged. On a failure code or a
		/// missing "authToken" the return is null. On a caught exception it is "".
		/// </summary>
		public static string getAuthToken () {
			GSPDebug.Enter("GSPSession::getAuthToken");
			
			var request = new Dictionary<string, System.Object>() {
				{"uri", "GSP://session.getAuthToken"}
			};
			
			var output = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
			var dicResult = GSPJsonParser.JsonToObject<Dictionary<string, System.Object>>(output);
	
			GSPResult result = null;
			string temp = null;
			try {
				if (!dicResult.ContainsKey("result")) {
					dicResult.Clear();
					dicResult = GSPMiniJsonParser.GetDictionary(output);
				}
				result = new GSPResult((Dictionary<string, System.Object>)dicResult["result"]);
				
				if (result.isSuccess() && dicResult.ContainsKey("authToken")) {
					temp = (string)dicResult["authToken"];
				}
			} catch (Exception e) {
				GSPDebug.Log("Exception : " + e);
				result = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
				temp = "";
			}
			
			GSPDebug.Leave("GSPSession::getAuthToken" + result);
			
			return temp;
		}
	}
}
