/*
 * Thin wrappers over JsonFx's JsonReader and JsonWriter that log and swallow exceptions. A failed
 * read returns default(Type), which is null for reference types such as dictionaries, and a failed
 * write returns null.
 */
using System;
using JsonFx.Json;

namespace GSP.Internal
{
    /// <summary>
    /// @class GSPJsonParser
    /// </summary>
    internal class GSPJsonParser
    {
        /// <summary>
        /// Type here is the generic parameter, not System.Type.
        /// </summary>
        public static Type JsonToObject<Type>(string json)
        {
            try
            {
                JsonReader reader = new JsonReader();
                return reader.Read<Type>(json);
            }
            catch (Exception e)
            {
                GSPDebug.Log("GSPJsonParser::JsonToObject Exception - " + e.ToString());
                return default(Type);
            }
        }

        public static string ObjectToJson(object obj)
        {
            try
            {
                JsonWriter writer = new JsonWriter();
                return writer.Write(obj);
            }
            catch (Exception e)
            {
                GSPDebug.Log("GSPJsonParser::ObjectToJson Exception - " + e.ToString());
                return null;
            }
        }
    }
}
