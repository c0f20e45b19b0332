/*
 * Social queries and actions for the current player, each one JSON request sent synchronously
 * through the binder: counting and listing followees, listing recommended players, and following
 * or unfollowing a player by id. Each synchronous method parses the reply, falls back to a second
 * parser when no result key is found, builds a GSPResult, and fills its out value only on success.
 * Failures while reading the reply, including a null parse, become an internal-error result
 * instead of an exception. Each asynchronous overload runs its synchronous twin through RunAsync
 * and delivers the outcome to the caller's action through QueueOnMainThread.
 */
using System;
using System.Collections.Generic;

using GSP.Base;
using GSP.Internal;

namespace GSP.Social
{
    /// <summary>
    /// @class GSPFollowership
    /// </summary>
    public class GSPFollowership
    {
        /** 현재 사용자가 팔로우하고 있는 플레이어의 수를 조회합니다. */
        static public GSPResult getFolloweeCount(out int count)
        {
            GSPDebug.Enter("GSPFollowership::getFolloweeCount");

            // JSON Request
            var request = new Dictionary<string, object>()
            {
                {"uri", "GSP://social.getFolloweeCount"}
            };
            // The request carries only the uri, with no params. The binder returns JSON-shaped
            // text even when the native call fails, because it builds an error reply itself.
            var response = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
            var result = GSPJsonParser.JsonToObject<Dictionary<string, object>>(response);

            GSPResult ret = null;
            // count is preset to 0 so it has a value on every path, including failure and a reply
            // without a count key.
            count = 0;
            try
            {
                if (false == result.ContainsKey("result"))
                {
                    result.Clear();
                    result = GSPMiniJsonParser.GetDictionary(response);
                }

                // The result entry must be a dictionary. Any other value fails the cast and
                // becomes an internal-error result.
                ret = new GSPResult((Dictionary<string, object>)result["result"]);
                if (ret.isSuccess() && result.ContainsKey("count"))
                {
                    // The unboxing cast needs a boxed int. If the parser stored the number as
                    // another type, the cast throws, the catch reports an internal error, and
                    // count stays 0.
                    count = (int)result["count"];
                }
            }
            catch (System.Exception e)
            {
                GSPDebug.Log("Exception : " + e.ToString());
                ret = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
            }
            
            GSPDebug.Leave("GSPFollowership::getFolloweeCount - " + ret);
            return ret;
        }

        static public void getFolloweeCount(Action<GSPResult, int> action)
        {
            GSPDebug.Enter("GSPFollowership::getFolloweeCount<async>");

            Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.RunAsync(() =>
            {
                // count needs no initial value because the out parameter is assigned by the
                // synchronous call.
                int count;
                GSPResult result = getFolloweeCount(out count);

                Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.QueueOnMainThread(() =>
                {
                    GSPDebug.Callback("GSPFollowership::getFolloweeCount<async> - " + result);
                    // action must be non-null because it is invoked without a check. It receives 0
                    // when the query failed.
                    action(result, count);
                });
            });

            GSPDebug.Leave("GSPFollowership::getFolloweeCount<async>");
        }

        /** 현재 사용자가 팔로우중인 플레이어 목록을 조회합니다. */
        static public GSPResult getFollowees(out GSPPlayer[] followees)
        {
            GSPDebug.Enter("GSPFollowership::getFollowees");

            // JSON Request
            var request = new Dictionary<string, object>()
            {
                {"uri", "GSP://social.getFollowees"}
            };
            var response = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
            var result = GSPJsonParser.JsonToObject<Dictionary<string, object>>(response);

            GSPResult ret = null;
            // followees stays null on failure or when the reply has no followees key, so callers
            // must check for null as well as for an empty array.
            followees = null;
            try
            {
                if (false == result.ContainsKey("result"))
                {
                    result.Clear();
                    result = GSPMiniJsonParser.GetDictionary(response);
                }

                ret = new GSPResult((Dictionary<string, object>)result["result"]);
                if (ret.isSuccess() && result.ContainsKey("followees"))
                {
                    // The list must come back from the parser as object[]. Any other shape throws
                    // and ends in an internal-error result, with followees still null.
                    var items = (object[])result["followees"];
                    followees = new GSPPlayer[items.GetLength(0)];

                    for(int i=0; i<items.GetLength(0); i++)
                    {
                        // Entries that are not dictionaries are passed to GSPPlayer as null
                        // instead of being skipped, so the array length matches the reply's list.
                        followees[i] = new GSPPlayer(items[i] as Dictionary<string, object>);
                    }
                }
            }
            catch (System.Exception e)
            {
                GSPDebug.Log("Exception : " + e.ToString());
                ret = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
            }
            
            GSPDebug.Leave("GSPFollowership::getFollowees - " + ret);
            return ret;
        }
        
        /// <summary>
        /// The async overload takes followees from the worker's call and passes it to action
        /// unchanged, null included.
        /// </summary>
        static public void getFollowees(Action<GSPResult, GSPPlayer[]> action)
        {
            GSPDebug.Enter("GSPFollowership::getFollowees<async>");

            Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.RunAsync(() =>
            {
                GSPPlayer[] followees = null;
                GSPResult result = getFollowees(out followees);

                Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.QueueOnMainThread(() =>
                {
                    GSPDebug.Callback("GSPFollowership::getFollowees<async> - " + result);
                    action(result, followees);
                });
            });

            GSPDebug.Leave("GSPFollowership::getFollowees<async>");
        }

        // MARK : /** 추천하는 플레이어 목록을 조회합니다. */
        static public GSPResult getRecommendees(out GSPPlayer[] recommendees)
        {
            GSPDebug.Enter("GSPFollowership::getRecommendees");

            // JSON Request
            var request = new Dictionary<string, object>()
            {
                {"uri", "GSP://social.getRecommendees"}
            };
            var response = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
            var result = GSPJsonParser.JsonToObject<Dictionary<string, object>>(response);

            GSPResult ret = null;
            // recommendees follows the same rule as followees: it is null unless the call succeeds
            // and the reply has a recommendees key.
            recommendees = null;
            try
            {
                if (false == result.ContainsKey("result"))
                {
                    result.Clear();
                    result = GSPMiniJsonParser.GetDictionary(response);
                }

                ret = new GSPResult((Dictionary<string, object>)result["result"]);
                if (ret.isSuccess() && result.ContainsKey("recommendees"))
                {
                    // Same conversion as in getFollowees, reading the recommendees array instead.
                    var items = (object[])result["recommendees"];
                    recommendees = new GSPPlayer[items.GetLength(0)];

                    for (int i = 0; i < items.GetLength(0); i++)
                    {
                        recommendees[i] = new GSPPlayer(items[i] as Dictionary<string, object>);
                    }
                }
            }
            catch (System.Exception e)
            {
                GSPDebug.Log("Exception : " + e.ToString());
                ret = new GSPResult(GSPResultCode.GSP_RESULT_INTERNAL_ERROR, e.ToString());
            }
            
            GSPDebug.Leave("GSPFollowership::getRecommendees - " + ret);
            return ret;
        }
        
        static public void getRecommendees(Action<GSPResult, GSPPlayer[]> action)
        {
            GSPDebug.Enter("GSPFollowership::getRecommendees<async>");

            Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.RunAsync(() =>
            {
                // Preset to null before the out call, though the synchronous method assigns it on
                // every path.
                GSPPlayer[] recommendees = null;
                GSPResult result = getRecommendees(out recommendees);

                Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.QueueOnMainThread(() =>
                {
                    GSPDebug.Callback("GSPFollowership::getRecommendees<async> - " + result);
                    action(result, recommendees);
                });
            });

            GSPDebug.Leave("GSPFollowership::getRecommendees<async>");
        }

        /// <summary>
        /// Sends playerId under params with no local check, so a null or empty id is serialized as
        /// given. Only the result object of the reply is read.
        /// </summary>
        static public GSPResult follow(string playerId)
        {
            GSPDebug.Enter("GSPFollowership::follow");

            // JSON Request
            var request = new Dictionary<string, object>()
            {
                { "uri", "GSP://social.follow" },
                { "params", new Dictionary<string, object>()
                    {
                        { "playerId", playerId }
                    }
                }
            };
            var response = GSPJsonBinder.SynchronousRequest(GSPJsonParser.ObjectToJson(request));
            var result = GSPJsonParser.JsonToObject<Dictionary<string, object>>(response);

            GSPResult ret = null;
            try
            {
                // Same fallback as the other requests: a reply without a result key is parsed
                // again by the second parser, and a null parse throws into the catch.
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

            GSPDebug.Leave("GSPFollowership::follow - " + ret);
            return ret;
        }
        
        /// <summary>
        /// playerId and action are captured by the worker closure. action must be non-null and
        /// receives only the GSPResult.
        /// </summary>
        static public void follow(string playerId, Action<GSPResult> action)
        {
            GSPDebug.Enter("GSPFollowership::follow<async>");
            
            Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.RunAsync(() =>
            {
                GSPResult result = follow(playerId);
                
                Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.QueueOnMainThread(() =>
                {
                    GSPDebug.Callback("GSPFollowership::follow<async> - " + result);
                    action(result);
                });
            });
            
            GSPDebug.Leave("GSPFollowership::follow<async>");
        }
        
        /// <summary>
        /// Mirror of follow on the unfollow URI, with the same request shape and result handling.
        /// </summary>
        static public GSPResult unfollow(string playerId)
        {
            GSPDebug.Enter("GSPFollowership::unfollow");

            // JSON Request
            var request = new Dictionary<string, object>()
            {
                { "uri", "GSP://social.unfollow" },
                { "params", new Dictionary<string, object>()
                    {
                        { "playerId", playerId }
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
            
            GSPDebug.Leave("GSPFollowership::unfollow - " + ret);
            return ret;
        }
        
        /// <summary>
        /// Same pattern as the follow overload: the synchronous unfollow runs through RunAsync, and
        /// its result reaches action through QueueOnMainThread.
        /// </summary>
        static public void unfollow(string playerId, Action<GSPResult> action)
        {
            GSPDebug.Enter("GSPFollowership::unfollow<async>");

            Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.RunAsync(() =>
            {
                GSPResult result = unfollow(playerId);

                Valrinor.Base.NZSingletonGO<Valrinor.Base.NZAsyncManager>.Instance.QueueOnMainThread(() =>
                {
                    GSPDebug.Callback("GSPFollowership::unfollow<async> - " + result);
                    action(result);
                });
            });

            GSPDebug.Leave("GSPFollowership::unfollow<async>");
        }
    }
}
