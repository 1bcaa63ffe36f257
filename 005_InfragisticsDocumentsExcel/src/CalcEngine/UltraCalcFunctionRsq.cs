/*
 * Squares the correlation coefficient from the base class helper, or returns the helper's error
 * when it reports one; e.g. a coefficient of -0.8 gives 0.64.
 */
namespace Infragistics.Documents.Excel.CalcEngine 
{
	/// <summary> 
	/// UltraCalc built-in function for 'rsq'. 
	/// </summary> 
	internal class UltraCalcFunctionRsq : UltraCalcFunctionTwoMatrixFunction 
	{

		#region Base Class Overrides 

		#region Evaluate 

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{ 
			ExcelCalcErrorValue error;
			double result = CalculatePearsonsCorrelationCoefficient(numberStack, out error);
			if (error != null)
				return new ExcelCalcValue(error);

			// Squaring drops the sign, so the result lies between 0 and 1.
			return new ExcelCalcValue(result * result);
		}

		#endregion //Evaluate 

		#region Name 

		public override string Name
		{ 
			get { return "rsq"; }
		}

		#endregion //Name      

		#endregion //Base Class Overrides

	}
}
