// Stand-in for the Facebook SDK's Facebook.MiniJSON.Json: it parses as MiniJSON does, so it hands the
// parsing on to the MiniJSON stand-in (stubs/Json/MiniJSON.cs: System.Text.Json, MiniJSON's shapes).
namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			return global::MiniJSON.Json.Deserialize(json);
		}
	}
}
