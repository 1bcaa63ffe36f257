/*
 * Represents one member of a date hierarchy axis and converts it to and from a text key. ToString
 * writes the field name, the level name with "Level&", then either a formatted date or, at Year
 * level with a valid fiscal start month, "FY" plus the fiscal year; the string constructor reads
 * that shape back, parsing the date with the format for the data type and level and moving a
 * fiscal year value to the start of that fiscal year.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;

namespace Infragistics.ReportPlus.DataLayer.Engine.AdHoc
{
	public class DateHierarchyAxisItem
	{
		/// <summary>
		/// Shared by every instance to format the date part in ToString.
		/// </summary>
		static FixedDateAggregationFormatter Formatter = new FixedDateAggregationFormatter();
		public DateHierarchyAxisItem(string fieldName, DashboardDataType dataType, DashboardDateAggregationType aggregationLevel, DateTime dateValue, int fiscalYearMonth)
		{
			this.DataType = dataType;
			this.AggregationLevel = aggregationLevel;
			this.TargetDateValue = dateValue;
			this.FieldName = fieldName;
			this.FiscalYearStartMonth = fiscalYearMonth;
		}

		/// <summary>
		/// Splits on "&amp;" for the date part, then on "." for the path:
		/// "Sales.OrderDate.&lt;level&gt;Level&amp;&lt;date&gt;" gives FieldName "Sales.OrderDate"
		/// and the level text before "Level".
		/// </summary>
		public DateHierarchyAxisItem(string axisItem, DashboardDataType dataType, int fiscalYearMonth)
		{
			this.DataType = dataType;
			string[] arr = NativeStringUtility.Split(axisItem, "&");
			string datePart = arr[1];
			arr = NativeStringUtility.Split(arr[0], ".");
			this.FieldName = Concatenate(arr, ".", 0, arr.Length - 1);
			string levelPart = arr[arr.Length - 1];
			int indexOfLevel = NativeStringUtility.IndexOf(levelPart, "Level");
			string aggrm = NativeStringUtility.Substring(levelPart, 0, indexOfLevel);
			this.AggregationLevel = DashboardEnumDeserialization.ReadDateAggregationType(aggrm);
			bool shouldAddOne = true;
			// The "FY" prefix is stripped and remembered so the year after it is read as a fiscal
			// year label.
			if (datePart.StartsWith("FY"))
			{
				shouldAddOne = false;
				datePart = NativeStringUtility.Substring(datePart, 2, datePart.Length - 2);
			}

			this.FiscalYearStartMonth = fiscalYearMonth;
			this.TargetDateValue = ParseTargetDate(datePart);

			// Example: "FY2021" with start month 7 parses as year 2021, drops to 2020, and
			// TargetDateValue becomes the date built from 2020 and month 7; without the prefix the
			// year is not reduced. If that date cannot be built, the parsed date stays.
			if (this.AggregationLevel == DashboardDateAggregationType.Year && FilterUtility.IsValidFiscalYearStartMonth(this.FiscalYearStartMonth))
			{
				int fiscalYear = NativeDataLayerUtility.GetYear(this.TargetDateValue);
				if (!shouldAddOne)
				{
					fiscalYear--;
				}

				DateTime? fiscalStartDate = NativeDateUtility.CreateUTCDateForYear(fiscalYear, this.FiscalYearStartMonth);
				if (!NativeNullableUtility.IsNullDateTime(fiscalStartDate))
				{
					this.TargetDateValue = NativeNullableUtility.UnwrapDateTime(fiscalStartDate);
				}
			}
		}

		/// <summary>
		/// Joins elements from index from up to but not including to; the caller passes Length - 1
		/// to leave out the trailing level part, and the result is empty when to is not above from.
		/// </summary>
		private static string Concatenate(string[] array, string separator, int from, int to)
		{
			string result = "";
			for (int i = from; i < to; i++)
			{
				if (i > from)
				{
					result += separator;
				}

				result += array[i];
			}

			return result;
		}

		/// <summary>
		/// Target data type, for example: Date, DateTime or Time. Used for parsing meaningful data by passing it to <see cref="NativeDateTimeParser"/>
		/// </summary>
		public DashboardDataType DataType { get; private set; }
		public DashboardDateAggregationType AggregationLevel { get; private set; }
		public string FieldName { get; private set; }
		public DateTime TargetDateValue { get; private set; }
		public int FiscalYearStartMonth { get; private set; }

		/// <summary>
		/// Semester and Quarter values are parsed as yyyy-MM-dd instead of the level's default
		/// format. An unparsable value, or a data type other than Date, DateTime or Time, yields
		/// default(DateTime).
		/// </summary>
		private DateTime ParseTargetDate(string value)
		{

			DateTime? date = null;
			string parseFormat =
				BaseFormattingService.GetDefaultDateAggregationFormat(DataType, AggregationLevel);

			if (AggregationLevel == DashboardDateAggregationType.Semester || AggregationLevel == DashboardDateAggregationType.Quarter)
			{
				parseFormat = "yyyy-MM-dd";
			}

			NativeDateTimeParser parser = new NativeDateTimeParser(parseFormat, parseFormat, parseFormat);
			date = TryParseDate(value, parser);
			if (NativeDataLayerUtility.IsNull(date))
			{
				NativeDataLayerUtility.Assert(true, "DateHierarchyDataBuilder is unable to parse axis item.");
				return default(DateTime);
			}
			return NativeNullableUtility.UnwrapDateTime(date);
		}

		private DateTime? TryParseDate(string value, NativeDateTimeParser parser)
		{
			switch (DataType)
			{
				case DashboardDataType.Date: return parser.ParseDate(value);
				case DashboardDataType.DateTime: return parser.ParseDateTime(value);
				case DashboardDataType.Time: return parser.ParseTime(value);
			}

			return null;
		}

		public override string ToString()
		{
			string result = FieldName + "." + DashboardEnumSerialization.WriteDateAggregationType(AggregationLevel) + "Level&";
			if (FilterUtility.IsValidFiscalYearStartMonth(this.FiscalYearStartMonth) && this.AggregationLevel == DashboardDateAggregationType.Year)
			{
				string fiscalValue = "FY" + NativeExprUtility.GetFiscalYear(TargetDateValue, this.FiscalYearStartMonth);
				return result + fiscalValue;
			}
			else
			{
				return result + Formatter.FormatAggregatedDate(this.TargetDateValue, this.DataType, this.AggregationLevel);
			}
		}
	}
}
