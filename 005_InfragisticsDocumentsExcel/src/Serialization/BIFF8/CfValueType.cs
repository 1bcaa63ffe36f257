/*
 * Value type bytes; 0x06 is skipped, so Formula is 0x07.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8;

internal enum CfValueType : byte
{
    Zero = 0x00,
    Number = 0x01,
    Min = 0x02,
    Max = 0x03,
    Percent = 0x04,
    Percentile = 0x05,
    Formula = 0x07,
}
