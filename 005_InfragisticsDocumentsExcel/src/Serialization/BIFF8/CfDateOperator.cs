/*
 * Date operator bytes 0x0 to 0x9, declared out of numeric order: Tomorrow is 0x6, not 1, and
 * CfTemplate gives the same periods other codes.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8;

internal enum CfDateOperator : byte
{
    Today = 0x0,
    Tomorrow = 0x6,
    Yesterday = 0x1,
    Last7Days = 0x2,
    LastMonth = 0x5,
    NextMonth = 0x8,
    ThisWeek = 0x3,
    NextWeek = 0x7,
    LastWeek = 0x4,
    ThisMonth = 0x9,
}
