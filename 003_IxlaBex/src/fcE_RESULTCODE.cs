/// <summary>
/// Result codes the server sends in the result field of several acks; 0 is success.
/// </summary>
public enum fcE_RESULTCODE
{
	RESULT_SUCCESS = 0,
	SAME_HERO,
}
