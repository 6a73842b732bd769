/*
 * Identifies one of two PCMCIA slots by number.
 */
namespace ZalleRa
{
	public enum PCMCIA_SLOT
	{
		/// <summary>
		/// Numbering starts at 1, so the default value 0 names no slot.
		/// </summary>
		DS_PCMCIA1	= 1,
		DS_PCMCIA2	= 2
	}
}
