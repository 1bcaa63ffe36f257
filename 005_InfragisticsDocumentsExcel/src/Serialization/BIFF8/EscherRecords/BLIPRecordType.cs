/*
 * Picture record type codes as ushort, not ascending in declaration order: JPEG 0x46A falls below
 * PICT 0x542 though declared after it; Unknown is 0 and Client 0x800 is largest.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

internal enum BLIPRecordType : ushort 
{
    Unknown  = 0x0,
    // MetaFromatWindowsMetafile   
    WMF      = 0x216,
    // MetaFormatEnhancedMetafile  
    EMF      = 0x3D4, 
    // MetaFormatMacPICT  
    PICT     = 0x542,
    // MetaFormatPortableNetworkGraphics
    PNG      = 0x6E0,
    //MetaFormatJpeg
    JPEG     = 0x46A,
    // MetaFormatDIB
    DIB      = 0x7A8,
    // MetaFormatCMYKJPEG
    CMYKJPEG = 0x6E2,
    // MetaFormatTag
    TIFF     = 0x6E4,
    Client   = 0x800        
}
