namespace Infragistics.Documents.Excel.Serialization.BIFF8;

/// <summary>
/// Color kind codes as ushort, Auto 0 through NotSet 4.
/// </summary>
internal enum XColorType : ushort
{
    Auto = 0x0000,
    Indexed = 0x0001,
    RGB = 0x0002,
    Themed = 0x0003,
    NotSet = 0x0004,
}
