/*
 * A cell reference for data validation formulas that stays out of the calc network, reports no
 * predecessors, and reads its value straight from its formula's calculated value. Equality and
 * hashing use only the row object and column index.
 */
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	internal sealed class DataValidationCalcReference : CellCalcReferenceBase
	{
		public DataValidationCalcReference(WorksheetRow row, short columnIndex, bool requiresScalar):
            base(row, columnIndex)
		{
			this.RequiresScalar = requiresScalar;
			this.IsDirty = true;
		}

		public override bool ContainsReference(IExcelCalcReference inReference)
		{
			return false;
		}

		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			DataValidationCalcReference dataValidationReference = resolvedReference as DataValidationCalcReference;
			if (dataValidationReference == null)
				return false;

			// Rows are compared with the == operator, and the column indexes must match.
			return _rowReadOnly == dataValidationReference._rowReadOnly && _columnIndexReadOnly == dataValidationReference._columnIndexReadOnly;
		}

		public override int GetHashCode()
		{
			// The column index is shifted into the upper 16 bits, so column 3 XORs 0x30000 into
			// the row's hash.
			return this._rowReadOnly.GetHashCode() ^ (((int)this._columnIndexReadOnly) << 16);
		}

		public sealed override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			return false;
		}

		public override IExcelCalcReferenceCollectionEx Predecessors
		{
			get
			{
				return EmptyReferencesCollection.Instance;
			}
		}

		protected override bool ShouldAddFormulaToCalcNetwork
		{
			get
			{
				return false;
			}
		}

		protected sealed override ExcelCalcValue ValueInternal
		{
			// A formula must be set before this is read, since Formula is used without a null
			// check.
			get { return this.Formula.CalculatedValue; }
		}

		/// <summary>
		/// Gets whether the data validation requires scalar values.
		/// </summary>
		public bool RequiresScalar
		{
			get;
			private set;
		}
	}
}
