/*
 * Sums x² + y² over the pairs of two equal-sized arrays via EvaluateHelper, which skips any pair
 * containing NaN and reports argument errors.
 */
namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for 'sumx2py2'. 
	/// </summary> 
	internal class UltraCalcFunctionSumx2py2 : UltraCalcFunctionTwoMatrixFunction 
	{ 

		#region Base Class Overrides 

		#region Evaluate 

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{ 
			return EvaluateHelper(numberStack, delegate(double element1, double element2)
			{
				// E.g. pairs (3,1) and (2,2) give 10 + 8 = 18.
				return element1 * element1 + element2 * element2;
			});
		}

		#endregion //Evaluate 

		#region Name 

		public override string Name
		{ 
			get { return "sumx2py2"; }
		}

		#endregion //Name 

		#endregion //Base Class Overrides 
	} 
}
