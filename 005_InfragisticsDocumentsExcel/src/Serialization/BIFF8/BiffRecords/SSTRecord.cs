/*
 * Handles the shared string table record asynchronously in both directions; the synchronous Load
 * and Save do nothing. Loading starts only after formats are verified, or is deferred while other
 * records await their extension records. Saving writes two string counts and then each shared
 * string. It records in saveManager.ExtSstData the stream position of every eighth string.
 */
using System;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class SSTRecord : Biff8RecordBase
    {
        public override bool IsAsyncLoadingSupported
        {
            get { return true; }
        }

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // no-op, the strings are loaded asynchronously
        }

        public override WorkItem LoadAsync(WorkbookLoadManagerExcel2003 loadManager)
        {
            if (loadManager.AreRecordsWaitingForAssociatedExtRecords)
            {
                // Instead of loading now, the record's start is kept so the string block can be
                // read later; returning null schedules no work.
                loadManager.DeferredSstRecordPosition = loadManager.CurrentRecordStream.GetStartOfRecord();
                return null;
            }

            // 23203 - We can't guarantee these're loaded before the SST is loaded.
            return WorkItemExtensions.Then(loadManager.VerifyFormatsLoaded(), () =>
            {
                // The first count is read and discarded. Only the second, the number of strings in
                // the block, drives ReadFormattedStringBlock.
                loadManager.CurrentRecordStream.ReadUInt32();
                uint count = loadManager.CurrentRecordStream.ReadUInt32();

                // 22812 - No try/catch.
                return loadManager.CurrentRecordStream.ReadFormattedStringBlock(count, loadManager.SharedStringTable);
            });
        }

        public override WorkItem SaveAsync(WorkbookSaveManagerExcel2003 saveManager)
        {
            // write flags - 4 + 4 = 8 bytes
            saveManager.CurrentRecordStream.Write(saveManager.TotalStringsUsedInDocument);
            saveManager.CurrentRecordStream.Write((uint)saveManager.TotalSharedStringCount);

            // get the strings
            System.Collections.Generic.IEnumerable<StringElement> sharedStrings = saveManager.GetSharedStrings();

            // we may need to remove the characters here
            bool removeCarriageReturns = saveManager.Workbook.ShouldRemoveCarriageReturnsOnSave;

            // write-iterate ALL string elements
            int stringIndex = 0;
            int stringCount = 0;
            // stringIndex and stringCount are captured by the callback and persist across calls.
            // The callback returns false on every 1001st string since the last reset, then
            // restarts the count; otherwise it returns true.
            return Async.ForEachSlice(sharedStrings, element =>
            {
                SaveStringElement(saveManager, element, removeCarriageReturns, ref stringIndex);

                if (1000 < ++stringCount)
                {
                    stringCount = 0;
                    return false;
                }
                return true;
            });
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // no-op, the strings are saved asynchronously
        }

        private static void SaveStringElement(WorkbookSaveManagerExcel2003 saveManager, StringElement element, bool removeCarriageReturns, ref int stringIndex)
        {
            // write the extSST data every 8 strings
            if (stringIndex % 8 == 0)
            {
                WorkbookSaveManagerExcel2003.ExtSstItem extSstData = new WorkbookSaveManagerExcel2003.ExtSstItem();
                extSstData.AbsolutePosition = saveManager.CurrentRecordStream.Position;
                extSstData.OffsetInRecordBlock = saveManager.CurrentRecordStream.PositionInCurrentBlock;
                saveManager.ExtSstData.Add(extSstData);
            }

            if (removeCarriageReturns)
            {
                // Carriage returns are stripped from the written copy only when the workbook asks
                // for it on save.
                element = element.RemoveCarriageReturns(saveManager.Workbook);
            }
            saveManager.CurrentRecordStream.Write(element, LengthType.SixteenBit);
            ++stringIndex;
        }

        public override BIFF8RecordType Type { get { return BIFF8RecordType.SST; } }
    }
}
