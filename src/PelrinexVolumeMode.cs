using System;

namespace ZalleRa
{
	/// <summary>
	///	PELRINEX volume mode.
	///	<list type="bullet">
	///		<item>
	///			<description><c>DS_HD_VOL_SET</c></description>
	///		</item>
	///		<item>
	///			<description><c>DS_HD_VOL_STORE</c></description>
	///		</item>
	///	</list>
	/// </summary>
	[Serializable]
	public enum PelrinexVolumeMode
	{
		/// <summary>
		/// The values 0 and 1 are sent to the device as is and must not change.
		/// </summary>
		DS_HD_VOL_SET	= 0,
		DS_HD_VOL_STORE	= 1
	}
}
