/*
 * Returns the least-squares slope of the first argument's values against the second's. It uses the
 * base class regression helper and ignores the intercept that the helper also computes.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for 'slope'. 
	/// </summary> 
	internal class UltraCalcFunctionSlope : UltraCalcFunctionTwoMatrixFunction
	{ 

		#region Base Class Overrides 

		#region Evaluate 

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{ 
			ExcelCalcErrorValue error;

			double slope;
			double yIntercept;
			// E.g. ys 2,4,6 against xs 1,2,3 give slope 2, while all-equal xs give a Div error.
			GetCompareInfo(numberStack, out slope, out yIntercept, out error);
			if (error != null)
				return new ExcelCalcValue(error);

			return new ExcelCalcValue(slope);
		}

		#endregion //Evaluate 

		#region Name 

		public override string Name
		{ 
			get { return "slope"; }
		}

		#endregion //Name 
		
		#endregion //Base Class Overrides 

	} 
} 
