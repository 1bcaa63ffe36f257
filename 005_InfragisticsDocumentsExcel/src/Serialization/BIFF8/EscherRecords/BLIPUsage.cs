/*
 * Picture usage bytes: Default 0, Texture 1, Max 0xFF.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

internal enum BLIPUsage:byte
{
    Default     = 0x00,
    Texture     = 0x01,
    Max         = 0xff              
}
