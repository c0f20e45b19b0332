namespace IxlaBex
{
	/// <summary>
	/// Result of PromoteGuildGradeAck; 0 is success.
	/// </summary>
	public enum ResultGuildGrade
	{
		MAX_OVER = 1,
	}
}
