using ZalleRa;

namespace ZalleRa
{
	/// <summary>
	///	Supervisor mode type.
	///	<list type="bullet">
	///		<item>
	///			<description><c>DS_MODE_USER</c> or <b>0</b>, not running in supervisor mode</description>
	///		</item>
	///		<item>
	///			<description><c>DS_MODE_SUPERVISOR</c> or <b>1</b>, running in supervisor mode</description>
	///		</item>
	///	</list>
	/// </summary>
	public enum PelrinexSupervisorMode
	{
		/// <summary>
		/// Values are protocol numbers, so the order of members does not matter, only 1 for
		/// supervisor and 0 for user.
		/// </summary>
		DS_MODE_SUPERVISOR	= 1,
		DS_MODE_USER    = 0
	}
}
