using System; 
using System.Collections.ObjectModel;
using System.Linq; 
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine; 

namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for the Excel Function 'ROW'
	/// </summary> 
	internal class UltraCalcFunctionRow : BuiltInFunctionBase
	{ 

		#region Private Members 

		/// <summary>
		/// Valid row numbers are one-based, so -1 can never be a real result.
		/// </summary>
		private const int ReferenceErrorIndex = -1;

		#endregion //Private Members 
 
		#region Base Class Overrides 

		#region Evaluate 
 
		/// <summary>
		/// With no argument, the row of the cell holding the formula is used.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount) 
		{ 
			int result;

			// If there are no arguments, the value to use is the row of the
			// cell that contains this function.
			if (argumentCount == 0) 
			{ 
				result = GetRowNumberFromReference(numberStack.FormulaOwner);
			} 
			else 
			{ 
				// Get the reference from the number stack. 
				ExcelCalcValue value = numberStack.Pop(); 

				// If the value on the number stack is not a reference... 
				if (value.IsReference == false) 
				{ 
					// If it is an error, return it... 
					if (value.IsError) 
						return value; 

					// Otherwise, return a value error. 
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value)); 
				} 

				// If the number stack does contain a reference, get the row number.
				result = GetRowNumberFromReference(value.ToReference()); 
			} 

			// If we could not get the first row from the reference, return a reference error. 
			// Otherwise, return the first row of the reference. 
			return result == ReferenceErrorIndex ? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference)) : new ExcelCalcValue(result); 
		}

		/// <summary>
		/// The context may be a single cell, a region, a one-region group or a temporary cell;
		/// zero-based indexes become one-based, so index 4 gives row 5.
		/// </summary>
		private static int GetRowNumberFromReference(IExcelCalcReference reference)
		{
			object internalContext = ExcelCalcEngine.GetInternalContext(reference);

			CellCalcReference cellCalcReference = internalContext as CellCalcReference;
			if (cellCalcReference != null)
				return cellCalcReference.Row.Index + 1;

			WorksheetRegion region = internalContext as WorksheetRegion;
			if (region != null)
				return region.FirstRow + 1;

			// Only a group with exactly one region has a top row; any other count gives a
			// reference error.
			ReadOnlyCollection<WorksheetRegion> regions = internalContext as ReadOnlyCollection<WorksheetRegion>; 
			if (regions != null) 
			{ 
				// If we have more than 1 WorksheetRegion, error out. 
				if (regions.Count != 1) 
					return ReferenceErrorIndex; 

				WorksheetRegion group = regions[0]; 
				return group.FirstRow + 1; 
			}

			TempCellCalcReference tempCellCalcReference = internalContext as TempCellCalcReference; 
			if (tempCellCalcReference != null) 
				return tempCellCalcReference.RowIndex + 1; 

			// A context of any other kind gives a reference error.
			return ReferenceErrorIndex; 
		}

		#endregion //Evaluate 

		#region Name 
 
		public override string Name
		{ 
			get { return "row"; }
		}

		#endregion //Name 
 
		#region MinArgs 
 
		public override int MinArgs
		{ 
			get { return 0; }
		}

		#endregion //MinArgs 
 
		#region MaxArgs 
 
		public override int MaxArgs
		{ 
			get { return 1; }
		}

		#endregion //MaxArgs 

		#region WillParameterBeDereferenced

		/// <summary>
		/// Parameters are never dereferenced, because the row comes from the reference and not from
		/// its value.
		/// </summary>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		}

		#endregion //WillParameterBeDereferenced

		#endregion // Base Class Overrides 
	}

}
