namespace Infragistics.Documents.Excel.CalcEngine
{
	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;


	/// <summary>
	/// INDEX formula function, which picks a cell, a row, a column or a whole area out of a
	/// reference or array.
	/// </summary>
	internal class UltraCalcFunctionIndex : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// first lets grab 4th argument if we have one
			// this arg is the Area_number argument
			//
			ExcelCalcValue areaNumValue = null;
			if (argumentCount == 4)
			{
				areaNumValue = numberStack.Pop();
			}

            // then lets grab 3rd argument if we have one
			// this arg is the Column_num arguments
			//
			ExcelCalcValue colNumValue = null;
			if (argumentCount >= 3)
			{
				colNumValue = numberStack.Pop();
			}

			// then lets grab row_num and reference args out of the stack
			//
			ExcelCalcValue rowNumValue = numberStack.Pop();
			ExcelCalcValue refValue = numberStack.Pop();

			// if value is an error, pass it along
			//
			if (!refValue.IsReference && refValue.IsError)
				return refValue;

			if (rowNumValue.IsError)
				return rowNumValue;

			if (colNumValue != null && colNumValue.IsError)
				return colNumValue;

			if (areaNumValue != null && areaNumValue.IsError)
				return areaNumValue;

            // A literal string or boolean cannot be indexed, so it gives #VALUE!.
            if (!refValue.IsReference)
            {
                if (refValue.IsString ||
                    refValue.IsBoolean)
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
                }
            }

			// get the values out of the arg values
			//
			int rowNum = rowNumValue.ToInt32() - 1;
			int colNum = (colNumValue == null ? 1 : colNumValue.ToInt32()) - 1;
			int areaNum = (areaNumValue == null ? 1 : areaNumValue.ToInt32()) - 1;

			if (areaNum < 0)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			// convert to arrayproxies
			//
			ArrayProxy[] areas = refValue.ToArrayProxyGroup(false);
			if (areas.Length <= areaNum)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));
			}

			ArrayProxy area = areas[areaNum];

			// Check column & rows...
			//
			int rowCount = area.GetLength(0);
			int columnCount = area.GetLength(1);

			if (colNumValue == null && rowCount > 1)
			{
				if (columnCount == 1)
				{
					// Excel ranges are often in the form of A1:A3.  Excel treats ranges
					// of this form as columns.  If you pass in only 2 parameters and use
					// a range of this form then we will treat the formula as if you are
					// specifying a column.  So we need to switch the row number and column num
					// around.
					colNum = rowNum;
					rowNum = 0;
				} 
				else
				{
					// Reference error
					//
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));
				}
			}

			// Area indexing is [column, row] while GetLength(0) is compared with colNum, so the
			// two axes are read crossed here. This must stay in step with the indexer used on the
			// last line.
			if (rowCount <= colNum || columnCount <= rowNum)
			{
				// Reference error
				//
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));
			}

			// Only values under -1, that is inputs below 0, are rejected here; -1 is the
			// whole-dimension marker.
			if (rowNum < -1 || colNum < -1)
			{
				// Excel will throw a value error if either of the index is negative
				//
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}
			
			// the last thing to check here is for -1 for either of the index values.
			// Excel treats this differently than normal
			if (colNum == -1 || rowNum == -1)
			{
				if (rowNum == -1)
				{
					if (colNum == -1)
					{
						// return the whole range
						return new ExcelCalcValue(area);
					}
					else
					{
						return new ExcelCalcValue(area.GetSubset(0, colNum, columnCount - 1, colNum));
					}
				}
				else
				{
					return new ExcelCalcValue(area.GetSubset(rowNum, 0, rowNum, rowCount - 1));
				}
			}

			return area[colNum, rowNum];
		}

		#endregion	// Evaluate

		#region Name

		public override string Name
		{
			get { return "index"; }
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
			get { return 4; } 
		}

		#endregion	// MaxArgs

		#region WillParameterBeDereferenced

		/// <summary>
		/// The reference argument stays a reference so that INDEX can return cells or ranges from
		/// it.
		/// </summary>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			// Excel does not dereference the reference argument when calculating
			// INDEX.  The rest of the arguments are always dereferenced because
			// they are not reference arguments.

			if (parameterIndex == 0)
			{
				return false;
			}

			return true;
		}

		#endregion	// WillParameterBeDereferenced
	}
}
