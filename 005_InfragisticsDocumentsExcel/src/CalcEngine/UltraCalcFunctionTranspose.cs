/*
 * Pops one argument and returns it unchanged if it is an error. Otherwise it returns the array
 * that MatrixUtilities.TransposeMatrix produces from the argument's array form.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine; 

namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for 'transpose'. 
	/// </summary> 
	internal class UltraCalcFunctionTranspose : BuiltInFunctionBase
	{ 

		#region Base Class Overrides 

		#region Evaluate 
 
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount) 
		{ 
			ExcelCalcValue value = numberStack.Pop(); 

			// An error argument passes through before any array conversion is attempted.
			if (value.IsError) 
				return value; 

			return new ExcelCalcValue(MatrixUtilities.TransposeMatrix(value.ToArrayProxy())); 
		} 

		#endregion //Evaluate

		#region Name
 
		public override string Name
		{ 
			get { return "transpose"; }
		}

		#endregion //Name 

		#region MinArgs 
 
		public override int MinArgs
		{ 
			get { return 1; }
		}

		#endregion //MinArgs 
 
		#region MaxArgs 
 
		public override int MaxArgs
		{ 
			get { return 1; }
		}

		#endregion //MaxArgs 

		#endregion //Base Class Overrides 
	}

}
