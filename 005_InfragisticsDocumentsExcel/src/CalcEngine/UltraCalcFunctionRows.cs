using System.Linq; 
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine; 

namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for the Excel Function 'ROWS'
	/// </summary> 
	internal class UltraCalcFunctionRows : BuiltInFunctionBase
	{ 

		#region Base Class Overrides 

		#region Evaluate 
 
		/// <summary>
		/// A non-reference error is returned as it is; other values are counted as arrays.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount) 
		{ 
			// Get the reference from the number stack. 
			ExcelCalcValue value = numberStack.Pop(); 

			// If the value on the number stack is an error and not a reference, return it. 
			if (value.IsReference == false && value.IsError) 
				return value; 

			int result;

			// Get the value as a group of arrays without dereferencing it.
			ArrayProxy[] singleRegionArray = value.ToArrayProxyGroup(false);

			// If this is not a single region group reference, return an error. 
			if (singleRegionArray.Length != 1) 
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference)); 

			// Dimension 1 of an array proxy holds the rows and dimension 0 the columns.
			result = singleRegionArray[0].GetLength(1);

			// Return the number of rows. 
			return new ExcelCalcValue(result); 
		}

		#endregion //Evaluate 

		#region Name 
 
		public override string Name
		{ 
			get { return "rows"; }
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

		#region WillParameterBeDereferenced

		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		}

		#endregion //WillParameterBeDereferenced

		#endregion //Base Class Overrides 
	}

}
