/*
 * Returns the 1-based position of a value in a single row or column. The match type comes from the
 * optional third argument and defaults to 1. A type of 0 needs an exact or wildcard match, a
 * positive type accepts the last smaller value, and a negative type accepts the last larger value.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;


	internal class UltraCalcFunctionMatch : UltraCalcFunctionLookupBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue matchType = null;

            if (argumentCount == 3)
			{
				matchType = numberStack.Pop();
			}

			ExcelCalcValue lookupVector = numberStack.Pop();
			ExcelCalcValue lookupValue = numberStack.Pop();

			if (lookupValue.IsError)
			{
				return lookupValue;
			}

			if (lookupVector.IsError)
			{
				return lookupVector;
			}

			if (matchType != null && matchType.IsError)
			{
				return matchType;
			}


			if (lookupValue.IsNull)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
			}

			ArrayProxy lookupVectorProxy = lookupVector.ToArrayProxy(false, false);
			int rows = lookupVectorProxy.GetLength(0);
			int cols = lookupVectorProxy.GetLength(1);
			// The range must be one-dimensional; for example, a 3×2 range yields NA.
			if (rows != 1 && cols != 1) 
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
			}

			bool rowOriented = cols < rows;
			int length = rowOriented ? rows : cols;

			double doubleMatchType = 1;
			if (matchType != null && !matchType.ToDouble(out doubleMatchType))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			// The match type is truncated toward zero, so 0.9 becomes exact match 0 and −1.5
			// becomes −1.
			int match = (int)MathUtilities.Truncate(doubleMatchType);

			// For a region, the searched line is registered as a dynamic reference of the current
			// formula.
			if (lookupVectorProxy is RegionArrayProxyBase)
			{
				int ec = rowOriented ?  0 : lookupVectorProxy.GetLength(1) - 1;
				int er = rowOriented ? lookupVectorProxy.GetLength(0) - 1 : 0;
				ArrayProxy subset = lookupVectorProxy.GetSubset(0, 0, ec, er);
				RegionArrayProxyBase rarb = (RegionArrayProxyBase)subset;

				RefBase dynRef = rarb.Region.CalcReference;
				numberStack.CurrentFormula.AddDynamicReference(dynRef, numberStack.Workbook.CalcEngine, true);
			}

			int index = LookupValue(lookupVectorProxy.GetIterator(rowOriented ? 1 : 0, 0), lookupValue, match);
			if (index < 0 || length <= index)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
			}

			// The zero-based index is converted to Excel's 1-based position; for example, index 0
			// returns 1.
			return new ExcelCalcValue(index + 1);
		}

		#endregion	// Evaluate

		#region Name

		public override string Name
		{
			get { return "match"; }
		}

		#endregion	// Name

		#region MinArgs

		public override int MinArgs
		{
			get { return 2; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 3; }
		}

		#endregion	// MaxArgs

		#region DoesParameterAllowIntermediateResultArray

		/// <summary>
		/// Any parameter accepts intermediate result arrays unless it was created from a region
		/// reference.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(
			int parameterIndex,
			bool isCreatedFromRegionReference)
		{
			return !isCreatedFromRegionReference;
		}

		#endregion	// DoesParameterAllowIntermediateResultArray
	}
}
