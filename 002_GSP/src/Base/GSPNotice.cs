using System;
using System.Collections.Generic;
using GSP.Internal;
using Valrinor.Base;

namespace GSP.Base
{
	public sealed class GSPNotice : GSPObject
	{
		public static GSPResult getNotices(out GSPNotice[] notices) {
			GSPDebug.Enter("GSPNotice::getNotices");
			
			var request = new Dictionary<string, System.Object>() {
				{"uri", "GSP://infodesk.getNotices"}
			};
			
			var output = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
			var dicResult = GSPJsonParser.JsonToObject<Dictionary<string, System.Object>>(output);

			GSPResult result = null;
			notices = null;
			try {
				if (dicResult.ContainsKey("result")) {
					result = new GSPResult((Dictionary<string, System.Object>)dicResult["result"]);
					
					// notices stays null when the call fails or "notices" is absent. A present but
					// empty list gives a zero-length array.
					if (result.isSuccess() && dicResult.ContainsKey("notices")) {
						object[] objAttr = (object[])dicResult["notices"];
						if (objAttr.Length > 0)
						{
							// This cast succeeds only if the parser built an actual dictionary
							// array. A plain object[] throws here, and the catch returns an
							// internal error with notices null.
							Dictionary<string, System.Object>[] dicAttr = (Dictionary<string, System.Object>[])dicResult["notices"];
							notices = new GSPNotice[dicAttr.Length];
							for (int index = 0; index < dicAttr.Length; ++index) 
							{
								notices[index] = new GSPNotice(dicAttr[index]);
							}
						}
						else
						{
							notices = new GSPNotice[0];
						}
					}
				} else {
					dicResult.Clear();
					dicResult = GSPMiniJsonParser.GetDictionary(output);
					
					result = new GSPResult((Dictionary<string, System.Object>)dicResult["result"]);
					
					if (result.isSuccess() && dicResult.ContainsKey("notices")) {
						object[] objAttr = (object[])dicResult["notices"];
						if (objAttr.Length > 0) 
						{
							notices = new GSPNotice[objAttr.Length];
							for (int index = 0; index < objAttr.Length; ++index) 
							{
								// With as, an element that is not a dictionary becomes null here
								// instead of throwing, and the notice is built from that null.
								notices[index] = new GSPNotice(objAttr[index] as Dictionary<string, System.Object>);
							}
						}
						else
						{
							notices = new GSPNotice[0];
						}
					}
				}
			} catch (Exception e) {
				result = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
				notices = null;
				GSPDebug.Log("Exception : " + e);
			}
			
			// Logs the raw reply text rather than the result.
			GSPDebug.Leave("GSPNotice::getNotices", output);
			
			return result;
		}
		
		public static void getNotices(System.Action<GSPResult, GSPNotice[]> action) {
			GSPDebug.Enter("GSPNotice::getNotices<async>");

			NZSingletonGO<NZAsyncManager>.Instance.RunAsync(() => {
				GSPNotice[] notices = null;
				GSPResult result = getNotices(out notices);
				NZSingletonGO<NZAsyncManager>.Instance.QueueOnMainThread(() => {
					GSPDebug.Callback("GSPNotice::getNotices<async> - " + result);
					action(result, notices);
				});
			});
			
			GSPDebug.Leave("GSPNotice::getNotices<async>");
		}

		public enum GSPNoticeAction {
			GSP_NOTICE_ACTION_NONE = 0,
			GSP_NOTICE_ACTION_TERMINATE = 1
		}
		
		private const string keyForId = "noticeId";
		private const string keyForMessage = "msg";
		private const string keyForActionOnClose = "actionOnClose";
		private const string keyForActionNone = "none";
		private const string keyForActionTerminate = "terminate";

		public string id {
			get { return (string)getAttribute(keyForId); }
		}

		public string message {
			get { return (string)getAttribute(keyForMessage); }
		}

		/// <summary>
		/// Maps "none" and "terminate" to the enum. Any other string logs an error and is treated
		/// as TERMINATE.
		/// </summary>
		public GSPNoticeAction actionOnClose {
			get {
				string action = (string)getAttribute(keyForActionOnClose);
				if (action == keyForActionNone) {
					return GSPNoticeAction.GSP_NOTICE_ACTION_NONE;
				}
				else if (action == keyForActionTerminate) {
					return GSPNoticeAction.GSP_NOTICE_ACTION_TERMINATE;
				}

				GSPDebug.Error("Unknown actionOnClose : " + action);
				return GSPNoticeAction.GSP_NOTICE_ACTION_TERMINATE;
			}
		}
		
		public GSPNotice() {}
		
		public GSPNotice(Dictionary<string, System.Object> dic) : base(dic){ }
	}
}
