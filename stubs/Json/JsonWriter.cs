// Stand-in for JsonFx.Json's JsonWriter (the JsonFx JSON library): writes dictionaries, arrays,
// strings, numbers and booleans as JSON through System.Text.Json. Dictionary keys of any type
// become JSON strings; characters outside ASCII are written as \u escapes.
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        public string Write(object value)
        {
            return JsonSerializer.Serialize(value, value == null ? typeof(object) : value.GetType());
        }
    }
}
