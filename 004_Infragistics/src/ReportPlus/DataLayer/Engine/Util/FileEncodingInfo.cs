
/*
 * Pairs an encoding code with a flag saying whether its byte-order mark is skipped;
 * GetBOMBytesLength is 0 when the flag is false.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.Util
{
    public class FileEncodingInfo
    {
        public string encodingCode;
        public bool skipBOMBytes;

        public FileEncodingInfo(string encoding, bool skipBytes)
        {
            this.encodingCode = encoding;
            this.skipBOMBytes = skipBytes;
        }

        public int GetBOMBytesLength()
        {
            return this.skipBOMBytes ? EncodingUtility.GetBOMBytesLength(encodingCode) : 0;
        }
    }
}
