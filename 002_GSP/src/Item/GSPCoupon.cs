/*
 * Redeems a coupon code with one JSON request and returns the outcome as a GSPResult, plus the
 * delivered item on success. The synchronous overload builds the request, sends it through the
 * JSON binder and parses the reply. The asynchronous overload runs that same call through the
 * async manager's RunAsync and passes both values to the caller's action through
 * QueueOnMainThread.
 */
using System;
using System.Collections.Generic;

using GSP.Internal;

namespace GSP.Item
{
    /// <summary>
    /// @class GSPCoupon
    /// </summary>
    public sealed class GSPCoupon
    {
        public static GSPResult use(string couponCode, out GSPDeliveredItem item)
        {
            GSPDebug.Enter("GSPCoupon::use", couponCode);

            // JSON Request
            var request = new Dictionary<string, object>()
            {
                {"uri", "GSP://coupon.use"},
                {"params", new Dictionary<string, object>()
                    {
                        {"couponCode", couponCode}
                    }
                }
            };
            var response = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
            var result = GSPJsonParser.JsonToObject<Dictionary<string, object>>(response);

            GSPResult ret = null;
            item = null;
            try
            {
                // If the first parse lacks a result key, the raw reply is parsed again with the
                // second parser. If the first parse returned null, this line throws and the catch
                // produces an internal-error result instead.
                if (false == result.ContainsKey("result"))
                {
                    result.Clear();
                    result = GSPMiniJsonParser.GetDictionary(response);
                }

                ret = new GSPResult((Dictionary<string, object>)result["result"]);
                // item stays null unless the result reports success and the reply carries an item
                // object. A non-dictionary item value fails the cast and becomes an internal
                // error.
                if (ret.isSuccess() && result.ContainsKey("item"))
                {
                    var dicItem = (Dictionary<string, object>)result["item"];
                    item = new GSPDeliveredItem(dicItem);
                }
            }
            catch (System.Exception e)
            {
                GSPDebug.Log("Exception : " + e.ToString());
                ret = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
            }

            GSPDebug.Leave("GSPCoupon::use");
            return ret;
        }

        /// <summary>
        /// action must be non-null because it is invoked without a check. The item it receives is
        /// null whenever the synchronous call left it null.
        /// </summary>
        public static void use(string couponCode, Action<GSPResult, GSPDeliveredItem> action)
        {
            GSPDebug.Enter("GSPCoupon::use<async>", couponCode);

            Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.RunAsync(() =>
            {
                GSPDeliveredItem item = null;
                GSPResult result = use(couponCode, out item);

                Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.QueueOnMainThread(() =>
                {
                    GSPDebug.Callback("GSPCoupon::use<async> - " + result);
                    action(result, item);
                });
            });

            GSPDebug.Leave("GSPCoupon::use<async>");
        }
    }
}
