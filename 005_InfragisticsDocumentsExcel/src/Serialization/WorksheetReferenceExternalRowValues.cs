/*
 * Caches values and calc references for one row of an external worksheet, keyed by column index.
 * Both sorted lists are created on first use, so a row that never stores anything allocates
 * neither. Reads on a missing list or key return null or an empty sequence. GetCalcReference
 * creates one ExternalCellCalcReference per column and reuses it on later calls, so callers share
 * one reference object per cell.
 */
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
    internal class WorksheetReferenceExternalRowValues
    {
        private SortedList<short, object> cellValues;
        private SortedList<short, ExternalCellCalcReference> calcReferences;
        private WorksheetReferenceExternal owner;
        private int rowIndex;

        public WorksheetReferenceExternalRowValues(WorksheetReferenceExternal owner, int rowIndex)
        {
            this.owner = owner;
            this.rowIndex = rowIndex;
        }

        public object GetCachedValue(short columnIndex)
        {
            if (this.cellValues != null)
            {
                // IndexOfKey gives -1 for an absent column, so an unknown column reads as null,
                // the same as a stored null value.
                int i = this.cellValues.IndexOfKey(columnIndex);
                if (0 <= i)
                {
                    return this.cellValues.Values[i];
                }
            }

            return null;
        }

        public IExcelCalcReference GetCalcReference(short columnIndex)
        {
            if (this.calcReferences == null)
            {
                // Both lists use Utilities.Int16Comparer.Instance, so lookups and enumeration
                // order follow that comparer.
                this.calcReferences = new SortedList<short, ExternalCellCalcReference>(Utilities.Int16Comparer.Instance);
            }

            int i = this.calcReferences.IndexOfKey(columnIndex);
            ExternalCellCalcReference r;
            if (0 <= i)
            {
                r = this.calcReferences.Values[i];
            }
            else
            {
                r = new ExternalCellCalcReference(this.owner, this.rowIndex, columnIndex);
                // The new reference is stored before returning, so the next call for this column
                // takes the index branch and gets this same object.
                this.calcReferences[columnIndex] = r;
            }

            return r;
        }

        public void SetCachedValue(short columnIndex, object value)
        {
            if (this.cellValues == null)
            {
                this.cellValues = new SortedList<short, object>(Utilities.Int16Comparer.Instance);
            }

            // Indexer assignment adds or overwrites, so setting column 5 twice keeps only the
            // second value.
            this.cellValues[columnIndex] = value;
        }

        public IEnumerable<KeyValuePair<short, object>> CachedValues
        {
            get
            {
                if (this.cellValues == null)
                {
                    // An empty sequence is returned instead of null so callers can always
                    // enumerate.
                    return Enumerable.Empty<KeyValuePair<short, object>>();
                }

                return this.cellValues;
            }
        }

        public int RowIndex
        {
            get { return this.rowIndex; }
        }
    }
}
