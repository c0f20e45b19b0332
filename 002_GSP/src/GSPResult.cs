/*
 * Carries a status code and description for each GSP call. isSuccess compares the code to
 * GSP_RESULT_SUCCESS, and the parameterless constructor means success with an empty description.
 */
using System.Collections.Generic;
using GSP.Internal;

namespace GSP
{
	public sealed class GSPResult
	{
		private GSPResultCode m_code;
		private string m_description;

		public GSPResultCode code {
			get { return m_code; }
		}

		public string description {
			get { return m_description; }
		}

		public bool isSuccess() {
			return code == GSPResultCode.GSP_RESULT_SUCCESS;
		}

		public GSPResult() : this(GSPResultCode.GSP_RESULT_SUCCESS, "") {

		}

		public GSPResult(GSPResultCode code, string description) {
			m_code = code;
			m_description = description;
		}

		public GSPResult(int code, string description) {
			m_code = (GSPResultCode)code;
			m_description = description;
		}

		/// <summary>
		/// Reads "code" and "description" when they are present. A missing code leaves
		/// GSPResultCode's zero default, and a missing description stays null. The code is unboxed,
		/// so it must be boxed as the enum's underlying type. Any other numeric type throws, and
		/// the callers' catch blocks turn that into an internal error.
		/// </summary>
		public GSPResult(Dictionary<string, System.Object> dic) {
			if (dic.ContainsKey ("code")) {
				m_code = (GSPResultCode)dic["code"];
			}
			
			if (dic.ContainsKey ("description")) {
				m_description = (string)dic["description"];
			}
		}
		
		public override string ToString()
		{
			return "GSPResult(" + code + ", " + description + ")";
		}
	}
}
