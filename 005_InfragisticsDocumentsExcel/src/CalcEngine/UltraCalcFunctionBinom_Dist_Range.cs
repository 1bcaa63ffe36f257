/*
 * Evaluates binom.dist.range by popping three or four arguments and returning the first error it
 * meets. It then hands the values to UltraCalcFunctionBinomDist.BinomDist, with the third and
 * fourth arguments as that method's last two parameters.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine; 

namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for 'binom.dist.range'. 
	/// </summary> 
	internal class UltraCalcFunctionBinom_Dist_Range : BuiltInFunctionBase
	{ 

		#region Base Class Overrides 

		#region Evaluate 
 
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount) 
		{ 
			ExcelCalcValue arg;
			int trials2 = 0;
			// Arguments come off the stack last-first, so the optional fourth one is popped before
			// the rest; without it trials2 stays 0.
			if (argumentCount == 4)
			{
				arg = numberStack.Pop();
				if (arg.IsError)
					return new ExcelCalcValue(arg.ToErrorValue());
				// The int cast truncates toward zero, so 3.9 becomes 3.
				trials2 = (int)arg.ToDecimal();
			}

			arg = numberStack.Pop();
			if (arg.IsError)
				return new ExcelCalcValue(arg.ToErrorValue()); 
			int trials1 = (int) arg.ToDecimal();

			arg = numberStack.Pop();
			if (arg.IsError)
				return new ExcelCalcValue(arg.ToErrorValue());
			double probabilitySuccess = arg.ToDouble();

			arg = numberStack.Pop();
			if (arg.IsError)
				return new ExcelCalcValue(arg.ToErrorValue());
			int numberSuccesses = (int)arg.ToDecimal();

			// With three arguments the third value is passed for both bounds, and the same happens
			// when the fourth equals it; e.g. 5 and 5 give BinomDist(..., 5, 5).
			if (argumentCount == 3 || trials1 == trials2)
				// It is the same function as binom_dist, just calculated once. 
				return UltraCalcFunctionBinomDist.BinomDist(numberSuccesses, probabilitySuccess, trials1, trials1);
			
			return UltraCalcFunctionBinomDist.BinomDist(numberSuccesses, probabilitySuccess, trials1, trials2);
		} 

		#endregion //Evaluate

		#region Name
 
		public override string Name
		{ 
			get { return "binom.dist.range"; }
		}

		#endregion //Name 

		#region MinArgs 
 
		public override int MinArgs
		{ 
			get { return 3; }
		}

		#endregion //MinArgs 
 
		#region MaxArgs 
 
		public override int MaxArgs
		{ 
			get { return 4; }
		}

		#endregion //MaxArgs 

		#endregion //Base Class Overrides 
	}

}
