/*
 * Rule type bytes 0x0 to 0x6; only FilterAKATopTen shares its number (5) with CfTemplate, e.g.
 * ColorScale is 3 here, 2 there.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8;

internal enum CfType : byte
{
    Zero            = 0x0,
    CellValueIs     = 0x1,
    FormulaIs       = 0x2,
    ColorScale      = 0x3,
    DataBar         = 0x4,  
    FilterAKATopTen = 0x5,
    IconSet         = 0x6
}
