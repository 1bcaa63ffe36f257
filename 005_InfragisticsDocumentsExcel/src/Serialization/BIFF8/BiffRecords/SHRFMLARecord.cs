using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Reads and writes a shared formula together with the cell region it covers.
    /// </summary>
    internal class SHRFMLARecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // get the worksheet
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
            if (worksheet == null)
            {
                return;
            }

            // The formula reader fills this buffer as it goes, so it starts empty at offset zero.
            byte[] buffer = new byte[0];
            int offset = 0;

            // read the formula region
            ushort rwFirst = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref buffer, ref offset);
            ushort rwLast = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref buffer, ref offset);
            byte colFirst = loadManager.CurrentRecordStream.ReadByteFromBuffer(ref buffer, ref offset);
            byte colLast = loadManager.CurrentRecordStream.ReadByteFromBuffer(ref buffer, ref offset);

            loadManager.CurrentRecordStream.ReadByteFromBuffer(ref buffer, ref offset); // cUse (Undocumented value marked as Reserved)
            loadManager.CurrentRecordStream.ReadByteFromBuffer(ref buffer, ref offset); // reserved 

            // this call results in the parsing of the BIFF8 formula to its ptg equivalent and then to that in the calc engine.
            Formula formula = loadManager.LoadFormula(FormulaType.SharedFormulaRoot, ref buffer, ref offset);

            // The formula is registered for the whole region before any cell takes it.
            worksheet.OnSharedFormulaApplied(formula, worksheet.GetCachedRegion(rwFirst, colFirst, rwLast, colLast));

            // 28244 - We need to cache the shared formula on the worksheet so that the WorksheetRow.CellFormulas can point at the correct object
            WorksheetRow row = worksheet.Rows[rwFirst];
            // Cached by the root cell address so rows can later find this exact formula object.
            loadManager.SharedFormulasInCurrentWorksheet[new WorksheetCellAddress(rwFirst, colFirst)] = formula;

            // 13114 - Loop through the pending shared formula roots and apply this new root to any compatiable one.
            // After updating that cell we'll need to cache its calc engine value and calc engine formula.
            // We need to do this because PendingSharedFormulaRoots may change during iteration.
            var keyValuePairList = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<WorksheetCellAddress, Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue>>((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<WorksheetCellAddress, Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue>>)loadManager.PendingSharedFormulaRoots);
            foreach (var kvp in keyValuePairList)
            {
                WorksheetCellAddress pendingSharedFormulaAddress = kvp.Key;
                Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue pendingSharedFormulaValue = kvp.Value;

                int pendingRow = pendingSharedFormulaAddress.RowIndex;
                short pendingCol = pendingSharedFormulaAddress.ColumnIndex;

                // see if the pending formula is behind/ahead of the new one
                // and is compatible with it
                if (rwFirst <= pendingRow && pendingRow <= rwLast && colFirst <= pendingCol && pendingCol <= colLast)
                {
                    // we found the matching pending formula. Remove it so we don't set it again
                    // and thereby double load it through an unexpected mechanism
                    loadManager.PendingSharedFormulaRoots.Remove(pendingSharedFormulaAddress);

                    // be sure to set the pending cached value if there is one now that we have
                    // applied the shared formula root for this group
                    WorksheetRow pendingRowObj = worksheet.Rows[pendingRow];
                    // The formula is applied before the cached value so the value belongs to the
                    // formula now in the cell.
                    formula.ApplyTo(pendingRowObj, pendingCol, ApplyFormulaFlags.None);
                    pendingRowObj.SetCachedCalculatedValue(pendingCol, pendingSharedFormulaValue, false);

                    // The formula the row holds after applying is cached, which may differ from
                    // the root object.
                    Formula usedFormula = pendingRowObj.GetCellFormulaInternal(pendingCol);
                    // 13114 We need to cache the calcEngine formula after the applyformula call.
                    // 24764 - We use the holding WorksheetRow instead of the cell.
                    // 24764 - Also, because we're not using the WorksheetCell we don't need to invalidate the calc formula.

                    // 28244 - We need to cache the shared formula on the worksheet so that the WorksheetRow.CellFormulas can point at the correct object
                    loadManager.SharedFormulasInCurrentWorksheet[new WorksheetCellAddress(pendingRow, pendingCol)] = usedFormula;
                }
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            CellContext cellContext = saveManager.CurrentCellContext;
            SingleTargetFormula root = Utilities.FormulaFromCellValueRaw(cellContext.Value);
            // Only cells whose value is a single-target formula produce this record.
            if (root == null)
            {
                return;
            }

            Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
            if (worksheet == null)
            {
                return;
            }

            WorksheetRegion region = worksheet.GetSharedFormulaRegion(root);

            // write the range          
            saveManager.CurrentRecordStream.WriteRefU(region);

            // write the reserved byte and the number of cells using the formula
            saveManager.CurrentRecordStream.WriteByte((byte)0);
            // Cell count in one byte; regions larger than 255 cells wrap.
            saveManager.CurrentRecordStream.WriteByte((byte)(region.Height * region.Width));

            // write the parsed formula
            saveManager.SaveFormula(root, true, false, false);
        }

        public override BIFF8RecordType Type { get { return BIFF8RecordType.SHRFMLA; } }
    }
}
