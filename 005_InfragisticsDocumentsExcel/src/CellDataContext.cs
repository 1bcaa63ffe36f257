/*
 * Holds a snapshot of one cell's data (its column, the cell block that stores it, its format data
 * and flags, and its data type and value) so callers can read the value against a given row.
 * GetCellValue returns null for empty cells. When the block says the cell uses calculations it
 * returns the calculated value; otherwise it unwraps string wrappers from the raw value. Instances
 * are pooled one per thread: GetOrCreate takes the thread's cached instance or builds a new one,
 * and Free drops the large references and puts the instance back. After Free the caller must stop
 * using the instance, because the next GetOrCreate on that thread overwrites all its fields.
 */
using System;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
    class CellDataContext
    {
        private WorksheetCellBlock cellBlock;
        private WorksheetCellFormatData cellFormatData;
        /// <summary>
        /// Only the setter raises this flag, when null is assigned, and the setter never lowers it,
        /// so it records that the format was removed at some point since construction or the last
        /// GetOrCreate.
        /// </summary>
        private bool cellFormatDataWasCleared;
        private short columnIndex;
        private bool hasFormat;
        private WorksheetCellBlock.DataType dataType;

        /// <summary>
        /// There is one slot per thread, so pooled instances are never handed across threads; a
        /// second Free on the same thread replaces the instance already in the slot.
        /// </summary>
        [ThreadStatic]
        private static CellDataContext _cachedItem;

        private WorksheetCellBlock.CellValue cellValue;

        public CellDataContext(short columnIndex, WorksheetCellBlock cellBlock, WorksheetCellFormatData cellFormatData,
            bool hasFormat, WorksheetCellBlock.DataType dataType,
            WorksheetCellBlock.CellValue cellValue)
        {
            this.columnIndex = columnIndex;
            this.cellBlock = cellBlock;
            this.cellFormatData = cellFormatData;
            this.hasFormat = hasFormat;
            this.dataType = dataType;
            this.cellValue = cellValue;
        }

        public WorksheetCellBlock CellBlock
        {
            get { return cellBlock; }
        }

        public WorksheetCellFormatData CellFormatData
        {
            get { return cellFormatData; }
            set
            {
                // Assigning a non-null value later keeps the flag set, so callers can tell a
                // cleared format from one that was null from the start.
                if (value == null)
                    cellFormatDataWasCleared = true;

                cellFormatData = value;
            }
        }

        public bool CellFormatDataWasCleared
        {
            get { return cellFormatDataWasCleared; }
        }

        public short ColumnIndex
        {
            get { return columnIndex; }
        }

        public bool HasFormat
        {
            get { return hasFormat; }
        }

        public bool HasValue
        {
            // Any data type except Empty counts as a value, even when CellBlock is null.
            get { return dataType != WorksheetCellBlock.DataType.Empty; }
        }

        public WorksheetCellBlock.DataType DataType
        {
            get { return dataType; }
        }

        public WorksheetCellBlock.CellValue CellValue
        {
            get { return cellValue; }
        }

        internal bool IsFormula
        {
            get
            { 
                // The encoded sub-type is consulted only when the main data type is Encoded.
                return this.dataType == WorksheetCellBlock.DataType.Encoded && 
                       this.cellValue.DataTypeEncoded == WorksheetCellBlock.DataTypeEncoded.Formula;
            }
        }



        public object GetCellValue(WorksheetRow row)
        {
            WorksheetCellBlock.DataType dataType = this.dataType;
            // A missing cell block yields null even when the data type is not Empty.
            if ((dataType == WorksheetCellBlock.DataType.Empty) || (this.cellBlock == null))
            {
                return null;
            }
            // Cells the block marks as using calculations return the calculated result for this
            // row and column instead of the stored raw value.
            if (this.cellBlock.DoesCellUseCalculations(dataType, this.cellValue))
            {
                return this.cellBlock.GetCalculatedValue(row, this.columnIndex, true);
            }
            object o = this.cellBlock.GetCellValueRaw(row, this.columnIndex, null, dataType, this.cellValue);
            // A StringElement gives its unformatted string and a FormattedStringValueReference
            // gives its Value; any other raw object is returned unchanged.
            StringElement se = o as StringElement;
            if (se != null)
            {
                return se.UnformattedString;
            }
            var fsvr = o as FormattedStringValueReference;
            if (null != fsvr)
            {
                return fsvr.Value;
            }
            else
            {
                return o;
            }
        }

        public object GetCellValueRaw(WorksheetRow row)
        {
            WorksheetCellBlock.DataType dataType = this.dataType;
            if ((dataType == WorksheetCellBlock.DataType.Empty) || (this.cellBlock == null))
            {
                return null;
            }
            // Same null rules as GetCellValue, but it skips both the calculated-value path and the
            // string unwrapping and returns whatever the block stores.
            return this.cellBlock.GetCellValueRaw(row, this.columnIndex, null, dataType, this.cellValue);
        }

        internal void Free()
        {
            // these guys take up a lot of space so let's not have a reference to them
            this.cellBlock = null;
            this.cellFormatData = null;

            // The value fields stay as they are until the next GetOrCreate on this thread
            // overwrites them.
            _cachedItem = this;
        }

        /// <summary>
        /// Reuses the thread's cached instance when present. The cleared-format flag is reset,
        /// so a reused instance does not keep it from earlier use.
        /// </summary>
        internal static CellDataContext GetOrCreate(
            short columnIndex, WorksheetCellBlock cellBlock, WorksheetCellFormatData cellFormatData,
            bool hasFormat, WorksheetCellBlock.DataType dataType,
            WorksheetCellBlock.CellValue cellValue)
        {
            var cachedItem = _cachedItem;
            if (cachedItem != null)
            {
                // Emptying the slot before reuse keeps the same instance from being handed out
                // twice before it is freed again.
                _cachedItem = null;
                cachedItem.columnIndex = columnIndex;
                cachedItem.cellBlock = cellBlock;
                cachedItem.cellFormatData = cellFormatData;
                cachedItem.cellFormatDataWasCleared = false;
                cachedItem.hasFormat = hasFormat;
                cachedItem.cellValue = cellValue;
                cachedItem.dataType = dataType;
                return cachedItem;
            }

            return new CellDataContext(columnIndex, cellBlock, cellFormatData, hasFormat, dataType, cellValue);
        }
        
    }
}
