namespace SevenZip.CommandLineParser
{
	/// <summary>
	/// Provides enumeration of switch form value
	/// </summary>
	public enum SwitchType
	{
		/// <summary>
		/// Simple
		/// </summary>
		Simple = 0,
		/// <summary>
		/// PostMinus
		/// </summary>
		PostMinus,
		/// <summary>
		/// LimitedPostString
		/// </summary>
		LimitedPostString,
		/// <summary>
		/// UnLimitedPostString
		/// </summary>
		UnLimitedPostString,
		/// <summary>
		/// PostChar
		/// </summary>
		PostChar
	};
}
