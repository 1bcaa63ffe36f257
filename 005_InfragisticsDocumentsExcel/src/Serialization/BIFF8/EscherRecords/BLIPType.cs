/*
 * Picture format bytes; 0x8 to 0x10 are unnamed, and FirstClient 0x20 through LastClient 0xFF
 * bound an inclusive span of 224 values.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

internal enum BLIPType : byte
{
    Error       = 0x0,      
    Unknown     = 0x1,
    EMF         = 0x2,
    WMF         = 0x3,
    PICT        = 0x4,
    JPEG        = 0x5,
    PNG         = 0x6,
    DIB         = 0x7,
    TIFF        = 0x11,
    CMYKJPEG    = 0x12,     
    FirstClient = 0x20,
    LastClient  = 0xFF          
}
