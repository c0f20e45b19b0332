/*
 * Keeps string-keyed attributes in one dictionary, m_dic, that subclasses read and extend. Lookups
 * return null instead of throwing, and writes report success as a bool.
 */
using System.Collections.Generic;

using GSP.Internal;
using GSP;

namespace GSP
{
    public class GSPObject
    {
        protected Dictionary<string, object> m_dic;

        //---------------------------------------
        // constructor
        //---------------------------------------
        public GSPObject()
        {
            m_dic = new Dictionary<string, object>();
        }

        /// <summary>
        /// Stores the given dictionary itself, not a copy, so later changes on either side are seen
        /// by both. A null dictionary is accepted here; every later lookup then fails inside the
        /// try and returns null.
        /// </summary>
        public GSPObject(Dictionary<string, object> dic)
        {
            m_dic = dic;
        }

        //---------------------------------------
        // method
        //---------------------------------------
        public object getAttribute(string key)
        {
            try
            {
                // A missing key, a null key or a null dictionary all return null, so callers can't
                // tell an absent key from a stored null.
                if (m_dic.ContainsKey(key))
                {
                    return m_dic[key];
                }
            }
            catch (System.Exception e)
            {
                GSPDebug.Log("Exception : " + e.ToString());
            }
            return null;
        }

        /// <summary>
        /// Overwrites an existing key. Returns false instead of throwing when the write fails, as
        /// with a null key.
        /// </summary>
        protected bool setAttribute(string key, object attribute)
        {
            try
            {
                m_dic[key] = attribute;
                return true;
            }
            catch (System.Exception e)
            {
                GSPDebug.Log("Exception : " + e.ToString());
            }
            return false;
        }
    }
}
