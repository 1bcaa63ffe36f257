namespace Infragistics.Documents.Excel.Serialization;

/// <summary>
/// Sheet type bytes; codes 3 to 5 are unnamed, so VBModule is 6.
/// </summary>
internal enum BiffSheetType : byte
{
    Worksheet = 0x00,
    MacroSheet = 0x01,
    Chart = 0x02,
    VBModule = 0x06,
}
