/*
 * Implements a horizontal lookup. Arguments are popped in reverse order, and errors are reported
 * in argument order. LookupValue from the base class searches the table, with exact or approximate
 * matching chosen by the optional fourth argument. The element at the found index and the
 * requested row index is then resolved and returned.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	using System;
	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

	internal class UltraCalcFunctionHLookup : UltraCalcFunctionLookupBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue rangeLookupArg = null;
			
			// The optional range-lookup argument was pushed last, so it is popped first.
			if (argumentCount == 4)
				rangeLookupArg = numberStack.Pop();

			ExcelCalcValue rowIndexArg = numberStack.Pop();
			ExcelCalcValue table = numberStack.Pop();
			ExcelCalcValue lookupValue = numberStack.Pop();

			if (lookupValue.IsError)
			{
				return lookupValue;
			}

			if (table.IsError)
			{
				return table;
			}

			if (rowIndexArg.IsError)
			{
				return rowIndexArg;
			}

			if (rangeLookupArg != null && rangeLookupArg.IsError)
			{
				return rangeLookupArg;
			}

			if (lookupValue.IsArray || lookupValue.IsArrayGroup)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

			if (lookupValue.IsNull)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
			}

			ArrayProxy subset = table.ToArrayProxy(false, false);

			double rowIndexArgDouble;
			if (!rowIndexArg.ToDouble(out rowIndexArgDouble) || rowIndexArgDouble < 1)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			// The row index is floored and made zero-based; for example, 2.7 becomes 1.
			int rowIndex = (int)System.Math.Floor(rowIndexArgDouble) - 1;
			
			bool rangeLookupDouble;
			if (!TryParseRangeLookupArg(rangeLookupArg, out rangeLookupDouble))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			int sz = subset.GetLength(0);

			// For a region, the searched strip is registered as a dynamic reference of the current
			// formula. The strip spans the sz entries of the first dimension at position 0 of the
			// second dimension.
			if (subset is RegionArrayProxyBase)
			{
				ArrayProxy subset2 = subset.GetSubset(0, 0, 0, sz - 1);
				RegionArrayProxyBase rarb = (RegionArrayProxyBase)subset2;

				RefBase dynRef = rarb.Region.CalcReference;
				numberStack.CurrentFormula.AddDynamicReference(dynRef, numberStack.Workbook.CalcEngine, true);
			}

			// When range lookup is on, match type 1 accepts the last entry smaller than the value.
			// Otherwise match type 0 requires an exact match, with wildcards for strings.
			int index = LookupValue(subset.GetIterator(1, 0), lookupValue, rangeLookupDouble ? 1 : 0);

			// LookupValue returns −1 when nothing qualifies, and that case maps to NA.
			if (index < 0 || sz <= index)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
			}

			int cn = subset.GetLength(1);
			// A row index past the table's second dimension is a reference error rather than NA.
			if (cn  <= rowIndex)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));
			}

			ExcelCalcValue returnVal = subset[index, rowIndex];
            returnVal.IsDynamicReference = true;

            return new ExcelCalcValue(returnVal.GetResolvedValue());
		}

        #endregion // Evaluate

        #region Name

        public override string Name
        {
            get { return "hlookup"; }
        }

        #endregion // Name
	}
}
