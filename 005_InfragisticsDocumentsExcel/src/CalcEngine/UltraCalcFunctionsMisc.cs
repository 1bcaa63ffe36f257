/*
 * Implements a set of worksheet formula functions, each a class whose Evaluate pops its arguments
 * from the number stack and returns one calculated value. The last argument sits on top of the
 * stack, so each Evaluate pops its arguments in reverse order before checking them. Most functions
 * pass an error argument straight on and return an error value for input they reject. Name,
 * MinArgs and MaxArgs give each function's formula name and argument range. The parameter hooks
 * tell the engine whether an argument may be a range or must stay a reference, and the WORKDAY
 * class also exposes its holiday parsing as a static helper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text.RegularExpressions;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#region UltraCalcFunctionAddress

	/// <summary>
	/// ADDRESS(row, column, [abs_num], [a1], [sheet_text]): the text of a cell reference.
	/// abs_num 1 makes both parts absolute, 2 the row only, 3 the column only, 4 neither.
	/// </summary>
	internal class UltraCalcFunctionAddress : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue[] args = new ExcelCalcValue[argumentCount];
			// Filling the array from its end leaves args in argument order, so the error check
			// below returns the first error counted from the left.
			for (int i = argumentCount - 1; i >= 0; i--)
				args[i] = numberStack.Pop();

			foreach (ExcelCalcValue arg in args)
			{
				if (arg.IsError)
					return new ExcelCalcValue(arg.ToErrorValue());
			}

			int row = args[0].ToInt32();
			int column = args[1].ToInt32();
			// A missing or empty abs_num means 1, both parts absolute; a missing or empty a1 means
			// A1 style, and a missing or empty sheet_text adds no sheet name.
			int absNum = argumentCount > 2 && !args[2].IsNull ? args[2].ToInt32() : 1;
			bool isA1 = argumentCount <= 3 || args[3].IsNull || args[3].ToBoolean();
			string sheet = argumentCount > 4 && !args[4].IsNull ? args[4].ToString() : null;

			Workbook workbook = numberStack.Workbook;
			// Without a workbook the Excel 2007 row and column limits apply.
			WorkbookFormat format = workbook == null ? WorkbookFormat.Excel2007 : workbook.CurrentFormat;

			// Row and column are 1-based and must fit the format's grid; an abs_num outside 1 to 4
			// is also #VALUE!.
			if (absNum < 1 || absNum > 4 || row < 1 || row > Workbook.GetMaxRowCount(format) || column < 1 || column > Workbook.GetMaxColumnCount(format))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Example: abs_num 2 keeps the row absolute and makes the column relative, so R1C1
			// style gives R5C[2] for row 5, column 2.
			bool rowRelative = absNum == 3 || absNum == 4;
			bool columnRelative = absNum == 2 || absNum == 4;

			string text;
			if (isA1)
			{
				// The helper takes zero-based indexes, hence the -1 on both.
				text = CellAddress.GetCellReferenceString(row - 1, column - 1, format, rowRelative, columnRelative, -1, -1, false, CellReferenceMode.A1);
			}
			else
			{
				// Relative R1C1 parts are offsets: R[5]C[2].
				text = "R" + (rowRelative ? "[" + row + "]" : row.ToString(CultureInfo.InvariantCulture))
					+ "C" + (columnRelative ? "[" + column + "]" : column.ToString(CultureInfo.InvariantCulture));
			}

			// An empty sheet_text is treated like an omitted one; otherwise the name is quoted
			// when needed and joined to the address with '!'.
			if (!string.IsNullOrEmpty(sheet))
				text = Serialization.CurrentWorkbookReference.QuoteWorksheetNameIfNeeded(sheet) + "!" + text;

			return new ExcelCalcValue(text);
		}

		public override string Name { get { return "address"; } }
		public override int MinArgs { get { return 2; } }
		public override int MaxArgs { get { return 5; } }
	}

	#endregion // UltraCalcFunctionAddress

	#region UltraCalcFunctionAreas

	/// <summary>AREAS(reference): the number of regions in a reference.</summary>
	internal class UltraCalcFunctionAreas : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();

			// An error that is not a reference is passed on; any other non-reference, such as a
			// number, is #VALUE!.
			if (!value.IsReference && value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			if (!value.IsReference)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// The result is the length of the proxy group array built from the reference.
			return new ExcelCalcValue(value.ToArrayProxyGroup(false).Length);
		}

		/// <summary>
		/// Returning false keeps the argument a reference instead of its cell values, so the
		/// IsReference check above can see it.
		/// </summary>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		}

		public override string Name { get { return "areas"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 1; } }
	}

	#endregion // UltraCalcFunctionAreas

	#region UltraCalcFunctionAveDev

	/// <summary>AVEDEV(number1, ...): the average of the absolute deviations from the mean.</summary>
	internal class UltraCalcFunctionAveDev : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.Normal, delegate(List<double> values)
			{
				// No numeric values at all gives #NUM! instead of a division by zero.
				if (values.Count == 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				// Example: values 1, 2 and 6 have mean 3 and absolute deviations 2, 1 and 3,
				// totalling 6, so the result is 6 / 3 = 2.
				double mean = CalcFunctionUtilities.Average(values);
				double total = 0;

				foreach (double value in values)
					total += Math.Abs(value - mean);

				return new ExcelCalcValue(total / values.Count);
			});
		}

		/// <summary>
		/// Every argument may be a range or array, whose values all join the list.
		/// </summary>
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}

		public override string Name { get { return "avedev"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return int.MaxValue; } }
	}

	#endregion // UltraCalcFunctionAveDev

	#region UltraCalcFunctionAverageIf

	/// <summary>AVERAGEIF(range, criteria, [average_range]): the average of the cells that meet the criterion.</summary>
	internal class UltraCalcFunctionAverageIf : UltraCalcConditionalFunctionBase
	{
		protected override ExcelCalcValue GetReturnValue(double totalValue, int valueCount)
		{
			// No matching cells gives #DIV/0!; otherwise, for example, a total of 12 over 3 cells
			// gives 4.
			if (valueCount == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

			return new ExcelCalcValue(totalValue / valueCount);
		}

		public override string Name { get { return "averageif"; } }
	}

	#endregion // UltraCalcFunctionAverageIf

	#region UltraCalcFunctionColumn

	/// <summary>COLUMN([reference]): the column number of a reference, or of the formula's cell.</summary>
	internal class UltraCalcFunctionColumn : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			IExcelCalcReference reference;

			// With no argument the formula's own cell is used.
			if (argumentCount == 0)
			{
				reference = numberStack.FormulaOwner;
			}
			else
			{
				ExcelCalcValue value = numberStack.Pop();

				if (!value.IsReference)
				{
					// An error is passed back as it is; any other non-reference is #VALUE!.
					if (value.IsError)
						return value;

					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
				}

				reference = value.ToReference();
			}

			object context = ExcelCalcEngine.GetInternalContext(reference);

			// Column indexes are zero-based here, so column C, index 2, returns 3.
			CellCalcReference cell = context as CellCalcReference;
			if (cell != null)
				return new ExcelCalcValue(cell.ColumnIndex + 1);

			TempCellCalcReference tempCell = context as TempCellCalcReference;
			if (tempCell != null)
				return new ExcelCalcValue(tempCell.ColumnIndex + 1);

			WorksheetRegion region = context as WorksheetRegion;
			if (region == null)
			{
				// A list of regions counts only when it holds exactly one; several regions, like
				// an unknown context, end in #REF!.
				IList<WorksheetRegion> regions = context as IList<WorksheetRegion>;
				if (regions != null && regions.Count == 1)
					region = regions[0];
			}

			// For a region its first column is used, so C2:E5 returns 3.
			if (region != null)
				return new ExcelCalcValue(region.FirstColumn + 1);

			return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));
		}

		/// <summary>
		/// Keeps the argument a reference so its position, not its value, can be read.
		/// </summary>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return false;
		}

		public override string Name { get { return "column"; } }
		public override int MinArgs { get { return 0; } }
		public override int MaxArgs { get { return 1; } }
	}

	#endregion // UltraCalcFunctionColumn

	#region UltraCalcFunctionCountA

	/// <summary>COUNTA(value1, ...): the number of values that are not empty, errors and text included.</summary>
	internal class UltraCalcFunctionCountA : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			List<ExcelCalcValue> values = new List<ExcelCalcValue>();

			// Each argument is expanded into its values; popping reverses the arguments but does
			// not change the count.
			for (int i = 0; i < argumentCount; i++)
				ExcelCalcFunction.GetArguments(values, numberStack.Pop(), true, false);

			int count = 0;
			foreach (ExcelCalcValue value in values)
			{
				// Only empty values are skipped, so errors, text and numbers all count.
				if (!value.IsNull)
					count++;
			}

			return new ExcelCalcValue(count);
		}

		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}

		public override string Name { get { return "counta"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return int.MaxValue; } }
	}

	#endregion // UltraCalcFunctionCountA

	#region UltraCalcFunctionSearch

	/// <summary>
	/// SEARCH(find_text, within_text, [start_num]): the position of text within text, without
	/// regard to case; find_text may use the wildcards * and ?.
	/// </summary>
	internal class UltraCalcFunctionSearch : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// start_num is on top of the stack only when given, so it is popped first; the two
			// text arguments follow in reverse order.
			ExcelCalcValue startArg = argumentCount > 2 ? numberStack.Pop() : null;
			ExcelCalcValue withinArg = numberStack.Pop();
			ExcelCalcValue findArg = numberStack.Pop();

			// Errors are checked in argument order: find_text, then within_text, then start_num.
			if (findArg.IsError)
				return new ExcelCalcValue(findArg.ToErrorValue());

			if (withinArg.IsError)
				return new ExcelCalcValue(withinArg.ToErrorValue());

			if (startArg != null && startArg.IsError)
				return new ExcelCalcValue(startArg.ToErrorValue());

			string findText = findArg.ToString();
			string withinText = withinArg.ToString();
			int start = startArg == null ? 1 : startArg.ToInt32();

			// start_num is 1-based and must lie within within_text; only an empty find_text may
			// use one past the end. Example: within "abc" an empty find_text allows start 4,
			// returning 4, but not 5.
			if (start < 1 || start > withinText.Length + (findText.Length == 0 ? 1 : 0))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			if (findText.Length == 0)
				return new ExcelCalcValue(start);

			bool hasWildcards;
			// hasWildcards reports whether find_text holds wildcards that need the pattern.
			Regex pattern = Utilities.CreateWildcardRegex(findText, out hasWildcards);

			if (hasWildcards)
			{
				// The pattern is anchored to the whole text, so it is tried from each position with
				// the shortest match first.
				for (int i = start - 1; i < withinText.Length; i++)
				{
					// Example: find_text "a?c" in "xabc" matches nothing from position 1 and
					// matches "abc" from position 2, so 2 is returned.
					for (int length = 0; i + length <= withinText.Length; length++)
					{
						if (pattern.IsMatch(withinText.Substring(i, length)))
							return new ExcelCalcValue(i + 1);
					}
				}

				// No substring starting at or after start_num matched.
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			// Without wildcards the tilde escapes are undone and the text is found literally,
			// ignoring case under the stack's culture.
			string plain = findText.Replace("~*", "*").Replace("~?", "?").Replace("~~", "~");
			int index = numberStack.Culture.CompareInfo.IndexOf(withinText, plain, start - 1, CompareOptions.IgnoreCase);

			if (index < 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// IndexOf is zero-based, so the position is one more.
			return new ExcelCalcValue(index + 1);
		}

		public override string Name { get { return "search"; } }
		public override int MinArgs { get { return 2; } }
		public override int MaxArgs { get { return 3; } }
	}

	/// <summary>SEARCHB: SEARCH counting bytes; characters count as one byte each here.</summary>
	internal class UltraCalcFunctionSearchB : UltraCalcFunctionSearch
	{
		public override string Name { get { return "searchb"; } }
	}

	#endregion // UltraCalcFunctionSearch

	#region UltraCalcFunctionText

	/// <summary>TEXT(value, format_text): the value formatted with a number format.</summary>
	internal class UltraCalcFunctionText : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// format_text is the last argument, so it is on top; the value's error wins over the
			// format's because it is checked first.
			ExcelCalcValue formatArg = numberStack.Pop();
			ExcelCalcValue valueArg = numberStack.Pop();

			if (valueArg.IsError)
				return new ExcelCalcValue(valueArg.ToErrorValue());

			if (formatArg.IsError)
				return new ExcelCalcValue(formatArg.ToErrorValue());

			ValueFormatter formatter = new ValueFormatter(numberStack.Workbook, formatArg.ToString(), numberStack.Culture);

			string result;
			double number;
			// Numbers that are not strings are formatted as numbers; text, even numeric text, goes
			// in with its resolved value and its own string.
			bool formatted = valueArg.ToDouble(out number) && !valueArg.IsString
				? formatter.TryFormatValue(number, null, out result)
				: formatter.TryFormatValue(valueArg.GetResolvedValue(), valueArg.ToString(), out result);

			// A format the formatter cannot apply gives #VALUE!.
			if (!formatted)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return new ExcelCalcValue(result);
		}

		public override string Name { get { return "text"; } }
		public override int MinArgs { get { return 2; } }
		public override int MaxArgs { get { return 2; } }
	}

	#endregion // UltraCalcFunctionText

	#region UltraCalcFunctionToday

	/// <summary>TODAY(): the serial number of today's date.</summary>
	internal class UltraCalcFunctionToday : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Uses the local date at midnight; when no serial number can be made the result is
			// #NUM!.
			double? serial = ExcelCalcValue.DateTimeToExcelDate(numberStack.Workbook, DateTime.Today);

			if (serial == null)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(serial.Value);
		}

		public override string Name { get { return "today"; } }
		public override int MinArgs { get { return 0; } }
		public override int MaxArgs { get { return 0; } }
	}

	#endregion // UltraCalcFunctionToday

	#region UltraCalcFunctionWeekNum

	/// <summary>
	/// WEEKNUM(serial_number, [return_type]): the week of the year; week 1 holds January 1st.
	/// Weeks start on Sunday (return type 1, 17), Monday (2, 11), or the day given by 12 to 16;
	/// return type 21 counts ISO weeks.
	/// </summary>
	internal class UltraCalcFunctionWeekNum : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// return_type is popped only when given; missing or empty means 1.
			ExcelCalcValue typeArg = argumentCount > 1 ? numberStack.Pop() : null;
			ExcelCalcValue dateArg = numberStack.Pop();

			if (dateArg.IsError)
				return new ExcelCalcValue(dateArg.ToErrorValue());

			if (typeArg != null && typeArg.IsError)
				return new ExcelCalcValue(typeArg.ToErrorValue());

			int returnType = typeArg == null || typeArg.IsNull ? 1 : typeArg.ToInt32();
			// The time of day is dropped, so only the calendar date decides the week.
			DateTime date = dateArg.ToDateTime().Date;

			// Type 21 uses ISO weeks, which can belong to the previous or next year, so it skips
			// the January 1st arithmetic below.
			if (returnType == 21)
				return new ExcelCalcValue(ISOWeek.GetWeekOfYear(date));

			DayOfWeek firstDay;
			switch (returnType)
			{
				case 1: case 17: firstDay = DayOfWeek.Sunday; break;
				case 2: case 11: firstDay = DayOfWeek.Monday; break;
				case 12: firstDay = DayOfWeek.Tuesday; break;
				case 13: firstDay = DayOfWeek.Wednesday; break;
				case 14: firstDay = DayOfWeek.Thursday; break;
				case 15: firstDay = DayOfWeek.Friday; break;
				case 16: firstDay = DayOfWeek.Saturday; break;
				// Any other return type, such as 3 or 10, is #NUM!.
				default: return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			DateTime january1 = new DateTime(date.Year, 1, 1);
			// offset is how many days of week 1 fall before January 1st. Example: in a year whose
			// January 1st is a Monday, with Sunday first the offset is 1, so day 6 gives (5 + 1) /
			// 7 + 1 = 1 and day 7 gives (6 + 1) / 7 + 1 = 2.
			int offset = ((int)january1.DayOfWeek - (int)firstDay + 7) % 7;
			int week = (date.DayOfYear - 1 + offset) / 7 + 1;

			return new ExcelCalcValue(week);
		}

		public override string Name { get { return "weeknum"; } }
		public override int MinArgs { get { return 1; } }
		public override int MaxArgs { get { return 2; } }
	}

	#endregion // UltraCalcFunctionWeekNum

	#region UltraCalcFunctionWorkDay

	/// <summary>
	/// WORKDAY(start_date, days, [holidays]): the date that many working days (Monday to Friday,
	/// not holidays) before or after the start date.
	/// </summary>
	internal class UltraCalcFunctionWorkDay : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The holidays argument, when given, is on top of the stack, so it is taken before
			// days and start_date; with two arguments the count passed is 0.
			ExcelCalcValue[] values = this.GetArguments(numberStack, argumentCount - 2, true);

			Dictionary<DateTime, object> holidays;
			ExcelCalcValue errorValue;
			// A bad holiday stops evaluation before start_date and days are read.
			if (!GetHolidayList(values, out holidays, out errorValue))
				return errorValue;

			ExcelCalcValue daysArg = numberStack.Pop();
			ExcelCalcValue startArg = numberStack.Pop();

			if (startArg.IsError)
				return new ExcelCalcValue(startArg.ToErrorValue());

			if (daysArg.IsError)
				return new ExcelCalcValue(daysArg.ToErrorValue());

			// The time of day is dropped so the date compares with the holiday keys, which are
			// whole dates too.
			DateTime date = startArg.ToDateTime().Date;
			int days = daysArg.ToInt32();
			// The step sets the direction; days of 0 returns start_date unchanged, even when it
			// falls on a weekend.
			int step = days < 0 ? -1 : 1;

			// Each pass moves one calendar day and only working days lower the count. Example:
			// from a Friday with days 1, Saturday and Sunday are skipped and the result is the
			// Monday.
			for (int remaining = Math.Abs(days); remaining > 0;)
			{
				date = date.AddDays(step);

				if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
					continue;

				if (holidays != null && holidays.ContainsKey(date))
					continue;

				remaining--;
			}

			// A result the workbook cannot express as a serial number gives #NUM!.
			double? serial = ExcelCalcValue.DateTimeToExcelDate(numberStack.Workbook, date);
			if (serial == null)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(serial.Value);
		}

		/// <summary>
		/// Reads the holiday dates from the holidays arguments (dates, or references to cells
		/// holding dates). Returns false with the error in <paramref name="errorValue"/> when one is
		/// an error or not a date.
		/// </summary>
		internal static bool GetHolidayList(ExcelCalcValue[] values, out Dictionary<DateTime, object> holidays, out ExcelCalcValue errorValue)
		{
			// Null or empty input returns true with no dictionary, which the caller checks before
			// each lookup.
			holidays = null;
			errorValue = null;

			if (values == null || values.Length == 0)
				return true;

			List<ExcelCalcValue> dates = new List<ExcelCalcValue>();
			foreach (ExcelCalcValue value in values)
				ExcelCalcFunction.GetArguments(dates, value, true, false);

			holidays = new Dictionary<DateTime, object>();

			foreach (ExcelCalcValue date in dates)
			{
				// Empty cells in a holiday range are ignored.
				if (date.IsNull)
					continue;

				if (date.IsError)
				{
					errorValue = new ExcelCalcValue(date.ToErrorValue());
					return false;
				}

				DateTime holiday;
				// Each non-empty value must convert to a date; one that does not gives #VALUE!.
				if (!date.ToDateTimeHelper(date.Culture, out holiday, true, true))
				{
					errorValue = new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
					return false;
				}

				// The dictionary acts as a set: keys are whole dates, values are unused, and a
				// repeated holiday is stored once.
				holidays[holiday.Date] = null;
			}

			return true;
		}

		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			// Only holidays, the third argument, may be a range or array.
			return parameterIndex == 2;
		}

		public override string Name { get { return "workday"; } }
		public override int MinArgs { get { return 2; } }
		public override int MaxArgs { get { return 3; } }
	}

	#endregion // UltraCalcFunctionWorkDay
}
