namespace ZalleRa
{
	/// <summary>
	///	PELRINEX messagebox programmable warining level types.
	///	<list type="bullet">
	///		<item>
	///			<description><c>DS_LOW_LEVEL</c></description>
	///		</item>
	///		<item>
	///			<description><c>DS_VERY_LOW_LEVEL</c></description>
	///		</item>
	///		<item>
	///			<description><c>DS_REMAINING_CAPACITY</c></description>
	///		</item>
	///		<item>
	///			<description><c>DS_REMAINING_TIME</c></description>
	///		</item>
	///	</list>
	/// </summary>
	public enum PelrinexWarningLevel
	{
		/// <summary>
		/// Each level is a distinct bit, 1, 2, 4 and 8, so levels can be combined; for example 1 |
		/// 4 gives 5.
		/// </summary>
		DS_LOW_LEVEL		= 1,
		DS_VERY_LOW_LEVEL	= 2,
		DS_REMAINING_CAPACITY	= 4,
		DS_REMAINING_TIME		= 8
	}
}
