// Stand-in for JsonFx.Json's JsonReader (the JsonFx JSON library). Parsing is handed to
// System.Text.Json; the values come back in JsonFx's shapes: objects as Dictionary<string, object>,
// whole numbers that fit as int (else long), other numbers as double, arrays whose items all have
// one type as an array of that type (so an array of objects is a Dictionary<string, object>[]),
// other arrays as object[].
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        public T Read<T>(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return (T)ToObject(doc.RootElement);
            }
        }

        private static object ToObject(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dic = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                        dic[p.Name] = ToObject(p.Value);
                    return dic;
                case JsonValueKind.Array:
                    var items = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                        items.Add(ToObject(item));
                    return ToArray(items);
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    int i;
                    long l;
                    if (e.TryGetInt32(out i)) return i;
                    if (e.TryGetInt64(out l)) return l;
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static Array ToArray(List<object> items)
        {
            Type type = items.Count > 0 && items[0] != null ? items[0].GetType() : typeof(object);
            foreach (object item in items)
            {
                if (item == null || item.GetType() != type)
                {
                    type = typeof(object);
                    break;
                }
            }
            Array array = Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++)
                array.SetValue(items[i], i);
            return array;
        }
    }
}
