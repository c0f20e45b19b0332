using System;
using System.Collections.Generic;
using GSP.Internal;
using Valrinor.Base;

namespace GSP.Base
{
	public sealed class GSPLogPredefined50
	{
		private Dictionary<uint, string> m_logBody;

		public GSPLogPredefined50() {
			m_logBody = new Dictionary<uint, string>();
		}

		/// <summary>
		/// Keeps the given dictionary itself rather than a copy, so later set calls write into the
		/// caller's dictionary.
		/// </summary>
		public GSPLogPredefined50 (Dictionary<uint, string> dic) {
			m_logBody = dic;
		}

		/// <summary>
		/// Valid slots are 1 to 50. An index of 0 or 51, for example, returns invalid argument and
		/// changes nothing. Setting a slot again overwrites its earlier string.
		/// </summary>
		public GSPResult set(uint index, string log) {
			if (index < 1 || index > 50) {
				GSPDebug.Log("out of range - index should be 1 ~ 50");
				return new GSPResult(GSPResultCode.GSP_RESULT_INVALID_ARGUMENT, "out of range - index should be 1 ~ 50");
			}
			
			m_logBody[index] = log;
			return new GSPResult();
		}

		public GSPResult report() {
			GSPDebug.Enter("GSPLogPredefined50::report");
			
			// An empty or null body is rejected before any request is made.
			if (m_logBody == null || m_logBody.Count == 0) {
				GSPDebug.Log("no logs to report");
				return new GSPResult(GSPResultCode.GSP_RESULT_INVALID_ARGUMENT, "no logs to report");
			}

			Dictionary<string, System.Object> param = new Dictionary<string, System.Object>();
			param.Add ("logBody", m_logBody);

			var request = new Dictionary<string, System.Object>() {
				{"uri"		, "GSP://log.predefined50.report"},
				{"params"	, param}
			};

			var output = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
			var dicResult = GSPJsonParser.JsonToObject<Dictionary<string, System.Object>>(output);

			GSPResult result = null;
			try {
				if (!dicResult.ContainsKey("result")) {
					dicResult.Clear();
					dicResult = GSPMiniJsonParser.GetDictionary(output);
				}
				result =  new GSPResult((Dictionary<string, System.Object>)dicResult["result"]);
			} catch (Exception e) {
				GSPDebug.Log("Exception : " + e);
				result = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
			}

			GSPDebug.Leave("GSPLogPredefined50::report - " + result);
			
			return result;
		}
		
		public void report(System.Action<GSPResult> action) {
			GSPDebug.Enter("GSPLogPredefined50::report<async>", m_logBody.ToString());

			NZSingletonGO<NZAsyncManager>.Instance.RunAsync(() => {
				GSPResult result = report();
				NZSingletonGO<NZAsyncManager>.Instance.QueueOnMainThread(() => {
					GSPDebug.Callback("GSPLogPredefined50::report<async> - " + result);
					action(result);
				});
			});

			GSPDebug.Leave("GSPLogPredefined50::report<async>");
		}
	}
}
