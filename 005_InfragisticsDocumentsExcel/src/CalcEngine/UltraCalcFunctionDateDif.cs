/*
 * Computes datedif from a start serial, an end serial and a unit text, popped in reverse order.
 * Both serials are floored to whole days and converted to DateTime through the workbook, and their
 * year, month and day parts drive the arithmetic for each unit, while the d unit subtracts the
 * serials directly. An error argument passes through, and an unknown unit or a bad range yields
 * ValueRangeOverflow.
 */
using System; 
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for 'datedif'. 
	/// </summary> 
	internal class UltraCalcFunctionDateDif : BuiltInFunctionBase
	{ 
		#region Base Class Overrides 

		#region Evaluate 
 
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount) 
		{ 
			ExcelCalcValue unitArg = numberStack.Pop();
			if (unitArg.IsError)
				return new ExcelCalcValue(unitArg.ToErrorValue());
			string unitToCompare = unitArg.ToString().ToLower();

			ExcelCalcValue endDateArg = numberStack.Pop();
			if (endDateArg.IsError)
				return new ExcelCalcValue(endDateArg.ToErrorValue());
			double endDateValue = Math.Floor(endDateArg.ToDouble());

			ExcelCalcValue startDateArg = numberStack.Pop();
			if (startDateArg.IsError)
				return new ExcelCalcValue(startDateArg.ToErrorValue());
			double startDateValue = Math.Floor(startDateArg.ToDouble());

			// A start after the end, or a negative start serial, is rejected before any DateTime
			// conversion.
			if (startDateValue > endDateValue || startDateValue < 0)
				return new ExcelCalcValue(ErrorValue.ValueRangeOverflow);

			Workbook workbook = numberStack.Workbook;

			DateTime startDate = ExcelCalcValue.ExcelDateToDateTime(workbook, startDateValue).Value;
			DateTime endDate = ExcelCalcValue.ExcelDateToDateTime(workbook, endDateValue).Value;

			int startYear = startDate.Year;
			int startMonth = startDate.Month;
			int startDay = startDate.Day;
			int endYear = endDate.Year;
			int endMonth = endDate.Month;
			int endDay = endDate.Day;

			int difference = 0;
			switch (unitToCompare)
			{
				// Whole years, less one when the end month and day fall before the start month and
				// day; e.g. start 6/15 and end 6/14 three years later give 2.
				case "y":
					difference = endYear - startYear;
					if (endMonth < startMonth || (endMonth == startMonth && endDay < startDay))
						difference--;
					break;
				// Whole months from the year*12+month counts, less one when the end day is
				// earlier.
				case "m":
					difference = (endYear * 12 + endMonth) - (startYear * 12 + startMonth);
					if (endDay < startDay)
						difference--;
					break;
				case "d":
					difference = (int)(endDateValue - startDateValue);
					break;
				// Days ignoring months and years. When the end day is smaller, the start day is
				// placed in the month before the end; e.g. 1/20 to 3/5 runs Feb 20 to Mar 5, which
				// is 13 days in a 28-day February.
				case "md":
					if (startDay > endDay)
					{
						// rolling back the previous month to calculate 
						int year = endMonth == 1 ? endYear - 1 : endYear;
						int month = endMonth == 1 ? 12 : endMonth - 1;
						DateTime prevMonthDate = new DateTime(year, month, 1);
						double? prevMonthExcelDate = ExcelCalcValue.DateTimeToExcelDate(workbook, prevMonthDate);

						double? daysInPrevMonthUntilStartDay = prevMonthExcelDate + startDay - 1;
						difference = (int)(endDateValue - daysInPrevMonthUntilStartDay);
					}
					else
						difference = endDay - startDay;
					break;
				// Months ignoring years, wrapped by % 12; e.g. start 11/15 and end 2/10 give
				// 2+12-11-1 = 2.
				case "ym":
					difference = endMonth + 12 - startMonth;
					if (endDay < startDay)
						difference--;
					difference %= 12;
					break;
				// Days ignoring years. The end day is placed in the start year, or in the next
				// year when the end month is not later, and the start serial is then subtracted;
				// e.g. 3/10 to 5/4 gives 55.
				case "yd":
					if (startMonth == endMonth && startDay <= endDay)
					{
						difference = endDay - startDay;
					}
					else
					{
						int midDateYear = endMonth < startMonth || (startMonth == endMonth) ? startYear + 1 : startYear;
						DateTime midDate = new DateTime(midDateYear, endMonth, 1);
						double? startYearExcelDays = ExcelCalcValue.DateTimeToExcelDate(workbook, midDate);
						double? daysInStartYearUntilEndDay = startYearExcelDays + endDay - 1;
						double? differenceInDays = daysInStartYearUntilEndDay - startDateValue;

						difference = (int)differenceInDays;
					}
					break;
				default:
					return new ExcelCalcValue(ErrorValue.ValueRangeOverflow);
			}

			return new ExcelCalcValue(difference);
		} 
 
		#endregion //Evaluate 

		#region Name 
 
		public override string Name
		{ 
			get { return "datedif"; }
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
			get { return 3; }
		}

		#endregion //MaxArgs 

		#endregion //Base Class Overrides 
	} 

}
