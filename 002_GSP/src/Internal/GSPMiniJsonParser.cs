/*
 * Parses reply text with MiniJSON as the GSP calls' fallback parser. It returns null when the text
 * is not a JSON object or parsing throws, so callers hit their own catch when they index the
 * result.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

namespace GSP.Internal
{
	class GSPMiniJsonParser
	{
		public static Dictionary<string, System.Object> GetDictionary (string output)
		{
			try {
				Dictionary<string, System.Object> dicResult = Json.Deserialize(output) as Dictionary<string, System.Object>;
				return dicResult;
			}catch (Exception e) {
				GSPDebug.Log("GSPMiniJsonParser::GetDicResult Exception - " + e.ToString());
				return null;
			}
		}
	}
}
