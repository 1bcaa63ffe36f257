/*
 * Evaluates vlookup by popping three or four arguments in reverse order, passing through the first
 * error, and searching the table's first column with the base LookupValue. The match supplies a
 * row index and the third argument a one-based column, and the cell at that position is resolved
 * and returned. A failed lookup gives NA, and an out-of-range column gives Reference.
 */
using System; 
using System.Linq; 
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine; 

namespace Infragistics.Documents.Excel.CalcEngine 
{
	/// <summary> 
	/// UltraCalc built-in function for 'VLOOKUP'. 
	/// </summary> 
	internal class UltraCalcFunctionVLookup : UltraCalcFunctionLookupBase
	{ 
		#region Base Class Overrides 

		#region Evaluate 
 
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount) 
		{ 
			ExcelCalcValue rangeLookupArg = null;

			if (argumentCount == 4)
				rangeLookupArg = numberStack.Pop();

			ExcelCalcValue rowIndexNumArg = numberStack.Pop(); 
			ExcelCalcValue tableArrayArg = numberStack.Pop(); 
			ExcelCalcValue lookupValue = numberStack.Pop(); 

			if (lookupValue.IsError) 
				return lookupValue; 

			if (tableArrayArg.IsError) 
				return tableArrayArg; 

			if (rowIndexNumArg.IsError) 
				return rowIndexNumArg; 

			if (rangeLookupArg != null && rangeLookupArg.IsError) 
				return rangeLookupArg; 

			// If any of the 'lookupValue' parameters is an array or an array group, or nill,
			// always return NA() function.
			if (lookupValue.IsArray || lookupValue.IsArrayGroup)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
			if (lookupValue.IsNull)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

			ArrayProxy haystack = tableArrayArg.ToArrayProxy(false, false);

			// DoubleValue parses from either a string or number. 
			double tempDouble; 
			// The column number must parse as a number of at least 1, so 0.5 is rejected.
			if (rowIndexNumArg.ToDouble(out tempDouble) == false || tempDouble < 1) 
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value)); 

			// Fractions are floored and made zero-based, so 2.7 selects column index 1.
			int column = (int)Math.Floor(tempDouble) - 1; 

			// Get the rangeLookupArg value. 
			bool rangeLookup; 
			if (TryParseRangeLookupArg(rangeLookupArg, out rangeLookup) == false) 
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value)); 

			// Dimension 1 is the row count, since cells are indexed as [column, row].
			int lastRow = haystack.GetLength(1);

			// For a region-backed table, the region spanning the first column down to the last row
			// is registered as a dynamic reference of the current formula.
			if (haystack is RegionArrayProxyBase)
			{
				// The last row index should be zero-based, so we need to decrement the 
				// count. 
				ArrayProxy lineHaystack = haystack.GetSubset(0, 0, lastRow - 1, 0);
				RegionArrayProxyBase regHaystack = (RegionArrayProxyBase)lineHaystack;

				RefBase regReference = regHaystack.Region.CalcReference;
				numberStack.CurrentFormula.AddDynamicReference(regReference, numberStack.Workbook.CalcEngine, true);
			}

			// Search mode 1 is used when rangeLookup is true and 0 otherwise; a negative result,
			// or one past the last row, means there is no match.
			int rowToUse = LookupValue(haystack.GetIterator(0, 0), lookupValue, rangeLookup ? 1 : 0); 

			if (rowToUse < 0 || rowToUse >= lastRow) 
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA)); 

			int columnCount = haystack.GetLength(0); 

			// A column beyond the table width gives Reference rather than NA.
			if (columnCount <= column) 
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference)); 

			ExcelCalcValue val = haystack[column, rowToUse];
			val.IsDynamicReference = true;
			return new ExcelCalcValue(val.GetResolvedValue());
		} 
 
		#endregion //Evaluate

		#region Name
 
		public override string Name
		{ 
			get { return "vlookup"; }
		}

		#endregion //Name 
 
		#endregion //Base Class Overrides 
	} 

}
