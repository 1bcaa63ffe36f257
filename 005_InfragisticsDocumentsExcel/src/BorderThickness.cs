/*
 * Three border thicknesses, stored in a byte and ordered from thin to thick.
 */
namespace Infragistics.Documents.Excel
{
	internal enum BorderThickness : byte
	{
		Thin = 0,
		Medium = 1,
		Thick = 2,
	}
}
