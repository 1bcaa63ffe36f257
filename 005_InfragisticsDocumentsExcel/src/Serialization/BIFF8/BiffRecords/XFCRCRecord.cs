/*
 * Checks or produces a CRC over the raw XF record data so that extended format records can be
 * matched against the XF list. Load compares the stored value with one computed from XfRecordData.
 * On a mismatch it sets IgnoreXfExtData, which makes XFEXTRecord.LoadHelper skip applying
 * extensions.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class XFCRCRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // FrtHeader - fixed length structure that comes before every FRT record
            loadManager.CurrentRecordStream.ReadFrtHeader();

            // NumXF == number of XFs that the crc applies to.
            var numXf = loadManager.CurrentRecordStream.ReadUInt16();
            var reserved = loadManager.CurrentRecordStream.ReadUInt16();
            var crcValue = loadManager.CurrentRecordStream.ReadUInt32();
            // Without captured XF data there is nothing to compare, so the extension data stays
            // enabled.
            if (loadManager.XfRecordData == null) return;
            var crcValueComputed = Utilities.ComputeMsoCrc32(0, loadManager.XfRecordData);
            if (crcValue != crcValueComputed)
                loadManager.IgnoreXfExtData = true;
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // No CRC is written when no XF data was collected.
            if (saveManager.XfRecordData == null) return;
            var crc = Utilities.ComputeMsoCrc32(0, saveManager.XfRecordData);
            saveManager.CurrentRecordStream.WriteFrtHeader();
            saveManager.CurrentRecordStream.Write((UInt16)0);
            saveManager.CurrentRecordStream.Write((UInt16)saveManager.Formats.Count);
            saveManager.CurrentRecordStream.Write(crc);
        }

        public override BIFF8RecordType Type => BIFF8RecordType.XFCRC;
    }
}
