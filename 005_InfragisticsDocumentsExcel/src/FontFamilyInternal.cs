/*
 * Font family categories held in a byte, with DontCare as zero.
 */
namespace Infragistics.Documents.Excel
{
	internal enum FontFamilyInternal : byte
	{
		DontCare		= 0x00,
		Roman			= 0x01,
		Swiss			= 0x02,
		Modern			= 0x03,
		Script			= 0x04,
		Decorative		= 0x05,
	}
}
