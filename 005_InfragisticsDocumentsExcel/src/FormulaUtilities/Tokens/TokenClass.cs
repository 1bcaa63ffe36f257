namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens;

/// <summary>
/// Token classes as bytes; 0x20, 0x40 and 0x60 differ only in bits 5 and 6, while Control uses
/// 0xFF.
/// </summary>
internal enum TokenClass : byte
{
    Reference = 0x20,
    Value = 0x40,
    Array = 0x60,
    Control = 0xFF
}
