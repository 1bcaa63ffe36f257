using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// A singleton class associated with <see cref="RefBase"/> objects that have been deleted.
	/// </summary>
	internal sealed class ExcelReferenceError : RefBase
	{
		/// <summary>
		/// The singleton instance.
		/// </summary>
		public static readonly ExcelReferenceError Instance = new ExcelReferenceError();

		/// <summary>
		/// Private, so Instance is the only object and every deleted reference shares it.
		/// </summary>
		private ExcelReferenceError() : base()
		{
		}

		#region BaseClass Overrides

		#region AddSuccessor

		/// <summary>
		/// Successors are ignored, so references to deleted cells never accumulate on the one
		/// shared object.
		/// </summary>
		public override void AddSuccessor(RefBase successor)
		{
			return;
		}
		#endregion //AddSuccessor

		#region ColumnIndex

		/// <summary>
		/// Returns -1 indicating that this <see cref="RefBase"/> doesn't have a column index because it was deleted.
		/// </summary>
		public sealed override short ColumnIndex
		{
			get { return -1; }
		}
		#endregion //ColumnIndex

		#region ContainsReference

		public sealed override bool ContainsReference(IExcelCalcReference inReference)
		{
			return false;
		}
		#endregion //ContainsReference

		#region ElementName

		/// <summary>
		/// Returns the non-localized string representation of this <see cref="RefBase"/> object.  Is used to map defined names in <see cref="Workbook.ParseFormula(string, WorksheetCell)"/> method.
		/// </summary>
		public sealed override string ElementName
		{
			get { return "#REF!"; }
		}
		#endregion //ElementName

		#region EqualsReferenceHelper

		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			return resolvedReference is ExcelReferenceError;
		}
		#endregion  //EqualsReferenceHelper

		#region GetHashCode

		/// <summary>
		/// A constant hash fits EqualsReferenceHelper, which treats every ExcelReferenceError as
		/// equal.
		/// </summary>
		public override int GetHashCode()
		{
			return 1;
		}
		#endregion //GetHashCode

		#region IsSubsetReference

		public sealed override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			return false;
		}
		#endregion //IsSubsetReference

		#region Row

		/// <summary>
		/// Returns null indicating that this <see cref="RefBase"/> doesn't have a <see cref="WorksheetRow"/> because it was deleted.
		/// </summary>
		public sealed override WorksheetRow Row
		{
			get { return null; }
		}

		#endregion //Row

		#region ValueInternal

		protected sealed override ExcelCalcValue ValueInternal
		{
			get
			{
				// A new #REF! value is created on each read rather than shared.
				return new ExcelCalcValue(ExcelCalcErrorValue.ReferenceError);
			}
		}

		#endregion //ValueInternal

		#endregion //BaseClass Overrides
	}
}
