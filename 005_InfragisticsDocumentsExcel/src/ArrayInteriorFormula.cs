/*
 * Represents one cell inside an array formula's region, pointing back to the owning ArrayFormula
 * instead of carrying formula text of its own. Evaluation uses the owner's tokens. For region
 * blocking, the cell reports the ArrayFormula as its owning value. Only the top-left cell of the
 * array's range counts as the primary owner of the computed value.
 */
using System;

using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
    internal sealed class ArrayInteriorFormula : SingleTargetFormula, IRegionBlockingSingleCellComponent
    {
        #region Member Variables

        private readonly ArrayFormula _arrayFormula;

        #endregion // Member Variables

        #region Constructor

        internal ArrayInteriorFormula(ArrayFormula arrayFormula)
            : base(arrayFormula)
        {
            _arrayFormula = arrayFormula;
        }

        #endregion // Constructor

        #region Interface Implementations

        #region IRegionBlockingSingleValue Members

        /// <summary>
        /// Region blocking treats this cell as part of the ArrayFormula's block, not as an
        /// independent value.
        /// </summary>
        IRegionBlockingValue IRegionBlockingSingleCellComponent.OwningValue
        {
            get { return _arrayFormula; }
        }
		#endregion // IRegionBlockingSingleValue Members

		#endregion Interface Implementations

		#region Base Class Overrides

		#region Clone

		internal override Formula Clone()
		{
			// The clone refers to the same ArrayFormula instance, so it still belongs to the same
			// array region.
			return new ArrayInteriorFormula( _arrayFormula );
		}
		#endregion // Clone

		#region FormulaOwningTokensToEvaluate

		/// <summary>
		/// Evaluation of this cell reads the owner's tokens.
		/// </summary>
		internal override Formula FormulaOwningTokensToEvaluate
		{
			get { return _arrayFormula; }
		} 
		#endregion // FormulaOwningTokensToEvaluate

		#region IsArrayInteriorFormula

		internal override bool IsArrayInteriorFormula
		{
			get { return true; }
		}
		#endregion // IsArrayInteriorFormula

		#region IsTargetThePrimaryOwnerOfValue

		public override bool IsTargetThePrimaryOwnerOfValue
		{
			get
			{
				FormulaUtilities.CalcEngine.CellCalcReference targetCell = this.TargetReference as FormulaUtilities.CalcEngine.CellCalcReference;

                // Example: for a range starting at row 3, column 2, a target at row 3, column 2
                // returns true, while row 4, column 2 returns false. A target that is not a cell
                // reference, or a null CellRange, also gives false.
                return (targetCell != null &&
                        _arrayFormula.CellRange != null &&
                        targetCell.Row.Index == _arrayFormula.CellRange.FirstRow &&
                        targetCell.ColumnIndex == _arrayFormula.CellRange.FirstColumnInternal);
			}
		} 
		#endregion // IsTargetThePrimaryOwnerOfValue

		#endregion // Base Class Overrides

		#region Public Properties

		#region ArrayFormula

		public ArrayFormula ArrayFormula
        {
            get { return _arrayFormula; }
        }
        #endregion // ArrayFormula

        #endregion // Public Properties
    }
}
