/*
 * Carries extra properties for a single XF format. Load parses the record into an XFEXTRecordInfo
 * and queues it in DeferredXFEXTRecords instead of applying it. LoadHelper applies a queued entry
 * to the format at its index, unless the XFCRC check has set IgnoreXfExtData. Save writes the
 * properties gathered in the current XFContext.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class XFEXTRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            var record = new XFEXTRecordInfo();
            // FrtHeader
            loadManager.CurrentRecordStream.ReadFrtHeader();
            record.reserved1 = loadManager.CurrentRecordStream.ReadUInt16();
            record.ixfe = loadManager.CurrentRecordStream.ReadUInt16();
            record.reserved2 = loadManager.CurrentRecordStream.ReadUInt16();
            var cexptprops = loadManager.CurrentRecordStream.ReadUInt16();
            // The property count comes from the record, so a count of zero yields an empty array
            // and LoadHelper applies nothing.
            record.props = new ExtProp[cexptprops];
            for (var i = 0; i < cexptprops; i++)
                record.props[i] = loadManager.CurrentRecordStream.ReadExtProp();

            loadManager.DeferredXFEXTRecords.Add(record);
        }

        public static void LoadHelper(WorkbookLoadManagerExcel2003 loadManager, XFEXTRecordInfo info)
        {
            if (loadManager.IgnoreXfExtData) return;
            // An index past the loaded formats is skipped; e.g. an ixfe of 20 with 20 formats
            // loaded has no match.
            if (loadManager.Formats.Count <= info.ixfe)
            {
                return;
            }

            var format = loadManager.Formats[info.ixfe];
            var undoSetToken = format.FormatOptions; // we don't set this but the extended props change some Cell fmt flags
            for (var i = 0; i < info.props.Length; i++)
                info.props[i].ApplyTo(loadManager, format);
            // Reassigning the captured value after the loop keeps ApplyTo from leaving
            // FormatOptions altered.
            format.SetFormatOptionsInternal(undoSetToken);
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            var context = saveManager.ContextStack.Get<XFRecord.XFContext>();
            if (context == null) return;

            var props = context.ExtProps;

            saveManager.CurrentRecordStream.WriteFrtHeader();
            // Fields follow the order Load reads them: reserved, XF index, reserved, then property
            // count.
            saveManager.CurrentRecordStream.Write((UInt16)0);
            saveManager.CurrentRecordStream.Write(context.XfId);
            saveManager.CurrentRecordStream.Write((UInt16)0);
            saveManager.CurrentRecordStream.Write((UInt16)props.Count);

            for (var i = 0; i < props.Count; i++)
            {
                saveManager.CurrentRecordStream.WriteExtProp(props[i]);
            }
        }

        public override BIFF8RecordType Type => BIFF8RecordType.XFEXT;
    }
}
