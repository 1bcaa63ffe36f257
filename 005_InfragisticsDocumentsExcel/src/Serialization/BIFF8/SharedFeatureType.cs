/*
 * Shared feature type codes as ushort, 2 to 5; zero and one are unnamed.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8;

internal enum SharedFeatureType : ushort
{
    Protection  = 0x0002,
    Fec2        = 0x0003,
    Factoid     = 0x0004,
    List        = 0x0005,
}
