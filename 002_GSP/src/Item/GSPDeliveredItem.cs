/*
 * Wraps one item record from the server's reply in typed properties and provides the requests that
 * act on such items. getItems fetches the list and wraps each entry. request and confirm send the
 * item's whole dictionary back under params.item, so an instance built from a getItems or coupon
 * reply carries the same fields the server sent. Each request follows one path: build a JSON
 * request, send it synchronously through the binder, parse the reply and build a GSPResult. Each
 * asynchronous overload runs its synchronous twin through RunAsync and calls back through
 * QueueOnMainThread.
 */
using System;
using System.Collections.Generic;

using GSP.Internal;

namespace GSP.Item
{
    /// <summary>
    /// @class GSPDeliveredItem
    /// </summary>
    public sealed class GSPDeliveredItem : GSPObject
    {
        /// <summary>
        /// Keys into the attribute dictionary. The expiryTime property reads the validityTime key.
        /// </summary>
        private const string keyForId = "itemId";
        private const string keyForCode = "itemCode";
        private const string keyForSenderType = "senderType";
        private const string keyForReason = "reason";

        private const string keyForQuantity = "quantity";
        private const string keyForExpiryTime = "validityTime";

        /// <summary>
        /// The string casts yield null when the key is absent, but throw if the stored value is not
        /// a string.
        /// </summary>
        public string id { get { return (string) getAttribute(keyForId); } }
        public static string GSP_SENDER_TYPE_ADMIN = "admin";
        public static string GSP_SENDER_TYPE_COUPON = "coupon";

        public string senderType { get { return (string) getAttribute(keyForSenderType); } }
        public string code { get { return (string)getAttribute(keyForCode); } }
        public string reason { get { return (string)getAttribute(keyForReason); } }
        /// <summary>
        /// Unboxing needs a boxed int, so an absent key or a number stored as another type throws
        /// to the caller.
        /// </summary>
        public int    quantity { get { return (int)  getAttribute(keyForQuantity); } }
        /// <summary>
        /// Divides the stored number by 1000 with integer division before converting to double; for
        /// example, 1700 gives 1 and then 1.0. An absent value converts to 0.
        /// </summary>
        public double expiryTime { get { return System.Convert.ToDouble(System.Convert.ToInt64(getAttribute(keyForExpiryTime)) / 1000L); } }

        //-------------------------------------
        // constructor
        //-------------------------------------
        public GSPDeliveredItem()
            : base()
        {
        }
        
        /// <summary>
        /// Keeps the given dictionary as-is, and request and confirm later send it back unchanged.
        /// </summary>
        public GSPDeliveredItem(Dictionary<string, object> dic)
            : base(dic)
        {
        }
        
        // MARK : request
        static public GSPResult getItems(out GSPDeliveredItem[] items)
        {
            GSPDebug.Enter("GSPDeliveredItem::getItems");

            // JSON Request
            var request = new Dictionary<string, object>()
            {
                {"uri", "GSP://deliveredItem.getItems"}
            };
            var response = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
            var result = GSPJsonParser.JsonToObject<Dictionary<string, object>>(response);

            GSPResult ret = null;
            items = null;
            try
            {
                // Falls back to the second parser when the first parse lacks a result key. A null
                // first parse throws here and ends in an internal-error result.
                if (false == result.ContainsKey("result"))
                {
                    result.Clear();
                    result = GSPMiniJsonParser.GetDictionary(response);
                }

                ret = new GSPResult((Dictionary<string, object>)result["result"]);
                // items stays null on failure or when the reply has no items key. An empty list in
                // a successful reply gives a zero-length array.
                if (ret.isSuccess() && result.ContainsKey("items"))
                {
                    // The cast expects JSON arrays as object[]. Any other shape throws and becomes
                    // an internal-error result, with items still null.
                    var lstItems = (object[])result["items"];
                    items = new GSPDeliveredItem[lstItems.GetLength(0)];

                    for (int i = 0; i < lstItems.GetLength(0); i++)
                    {
                        // An entry that is not a dictionary becomes an item wrapping null, and its
                        // attribute lookups then return null.
                        items[i] = new GSPDeliveredItem(lstItems[i] as Dictionary<string, object>);
                    }
                }
            }
            catch (System.Exception e)
            {
                GSPDebug.Log("Exception : " + e.ToString());
                ret = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
            }
            
            GSPDebug.Leave("GSPDeliveredItem::getItems - " + ret);
            return ret;
        }

        /// <summary>
        /// action must be non-null because it is called from the queued callback without a check.
        /// It receives items as null whenever the synchronous call left it null.
        /// </summary>
        static public void getItems(Action<GSPResult, GSPDeliveredItem[]> action)
        {
            GSPDebug.Enter("GSPDeliveredItem::getItems<async>");

            Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.RunAsync(() =>
            {
                GSPDeliveredItem[] items = null;
                GSPResult result = getItems(out items);

                Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.QueueOnMainThread(() =>
                {
                    GSPDebug.Callback("GSPDeliveredItem::getItems<async> - " + result);
                    action(result, items);
                });
            });

            GSPDebug.Leave("GSPDeliveredItem::getItems<async>");
        }

        /// <summary>
        /// Sends this item's full attribute dictionary and returns only the server's result. No
        /// attribute of this instance is updated from the reply.
        /// </summary>
        public GSPResult request()
        {
            GSPDebug.Enter("GSPDeliveredItem::request");

            // JSON Request
            var request = new Dictionary<string, object>()
            {
                {"uri", "GSP://deliveredItem.request"},
                {"params", new Dictionary<string, object>()
                    {
                        {"item", m_dic}
                    } 
                }
            };
            var response = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
            var result = GSPJsonParser.JsonToObject<Dictionary<string, object>>(response);

            GSPResult ret = null;
            try
            {
                if (false == result.ContainsKey("result"))
                {
                    result.Clear();
                    result = GSPMiniJsonParser.GetDictionary(response);
                }

                ret = new GSPResult((Dictionary<string, object>)result["result"]);
            }
            catch (System.Exception e)
            {
                GSPDebug.Log("Exception : " + e.ToString());
                ret = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
            }
            
            GSPDebug.Leave("GSPDeliveredItem::request - " + ret);
            return ret;
        }

        public void request(Action<GSPResult> action)
        {
            GSPDebug.Enter("GSPDeliveredItem::request<async>");

            Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.RunAsync(() =>
            {
                GSPResult result = request();

                Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.QueueOnMainThread(() =>
                {
                    GSPDebug.Callback("GSPDeliveredItem::request<async> - " + result);
                    action(result);
                });
            });

            GSPDebug.Leave("GSPDeliveredItem::request<async>");
        }
        
        // MARK : confirm
        public GSPResult confirm()
        {
            GSPDebug.Enter("GSPDeliveredItem::confirm");

            // JSON Request
            var request = new Dictionary<string, object>()
            {
                {"uri", "GSP://deliveredItem.confirm"},
                {"params", new Dictionary<string, object>()
                    {
                        {"item", m_dic}
                    } 
                }
            };
            // Same round trip as request, but on the confirm URI, again sending m_dic under
            // params.item. Only the result object of the reply is read.
            var response = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
            var result = GSPJsonParser.JsonToObject<Dictionary<string, object>>(response);

            GSPResult ret = null;
            try
            {
                if (false == result.ContainsKey("result"))
                {
                    result.Clear();
                    result = GSPMiniJsonParser.GetDictionary(response);
                }

                ret = new GSPResult((Dictionary<string, object>)result["result"]);
            }
            catch (System.Exception e)
            {
                GSPDebug.Log("Exception : " + e.ToString());
                ret = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
            }
            
            GSPDebug.Leave("GSPDeliveredItem::confirm - " + ret);
            return ret;
        }

        public void confirm(Action<GSPResult> action)
        {
            GSPDebug.Enter("GSPDeliveredItem::confirm<async>");

            Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.RunAsync(() =>
            {
                GSPResult result = confirm();

                Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.QueueOnMainThread(() =>
                {
                    GSPDebug.Callback("GSPDeliveredItem::confirm<async> - " + result);
                    action(result);
                });
            });

            GSPDebug.Leave("GSPDeliveredItem::confirm<async>");
        }
    }
}
