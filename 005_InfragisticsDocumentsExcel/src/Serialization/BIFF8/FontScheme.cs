/*
 * Font scheme bytes None 0, Major 1, Minor 2, with Nil at 0xFF.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8;

internal enum FontScheme : byte
{
    None = 0x00,
    Major = 0x01,
    Minor = 0x02,
    Nil = 0xFF,
}
