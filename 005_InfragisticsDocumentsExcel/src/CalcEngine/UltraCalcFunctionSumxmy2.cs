/*
 * Sums (x - y)² over the pairs of two equal-sized arrays via EvaluateHelper, which skips any pair
 * containing NaN and reports argument errors.
 */
using System; 
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine; 

namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for 'sumxmy2'. 
	/// </summary> 
	internal class UltraCalcFunctionSumxmy2 : UltraCalcFunctionTwoMatrixFunction 
	{ 

		#region Base Class Overrides 

		#region Evaluate 

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return EvaluateHelper(numberStack, delegate(double element1, double element2)
			{
				// E.g. pairs (3,1) and (2,5) give 4 + 9 = 13.
				return Math.Pow(element1 - element2, 2);
			});
		}

		#endregion //Evaluate 

		#region Name 

		public override string Name
		{ 
			get { return "sumxmy2"; }
		}

		#endregion //Name 

		#endregion //Base Class Overrides 
	} 
} 
