/*
 * Codes for a BIFF8 picture's clipboard format, stored as 16-bit unsigned values; Unspecified
 * takes the all-ones value 0xFFFF.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
    #region PictureClipboardFormat (BIFF8)

    internal enum PictureClipboardFormat : ushort
    {
        Emf = (ushort)2,

        Bitmap = (ushort)0x09,

        Unspecified = (ushort)0xFFFF,
    }

    #endregion //PictureClipboardFormat (BIFF8)
}
