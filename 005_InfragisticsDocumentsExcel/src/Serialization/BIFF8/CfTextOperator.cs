/*
 * Text operator bytes; Contains is 0 here but 2 in FormatConditionTextOperator, so mapping needs
 * names, not casts.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8;

internal enum CfTextOperator : byte
{
    Contains = 0x0,
    NotContains = 0x1,
    BeginsWith = 0x2,
    EndsWith = 0x3
}
