namespace Infragistics.Documents.Excel.Serialization;

/// <summary>
/// Validation types as bytes 0 to 7, AnyValue through Formula, AnyValue being the zero default.
/// </summary>
internal enum DataValidationType : byte
{
    AnyValue = 0,
    WholeNumber = 1,
    Decimal = 2,
    List = 3,
    Date = 4,
    Time = 5,
    TextLength = 6,
    Formula = 7
}
