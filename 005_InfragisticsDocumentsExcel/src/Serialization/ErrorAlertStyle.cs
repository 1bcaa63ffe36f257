namespace Infragistics.Documents.Excel.Serialization;

/// <summary>
/// Error alert styles as bytes: Stop 0, Warning 1, Information 2.
/// </summary>
internal enum ErrorAlertStyle : byte
{
    Stop = 0x00,
    Warning = 0x01,
    Information = 0x02
}
