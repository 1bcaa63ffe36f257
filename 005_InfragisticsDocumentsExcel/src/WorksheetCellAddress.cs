/*
 * Holds an immutable row and column pair that identifies one worksheet cell, with the row stored
 * as an int and the column as a short. A negative component marks the address invalid, and
 * InvalidReference is the shared invalid value. Equality compares both components, and the With
 * methods return changed copies rather than mutating. Text output is delegated to
 * CellAddress.GetCellReferenceString, except for invalid addresses, which print as #REF!.
 */
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel
{
    internal struct WorksheetCellAddress
    {

        #region Fields

        private readonly short columnIndex;
        /// <summary>
        /// Both components are -1, so IsValid is false and ToString yields "#REF!" for this value.
        /// </summary>
        public static readonly WorksheetCellAddress InvalidReference = new WorksheetCellAddress(-1, -1);

        private readonly int rowIndex;

        #endregion // Fields

        #region Constructor

        public WorksheetCellAddress(int rowIndex, short columnIndex)
        {
            this.rowIndex = rowIndex;
            this.columnIndex = columnIndex;
        }

        #endregion // Constructor

        #region Properties

        public short ColumnIndex
        {
            get
            {
                return this.columnIndex;
            }
        }

        public bool IsValid
        {
            get
            {
                // Either component being negative is enough on its own, so (3, -1) is invalid.
                return this.rowIndex >= 0 && this.columnIndex >= 0;
            }
        }

        public int RowIndex
        {
            get
            {
                return this.rowIndex;
            }
        }

        #endregion // Properties

        #region Methods

        #region Public Methods

        #region Overrides
        /// <summary>
        /// Null, and boxed values of any other type, fail the type check and compare unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is WorksheetCellAddress))
            {
                return false;
            }

            var other = (WorksheetCellAddress)obj;

            if (this.rowIndex != other.rowIndex)
            {
                return false;
            }

            return this.columnIndex == other.columnIndex;
        }

        public override int GetHashCode()
        {
            // The shift binds tighter than the XOR, so row 5 and column 2 give 5 ^ (2 << 16) =
            // 131077.
            return this.rowIndex ^ this.columnIndex << 16;
        }

        public override string ToString()
        {
            // Uses a non-relative row and column in A1 mode for the Excel 2007 format.
            return this.ToString(false, false, WorkbookFormat.Excel2007, CellReferenceMode.A1);
        }

        #endregion // Overrides

        #region Operators
        public static bool operator !=(WorksheetCellAddress a, WorksheetCellAddress b)
        {
            return !(a == b);
        }

        public static bool operator ==(WorksheetCellAddress a, WorksheetCellAddress b)
        {
            return a.columnIndex == b.columnIndex && a.rowIndex == b.rowIndex;
        }
        #endregion // Operators

        public string ToString(bool useRelativeRow, bool useRelativeColumn, WorkbookFormat format, CellReferenceMode cellReferenceMode)
        {
            // This check comes first, so invalid addresses never reach the formatting call.
            if (!this.IsValid)
            {
                return "#REF!";
            }

            return CellAddress.GetCellReferenceString(
                this.rowIndex,
                this.columnIndex,
                format,
                useRelativeRow, useRelativeColumn, this.rowIndex, this.columnIndex, false,
                cellReferenceMode);
        }

        #region WithColumnIndex / WithRowIndex
        /// <summary>
        /// An unchanged index returns this same value. Otherwise a new address keeps the other
        /// component.
        /// </summary>
        public WorksheetCellAddress WithColumnIndex(short columnIndex)
        {
            if (columnIndex == this.columnIndex)
            {
                return this;
            }

            return new WorksheetCellAddress(this.rowIndex, columnIndex);
        }

        public WorksheetCellAddress WithRowIndex(int rowIndex)
        {
            if (rowIndex == this.rowIndex)
            {
                return this;
            }

            return new WorksheetCellAddress(rowIndex, this.columnIndex);
        }
        #endregion // WithColumnIndex / WithRowIndex

        #endregion // Public Methods

        #endregion // Methods
    }
}
