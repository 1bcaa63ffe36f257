using System.Collections.Generic;

using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Holds the information needed to restore an array formula after it is shifted.
    /// </summary>
    /// <remarks>
    /// The calculated values of the cells in the array region are cached before the shift and
    /// reapplied to the shifted cells after the formula is applied to its region again.
    /// </remarks>
    internal class ShiftingArrayFormulaInfo
    {
        // Cache the calculated values for the array formula so they can be reset after the shift
        private readonly Dictionary<WorksheetCellAddress, ExcelCalcValue> _calculatedValues;
        /// <summary>
        /// Captured once at construction, and Reapply re-applies the formula to this same region
        /// object.
        /// </summary>
        private readonly WorksheetRegion _region;


        public ShiftingArrayFormulaInfo(ArrayFormula arrayFormula)
        {
            _region = arrayFormula.CellRange;

            // Only cache the values when the workbook does not recalculate them
#pragma warning disable 618
            if (arrayFormula.Workbook != null && arrayFormula.Workbook.CalculationMode == CalculationMode.Manual)
#pragma warning restore 618
            {
                // Stays null when the workbook is missing or not in manual calculation mode, and
                // then Reapply restores no values.
                _calculatedValues = new Dictionary<WorksheetCellAddress, ExcelCalcValue>();

                // Cache the current calculated value for every cell in the region
                foreach (WorksheetCell cell in _region)
                    _calculatedValues.Add(cell.Address, cell.Row.GetCellCalcReference(cell.ColumnIndexInternal).Value);
            }
        }


        /// <summary>
        /// Call after the shift. The formula must be applied to its region first, so that each
        /// shifted cell holds a formula whose CalculatedValue can be set.
        /// </summary>
        public void Reapply(CellShiftOperation shiftOperation, ArrayFormula arrayFormula)
        {
            // Readd the shifted formula tokens
            arrayFormula.ApplyTo(_region);

            if (_calculatedValues != null)
            {
                foreach (KeyValuePair<WorksheetCellAddress, ExcelCalcValue> keyValuePair in _calculatedValues)
                {
                    WorksheetCellAddress oldAddress = keyValuePair.Key;

                    // Get the mapping of old-position to new-position of the cell in the region
                    ShiftAddressResult shiftResult = shiftOperation.ShiftCellAddress(ref oldAddress);
                    // ShiftCellAddress updates oldAddress in place, so from here on it is the
                    // cell's post-shift position.
                    WorksheetRow row = _region.Worksheet.Rows[oldAddress.RowIndex];
                    SingleTargetFormula formula = row.GetCellCalcReference(oldAddress.ColumnIndex).Formula;

                    // If there was a value outside of the region, it should not have had a formula attached to it, so ignore it
                    if (formula != null)
                    {
                        // Reset the values we cached in the constructor
                        formula.CalculatedValue = keyValuePair.Value;
                    }
                }
            }
        }
    }
}
