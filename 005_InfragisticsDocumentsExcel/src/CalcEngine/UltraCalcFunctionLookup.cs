/*
 * Implements vector lookup. It searches the lookup range for an exact match, or otherwise the last
 * entry smaller than the lookup value. It returns the element at that position from the result
 * vector, or from the far edge of the lookup range when no result vector is given.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;


	internal class UltraCalcFunctionLookup : UltraCalcFunctionLookupBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue resultVector = null;
			if (argumentCount == 3)
			{
				resultVector = numberStack.Pop();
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

			if (resultVector != null && resultVector.IsError)
			{
				return resultVector;
			}

			if (lookupValue.IsNull)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
			}

			ArrayProxy lookupVectorProxy = lookupVector.ToArrayProxy(false, false);

			int lookupVectorRows = lookupVectorProxy.GetLength(0);
			int lookupVectorCols = lookupVectorProxy.GetLength(1);

			// The longer dimension decides the orientation. A 5×2 range is row oriented with
			// length 5, while a square range is treated as not row oriented.
			bool rowOriented = lookupVectorCols < lookupVectorRows;
			int length = rowOriented ? lookupVectorRows : lookupVectorCols;

			ArrayProxy resultVectorProxy = null;
			int resultVectorRows = 0;
			int resultVectorCols = 0;
			bool resultRowOriented = false;
			if (resultVector != null)
			{
				resultVectorProxy = resultVector.ToArrayProxy();
				resultVectorRows = resultVectorProxy.GetLength(0);
				resultVectorCols = resultVectorProxy.GetLength(1);
				// A result vector with one entry in its first dimension is indexed along its
				// second dimension, and one with a single column is indexed along its first; a 1×1
				// vector takes the first branch. Any vector that is two-dimensional yields NA.
				if (resultVectorRows == 1)
				{
					resultRowOriented = false;
				} 
				else if (resultVectorCols == 1)
				{
					resultRowOriented = true;
				}
				else
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
				}
			}

			// Registers only the line being searched as a dynamic reference of the current
			// formula. That line runs along the longer dimension at position 0 of the other
			// dimension.
			if (lookupVectorProxy is RegionArrayProxyBase)
			{
				int ec = rowOriented ? 0 : lookupVectorProxy.GetLength(1) - 1;
				int er = rowOriented ? lookupVectorProxy.GetLength(0) - 1 : 0;
				ArrayProxy subset = lookupVectorProxy.GetSubset(0, 0, ec, er);
				RegionArrayProxyBase rarb = (RegionArrayProxyBase)subset;

				RefBase dynRef = rarb.Region.CalcReference;
				numberStack.CurrentFormula.AddDynamicReference(dynRef, numberStack.Workbook.CalcEngine, true);
			}

			// Match type 1 returns the first exact match, or else the last entry that compares
			// smaller than the lookup value.
			int index = LookupValue(lookupVectorProxy.GetIterator(rowOriented ? 1 : 0, 0), lookupValue, 1);
			if (index < 0 || length <= index)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
			}
			ExcelCalcValue returnVal;
			if (resultVector != null)
			{
				if (resultRowOriented)
				{
					// A result vector shorter than the found index gives NA rather than a
					// reference error.
					if (resultVectorRows <= index)
					{
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
					}
					returnVal = resultVectorProxy[index, 0];
				} 
				else
				{
					if (resultVectorCols <= index)
					{
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
					}
					returnVal = resultVectorProxy[0, index];
				}
			} 
			else
			{
				// Without a result vector, the answer comes from the last index of the other
				// dimension. For example, in a row-oriented 5×2 range, index 3 returns element [3,
				// 1].
				if (rowOriented)
				{
					returnVal = lookupVectorProxy[index, lookupVectorCols - 1];
				} 
				else
				{
					returnVal = lookupVectorProxy[lookupVectorRows - 1, index];
				}
			}

			returnVal.IsDynamicReference = true;

			return new ExcelCalcValue(returnVal.GetResolvedValue());
		}

		#endregion	// Evaluate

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

		#region Name

		public override string Name
		{
			get { return "lookup"; }
		}

		#endregion	// Name

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// The lookup vector (parameter 1) always accepts intermediate result arrays. The other
        /// parameters accept them only when they were not created from a region reference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            if (parameterIndex == 1)
                return true;
            else
                return !isCreatedFromRegionReference;
        }

        #endregion // DoesParameterAllowIntermediateResultArray
    }
}
