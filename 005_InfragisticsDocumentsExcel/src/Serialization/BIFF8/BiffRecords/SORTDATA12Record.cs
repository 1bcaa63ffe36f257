/*
 * Reads and writes the sort state of a table, an autofilter, or a standalone sort range. Load
 * decodes the flags, region, condition count and table id. Through SortHelper, it then reads each
 * sort condition into the matching SortSettings, keyed by table columns for a table or by
 * RelativeIndex for filter settings. Save prefers a WorksheetTable on the context stack over
 * WorksheetFilterSettings and writes through SaveHelper, which emits the table id only for tables.
 */
using System;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class SORTDATA12Record : Biff8RecordBase
    {
        /// <summary>
        /// Values of the sort data type field, held in bits 3 onward of the flags word.
        /// </summary>
        private const int SortDataTypeSortRange = 0;
        private const int SortDataTypeTable = 1;
        private const int SortDataTypeAutofilter = 2;

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {

            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
            if (worksheet == null)
            {
                return;
            }

            loadManager.CurrentRecordStream.ReadFrtHeader();
            ushort flags1 = loadManager.CurrentRecordStream.ReadUInt16();
            bool fSortByCols = Utilities.TestBit(flags1, 0);
            bool fCaseSensitive = Utilities.TestBit(flags1, 1);
            bool fAltMethod = Utilities.TestBit(flags1, 2);
            int sortDataType = Utilities.GetBits(flags1, 3, 5);
            WorksheetRegion sortRegion = loadManager.CurrentRecordStream.ReadRFX(worksheet);
            uint cconditions = loadManager.CurrentRecordStream.ReadUInt32();
            uint idTable = loadManager.CurrentRecordStream.ReadUInt32();

            // A non-null table means the record belongs to that table. A record of any other type
            // for it is skipped once the header fields are consumed.
            WorksheetTable table = worksheet.Tables.GetTableById(idTable);
            if (table != null)
            {
                if (sortDataType != SortDataTypeTable)
                {
                    return;
                }

                SortHelper(loadManager, worksheet, table.SortSettings, table.WholeTableAddress, fCaseSensitive, fAltMethod, cconditions, (i) => table.Columns[i]);
            }
            else // autofilter or standalone sort
            {
                bool fAutofilter = sortDataType == SortDataTypeAutofilter;
                if (!fAutofilter)
                {
                    // Only tables write an id after the condition count. For a standalone sort
                    // these four bytes belong to the first sort condition and are read again. For
                    // an autofilter they stay consumed.
                    loadManager.CurrentRecordStream.Position -= 4; // seek back the idParent
                }
                if (sortDataType != SortDataTypeSortRange && !fAutofilter)
                {
                    return;
                }

                // A CustomView on the context stack redirects the sort into that view's filter
                // settings for this worksheet; otherwise the worksheet's own filter settings are
                // used.
                CustomView localCustomView = loadManager.ContextStack.Get<CustomView>();
                WorksheetFilterSettings filterSettings = localCustomView != null ? localCustomView.GetFilterSettings(worksheet, true) : worksheet.FilterSettings;

                // apply the region only in case of a standalone sort (we already have one in case of an autofilter)
                if (!fAutofilter || filterSettings.Region == null)
                {
                    filterSettings.SetRegionInternal(sortRegion);
                }

                // Filter settings key conditions by position, so the sortable for index i is a
                // RelativeIndex of i, not a column object.
                SortHelper(loadManager, worksheet, filterSettings.SortSettings, sortRegion.Address, fCaseSensitive, fAltMethod, cconditions, (i) => new RelativeIndex(i));
            }
        }

        private static void SortHelper<T>(WorkbookLoadManagerExcel2003 loadManager, Worksheet worksheet, SortSettings<T> sortSettings, WorksheetRegionAddress address, bool fCaseSensitive, bool fAltMethod, uint cconditions, Func<int, T> getSortable) where T : class, ISortable
        {
            sortSettings.CaseSensitive = fCaseSensitive;
            // Stroke ordering is chosen when the record says so or when the workbook culture is
            // zh-TW; otherwise Default is used.
            sortSettings.SortMethod = fAltMethod || loadManager.Workbook.CultureResolved.Name == "zh-TW" ? SortMethod.Stroke : SortMethod.Default;

            // With zero conditions nothing further is read; each ReadSortCond12 call consumes one
            // condition from the stream.
            for (int i = 0; i < cconditions; ++i)
            {
                loadManager.CurrentRecordStream.ReadSortCond12(worksheet, sortSettings, address, getSortable);
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            WorksheetTable table = saveManager.ContextStack.Get<WorksheetTable>();
            if (table != null)
            {
                // Tables are written as table-type sort data with their id and
                // SortAndHeadersRegion. Each condition's region comes from its column's
                // SortRegion.
                SaveHelper<WorksheetTableColumn>(saveManager, table.SortSettings, table.SortAndHeadersRegion, table.Id, true, false, false, (c) => c.SortRegion);
                return;
            }

            WorksheetFilterSettings filterSettings = saveManager.ContextStack.Get<WorksheetFilterSettings>();
            if (filterSettings == null)
            {
                return;
            }

            // Filter settings are written as the sort-range type with no id, which is why Load
            // seeks back four bytes for this type.
            SaveHelper<RelativeIndex>(saveManager, filterSettings.SortSettings, filterSettings.Region, 0, false, true, false, (i) => filterSettings.GetSortRegion(i));
        }

        private static void SaveHelper<T>(WorkbookSaveManagerExcel2003 saveManager, SortSettings<T> sortSettings, WorksheetRegion sortRegion, uint idParent, bool savingTable, bool savingFilterSettings, bool sortbyColumns, Func<T, WorksheetRegion> getSortRegion) where T : class, ISortable
        {
            // write header
            saveManager.CurrentRecordStream.WriteFrtHeader();

            // write flags
            int sortDataType = savingFilterSettings ? SortDataTypeSortRange : SortDataTypeTable;
            bool fAltMethod = sortSettings.HasAlternateSortMethod;

            ushort flags1 = 0;
            // sortbyColumns is false from both callers, so bit 0 is always clear.
            Utilities.SetBit(ref flags1, sortbyColumns, 0);
            Utilities.SetBit(ref flags1, sortSettings.CaseSensitive, 1);
            Utilities.SetBit(ref flags1, fAltMethod, 2);
            Utilities.AddBits(ref flags1, sortDataType, 3, 5);
            saveManager.CurrentRecordStream.Write(flags1);

            // write data
            saveManager.CurrentRecordStream.WriteRFX(sortRegion);
            saveManager.CurrentRecordStream.Write((uint)sortSettings.SortConditions.Count);
            if (savingTable)
            {
                saveManager.CurrentRecordStream.Write(idParent);
            }

            // write sort conditions
            WorksheetSerializationCache serCache = saveManager.GetSerializationCache(sortRegion.Worksheet);
            foreach (var kvp in sortSettings.SortConditions)
            {
                saveManager.CurrentRecordStream.CapCurrentBlock();
                saveManager.CurrentRecordStream.WriteSortCond12(kvp.Key, kvp.Value, getSortRegion(kvp.Key), savingFilterSettings, serCache);
            }
        }

        public override BIFF8RecordType Type { get { return BIFF8RecordType.SORTDATA12; } }
    }
}
