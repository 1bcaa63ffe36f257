/*
 * Rule template codes as ushort; the numbers leave gaps at 0x0006, 0x000D, 0x000E and 0x001C, so
 * casting those yields unnamed values.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8;

internal enum CfTemplate : ushort
{
    CellValue               = 0x0000,
    Formula                 = 0x0001,
    ColorScale              = 0x0002,
    DataBar                 = 0x0003,
    IconSet                 = 0x0004,
    FilterAKATopTen         = 0x0005,
    Unique                  = 0x0007,
    ContainsText            = 0x0008,
    Blanks                  = 0x0009,
    NoBlanks                = 0X000A,
    Errors                  = 0x000B,
    NoErrors                = 0x000C,
    /// <summary>
    /// Date templates run 0x000F to 0x0018 in an order unlike CfDateOperator: Today is 0x0F here
    /// and 0x0 there, but Tomorrow is 0x10 here and 0x6 there, so no fixed offset converts between
    /// them.
    /// </summary>
    Today                   = 0x000F,
    Tomorrow                = 0x0010,
    Yesterday               = 0x0011,
    Last7Days               = 0x0012,
    LastMonth               = 0x0013,
    NextMonth               = 0x0014,
    ThisWeek                = 0x0015,
    NextWeek                = 0x0016,
    LastWeek                = 0x0017,
    ThisMonth               = 0x0018,
    AboveAverage            = 0x0019,
    BelowAverage            = 0x001A,
    Duplicate               = 0x001B,
    AboveOrEqualToAverage   = 0x001D,
    BelowOrEqualToAverage   = 0x001E
}
