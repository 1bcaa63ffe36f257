/*
 * Returns the intercept of the line fitted to the two matrices. GetCompareInfo in the base class
 * reads the arguments from the stack and reports any error.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

	internal class UltraCalcFunctionIntercept : UltraCalcFunctionTwoMatrixFunction
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcErrorValue errorValue;
			double b, a;

			GetCompareInfo(numberStack, out b, out a, out errorValue);

			if (errorValue != null)
			{
				return new ExcelCalcValue(errorValue);
			}

			return new ExcelCalcValue(a);
		}

		#endregion	// Evaluate

		#region Name

		public override string Name
		{
			get { return "intercept"; }
		}

		#endregion	// Name
	}
}
