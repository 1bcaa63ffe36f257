/*
 * A standalone reference placed at a cell that owns a formula evaluated on its own, outside the
 * workbook network. ShouldAddFormulaToCalcNetwork is false, it has no predecessors, contains and
 * intersects nothing, and equals only itself. Its position comes from the sheet and cell address
 * given at construction, and Row, Context and Worksheet are derived from them. The formula is
 * stored in the instance. The computed value lives in that formula's CalculatedValue: SetValue
 * writes it and ValueInternal reads it.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
    /// <summary>
    /// A temporary cell reference which owns its own formula and resolves to itself.
    /// It is used for formulas that are evaluated directly rather than as part of
    /// the calculation network.
    /// </summary>
    /// <seealso cref="CellCalcReference"/>
    internal class TempCellCalcReference : RefBase
    {
        #region Member Variables

        private SingleTargetFormula _formula;
        private int _hashCode;
        private Sheet _sheet;
        private Worksheet _worksheet;
        private WorksheetCellAddress _cellAddress;

        /// <summary>
        /// ThreadStatic, so each thread counts from zero on its own. Hash codes are distinct only
        /// among instances created on the same thread.
        /// </summary>
        [ThreadStatic]
        private static int _NextHashCode;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TempCellCalcReference"/> class.
        /// </summary>
        /// <param name="requiresScalar">if set to <c>true</c> [requires scalar].</param>
        /// <param name="sheet">The sheet.</param>
        /// <param name="cellAddress">The address of the cell.</param>
        public TempCellCalcReference(bool requiresScalar, Sheet sheet, WorksheetCellAddress cellAddress)
        {
            _sheet       = sheet;
            // A sheet that is not a worksheet leaves the worksheet null, while Sheet and Workbook
            // still come from the sheet.
            _worksheet   = sheet.Type == SheetType.Worksheet ? (Worksheet)sheet : null;
            _cellAddress = cellAddress;
            // Post-increment: the first instance on a thread gets 0, the next gets 1, and so on.
            _hashCode    = _NextHashCode++;

            this.RequiresScalar = requiresScalar;
        }

        #endregion // Constructor

        #region Base Class Overrides

        #region CanOwnFormula

        public sealed override bool CanOwnFormula
        {
            get
            {
                return true;
            }
        }

        #endregion // CanOwnFormula

        #region ColumnIndex

        public sealed override short ColumnIndex
        {
            get { return _cellAddress.ColumnIndex; }
        }

        #endregion ColumnIndex

        #region ContainsReference

        public override bool ContainsReference(IExcelCalcReference inReference)
        {
            return false;
        }

        #endregion ContainsReference

        #region Context

        public sealed override object Context
        {
            get
            {
                WorksheetRow row     = this.Row;
                short        colIndex = this.ColumnIndex;

                // With no row or a negative column, the reference itself is the context. Otherwise
                // it is the cell at this address.
                return row == null || this.ColumnIndex < 0 ? (object)this : row.Cells[colIndex];
            }
        }

        #endregion Context

        #region ElementName

        public sealed override string ElementName { get { return String.Empty; } }

        #endregion ElementName

        #region EqualsReferenceHelper

        protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
        {
            // Only the same instance is considered equal.
            TempCellCalcReference testReference = resolvedReference as TempCellCalcReference;
            return testReference == null ? false : this == testReference;
        }

        #endregion EqualsReferenceHelper

        #region Formula
        /// <summary>
        /// Written only through the SetFormula override below, which RefBase.SetFormula calls after
        /// linking the formula to this target.
        /// </summary>
        public sealed override SingleTargetFormula Formula { get { return _formula; } }
        #endregion Formula

        #region GetHashCode

        public override int GetHashCode()
        {
            return _hashCode;
        }

        #endregion GetHashCode

        #region GetRegionGroup

        public sealed override IList<WorksheetRegion> GetRegionGroup()
        {
            return null;
        }

        #endregion GetRegionGroup

        #region IntersectsWith

        public override bool IntersectsWith(Worksheet targetWorksheet, WorksheetRegionAddress targetRegionAddress)
        {
            return false;
        }

        #endregion IntersectsWith

        #region IsSubsetReference

        public sealed override bool IsSubsetReference(IExcelCalcReference inReference)
        {
            return false;
        }

        #endregion IsSubsetReference

        #region Predecessors

        public override IExcelCalcReferenceCollectionEx Predecessors
        {
            get
            {
                // Always empty, regardless of References.
                return EmptyReferencesCollection.Instance;
            }
        }

        #endregion Predecessors

        #region Row

        public sealed override WorksheetRow Row
        {
            get
            {
                // A negative row index stands for "no row".
                return _cellAddress.RowIndex < 0 ? null : _worksheet.Rows[_cellAddress.RowIndex];
            }
        }

        #endregion Row

        #region SetFormula

        protected sealed override void SetFormula(SingleTargetFormula formula)
        {
            _formula = formula;
        }

        #endregion SetFormula
        #region ShouldAddFormulaToCalcNetwork

        /// <summary>
        /// Keeps RefBase.SetFormula from calling workbook.AddFormula for this reference's formula.
        /// </summary>
        protected override bool ShouldAddFormulaToCalcNetwork { get { return false; } }

        #endregion ShouldAddFormulaToCalcNetwork

        #region SetValue

        protected sealed override void SetValue(ExcelCalcValue value)
        {
            // Ignored until a formula is set, because the value is stored on the formula.
            if (_formula == null)
                return;

            object resolvedValue = value.GetResolvedValue();

            // A null resolved value is stored as 0.0. A HyperlinkResult that appears only after
            // resolving is stored as its string, while one that was the raw value is kept as is.
            if (Utilities.IsNullResolved(resolvedValue))
                resolvedValue = 0.0;
            else
            if (resolvedValue is HyperlinkResult && !(value.Value is HyperlinkResult))
                resolvedValue = resolvedValue.ToString();

            _formula.CalculatedValue = new ExcelCalcValue(resolvedValue);
        }

        #endregion SetValue

        #region ValueInternal

        protected sealed override ExcelCalcValue ValueInternal
        {
            get
            {
                // Reads through the stored formula, so a formula must be set before the value is
                // read.
                return this.Formula.CalculatedValue;
            }
        }

        #endregion ValueInternal

        #region Workbook
        public sealed override Workbook Workbook { get { return _sheet.Workbook; } }
        #endregion Workbook

        #region Worksheet
        public override Worksheet Worksheet { get { return _worksheet; } }
        #endregion Worksheet
        #endregion // Base Class Overrides

        #region Properties

        #region HasArrayFormula

        internal bool HasArrayFormula
        {
            get
            {
                // False without a formula; otherwise the formula's IsArrayInteriorFormula.
                return _formula == null ? false : _formula.IsArrayInteriorFormula;
            }
        }

        #endregion HasArrayFormula

        #region IsHidden

        /// <summary>
        /// Gets a value indicating whether the formula is hidden (i.e. should not be shown in the user interface)
        /// </summary>
        public bool IsHidden
        {
            get { return false; }
        }

        #endregion // IsHidden

        #region RequiresScalar

        /// <summary>
        /// Gets a value indicating whether ranges referenced by the formula are required to be scalarized
        /// </summary>
        public bool RequiresScalar { get; private set; }

        #endregion // RequiresScalar

        #region RowIndex

        /// <summary>
        /// The raw address value, not the base class's -1 rule, so it can be negative while Row is
        /// null.
        /// </summary>
        public sealed override int RowIndex { get { return _cellAddress.RowIndex; } }

        #endregion RowIndex

        #region Sheet

        public override Sheet Sheet
        {
            get { return _sheet; }
        }

        #endregion Sheet

        #endregion Properties
    }
}
