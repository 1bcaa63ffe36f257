/*
 * Predicts a y value at a given x from the line fitted to the two matrices, computed as intercept
 * + slope × x. Arguments come off the stack in reverse order: GetArguments pops the two matrices
 * first, then the x argument, which is the call's first argument, is popped.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

	internal class UltraCalcFunctionForecast : UltraCalcFunctionTwoMatrixFunction
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Get and Validate arguments
			ExcelCalcErrorValue errorValue;
			double[,] srcMatrix, updatedMatrix;
			GetArguments(numberStack, out errorValue, out srcMatrix, out updatedMatrix);

			// xArg
			ExcelCalcValue xArg = numberStack.Pop();
			if (xArg.IsError)
			{
				return xArg;
			}

			double x = xArg.ToDouble();

			// The x argument is popped and checked before the matrix error is reported, so an
			// error in x is returned in preference.
			if (errorValue != null)
			{
				return new ExcelCalcValue(errorValue);
			}

			// Get Compare Info
			double s1, s2, slope, intercept;
			// GetCompareInfo fits the line and overwrites errorValue with its own outcome.
			GetCompareInfo(srcMatrix, updatedMatrix, out s1, out s2, out slope, out intercept, out errorValue);
			if (errorValue != null)
			{
				return new ExcelCalcValue(errorValue);
			}

			return new ExcelCalcValue(intercept + slope * x);
		}

		#endregion	// Evaluate

		#region Name

		public override string Name
		{
			get { return "forecast"; }
		}

		#endregion	// Name

		#region MinArgs

		public override int MinArgs
		{
			get { return 3; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 3; }
		}

		#endregion	// MaxArgs

		#region DoesParameterAllowIntermediateResultArray

        protected internal override bool DoesParameterAllowIntermediateResultArray(
            int parameterIndex,
            bool isCreatedFromRegionReference)
        {
            // All our arguments will deal with intermediate result arrays.
            return true;
        }

		#endregion	// DoesParameterAllowIntermediateResultArray
	}
}
