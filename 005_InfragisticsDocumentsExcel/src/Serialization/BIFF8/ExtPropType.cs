/*
 * Extended property type codes as ushort, starting at 0x0004 rather than zero.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8;

internal enum ExtPropType : ushort
{
    ForegroundColor         = 0x0004,
    BackgroundColor         = 0x0005,
    GradientFill            = 0x0006,
    TopBorderColor          = 0x0007,
    BottomBorderColor       = 0x0008,
    LeftBorderColor         = 0x0009,
    RightBorderColor        = 0x000a,
    DiagonalBorderColor     = 0x000b,
    /// <summary>
    /// Code 0x000c is not named, so CellTextColor follows DiagonalBorderColor with a gap of two.
    /// </summary>
    CellTextColor           = 0x000d,
    FontScheme              = 0x000e,
    TextIndentationLevel    = 0x000f,
}
