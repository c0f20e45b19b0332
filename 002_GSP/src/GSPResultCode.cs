namespace GSP
{
	/// <summary>
	/// Result codes of the service. GSPResult casts the reply's int "code" to this enum, and
	/// GSPJsonBinder answers a failed native call with code -99, which is the internal error.
	/// </summary>
	public enum GSPResultCode
	{
		GSP_RESULT_SUCCESS = 0,
		GSP_RESULT_INVALID_ARGUMENT = 1,
		GSP_RESULT_INTERNAL_ERROR = -99
	}
}
