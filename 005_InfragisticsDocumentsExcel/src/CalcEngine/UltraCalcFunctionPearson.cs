/*
 * Returns Pearson's correlation coefficient of two equal-sized arrays, computed by the base class
 * helper. If the helper reports an error, such as a size mismatch or zero variance, that error is
 * returned instead.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for 'pearson'. 
	/// </summary> 
	internal class UltraCalcFunctionPearson : UltraCalcFunctionTwoMatrixFunction
	{ 

		#region Base Class Overrides 

		#region Evaluate 

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{ 
			ExcelCalcErrorValue error;
			double result = CalculatePearsonsCorrelationCoefficient(numberStack, out error);
			// A non-null error takes precedence over the returned number, which is then just 0.
			if (error != null)
				return new ExcelCalcValue(error);

			return new ExcelCalcValue(result);
		}

		#endregion //Evaluate 

		#region Name 

		public override string Name
		{ 
			get { return "pearson"; }
		}

		#endregion //Name 

		#endregion //Base Class Overrides 

	} 
} 
