/*
 * Defines the filters that decide, row by row, whether a data row of a filterable column stays
 * visible, together with the conversions used to load them from and save them to xlsx and xls
 * files. Callers go through Filter.MeetsCriteria(worksheet, row, column), which first lets filters
 * that depend on the whole column or on the clock (averages, top or bottom values, date ranges)
 * recompute cached data via OnBeforeFilterColumn, then calls each type's own per-row test.
 * Settings changes reach the owning IFilterable through OnModified, including changes to the value
 * and date-group lists of FixedValuesFilter. Static Create methods turn loaded elements and
 * records into filters, while Type2007, Type2003, ShouldSaveIn2003Formats and GetSaveValues supply
 * what gets written back. Clone copies a filter for a new owner, and HasSameData compares settings
 * without regard to owner.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Filtering
{
	#region Filter

	/// <summary>
	/// Base class for the filters that can be applied to a column of a worksheet filter region or
	/// of a table. A filter decides for each data row whether it stays visible.
	/// </summary>
	public abstract class Filter
	{
		/// <summary>
		/// The owning column; it stays null for a filter created during loading until SetOwner
		/// attaches it, and while null OnModified notifies nobody and GetColumnValues yields
		/// nothing.
		/// </summary>
		private IFilterable _owner;

		internal Filter(IFilterable owner)
		{
			_owner = owner;
		}

		/// <summary>The column filter or table column that owns the filter (null while loading).</summary>
		internal IFilterable Owner
		{
			get { return _owner; }
		}

		/// <summary>Filters created while loading have no owner until they are attached.</summary>
		internal void SetOwner(IFilterable owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// Builds a new filter for owner with the same settings; where a type keeps a cached
		/// average, threshold or date range, the clone carries it over.
		/// </summary>
		internal abstract Filter Clone(IFilterable owner);

		/// <summary>
		/// Compares settings only, never owners; every override in this document first returns true
		/// for the same instance and false when the other filter is not of its own kind.
		/// </summary>
		internal abstract bool HasSameData(Filter filter);

		/// <summary>
		/// The per-row test of each filter type; callers use the three-argument overload so that
		/// column-wide data is refreshed before the first row is tested.
		/// </summary>
		internal abstract bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex);

		/// <summary>
		/// Evaluates the filter for a row. Filters that depend on the whole column (averages, top
		/// or bottom values, relative dates) refresh their cached data when the first data row of
		/// the owner is evaluated, since the rows are always evaluated from the top.
		/// </summary>
		internal bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, short columnIndex)
		{
			int rowIndex = row.Index;

			// Only filters that report NeedsColumnData pay for the refresh check; the rest go
			// straight to the per-row test.
			if (this.NeedsColumnData)
			{
				// A change of worksheet or column forces a refresh; since the cached worksheet
				// starts null and the cached column at -1, the first call on a new filter always
				// refreshes.
				bool refresh = _columnDataWorksheet != worksheet || _columnDataColumn != columnIndex;
				if (refresh == false && _owner != null)
				{
					int top, bottom;
					_owner.GetDataAreaRowIndexes(out top, out bottom);
					// Rows are evaluated from the top, so reaching the first data row (or above
					// it) marks a new pass. Example: with a data area of rows 5 to 20, row 5
					// recomputes the average or threshold, and rows 6 to 20 reuse it.
					refresh = rowIndex <= top;
				}

				if (refresh)
				{
					// The worksheet and column are recorded before the callback so that later rows
					// of the same pass compare equal and skip the refresh.
					_columnDataWorksheet = worksheet;
					_columnDataColumn = columnIndex;
					this.OnBeforeFilterColumn(worksheet, columnIndex);
				}
			}

			return this.MeetsCriteria(worksheet, row, rowIndex, columnIndex);
		}

		/// <summary>
		/// Where the cached column data was last computed; consulted only when NeedsColumnData is
		/// true.
		/// </summary>
		private Worksheet _columnDataWorksheet;
		private short _columnDataColumn = -1;

		/// <summary>
		/// Overridden to return true by the date range, average and top or bottom filters, whose
		/// result depends on other rows or on the current date.
		/// </summary>
		internal virtual bool NeedsColumnData
		{
			get { return false; }
		}

		/// <summary>Called before the rows of a column are evaluated (see <see cref="NeedsColumnData"/>).</summary>
		internal virtual void OnBeforeFilterColumn(Worksheet worksheet, short columnIndex) { }

		/// <summary>
		/// Reports a settings change to the owner; filters without an owner (for example during
		/// loading or while a clone is being filled) report nothing.
		/// </summary>
		internal void OnModified()
		{
			if (_owner != null)
				_owner.OnFilterModified();
		}

		/// <summary>
		/// Whether the filter is written to xls files (all filters are), whether it needs an
		/// AUTOFILTER12 record (anything the AUTOFILTER record's two DOPERs can't hold) and the
		/// text values that the AUTOFILTER12 record lists.
		/// </summary>
		internal virtual bool ShouldSaveIn2003Formats(out bool needsAUTOFILTER12, out IList<string> allowedTextValues)
		{
			// The default asks for an AUTOFILTER12 record with no text list; overrides clear the
			// flag when the plain AUTOFILTER record can hold the criteria.
			needsAUTOFILTER12 = true;
			allowedTextValues = null;
			return true;
		}

		#region Helpers

		/// <summary>
		/// A missing row gives null, which IsBlank treats as blank and TryGetNumber treats as no
		/// number.
		/// </summary>
		internal static object GetCellValue(WorksheetRow row, short columnIndex)
		{
			if (row == null)
				return null;

			return row.GetCellValue(columnIndex);
		}

		/// <summary>
		/// Blank means null, an empty string or a formatted string with no text; any other value,
		/// including 0 and false, is not blank.
		/// </summary>
		internal static bool IsBlank(object value)
		{
			if (value == null)
				return true;

			string text = value as string;
			if (text != null)
				return text.Length == 0;

			FormattedString fs = value as FormattedString;
			if (fs != null)
				return string.IsNullOrEmpty(fs.UnformattedString);

			return false;
		}

		/// <summary>
		/// Text, booleans, errors and formatted strings never count as numbers, so a cell holding
		/// the text 5 fails numeric filters.
		/// </summary>
		internal static bool TryGetNumber(Workbook workbook, object value, out double number)
		{
			number = 0;
			if (value == null || value is string || value is bool || value is ErrorValue || value is FormattedString)
				return false;

			if (value is DateTime)
			{
				// Dates become serial numbers in the workbook's date system; a date the workbook
				// can't express makes the value non-numeric.
				double? d = ExcelCalcValue.DateTimeToExcelDate(workbook, (DateTime)value);
				if (d.HasValue == false)
					return false;
				number = d.Value;
				return true;
			}

			if (value is TimeSpan)
			{
				// Durations count as fractions of days: 36 hours gives 1.5.
				number = ((TimeSpan)value).TotalDays;
				return true;
			}

			if (value is IConvertible)
			{
				// Any other convertible value is converted with the invariant culture; a failed or
				// overflowing conversion counts as no number instead of throwing.
				try
				{
					number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
					return true;
				}
				catch (FormatException) { }
				catch (InvalidCastException) { }
				catch (OverflowException) { }
			}

			return false;
		}

		/// <summary>
		/// A DateTime is used as it is; anything TryGetNumber accepts is read as a serial date, so
		/// a plain number in the column also counts as a date.
		/// </summary>
		internal static bool TryGetDate(Workbook workbook, object value, out DateTime date)
		{
			date = DateTime.MinValue;
			if (value is DateTime)
			{
				date = (DateTime)value;
				return true;
			}

			double number;
			if (TryGetNumber(workbook, value, out number) == false)
				return false;

			DateTime? dt = ExcelCalcValue.ExcelDateToDateTime(workbook, number);
			// A serial number outside what the workbook can turn into a date makes the value no
			// date.
			if (dt.HasValue == false)
				return false;

			date = dt.Value;
			return true;
		}

		/// <summary>
		/// Lazily yields the values of the column over the owner's data-area rows; rows the
		/// worksheet doesn't hold are skipped, so they add no value to averages or thresholds.
		/// </summary>
		internal IEnumerable<object> GetColumnValues(Worksheet worksheet, short columnIndex)
		{
			if (_owner == null || worksheet == null)
				yield break;

			int top, bottom;
			_owner.GetDataAreaRowIndexes(out top, out bottom);
			foreach (WorksheetRow row in worksheet.Rows.GetItemsInRange(top, bottom))
			{
				if (row == null)
					continue;

				yield return row.GetCellValue(columnIndex);
			}
		}

		#endregion Helpers
	}

	#endregion Filter

	#region DynamicValuesFilter

	/// <summary>
	/// Base class for filters whose criteria are evaluated against the data when they are applied
	/// (averages and dates relative to the current date).
	/// </summary>
	public abstract class DynamicValuesFilter : Filter
	{
		internal DynamicValuesFilter(IFilterable owner) : base(owner) { }

		/// <summary>The dynamic filter type written to xlsx files.</summary>
		internal abstract ST_DynamicFilterType Type2007 { get; }

		/// <summary>The dynamic filter type (cft) written to the AUTOFILTER12 record of xls files.</summary>
		internal int Type2003
		{
			get { return ToCft(this.Type2007); }
		}

		/// <summary>
		/// Maps each xlsx dynamic type to its AUTOFILTER12 cft number; Q1 to Q4 and M1 to M12 get
		/// consecutive numbers, which the quarter and month conversions rely on, and any unlisted
		/// type, including _null, maps to 0.
		/// </summary>
		internal static int ToCft(ST_DynamicFilterType type)
		{
			switch (type)
			{
				case ST_DynamicFilterType.aboveAverage: return 1;
				case ST_DynamicFilterType.belowAverage: return 2;
				case ST_DynamicFilterType.tomorrow: return 8;
				case ST_DynamicFilterType.today: return 9;
				case ST_DynamicFilterType.yesterday: return 10;
				case ST_DynamicFilterType.nextWeek: return 11;
				case ST_DynamicFilterType.thisWeek: return 12;
				case ST_DynamicFilterType.lastWeek: return 13;
				case ST_DynamicFilterType.nextMonth: return 14;
				case ST_DynamicFilterType.thisMonth: return 15;
				case ST_DynamicFilterType.lastMonth: return 16;
				case ST_DynamicFilterType.nextQuarter: return 17;
				case ST_DynamicFilterType.thisQuarter: return 18;
				case ST_DynamicFilterType.lastQuarter: return 19;
				case ST_DynamicFilterType.nextYear: return 20;
				case ST_DynamicFilterType.thisYear: return 21;
				case ST_DynamicFilterType.lastYear: return 22;
				case ST_DynamicFilterType.yearToDate: return 23;
				case ST_DynamicFilterType.Q1: return 24;
				case ST_DynamicFilterType.Q2: return 25;
				case ST_DynamicFilterType.Q3: return 26;
				case ST_DynamicFilterType.Q4: return 27;
				case ST_DynamicFilterType.M1: return 28;
				case ST_DynamicFilterType.M2: return 29;
				case ST_DynamicFilterType.M3: return 30;
				case ST_DynamicFilterType.M4: return 31;
				case ST_DynamicFilterType.M5: return 32;
				case ST_DynamicFilterType.M6: return 33;
				case ST_DynamicFilterType.M7: return 34;
				case ST_DynamicFilterType.M8: return 35;
				case ST_DynamicFilterType.M9: return 36;
				case ST_DynamicFilterType.M10: return 37;
				case ST_DynamicFilterType.M11: return 38;
				case ST_DynamicFilterType.M12: return 39;
				default: return 0;
			}
		}

		/// <summary>Maps an AUTOFILTER12 cft value back to the dynamic filter type.</summary>
		internal static ST_DynamicFilterType FromCft(int cft)
		{
			// Linear search through the enum using ToCft; _null is skipped because it shares 0
			// with unlisted types, so cft 0 or an unknown cft returns _null.
			foreach (ST_DynamicFilterType type in Enum.GetValues(typeof(ST_DynamicFilterType)))
			{
				if (ToCft(type) == cft && type != ST_DynamicFilterType._null)
					return type;
			}
			return ST_DynamicFilterType._null;
		}

		/// <summary>
		/// Creates the filter of a loaded dynamicFilter element (or AUTOFILTER12 record) whose
		/// bounds are serial dates; the load manager's workbook converts them.
		/// </summary>
		internal static DynamicValuesFilter CreateDynamicValuesFilter(WorkbookLoadManager loadManager, IFilterable owner, ST_DynamicFilterType type, double? value, double? maxValue)
		{
			// The load manager's workbook supplies the date system for turning the stored serial
			// bounds into dates.
			Workbook workbook = loadManager == null ? null : loadManager.Workbook;

			DateTime? start = null;
			DateTime? end = null;
			// For average types, value is the saved average rather than a date, so only the date
			// types convert value and maxValue into start and end.
			if (type != ST_DynamicFilterType.aboveAverage && type != ST_DynamicFilterType.belowAverage)
			{
				if (value.HasValue)
					start = ExcelCalcValue.ExcelDateToDateTime(workbook, value.Value);
				if (maxValue.HasValue)
					end = ExcelCalcValue.ExcelDateToDateTime(workbook, maxValue.Value);
			}

			return CreateDynamicValuesFilter(owner, type, value, start, end);
		}

		/// <summary>Creates the filter of a loaded dynamicFilter element; returns null for an unknown type.</summary>
		internal static DynamicValuesFilter CreateDynamicValuesFilter(IFilterable owner, ST_DynamicFilterType type, double? value, DateTime? start, DateTime? end)
		{
			// Loaded bounds are used only when both are present; otherwise the range is computed
			// from the current date when first needed.
			bool hasRange = start.HasValue && end.HasValue;

			switch (type)
			{
				case ST_DynamicFilterType.aboveAverage:
				case ST_DynamicFilterType.belowAverage:
					{
						AverageFilterType averageType = type == ST_DynamicFilterType.aboveAverage ? AverageFilterType.AboveAverage : AverageFilterType.BelowAverage;
						// value holds the average saved with the file; without it the average
						// starts at 0 until the filter is next applied.
						if (value.HasValue)
							return new AverageFilter(owner, averageType, value.Value);
						return new AverageFilter(owner, averageType);
					}

				case ST_DynamicFilterType.yearToDate:
					return hasRange ? new YearToDateFilter(owner, start.Value, end.Value) : new YearToDateFilter(owner);

				case ST_DynamicFilterType.Q1:
				case ST_DynamicFilterType.Q2:
				case ST_DynamicFilterType.Q3:
				case ST_DynamicFilterType.Q4:
					// The cft distance gives the quarter number: Q3 gives 26 - 24 + 1 = 3.
					return new DatePeriodFilter(owner, DatePeriodFilterType.Quarter, ToCft(type) - ToCft(ST_DynamicFilterType.Q1) + 1);

				case ST_DynamicFilterType.M1:
				case ST_DynamicFilterType.M2:
				case ST_DynamicFilterType.M3:
				case ST_DynamicFilterType.M4:
				case ST_DynamicFilterType.M5:
				case ST_DynamicFilterType.M6:
				case ST_DynamicFilterType.M7:
				case ST_DynamicFilterType.M8:
				case ST_DynamicFilterType.M9:
				case ST_DynamicFilterType.M10:
				case ST_DynamicFilterType.M11:
				case ST_DynamicFilterType.M12:
					// Likewise for months: M12 gives 39 - 28 + 1 = 12.
					return new DatePeriodFilter(owner, DatePeriodFilterType.Month, ToCft(type) - ToCft(ST_DynamicFilterType.M1) + 1);
			}

			RelativeDateRangeOffset offset;
			RelativeDateRangeDuration duration;
			// The fifteen relative types (today, last week, next year and so on) map to an offset
			// and a duration; any other type, such as _null, returns null.
			if (RelativeDateRangeFilter.TryGetOffsetAndDuration(type, out offset, out duration) == false)
				return null;

			// With loaded bounds, Start and End report the saved range until the filter is applied
			// again and recomputes it.
			if (hasRange)
				return new RelativeDateRangeFilter(owner, offset, duration, start.Value, end.Value);

			return new RelativeDateRangeFilter(owner, offset, duration);
		}
	}

	#endregion DynamicValuesFilter

	#region DateRangeFilter

	/// <summary>
	/// Base class for filters that keep dates in a range [Start, End) computed from the current
	/// date when the filter is applied.
	/// </summary>
	public abstract class DateRangeFilter : DynamicValuesFilter
	{
		/// <summary>
		/// The cached range, end exclusive; _isInitialized stays false until bounds are loaded or
		/// first computed, so reading Start or End fills them lazily.
		/// </summary>
		private DateTime _start;
		private DateTime _end;
		private bool _isInitialized;

		internal DateRangeFilter(IFilterable owner) : base(owner) { }

		/// <summary>
		/// Used for loaded and cloned filters whose range is already known, so no recomputation
		/// happens on first read.
		/// </summary>
		internal DateRangeFilter(IFilterable owner, DateTime start, DateTime end) : base(owner)
		{
			_start = start;
			_end = end;
			_isInitialized = true;
		}

		/// <summary>The first date included by the filter.</summary>
		public DateTime Start
		{
			get
			{
				this.EnsureInitialized();
				return _start;
			}
		}

		/// <summary>The first date after the range (exclusive end).</summary>
		public DateTime End
		{
			get
			{
				this.EnsureInitialized();
				return _end;
			}
		}

		/// <summary>
		/// Lets Clone copy a range only when one has been loaded or computed.
		/// </summary>
		internal bool IsInitialized
		{
			get { return _isInitialized; }
		}

		private void EnsureInitialized()
		{
			if (_isInitialized == false)
				this.ReinitializeRange();
		}

		/// <summary>Recomputes the range from the current date.</summary>
		internal void ReinitializeRange()
		{
			DateTime start, end;
			// Both bounds are computed before either field is assigned, and only then is the range
			// marked as initialized.
			this.ReinitializeRangeHelper(out start, out end);
			_start = start;
			_end = end;
			_isInitialized = true;
		}

		/// <summary>
		/// Supplies the bounds of the range, start inclusive and end exclusive.
		/// </summary>
		internal abstract void ReinitializeRangeHelper(out DateTime start, out DateTime end);

		internal override bool HasSameData(Filter filter)
		{
			if (this == filter)
				return true;

			DateRangeFilter other = filter as DateRangeFilter;
			if (other == null || other.GetType() != this.GetType())
				return false;

			// Reading Start and End here may compute them, so two filters of the same kind whose
			// ranges were computed on different days can compare unequal.
			return this.Start == other.Start && this.End == other.End;
		}

		internal override bool NeedsColumnData
		{
			get { return true; }
		}

		internal override void OnBeforeFilterColumn(Worksheet worksheet, short columnIndex)
		{
			// Relative ranges move with the clock, so they are recomputed whenever the filter is
			// (re)applied.
			this.ReinitializeRange();
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			DateTime date;
			// Cells that are neither dates nor numbers are hidden.
			if (TryGetDate(worksheet == null ? null : worksheet.Workbook, GetCellValue(row, columnIndex), out date) == false)
				return false;

			// Start is inclusive and End exclusive: a month range keeps the last minute of the
			// month's last day but not midnight of the next month's first day.
			return this.Start <= date && date < this.End;
		}
	}

	#endregion DateRangeFilter

	#region RelativeDateRangeFilter

	/// <summary>
	/// Filters dates in a day, week, month, quarter or year relative to today (for example
	/// "last month" or "next week").
	/// </summary>
	public class RelativeDateRangeFilter : DateRangeFilter
	{
		private readonly RelativeDateRangeOffset _offset;
		private readonly RelativeDateRangeDuration _duration;

		/// <summary>
		/// Offset and duration are checked against their enums; the range itself is left to be
		/// computed on first use.
		/// </summary>
		internal RelativeDateRangeFilter(IFilterable owner, RelativeDateRangeOffset offset, RelativeDateRangeDuration duration) : base(owner)
		{
			Utilities.VerifyEnumValue(offset);
			Utilities.VerifyEnumValue(duration);
			_offset = offset;
			_duration = duration;
		}

		/// <summary>
		/// Takes the range as loaded or copied; the enum values are taken as given.
		/// </summary>
		internal RelativeDateRangeFilter(IFilterable owner, RelativeDateRangeOffset offset, RelativeDateRangeDuration duration, DateTime start, DateTime end)
			: base(owner, start, end)
		{
			_offset = offset;
			_duration = duration;
		}

		/// <summary>The length of the range.</summary>
		public RelativeDateRangeDuration Duration
		{
			get { return _duration; }
		}

		/// <summary>Whether the range is the previous, current or next one.</summary>
		public RelativeDateRangeOffset Offset
		{
			get { return _offset; }
		}

		internal override Filter Clone(IFilterable owner)
		{
			// An initialized filter hands its range to the clone, so both report the same Start
			// and End; otherwise the clone computes its own when first read.
			if (this.IsInitialized)
				return new RelativeDateRangeFilter(owner, _offset, _duration, this.Start, this.End);

			return new RelativeDateRangeFilter(owner, _offset, _duration);
		}

		internal override bool HasSameData(Filter filter)
		{
			if (this == filter)
				return true;

			RelativeDateRangeFilter other = filter as RelativeDateRangeFilter;
			if (other == null)
				return false;

			// Offset and duration must match as well as the range checked by the base class.
			return _offset == other._offset && _duration == other._duration && base.HasSameData(other);
		}

		internal override void ReinitializeRangeHelper(out DateTime start, out DateTime end)
		{
			// Local time truncated to midnight, so every range starts at 00:00.
			DateTime today = DateTime.Now.Date;
			// Previous is -1, Next is +1 and Current is 0; the offset shifts the range by whole
			// units of the duration.
			int offset = _offset == RelativeDateRangeOffset.Previous ? -1 : _offset == RelativeDateRangeOffset.Next ? 1 : 0;

			switch (_duration)
			{
				case RelativeDateRangeDuration.Day:
					// Day range: yesterday, today or tomorrow, each exactly one day long.
					start = today.AddDays(offset);
					end = start.AddDays(1);
					break;

				// DayOfWeek is 0 for Sunday, so on a Wednesday (3) start goes back three days;
				// Next then adds seven more.
				case RelativeDateRangeDuration.Week:
					// Excel's weeks start on Sunday.
					start = today.AddDays(-(int)today.DayOfWeek).AddDays(7 * offset);
					end = start.AddDays(7);
					break;

				case RelativeDateRangeDuration.Month:
					// Starts on the first of the month, so AddMonths never has to clip a day that
					// a shorter month lacks.
					start = new DateTime(today.Year, today.Month, 1).AddMonths(offset);
					end = start.AddMonths(1);
					break;

				case RelativeDateRangeDuration.Quarter:
					// (Month - 1) / 3 * 3 + 1 gives the quarter's first month: May (5) gives 4 / 3
					// = 1, so 1 * 3 + 1 = April (4); the range then spans three months.
					start = new DateTime(today.Year, ((today.Month - 1) / 3) * 3 + 1, 1).AddMonths(3 * offset);
					end = start.AddMonths(3);
					break;

				default:
					// Year, and any duration not listed above, uses calendar years starting on the
					// first of January.
					start = new DateTime(today.Year, 1, 1).AddYears(offset);
					end = start.AddYears(1);
					break;
			}
		}

		/// <summary>
		/// The reverse of TryGetOffsetAndDuration; Current (and any offset that is neither Previous
		/// nor Next) maps to the today/this type of the duration.
		/// </summary>
		internal override ST_DynamicFilterType Type2007
		{
			get
			{
				switch (_duration)
				{
					case RelativeDateRangeDuration.Day:
						return _offset == RelativeDateRangeOffset.Previous ? ST_DynamicFilterType.yesterday : _offset == RelativeDateRangeOffset.Next ? ST_DynamicFilterType.tomorrow : ST_DynamicFilterType.today;
					case RelativeDateRangeDuration.Week:
						return _offset == RelativeDateRangeOffset.Previous ? ST_DynamicFilterType.lastWeek : _offset == RelativeDateRangeOffset.Next ? ST_DynamicFilterType.nextWeek : ST_DynamicFilterType.thisWeek;
					case RelativeDateRangeDuration.Month:
						return _offset == RelativeDateRangeOffset.Previous ? ST_DynamicFilterType.lastMonth : _offset == RelativeDateRangeOffset.Next ? ST_DynamicFilterType.nextMonth : ST_DynamicFilterType.thisMonth;
					case RelativeDateRangeDuration.Quarter:
						return _offset == RelativeDateRangeOffset.Previous ? ST_DynamicFilterType.lastQuarter : _offset == RelativeDateRangeOffset.Next ? ST_DynamicFilterType.nextQuarter : ST_DynamicFilterType.thisQuarter;
					default:
						return _offset == RelativeDateRangeOffset.Previous ? ST_DynamicFilterType.lastYear : _offset == RelativeDateRangeOffset.Next ? ST_DynamicFilterType.nextYear : ST_DynamicFilterType.thisYear;
				}
			}
		}

		internal static bool TryGetOffsetAndDuration(ST_DynamicFilterType type, out RelativeDateRangeOffset offset, out RelativeDateRangeDuration duration)
		{
			// The out values default to Current and Day, and false is returned for every other
			// type (averages, year to date, quarters and months).
			offset = RelativeDateRangeOffset.Current;
			duration = RelativeDateRangeDuration.Day;
			switch (type)
			{
				case ST_DynamicFilterType.yesterday: offset = RelativeDateRangeOffset.Previous; duration = RelativeDateRangeDuration.Day; return true;
				case ST_DynamicFilterType.today: offset = RelativeDateRangeOffset.Current; duration = RelativeDateRangeDuration.Day; return true;
				case ST_DynamicFilterType.tomorrow: offset = RelativeDateRangeOffset.Next; duration = RelativeDateRangeDuration.Day; return true;
				case ST_DynamicFilterType.lastWeek: offset = RelativeDateRangeOffset.Previous; duration = RelativeDateRangeDuration.Week; return true;
				case ST_DynamicFilterType.thisWeek: offset = RelativeDateRangeOffset.Current; duration = RelativeDateRangeDuration.Week; return true;
				case ST_DynamicFilterType.nextWeek: offset = RelativeDateRangeOffset.Next; duration = RelativeDateRangeDuration.Week; return true;
				case ST_DynamicFilterType.lastMonth: offset = RelativeDateRangeOffset.Previous; duration = RelativeDateRangeDuration.Month; return true;
				case ST_DynamicFilterType.thisMonth: offset = RelativeDateRangeOffset.Current; duration = RelativeDateRangeDuration.Month; return true;
				case ST_DynamicFilterType.nextMonth: offset = RelativeDateRangeOffset.Next; duration = RelativeDateRangeDuration.Month; return true;
				case ST_DynamicFilterType.lastQuarter: offset = RelativeDateRangeOffset.Previous; duration = RelativeDateRangeDuration.Quarter; return true;
				case ST_DynamicFilterType.thisQuarter: offset = RelativeDateRangeOffset.Current; duration = RelativeDateRangeDuration.Quarter; return true;
				case ST_DynamicFilterType.nextQuarter: offset = RelativeDateRangeOffset.Next; duration = RelativeDateRangeDuration.Quarter; return true;
				case ST_DynamicFilterType.lastYear: offset = RelativeDateRangeOffset.Previous; duration = RelativeDateRangeDuration.Year; return true;
				case ST_DynamicFilterType.thisYear: offset = RelativeDateRangeOffset.Current; duration = RelativeDateRangeDuration.Year; return true;
				case ST_DynamicFilterType.nextYear: offset = RelativeDateRangeOffset.Next; duration = RelativeDateRangeDuration.Year; return true;
			}
			return false;
		}
	}

	#endregion RelativeDateRangeFilter

	#region DatePeriodFilter

	/// <summary>Filters dates in a given quarter or month of any year.</summary>
	public class DatePeriodFilter : DynamicValuesFilter
	{
		private readonly DatePeriodFilterType _type;
		private readonly int _value;

		internal DatePeriodFilter(IFilterable owner, DatePeriodFilterType type, int value) : base(owner)
		{
			Utilities.VerifyEnumValue(type);

			// Quarters must be 1 to 4; months, and any type other than Quarter, must be 1 to 12.
			// Values outside throw instead of being clamped.
			int max = type == DatePeriodFilterType.Quarter ? 4 : 12;
			if (value < 1 || max < value)
				throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_InvalidDatePeriodValue"));

			_type = type;
			_value = value;
		}

		/// <summary>Whether <see cref="Value"/> is a quarter (1-4) or a month (1-12).</summary>
		public DatePeriodFilterType Type
		{
			get { return _type; }
		}

		/// <summary>The 1-based quarter or month.</summary>
		public int Value
		{
			get { return _value; }
		}

		internal override Filter Clone(IFilterable owner)
		{
			// Holds no cached data, so a clone only needs the type and value.
			return new DatePeriodFilter(owner, _type, _value);
		}

		internal override bool HasSameData(Filter filter)
		{
			if (this == filter)
				return true;

			DatePeriodFilter other = filter as DatePeriodFilter;
			return other != null && other._type == _type && other._value == _value;
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			DateTime date;
			if (TryGetDate(worksheet == null ? null : worksheet.Workbook, GetCellValue(row, columnIndex), out date) == false)
				return false;

			// (Month - 1) / 3 + 1 gives the quarter: August (8) gives 7 / 3 + 1 = 3. The year is
			// ignored, so every year's dates in that period are kept.
			if (_type == DatePeriodFilterType.Quarter)
				return (date.Month - 1) / 3 + 1 == _value;

			return date.Month == _value;
		}

		internal override ST_DynamicFilterType Type2007
		{
			get
			{
				// Q1's cft plus value - 1, mapped back to the type: value 2 gives 24 + 1 = 25,
				// which is Q2.
				if (_type == DatePeriodFilterType.Quarter)
					return DynamicValuesFilter.FromCft(ToCft(ST_DynamicFilterType.Q1) + _value - 1);

				// Likewise for months: value 12 gives 28 + 11 = 39, which is M12.
				return DynamicValuesFilter.FromCft(ToCft(ST_DynamicFilterType.M1) + _value - 1);
			}
		}
	}

	#endregion DatePeriodFilter

	#region AverageFilter

	/// <summary>Filters the numbers above or below the average of the column.</summary>
	public class AverageFilter : DynamicValuesFilter
	{
		private readonly AverageFilterType _type;
		/// <summary>
		/// The cached column average; it is replaced each time a pass starts at the first data row.
		/// </summary>
		private double _average;

		internal AverageFilter(IFilterable owner, AverageFilterType type) : base(owner)
		{
			Utilities.VerifyEnumValue(type);
			_type = type;
		}

		/// <summary>
		/// Used for loaded and cloned filters, so Average reports the saved value before the filter
		/// is next applied.
		/// </summary>
		internal AverageFilter(IFilterable owner, AverageFilterType type, double average) : this(owner, type)
		{
			_average = average;
		}

		/// <summary>The average the values were compared with when the filter was last applied.</summary>
		public double Average
		{
			get { return _average; }
		}

		/// <summary>Whether values above or below the average are kept.</summary>
		public AverageFilterType Type
		{
			get { return _type; }
		}

		internal override Filter Clone(IFilterable owner)
		{
			return new AverageFilter(owner, _type, _average);
		}

		internal override bool HasSameData(Filter filter)
		{
			if (this == filter)
				return true;

			AverageFilter other = filter as AverageFilter;
			// Also compares the cached averages, so the same filter applied to different data can
			// compare unequal.
			return other != null && other._type == _type && other._average == _average;
		}

		internal override bool NeedsColumnData
		{
			get { return true; }
		}

		/// <summary>
		/// Only values that TryGetNumber accepts count toward the sum and the count, so 10, a text
		/// and 20 average to 15; a column without numbers gives 0.
		/// </summary>
		internal override void OnBeforeFilterColumn(Worksheet worksheet, short columnIndex)
		{
			double sum = 0;
			int count = 0;
			foreach (object value in this.GetColumnValues(worksheet, columnIndex))
			{
				double d;
				if (TryGetNumber(worksheet.Workbook, value, out d))
				{
					sum += d;
					count++;
				}
			}

			_average = count == 0 ? 0 : sum / count;
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			double d;
			// Cells that aren't numbers are hidden.
			if (TryGetNumber(worksheet == null ? null : worksheet.Workbook, GetCellValue(row, columnIndex), out d) == false)
				return false;

			// Both comparisons are strict, so values equal to the average are hidden by above
			// average and by below average alike.
			return _type == AverageFilterType.AboveAverage ? d > _average : d < _average;
		}

		internal override ST_DynamicFilterType Type2007
		{
			get { return _type == AverageFilterType.AboveAverage ? ST_DynamicFilterType.aboveAverage : ST_DynamicFilterType.belowAverage; }
		}
	}

	#endregion AverageFilter

	#region TopOrBottomFilter

	/// <summary>Filters the top or bottom N values (or N percent of the values) of the column.</summary>
	public class TopOrBottomFilter : Filter
	{
		private readonly TopOrBottomFilterType _type;
		private readonly int _value;
		/// <summary>
		/// The threshold: the saved value until the filter is first applied, then the computed one.
		/// </summary>
		private double _referenceValue;

		/// <summary>
		/// A new filter starts with a threshold of 0.
		/// </summary>
		internal TopOrBottomFilter(IFilterable owner, TopOrBottomFilterType type, int value) : this(owner, type, value, 0) { }

		internal TopOrBottomFilter(IFilterable owner, TopOrBottomFilterType type, int value, double referenceValue) : base(owner)
		{
			// Values outside the allowed range throw instead of being clamped.
			Utilities.VerifyEnumValue(type);

			// Excel allows 1-500 items or 1-100 percent.
			int max = (type == TopOrBottomFilterType.TopPercentage || type == TopOrBottomFilterType.BottomPercentage) ? 100 : 500;
			if (value < 1 || max < value)
				throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_TopOrBottomFilterValue"));

			_type = type;
			_value = value;
			_referenceValue = referenceValue;
		}

		/// <summary>The kind of filter.</summary>
		public TopOrBottomFilterType Type
		{
			get { return _type; }
		}

		/// <summary>The number of values, or the percentage of values, kept.</summary>
		public int Value
		{
			get { return _value; }
		}

		internal bool IsTop
		{
			get { return _type == TopOrBottomFilterType.TopValues || _type == TopOrBottomFilterType.TopPercentage; }
		}

		internal bool IsPercent
		{
			get { return _type == TopOrBottomFilterType.TopPercentage || _type == TopOrBottomFilterType.BottomPercentage; }
		}

		/// <summary>The threshold value found when the filter was last applied (the filterVal attribute).</summary>
		internal double ReferenceValue
		{
			get { return _referenceValue; }
		}

		internal override bool ShouldSaveIn2003Formats(out bool needsAUTOFILTER12, out IList<string> allowedTextValues)
		{
			// The AUTOFILTER record holds top 10 filters itself.
			needsAUTOFILTER12 = false;
			allowedTextValues = null;
			return true;
		}

		/// <summary>
		/// Combines the percent and top flags into one of the four types.
		/// </summary>
		internal static TopOrBottomFilterType GetFilterType(bool percent, bool top)
		{
			if (percent)
				return top ? TopOrBottomFilterType.TopPercentage : TopOrBottomFilterType.BottomPercentage;

			return top ? TopOrBottomFilterType.TopValues : TopOrBottomFilterType.BottomValues;
		}

		internal override Filter Clone(IFilterable owner)
		{
			// The clone gets the threshold value but starts without a computed threshold, so it
			// hides every row until a pass computes one.
			return new TopOrBottomFilter(owner, _type, _value, _referenceValue);
		}

		internal override bool HasSameData(Filter filter)
		{
			if (this == filter)
				return true;

			TopOrBottomFilter other = filter as TopOrBottomFilter;
			// The threshold isn't compared, so filters of the same type and count match even if
			// their last thresholds differ.
			return other != null && other._type == _type && other._value == _value;
		}

		internal override bool NeedsColumnData
		{
			get { return true; }
		}

		/// <summary>
		/// False on a new or cloned filter and after a pass that found no numbers; while false
		/// every row is hidden.
		/// </summary>
		private bool _hasThreshold;

		internal override void OnBeforeFilterColumn(Worksheet worksheet, short columnIndex)
		{
			List<double> values = new List<double>();
			foreach (object value in this.GetColumnValues(worksheet, columnIndex))
			{
				double d;
				if (TryGetNumber(worksheet.Workbook, value, out d))
					values.Add(d);
			}

			_hasThreshold = values.Count > 0;
			if (_hasThreshold == false)
				return;

			// Sorted ascending and reversed for top filters: with 7, 3, 9 and 5 and Top 2 the list
			// becomes 9, 7, 5, 3 and the threshold is the second entry, 7.
			values.Sort();
			if (this.IsTop)
				values.Reverse();

			// For percentages the count is floor(count * percent / 100): Top 30 percent of 4
			// values gives floor(1.2) = 1 item.
			int count = this.IsPercent ? (int)Math.Floor(values.Count * _value / 100.0) : _value;
			// The count is clamped to 1 through the number of values, so 10 percent of 5 values
			// (floor 0.5 = 0) still keeps one, and Top 500 of 20 values keeps all 20.
			count = Math.Max(1, Math.Min(count, values.Count));
			_referenceValue = values[count - 1];
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			double d;
			if (TryGetNumber(worksheet == null ? null : worksheet.Workbook, GetCellValue(row, columnIndex), out d) == false)
				return false;

			if (_hasThreshold == false)
				return false;

			// Ties with the threshold pass, so more rows than the count can stay visible: Top 1 of
			// 9, 9 and 3 keeps both 9s.
			return this.IsTop ? d >= _referenceValue : d <= _referenceValue;
		}
	}

	#endregion TopOrBottomFilter

	#region FillFilter

	/// <summary>Filters the cells whose fill matches a given fill.</summary>
	public class FillFilter : Filter, IColorFilter
	{
		private readonly CellFill _fill;

		internal FillFilter(IFilterable owner, CellFill fill) : base(owner)
		{
			if (fill == null)
				throw new ArgumentNullException("fill");

			_fill = fill;
		}

		/// <summary>Creates the filter from the fill of a loaded differential format (null if it has none).</summary>
		internal static FillFilter CreateFillFilter(IFilterable owner, WorksheetCellFormatData dxf)
		{
			// No dxf gives no filter, while a dxf without a fill gives a filter for cells with no
			// color.
			if (dxf == null)
				return null;

			CellFill fill = dxf.Fill;
			if (fill == null)
				fill = CellFill.NoColor;

			return new FillFilter(owner, fill);
		}

		/// <summary>The fill the cells must have.</summary>
		public CellFill Fill
		{
			get { return _fill; }
		}

		/// <summary>
		/// Marks the filter as matching cell fills rather than font colors.
		/// </summary>
		bool IColorFilter.IsCellColorFilter
		{
			get { return true; }
		}

		/// <summary>
		/// Dispatches to the visitor's fill method, so visitors handle fill and font color filters
		/// without type checks.
		/// </summary>
		TResult IColorFilter.Accept<TArg, TResult>(IColorFilterVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitFillFilter(this, argument);
		}

		internal override Filter Clone(IFilterable owner)
		{
			return new FillFilter(owner, _fill);
		}

		internal override bool HasSameData(Filter filter)
		{
			if (this == filter)
				return true;

			FillFilter other = filter as FillFilter;
			// Compares the stored fills with their own equality, while MeetsCriteria compares
			// resolved fills.
			return other != null && object.Equals(other._fill, _fill);
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			Workbook workbook = worksheet.Workbook;
			WorksheetCellFormatData format = worksheet.GetCellFormatElementReadOnly(row, columnIndex);
			// Cells without a format or without a fill count as having no color.
			CellFill cellFill = format == null ? null : format.FillResolved;
			if (cellFill == null)
				cellFill = CellFill.NoColor;

			// Both fills are resolved against the workbook before comparison, so the cell's fill
			// and the filter's fill are compared in the same resolved form.
			return object.Equals(cellFill.ToResolvedColorFill(workbook), _fill.ToResolvedColorFill(workbook));
		}
	}

	#endregion FillFilter

	#region FontColorFilter

	/// <summary>Filters the cells whose font color matches a given color.</summary>
	public class FontColorFilter : Filter, IColorFilter
	{
		private readonly WorkbookColorInfo _fontColorInfo;

		internal FontColorFilter(IFilterable owner, WorkbookColorInfo fontColorInfo) : base(owner)
		{
			if (fontColorInfo == null)
				throw new ArgumentNullException("fontColorInfo");

			_fontColorInfo = fontColorInfo;
		}

		/// <summary>
		/// Creates the filter from a loaded differential format. The files keep the font color as
		/// a solid fill of the dxf (see the save manager), so the color is read from there; a dxf
		/// with a font color is also accepted.
		/// </summary>
		internal static FontColorFilter CreateFontColorFilter(IFilterable owner, WorksheetCellFormatData dxf)
		{
			if (dxf == null)
				return null;

			WorkbookColorInfo colorInfo = null;
			// The color is taken from the background color of a pattern fill, as the saved files
			// store it there.
			CellFillPattern pattern = dxf.Fill as CellFillPattern;
			if (pattern != null)
				colorInfo = pattern.BackgroundColorInfo;

			// Only when there is no pattern fill, or its color is missing or automatic, does the
			// dxf's font color take over.
			if (colorInfo == null || colorInfo == WorkbookColorInfo.Automatic)
			{
				WorkbookColorInfo fontColor = dxf.FontColorInfoResolved;
				if (fontColor != null)
					colorInfo = fontColor;
			}

			// A dxf with neither color gives no filter.
			if (colorInfo == null)
				return null;

			return new FontColorFilter(owner, colorInfo);
		}

		/// <summary>The font color the cells must have.</summary>
		public WorkbookColorInfo FontColorInfo
		{
			get { return _fontColorInfo; }
		}

		bool IColorFilter.IsCellColorFilter
		{
			get { return false; }
		}

		TResult IColorFilter.Accept<TArg, TResult>(IColorFilterVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitFontColorFilter(this, argument);
		}

		internal override Filter Clone(IFilterable owner)
		{
			return new FontColorFilter(owner, _fontColorInfo);
		}

		internal override bool HasSameData(Filter filter)
		{
			if (this == filter)
				return true;

			FontColorFilter other = filter as FontColorFilter;
			// Compares the stored color infos with their own equality, while MeetsCriteria
			// compares resolved ARGB values.
			return other != null && object.Equals(other._fontColorInfo, _fontColorInfo);
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			Workbook workbook = worksheet.Workbook;
			WorksheetCellFormatData format = worksheet.GetCellFormatElementReadOnly(row, columnIndex);
			// Cells without a format, or without a font color, count as having the automatic
			// color.
			WorkbookColorInfo cellColor = format == null ? WorkbookColorInfo.Automatic : format.FontColorInfoResolved;
			if (cellColor == null)
				cellColor = WorkbookColorInfo.Automatic;

			// Both colors are resolved against the workbook and compared by ARGB value, so two
			// color infos that resolve to the same color match.
			Color a = cellColor.GetResolvedColorInternal(workbook, false, true);
			Color b = _fontColorInfo.GetResolvedColorInternal(workbook, false, true);
			return a.ToArgb() == b.ToArgb();
		}
	}

	#endregion FontColorFilter

	#region FixedDateGroup

	/// <summary>
	/// A year, month, day, hour, minute or second (with all coarser parts) that a
	/// <see cref="FixedValuesFilter"/> accepts.
	/// </summary>
	public class FixedDateGroup
	{
		private readonly FixedDateGroupType _type;
		private readonly DateTime _value;

		/// <summary>Creates a date group; the parts of <paramref name="value"/> finer than <paramref name="type"/> are ignored.</summary>
		public FixedDateGroup(FixedDateGroupType type, DateTime value)
		{
			Utilities.VerifyEnumValue(type);
			_type = type;
			// Truncation makes Value the start of the group: a Month group built from the 17th at
			// 14:30 starts on the 1st at 00:00.
			_value = Truncate(type, value);
		}

		/// <summary>The precision of the group.</summary>
		public FixedDateGroupType Type
		{
			get { return _type; }
		}

		/// <summary>The start of the group.</summary>
		public DateTime Value
		{
			get { return _value; }
		}

		/// <summary>
		/// The xlsx grouping for the type; any type not listed maps to second.
		/// </summary>
		internal ST_DateTimeGrouping DateTimeGrouping
		{
			get
			{
				switch (_type)
				{
					case FixedDateGroupType.Year: return ST_DateTimeGrouping.year;
					case FixedDateGroupType.Month: return ST_DateTimeGrouping.month;
					case FixedDateGroupType.Day: return ST_DateTimeGrouping.day;
					case FixedDateGroupType.Hour: return ST_DateTimeGrouping.hour;
					case FixedDateGroupType.Minute: return ST_DateTimeGrouping.minute;
					default: return ST_DateTimeGrouping.second;
				}
			}
		}

		/// <summary>The end of the group (exclusive).</summary>
		internal DateTime End
		{
			get
			{
				// The start plus one unit of the group's precision: a Day group ends at the next
				// midnight.
				switch (_type)
				{
					case FixedDateGroupType.Year: return _value.AddYears(1);
					case FixedDateGroupType.Month: return _value.AddMonths(1);
					case FixedDateGroupType.Day: return _value.AddDays(1);
					case FixedDateGroupType.Hour: return _value.AddHours(1);
					case FixedDateGroupType.Minute: return _value.AddMinutes(1);
					default: return _value.AddSeconds(1);
				}
			}
		}

		internal bool Includes(DateTime date)
		{
			// Start inclusive and End exclusive, so a date at exactly End belongs to the next
			// group.
			return _value <= date && date < this.End;
		}

		private static DateTime Truncate(FixedDateGroupType type, DateTime value)
		{
			switch (type)
			{
				case FixedDateGroupType.Year: return new DateTime(value.Year, 1, 1);
				case FixedDateGroupType.Month: return new DateTime(value.Year, value.Month, 1);
				case FixedDateGroupType.Day: return value.Date;
				case FixedDateGroupType.Hour: return new DateTime(value.Year, value.Month, value.Day, value.Hour, 0, 0);
				case FixedDateGroupType.Minute: return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0);
				// Second, and any type not listed, keeps everything down to whole seconds and
				// drops the milliseconds.
				default: return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second);
			}
		}

		/// <summary>Creates the group of a loaded dateGroupItem element; null when the parts don't form a valid date.</summary>
		internal static FixedDateGroup CreateFixedDateGroup(ST_DateTimeGrouping grouping, ushort year, ushort? month, ushort? day, ushort? hour, ushort? minute, ushort? second)
		{
			FixedDateGroupType type;
			switch (grouping)
			{
				case ST_DateTimeGrouping.year: type = FixedDateGroupType.Year; break;
				case ST_DateTimeGrouping.month: type = FixedDateGroupType.Month; break;
				case ST_DateTimeGrouping.day: type = FixedDateGroupType.Day; break;
				case ST_DateTimeGrouping.hour: type = FixedDateGroupType.Hour; break;
				case ST_DateTimeGrouping.minute: type = FixedDateGroupType.Minute; break;
				default: type = FixedDateGroupType.Second; break;
			}

			try
			{
				// Month is forced to 1 for Year groups and day to 1 for Year and Month groups;
				// other missing parts default to 1 for month and day and 0 for time, and the
				// constructor then truncates the finer parts.
				DateTime value = new DateTime(year,
					type == FixedDateGroupType.Year ? 1 : month.GetValueOrDefault(1),
					type == FixedDateGroupType.Year || type == FixedDateGroupType.Month ? 1 : day.GetValueOrDefault(1),
					hour.GetValueOrDefault(0),
					minute.GetValueOrDefault(0),
					second.GetValueOrDefault(0));

				return new FixedDateGroup(type, value);
			}
			catch (ArgumentOutOfRangeException)
			{
				// Impossible parts such as month 13 or day 31 in a 30-day month make the DateTime
				// constructor throw, and the group is dropped as null.
				return null;
			}
		}

		/// <summary>
		/// Groups are equal when type and start match; FixedValuesFilter.HasSameData compares its
		/// groups with this.
		/// </summary>
		public override bool Equals(object obj)
		{
			FixedDateGroup other = obj as FixedDateGroup;
			return other != null && other._type == _type && other._value == _value;
		}

		public override int GetHashCode()
		{
			return _type.GetHashCode() ^ _value.GetHashCode();
		}
	}

	#endregion FixedDateGroup

	#region FixedValuesFilter

	/// <summary>Filters the cells whose text is one of a list of values or whose date is in one of a list of date groups.</summary>
	public class FixedValuesFilter : Filter
	{
		/// <summary>
		/// Both lists notify the filter on each change, and the filter passes the notification to
		/// its owner.
		/// </summary>
		private readonly FilterItemCollection<string> _displayValues;
		private readonly FilterItemCollection<FixedDateGroup> _dateGroups;
		private CalendarType _calendarType = CalendarType.Gregorian;
		private bool _includeBlanks;

		internal FixedValuesFilter(IFilterable owner) : base(owner)
		{
			_displayValues = new FilterItemCollection<string>(this);
			_dateGroups = new FilterItemCollection<FixedDateGroup>(this);
		}

		/// <summary>The calendar the date groups are meant in.</summary>
		public CalendarType CalendarType
		{
			get { return _calendarType; }
			set
			{
				// An unchanged value returns before validation and raises no change notification.
				if (_calendarType == value)
					return;

				Utilities.VerifyEnumValue(value);
				_calendarType = value;
				this.OnModified();
			}
		}

		/// <summary>The date groups whose dates are kept.</summary>
		public IList<FixedDateGroup> DateGroups
		{
			get { return _dateGroups; }
		}

		/// <summary>The cell texts that are kept (compared without case).</summary>
		public IList<string> DisplayValues
		{
			get { return _displayValues; }
		}

		/// <summary>Whether blank cells are kept.</summary>
		public bool IncludeBlanks
		{
			get { return _includeBlanks; }
			set
			{
				// An unchanged value raises no change notification.
				if (_includeBlanks == value)
					return;

				_includeBlanks = value;
				this.OnModified();
			}
		}

		internal bool IsEmpty
		{
			// True when nothing is kept, in which case MeetsCriteria hides every row.
			get { return _includeBlanks == false && _displayValues.Count == 0 && _dateGroups.Count == 0; }
		}

		internal override bool ShouldSaveIn2003Formats(out bool needsAUTOFILTER12, out IList<string> allowedTextValues)
		{
			// Up to two values (blanks count as one) fit the two DOPERs of the AUTOFILTER record
			// as "equals" conditions; more values and date groups need AUTOFILTER12.
			int count = _displayValues.Count + (_includeBlanks ? 1 : 0);
			// For example the values A and B fit, while A and B plus blanks (three conditions)
			// need AUTOFILTER12, as does any date group.
			if (_dateGroups.Count == 0 && count <= 2)
			{
				needsAUTOFILTER12 = false;
				allowedTextValues = null;
				return true;
			}

			needsAUTOFILTER12 = true;
			// The list holds only the display values; blanks and date groups aren't in it.
			allowedTextValues = new List<string>(_displayValues);
			return true;
		}

		internal override Filter Clone(IFilterable owner)
		{
			// Fields are set and items added silently, so filling the clone raises no
			// notification.
			FixedValuesFilter clone = new FixedValuesFilter(owner);
			clone._calendarType = _calendarType;
			clone._includeBlanks = _includeBlanks;
			foreach (string value in _displayValues)
				clone._displayValues.AddSilently(value);
			foreach (FixedDateGroup group in _dateGroups)
				clone._dateGroups.AddSilently(group);
			return clone;
		}

		internal override bool HasSameData(Filter filter)
		{
			if (this == filter)
				return true;

			FixedValuesFilter other = filter as FixedValuesFilter;
			if (other == null ||
				other._calendarType != _calendarType ||
				other._includeBlanks != _includeBlanks ||
				other._displayValues.Count != _displayValues.Count ||
				other._dateGroups.Count != _dateGroups.Count)
				return false;

			// Lists are compared in order, so the same values in a different order differ; text
			// ignores case under the current culture.
			for (int i = 0; i < _displayValues.Count; i++)
			{
				if (string.Equals(_displayValues[i], other._displayValues[i], StringComparison.CurrentCultureIgnoreCase) == false)
					return false;
			}

			for (int i = 0; i < _dateGroups.Count; i++)
			{
				if (object.Equals(_dateGroups[i], other._dateGroups[i]) == false)
					return false;
			}

			return true;
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			object value = GetCellValue(row, columnIndex);
			// Blank cells are decided by IncludeBlanks alone, before dates or text are checked.
			if (IsBlank(value))
				return _includeBlanks;

			// Text cells are never read as dates; numbers and DateTimes are tested against each
			// group, and a miss falls through to the text test.
			if (_dateGroups.Count > 0 && (value is string) == false)
			{
				DateTime date;
				if (TryGetDate(worksheet.Workbook, value, out date))
				{
					foreach (FixedDateGroup group in _dateGroups)
					{
						if (group.Includes(date))
							return true;
					}
				}
			}

			if (_displayValues.Count > 0)
			{
				// The cell's displayed text, formatted without regard to column width, is compared
				// with each value ignoring case, so a number matches the text it is shown as.
				string text = row.GetCellTextInternal(columnIndex, TextFormatMode.IgnoreCellWidth);
				foreach (string displayValue in _displayValues)
				{
					if (string.Equals(text, displayValue, StringComparison.CurrentCultureIgnoreCase))
						return true;
				}
			}

			return false;
		}

		/// <summary>A list that reports its changes to the filter.</summary>
		private sealed class FilterItemCollection<T> : Collection<T>
		{
			private readonly FixedValuesFilter _filter;

			internal FilterItemCollection(FixedValuesFilter filter)
			{
				_filter = filter;
			}

			/// <summary>
			/// Calls the base insert directly, bypassing the null check and the notification;
			/// within FixedValuesFilter only Clone uses it.
			/// </summary>
			internal void AddSilently(T item)
			{
				base.InsertItem(this.Count, item);
			}

			/// <summary>
			/// Null items throw; every insert, replacement, removal or clear notifies the filter
			/// after the list has changed.
			/// </summary>
			protected override void InsertItem(int index, T item)
			{
				if (item == null)
					throw new ArgumentNullException("item");

				base.InsertItem(index, item);
				_filter.OnModified();
			}

			protected override void SetItem(int index, T item)
			{
				if (item == null)
					throw new ArgumentNullException("item");

				base.SetItem(index, item);
				_filter.OnModified();
			}

			protected override void RemoveItem(int index)
			{
				base.RemoveItem(index);
				_filter.OnModified();
			}

			protected override void ClearItems()
			{
				base.ClearItems();
				_filter.OnModified();
			}
		}
	}

	#endregion FixedValuesFilter

	#region CustomFilter

	/// <summary>Filters with one or two conditions joined by And or Or.</summary>
	public class CustomFilter : Filter
	{
		private readonly CustomFilterCondition _condition1;
		private readonly CustomFilterCondition _condition2;
		private readonly ConditionalOperator _conditionalOperator;

		internal CustomFilter(IFilterable owner, CustomFilterCondition condition1, CustomFilterCondition condition2, ConditionalOperator conditionalOperator) : base(owner)
		{
			// A single condition may arrive in either slot; it is kept as the first one.
			if (condition1 == null)
			{
				condition1 = condition2;
				condition2 = null;
			}

			// Throws only when both conditions are null.
			if (condition1 == null)
				throw new ArgumentNullException("condition1");

			Utilities.VerifyEnumValue(conditionalOperator);

			_condition1 = condition1;
			_condition2 = condition2;
			_conditionalOperator = conditionalOperator;
		}

		/// <summary>The first condition.</summary>
		public CustomFilterCondition Condition1
		{
			get { return _condition1; }
		}

		/// <summary>The second condition, or null.</summary>
		public CustomFilterCondition Condition2
		{
			get { return _condition2; }
		}

		/// <summary>How the two conditions are joined.</summary>
		public ConditionalOperator ConditionalOperator
		{
			get { return _conditionalOperator; }
		}

		internal override bool ShouldSaveIn2003Formats(out bool needsAUTOFILTER12, out IList<string> allowedTextValues)
		{
			// Two conditions fit the AUTOFILTER record unless a text is longer than its 255
			// characters.
			needsAUTOFILTER12 = IsLongText(_condition1) || IsLongText(_condition2);
			allowedTextValues = null;
			return true;
		}

		private static bool IsLongText(CustomFilterCondition condition)
		{
			// Only text values are measured; numbers and dates never need AUTOFILTER12 here.
			string text = condition == null ? null : condition.Value as string;
			return text != null && text.Length > 255;
		}

		internal override Filter Clone(IFilterable owner)
		{
			// The conditions are passed on to the clone as they are; a condition's operator and
			// value can't be changed after construction.
			return new CustomFilter(owner, _condition1, _condition2, _conditionalOperator);
		}

		internal override bool HasSameData(Filter filter)
		{
			if (this == filter)
				return true;

			CustomFilter other = filter as CustomFilter;
			// Conditions compare by operator and value; a missing second condition matches only
			// another missing one.
			return other != null &&
				other._conditionalOperator == _conditionalOperator &&
				object.Equals(other._condition1, _condition1) &&
				object.Equals(other._condition2, _condition2);
		}

		internal override bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, int rowIndex, short columnIndex)
		{
			// And and Or short-circuit, so the second condition is evaluated only when it can
			// change the result.
			bool result1 = _condition1.MeetsCriteria(worksheet, row, columnIndex);
			if (_condition2 == null)
				return result1;

			if (_conditionalOperator == ConditionalOperator.And)
				return result1 && _condition2.MeetsCriteria(worksheet, row, columnIndex);

			return result1 || _condition2.MeetsCriteria(worksheet, row, columnIndex);
		}
	}

	#endregion CustomFilter

	#region CustomFilterCondition

	/// <summary>A comparison of the cell value with a value, used by <see cref="CustomFilter"/>.</summary>
	public class CustomFilterCondition
	{
		private readonly ExcelComparisonOperator _comparisonOperator;
		private readonly object _value;

		/// <summary>Creates a condition that compares the cells with a text (which may contain * and ? wildcards for Equals and NotEqual).</summary>
		public CustomFilterCondition(ExcelComparisonOperator comparisonOperator, string value)
			: this(comparisonOperator, (object)value) { }

		/// <summary>Creates a condition that compares the cells with a number.</summary>
		public CustomFilterCondition(ExcelComparisonOperator comparisonOperator, double value)
			: this(comparisonOperator, (object)value) { }

		/// <summary>Creates a condition that compares the cells with a date.</summary>
		public CustomFilterCondition(ExcelComparisonOperator comparisonOperator, DateTime value)
			: this(comparisonOperator, (object)value) { }

		/// <summary>
		/// Every public constructor funnels here, so the operator check and the null check apply to
		/// all of them.
		/// </summary>
		internal CustomFilterCondition(ExcelComparisonOperator comparisonOperator, object value)
		{
			Utilities.VerifyEnumValue(comparisonOperator);

			if (value == null)
				throw new ArgumentNullException("value");

			// For the text operators a number or date is stored as text formatted in the current
			// culture, for example Contains with 12.5.
			switch (comparisonOperator)
			{
				case ExcelComparisonOperator.BeginsWith:
				case ExcelComparisonOperator.DoesNotBeginWith:
				case ExcelComparisonOperator.EndsWith:
				case ExcelComparisonOperator.DoesNotEndWith:
				case ExcelComparisonOperator.Contains:
				case ExcelComparisonOperator.DoesNotContain:
					// The text operators always compare text.
					if ((value is string) == false)
						value = Convert.ToString(value, CultureInfo.CurrentCulture);
					break;
			}

			_comparisonOperator = comparisonOperator;
			_value = value;
		}

		/// <summary>The comparison.</summary>
		public ExcelComparisonOperator ComparisonOperator
		{
			get { return _comparisonOperator; }
		}

		/// <summary>The value compared with (a string, double or DateTime).</summary>
		public object Value
		{
			get { return _value; }
		}

		/// <summary>
		/// Creates the condition of a loaded customFilter element. Text values of equal and
		/// notEqual with a leading and/or trailing * (and no other wildcard) become the begins
		/// with, ends with and contains operators. Returns null for an unknown operator.
		/// </summary>
		internal static CustomFilterCondition CreateCustomFilterCondition(ST_FilterOperator filterOperator, object value)
		{
			// A missing value is read as empty text, so an equal element without a value becomes
			// Equals with empty text.
			if (value == null)
				value = string.Empty;

			// Ordering comparisons keep the loaded value as it is; unknown operators give null.
			switch (filterOperator)
			{
				case ST_FilterOperator.lessThan: return new CustomFilterCondition(ExcelComparisonOperator.LessThan, value);
				case ST_FilterOperator.lessThanOrEqual: return new CustomFilterCondition(ExcelComparisonOperator.LessThanOrEqual, value);
				case ST_FilterOperator.greaterThan: return new CustomFilterCondition(ExcelComparisonOperator.GreaterThan, value);
				case ST_FilterOperator.greaterThanOrEqual: return new CustomFilterCondition(ExcelComparisonOperator.GreaterThanOrEqual, value);
				case ST_FilterOperator.equal:
				case ST_FilterOperator.notEqual:
					break;
				default:
					return null;
			}

			bool isEqual = filterOperator == ST_FilterOperator.equal;
			string text = value as string;
			// Only text of two or more characters is rewritten, so a lone * stays an Equals
			// wildcard that matches anything.
			if (text != null && text.Length >= 2)
			{
				// A trailing * escaped by ~ is literal and stays in the inner part; *abc* gives
				// leading and trailing stars and the inner text abc.
				bool leading = text[0] == '*';
				bool trailing = text[text.Length - 1] == '*' && (text.Length < 2 || text[text.Length - 2] != '~');
				string inner = text.Substring(leading ? 1 : 0, text.Length - (leading ? 1 : 0) - (trailing ? 1 : 0));

				// Rewritten only when the inner part is non-empty and has no unescaped * or ?;
				// texts such as ** or *a?c stay Equals or NotEqual with wildcards.
				if ((leading || trailing) && inner.Length > 0 && HasUnescapedWildcard(inner) == false)
				{
					// Escapes are removed so the stored text is literal: *a~*b becomes EndsWith
					// with a*b.
					string literal = Unescape(inner);
					ExcelComparisonOperator op;
					if (leading && trailing)
						op = isEqual ? ExcelComparisonOperator.Contains : ExcelComparisonOperator.DoesNotContain;
					else if (trailing)
						op = isEqual ? ExcelComparisonOperator.BeginsWith : ExcelComparisonOperator.DoesNotBeginWith;
					else
						op = isEqual ? ExcelComparisonOperator.EndsWith : ExcelComparisonOperator.DoesNotEndWith;

					// Any other text, number or date stays an Equals or NotEqual condition with
					// its value unchanged.
					return new CustomFilterCondition(op, literal);
				}
			}

			return new CustomFilterCondition(isEqual ? ExcelComparisonOperator.Equals : ExcelComparisonOperator.NotEqual, value);
		}

		/// <summary>
		/// A ~ escapes the next character, which is then skipped: a~? has no wildcard, a? has one.
		/// </summary>
		private static bool HasUnescapedWildcard(string text)
		{
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '~')
				{
					i++;
					continue;
				}

				if (c == '*' || c == '?')
					return true;
			}
			return false;
		}

		/// <summary>
		/// Only ~*, ~? and ~~ are unescaped; a ~ before any other character or at the end of the
		/// text is kept.
		/// </summary>
		private static string Unescape(string text)
		{
			if (text.IndexOf('~') < 0)
				return text;

			StringBuilder sb = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '~' && i + 1 < text.Length && (text[i + 1] == '*' || text[i + 1] == '?' || text[i + 1] == '~'))
				{
					sb.Append(text[i + 1]);
					i++;
					continue;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// The inverse of Unescape: every *, ? and ~ gets a ~ in front, so a*b becomes a~*b.
		/// </summary>
		private static string Escape(string text)
		{
			StringBuilder sb = new StringBuilder(text.Length);
			foreach (char c in text)
			{
				if (c == '*' || c == '?' || c == '~')
					sb.Append('~');
				sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Gets the operator and value written to a customFilter element (or AUTOFILTER doper):
		/// the text operators become equal/notEqual with * wildcards, dates become serial numbers
		/// and numbers are formatted invariantly.
		/// </summary>
		internal void GetSaveValues(WorkbookSerializationManager manager, out ST_FilterOperator filterOperator, out object value)
		{
			Workbook workbook = manager == null ? null : manager.Workbook;

			object saveValue = _value;
			if (_value is DateTime)
			{
				// Dates become serial numbers in the workbook's date system; a date it can't
				// express falls back to DateTime.ToString().
				double? d = ExcelCalcValue.DateTimeToExcelDate(workbook, (DateTime)_value);
				saveValue = d.HasValue ? (object)d.Value : _value.ToString();
			}

			// The round-trip format with the invariant culture writes 0.1 as 0.1 with a dot,
			// whatever the current culture.
			if (saveValue is double)
				saveValue = ((double)saveValue).ToString("R", CultureInfo.InvariantCulture);

			string text = saveValue as string ?? Convert.ToString(saveValue, CultureInfo.InvariantCulture);

			switch (_comparisonOperator)
			{
				case ExcelComparisonOperator.Equals: filterOperator = ST_FilterOperator.equal; value = text; return;
				case ExcelComparisonOperator.NotEqual: filterOperator = ST_FilterOperator.notEqual; value = text; return;
				case ExcelComparisonOperator.GreaterThan: filterOperator = ST_FilterOperator.greaterThan; value = text; return;
				case ExcelComparisonOperator.GreaterThanOrEqual: filterOperator = ST_FilterOperator.greaterThanOrEqual; value = text; return;
				case ExcelComparisonOperator.LessThan: filterOperator = ST_FilterOperator.lessThan; value = text; return;
				case ExcelComparisonOperator.LessThanOrEqual: filterOperator = ST_FilterOperator.lessThanOrEqual; value = text; return;
				// The text operators are written as equal or notEqual with escaped text and *
				// wildcards, the reverse of CreateCustomFilterCondition: BeginsWith a*b is written
				// as a~*b*.
				case ExcelComparisonOperator.BeginsWith: filterOperator = ST_FilterOperator.equal; value = Escape(text) + "*"; return;
				case ExcelComparisonOperator.DoesNotBeginWith: filterOperator = ST_FilterOperator.notEqual; value = Escape(text) + "*"; return;
				case ExcelComparisonOperator.EndsWith: filterOperator = ST_FilterOperator.equal; value = "*" + Escape(text); return;
				case ExcelComparisonOperator.DoesNotEndWith: filterOperator = ST_FilterOperator.notEqual; value = "*" + Escape(text); return;
				case ExcelComparisonOperator.Contains: filterOperator = ST_FilterOperator.equal; value = "*" + Escape(text) + "*"; return;
				// The default branch is DoesNotContain, written as notEqual with stars on both
				// sides.
				default: filterOperator = ST_FilterOperator.notEqual; value = "*" + Escape(text) + "*"; return;
			}
		}

		internal bool MeetsCriteria(Worksheet worksheet, WorksheetRow row, short columnIndex)
		{
			Workbook workbook = worksheet == null ? null : worksheet.Workbook;
			object cellValue = Filter.GetCellValue(row, columnIndex);

			switch (_comparisonOperator)
			{
				case ExcelComparisonOperator.BeginsWith:
				case ExcelComparisonOperator.DoesNotBeginWith:
				case ExcelComparisonOperator.EndsWith:
				case ExcelComparisonOperator.DoesNotEndWith:
				case ExcelComparisonOperator.Contains:
				case ExcelComparisonOperator.DoesNotContain:
					{
						// The text operators test the displayed text, with blank cells as empty
						// text, ignoring case under the current culture's rules.
						string cellText = Filter.IsBlank(cellValue) ? string.Empty : row.GetCellTextInternal(columnIndex, TextFormatMode.IgnoreCellWidth);
						string text = (string)_value;
						CompareInfo compare = CultureInfo.CurrentCulture.CompareInfo;
						switch (_comparisonOperator)
						{
							case ExcelComparisonOperator.BeginsWith: return compare.IsPrefix(cellText, text, CompareOptions.IgnoreCase);
							case ExcelComparisonOperator.DoesNotBeginWith: return compare.IsPrefix(cellText, text, CompareOptions.IgnoreCase) == false;
							case ExcelComparisonOperator.EndsWith: return compare.IsSuffix(cellText, text, CompareOptions.IgnoreCase);
							case ExcelComparisonOperator.DoesNotEndWith: return compare.IsSuffix(cellText, text, CompareOptions.IgnoreCase) == false;
							case ExcelComparisonOperator.Contains: return compare.IndexOf(cellText, text, CompareOptions.IgnoreCase) >= 0;
							// The default branch is DoesNotContain.
							default: return compare.IndexOf(cellText, text, CompareOptions.IgnoreCase) < 0;
						}
					}
			}

			// Numeric comparison when both sides are numbers (dates count as numbers).
			double conditionNumber;
			bool conditionIsNumber = Filter.TryGetNumber(workbook, _value, out conditionNumber);
			// Text conditions are parsed in the current culture, so a condition of 10 compares
			// numerically with numeric cells: a cell holding 9 fails GreaterThan 10.
			if (conditionIsNumber == false && _value is string)
				conditionIsNumber = double.TryParse((string)_value, NumberStyles.Float, CultureInfo.CurrentCulture, out conditionNumber);

			double cellNumber;
			// Cell text is never parsed, so a cell holding the text 5 counts as text here.
			bool cellIsNumber = Filter.TryGetNumber(workbook, cellValue, out cellNumber);

			int? comparison = null;
			if (conditionIsNumber && cellIsNumber)
			{
				comparison = cellNumber.CompareTo(conditionNumber);
			}
			else if (conditionIsNumber == false && cellIsNumber == false)
			{
				// Neither side is a number, so the displayed cell text is compared with the
				// condition text.
				string cellText = Filter.IsBlank(cellValue) ? string.Empty : row.GetCellTextInternal(columnIndex, TextFormatMode.IgnoreCellWidth);
				string text = Convert.ToString(_value, CultureInfo.CurrentCulture);

				if (_comparisonOperator == ExcelComparisonOperator.Equals || _comparisonOperator == ExcelComparisonOperator.NotEqual)
				{
					bool hasWildcards;
					// For Equals and NotEqual, * and ? in the condition text are matched through
					// the wildcard regex; without wildcards the texts are compared ignoring case,
					// and blank cells take part as empty text.
					Regex regex = Utilities.CreateWildcardRegex(text, out hasWildcards);
					bool equal = hasWildcards && regex != null
						? regex.IsMatch(cellText)
						: string.Equals(cellText, text, StringComparison.CurrentCultureIgnoreCase);
					return _comparisonOperator == ExcelComparisonOperator.Equals ? equal : !equal;
				}

				// Blank cells fail every ordering comparison.
				if (Filter.IsBlank(cellValue))
					return false;

				comparison = string.Compare(cellText, text, StringComparison.CurrentCultureIgnoreCase);
			}

			if (comparison.HasValue == false)
			{
				// A number compared with a text (or the reverse) is only ever "not equal".
				return _comparisonOperator == ExcelComparisonOperator.NotEqual;
			}

			// The sign of the comparison picks the result; the default branch is LessThanOrEqual.
			int c = comparison.Value;
			switch (_comparisonOperator)
			{
				case ExcelComparisonOperator.Equals: return c == 0;
				case ExcelComparisonOperator.NotEqual: return c != 0;
				case ExcelComparisonOperator.GreaterThan: return c > 0;
				case ExcelComparisonOperator.GreaterThanOrEqual: return c >= 0;
				case ExcelComparisonOperator.LessThan: return c < 0;
				default: return c <= 0;
			}
		}

		/// <summary>
		/// Equal when operator and value match; the double 5 and the text 5 differ.
		/// CustomFilter.HasSameData compares its conditions with this.
		/// </summary>
		public override bool Equals(object obj)
		{
			CustomFilterCondition other = obj as CustomFilterCondition;
			return other != null && other._comparisonOperator == _comparisonOperator && object.Equals(other._value, _value);
		}

		public override int GetHashCode()
		{
			return _comparisonOperator.GetHashCode() ^ (_value == null ? 0 : _value.GetHashCode());
		}
	}

	#endregion CustomFilterCondition
}
