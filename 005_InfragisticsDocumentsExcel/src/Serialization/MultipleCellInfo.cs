using System;
using System.Collections.Generic;

using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization
{
    /// <summary>
    /// Represents Multiple Blank cells information to be serialized.
    /// </summary>
    internal class MultipleCellBlankInfo : MultipleCellValueInfo
    {
        #region Constructor        
        /// <summary>
        /// Creates a new instance of <see cref="MultipleCellBlankInfo"/> class.
        /// </summary>
        private MultipleCellBlankInfo(
            WorksheetRow row,
            WorksheetRowSerializationCache rowCache,
            List<WorksheetCellFormatData> cellFormats,
            List<short> columnIndexes,
            List<object> values)
            : base(row, rowCache, cellFormats, columnIndexes, values) { }
        #endregion Constructor

        #region GetMultipleCellBlankInfo        
        /// <summary>
        /// Returns the information about blank cells that can be serialized with a single call to MULBLANK element in the current row.
        /// </summary>
        /// <param name="saveManager">The <see cref="WorkbookSaveManager"/> containing details of the cells to be serialized.</param>
        /// <returns>The instance of <see cref="MultipleCellBlankInfo"/> class or null if there are no cells available to be serialized using MULBLANK element.</returns>
        public static MultipleCellBlankInfo? GetMultipleCellBlankInfo(WorkbookSaveManager saveManager)
        {
            // The shared helper fills the format, column and value lists using this class's
            // filter. A false result means there is nothing to group, and no instance is built.
            if (!MultipleCellValueInfo.GetMultipleCellInfoHelper(
                saveManager, ShouldIncludeValueCallback,
                out List<WorksheetCellFormatData> cellFormats,
                out List<short> columnIndexes,
                out List<object> values))
            {
                return null;
            }

            // Row and row cache come from the save manager's current cell context. This must run
            // while that context still points at the row the lists were gathered from.
            CellContext cellContext = saveManager.CurrentCellContextInternal;
            return new MultipleCellBlankInfo(cellContext.Row, cellContext.RowCache, cellFormats, columnIndexes, values);
        }
        #endregion GetMultipleCellBlankInfo

        #region ShouldIncludeValue        
        /// <summary>
        /// A cell joins a blank group only when its serializable value resolves to null. The value
        /// is passed out so the values list holds what would be written.
        /// </summary>
        private static bool ShouldIncludeValue(WorkbookSaveManager saveManager, WorksheetRow row, CellDataContext cellDataContext, out object value)
        {
            value = saveManager.GetSerializableCellValue(row, cellDataContext, false);
            return Utilities.IsNullResolved(value);
        }
        #endregion ShouldIncludeValue        
        #region Member Vars

        /// <summary>
        /// The delegate is built once and reused, so each lookup does not allocate a new one.
        /// </summary>
        private static readonly MultipleCellValueInfo.ShouldIncludeInMultipleCellValueCallback ShouldIncludeValueCallback = new MultipleCellValueInfo.ShouldIncludeInMultipleCellValueCallback(ShouldIncludeValue);
        #endregion Member Vars
    }

    /// <summary>
    /// Represents Multiple RK cells information to be serialized.
    /// </summary>
    internal class MultipleCellRKInfo : MultipleCellValueInfo
    {
        #region Constructor        
        /// <summary>
        /// Creates a new instance of <see cref="MultipleCellRKInfo"/> class.
        /// </summary>
        private MultipleCellRKInfo(
            WorksheetRow row,
            WorksheetRowSerializationCache rowCache,
            List<WorksheetCellFormatData> cellFormats,
            List<short> columnIndexes,
            List<object> values)
            : base(row, rowCache, cellFormats, columnIndexes, values) { }

        #endregion Constructor

        #region GetMultipleCellRKInfo        
        /// <summary>
        /// Returns the information about RK cells that can be serialized with a single call to MULRK element in the current row.
        /// </summary>
        /// <param name="saveManager">The <see cref="WorkbookSaveManager"/> containing details of the cells to be serialized.</param>
        /// <returns>The instance of <see cref="MultipleCellRKInfo"/> class or null if there are no cells available to be serialized using RK element.</returns>
        public static MultipleCellRKInfo? GetMultipleCellRKInfo(WorkbookSaveManager saveManager)
        {
            if (!MultipleCellValueInfo.GetMultipleCellInfoHelper(
                saveManager, ShouldIncludeValueCallback,
                out List<WorksheetCellFormatData> cellFormats,
                out List<short> columnIndexes,
                out List<object> values))
            {
                return null;
            }

            CellContext cellContext = saveManager.CurrentCellContextInternal;
            return new MultipleCellRKInfo(cellContext.Row, cellContext.RowCache, cellFormats, columnIndexes, values);
        }
        #endregion GetMultipleCellRKInfo

        #region ShouldIncludeValue        
        /// <summary>
        /// A cell joins an RK group only when its value is a number that RK encoding accepts.
        /// Anything else returns false.
        /// </summary>
        private static bool ShouldIncludeValue(WorkbookSaveManager saveManager, WorksheetRow row, CellDataContext cellDataContext, out object value)
        {
            // The out value must be assigned before the early returns. Null is what a rejected
            // cell leaves behind.
            value = null;
            object cellValue = saveManager.GetSerializableCellValue(row, cellDataContext, false);

            if (!Utilities.IsNumber(cellValue))
                return false;

            // Any boxed numeric type is widened to double first, because the encoder takes a
            // double.
            double doubleValue = Convert.ToDouble(cellValue, CultureInfo.InvariantCulture);

            uint rkValue;
            // A number the encoder rejects is left out of the group.
            if (!Utilities.TryEncodeRKValue(doubleValue, out rkValue))
                return false;

            // The encoded uint, not the original number, is what goes into the values list.
            value = rkValue;
            return true;
        }
        #endregion ShouldIncludeValue        
        #region Member Vars

        private static readonly MultipleCellValueInfo.ShouldIncludeInMultipleCellValueCallback ShouldIncludeValueCallback = new MultipleCellValueInfo.ShouldIncludeInMultipleCellValueCallback(ShouldIncludeValue);
        #endregion Member Vars
    }
}
