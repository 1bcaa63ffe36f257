/*
 * Holds one parsed XFEXT record until LoadHelper applies it to a format.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class XFEXTRecordInfo
    {
        public ushort reserved1;
        public ushort ixfe;
        public ushort reserved2;
        public ExtProp[] props;
    }
}
