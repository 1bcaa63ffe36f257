using System.Linq; 
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine; 
 
namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for 'OFFSET' 
	/// </summary> 
	internal class UltraCalcFunctionOffset : BuiltInFunctionBase 
	{ 

		#region Base Class Overrides 

		#region Evaluate 
 
		/// <summary>
		/// Arguments come off the stack last-first, so the optional width is popped only when all
		/// five were passed and height only when at least four were.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount) 
		{
			ExcelCalcValue width = null;
			if (argumentCount == 5)
				width = numberStack.Pop();

			ExcelCalcValue height = null;
			if (argumentCount >= 4)
				height = numberStack.Pop();

			ExcelCalcValue columnOffset = numberStack.Pop();
			ExcelCalcValue rowOffset = numberStack.Pop();
			ExcelCalcValue startingReference = numberStack.Pop(); 

			// If startingReference is an error (and it is not a reference), return it. 
			if (!startingReference.IsReference && startingReference.IsError)
				return startingReference;

			// If rowOffset is an error, return it. 
			if (rowOffset.IsError)
				return rowOffset;

			// If columnOffset is an error, return it. 
			if (columnOffset.IsError)
				return columnOffset;

			// If height is an error, return it. 
			if (height != null && height.IsError)
				return height;

			// If width is an error, return it. 
			if (width != null && width.IsError)
				return width;

			// If the 'startingReference' argument was not a reference, return an error. 
			if (!startingReference.IsReference)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Get the WorksheetRegion from the reference. 
			RegionGroupCalcReference groupReference = RegionGroupCalcReference.FromReference(startingReference.ToReference()); 
			// A union of several areas has no single origin to offset from, so it yields a value
			// error.
			if (groupReference.Regions.Count != 1) 
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value)); 

			WorksheetRegion originRegion = groupReference.Regions[0];

			// Get the parameters as integer values. 
			int rowOffsetInt = rowOffset.ToInt32(); 
			int columnOffsetInt = columnOffset.ToInt32(); 
			// An omitted height or width keeps the size of the starting area, so OFFSET(A1:B3,1,1)
			// gives B2:C4.
			int heightInt = height == null ? originRegion.Height	: height.ToInt32(); 
			int widthInt = width == null ? originRegion.Width : width.ToInt32(); 

			// A zero or negative size is a reference error here and is never used to grow the area
			// upward or leftward.
			if (heightInt <= 0 || widthInt <= 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			// Calculate the new region, based properly on the region, the row and the column offets,
			// height and width parameters.
			int firstRow = originRegion.FirstRow + rowOffsetInt;
			int firstColumn = originRegion.FirstColumn + columnOffsetInt;

			// Offsets may be negative, but only while the new top-left cell stays on the sheet;
			// row 0 and column 0 are the first.
			if (0 > firstColumn || 0 > firstRow)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			int lastRow = firstRow + heightInt - 1;
			int lastColumn = firstColumn + widthInt - 1;
			Worksheet originWorksheet = originRegion.Worksheet;

			if (originWorksheet == null)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			// MaxCount is a count, so the last valid zero-based index is one less than it.
			int maxRowNumber = originWorksheet.Rows.MaxCount - 1;
			int maxColumnNumber = originWorksheet.Columns.MaxCount - 1;

			// Make sure "lastRow" is <= max size of row and
			//			  "lastColumn" is <= max size of column...
			if (maxRowNumber < lastRow || maxColumnNumber < lastColumn)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			// The result is a reference and not the cell values, so callers such as SUM or ROWS
			// can use the moved area.
			RefBase resultReference = originWorksheet.GetCachedRegion(
				firstRow, firstColumn, lastRow, lastColumn)
				.CalcReference;
			return new ExcelCalcValue(resultReference);
		}

		#endregion //Evaluate

		#region Name 
 
		public override string Name
		{ 
			get { return "offset"; }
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
			get { return 5; }
		}

		#endregion //MaxArgs 

		#region WillParameterBeDereferenced

		/// <summary>
		/// Only the starting reference keeps its reference form; the offsets and sizes are read as
		/// plain values.
		/// </summary>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			// The first parameter won't be dereferenced because we want to use the ability to 
			// offset the reference to the originating cell.  All other parameters will be dereferenced.
			if (parameterIndex == 0)
				return false;

			return true;
		}

		#endregion //WillParameterBeDereferenced

		#endregion //Base Class Overrides 
	}

}
