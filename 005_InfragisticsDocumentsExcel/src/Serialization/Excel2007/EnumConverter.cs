/*
 * Converts conditional-formatting enum values between the workbook model and the Office Open XML
 * serialization types, in both directions. Each To method turns a value read from the file into a
 * model value, and each From method turns a model value back for writing. The mappings mostly
 * mirror each other, but four text rule types in the file fold into one model type, TextString.
 * When writing, FromFormatConditionType gets the specific kind back from a separate text operator.
 * No method throws on an unmatched value: each falls back to a fixed default, and ToOperator falls
 * back to two nulls.
 */
using System;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// Holds no fields or state, so its methods can be called in any order and from any number of
	/// places.
	/// </summary>
	internal static class EnumConverter
    {
		/// <summary>
		/// Maps a file rule type to the model type by switch. containsText, notContainsText,
		/// beginsWith and endsWith all become TextString, so this result alone cannot tell them
		/// apart. That distinction survives only through a text operator, such as the one
		/// ToOperator produces, which FromFormatConditionType takes when writing.
		/// </summary>
		public static FormatConditionType ToFormatConditionType(ST_CfType value)
		{
			// Any value not matched by the switch below keeps this CellValue default, the same
			// result cellIs gives.
			FormatConditionType conditionType = FormatConditionType.CellValue;

			switch (value)
			{
				case ST_CfType.aboveAverage:
					conditionType = FormatConditionType.Average;
					break;
				case ST_CfType.containsText:
				case ST_CfType.notContainsText:
				case ST_CfType.beginsWith:
				case ST_CfType.endsWith:
					conditionType = FormatConditionType.TextString;
					break;
				case ST_CfType.cellIs:
					conditionType = FormatConditionType.CellValue;
					break;
				case ST_CfType.colorScale:
					conditionType = FormatConditionType.ColorScale;
					break;
				case ST_CfType.containsBlanks:
					conditionType = FormatConditionType.Blanks;
					break;
				case ST_CfType.notContainsBlanks:
					conditionType = FormatConditionType.NoBlanks;
					break;
				case ST_CfType.containsErrors:
					conditionType = FormatConditionType.Errors;
					break;
				case ST_CfType.notContainsErrors:
					conditionType = FormatConditionType.NoErrors;
					break;
				case ST_CfType.dataBar:
					conditionType = FormatConditionType.DataBar;
					break;
				case ST_CfType.duplicateValues:
					conditionType = FormatConditionType.DuplicateValues;
					break;
				case ST_CfType.uniqueValues:
					conditionType = FormatConditionType.UniqueValues;
					break;
				case ST_CfType.expression:
					conditionType = FormatConditionType.Expression;
					break;
				case ST_CfType.iconSet:
					conditionType = FormatConditionType.IconSets;
					break;
				case ST_CfType.timePeriod:
					conditionType = FormatConditionType.TimePeriod;
					break;
				// top10 and Rank map to each other in both directions, so a rank rule survives a
				// read and write.
				case ST_CfType.top10:
					conditionType = FormatConditionType.Rank;
					break;
			}

			return conditionType;
		}

		/// <summary>
		/// Builds the file rule type from the model type, but a non-null text operator takes
		/// priority over the type. For example, (CellValue, EndsWith) returns endsWith, while
		/// (CellValue, null) returns cellIs through the switch.
		/// </summary>
		public static ST_CfType FromFormatConditionType(FormatConditionType value, FormatConditionTextOperator? textOperator)
		{
			// Once an operator is present, the value argument is ignored, and the result is always
			// one of the four text rule types.
			if (textOperator.HasValue)
			{
				if (textOperator.Value == FormatConditionTextOperator.BeginsWith)
					return ST_CfType.beginsWith;

				if (textOperator.Value == FormatConditionTextOperator.DoesNotContain)
					return ST_CfType.notContainsText;

				if (textOperator.Value == FormatConditionTextOperator.EndsWith)
					return ST_CfType.endsWith;

				// Contains reaches this line, as does any other operator value not tested above.
				return ST_CfType.containsText;
			}

			// Reached only when textOperator is null. The cases mirror ToFormatConditionType, so a
			// non-text type read from a file comes back as the same file value.
			switch (value)
			{
				case FormatConditionType.Average:
					return ST_CfType.aboveAverage;
				case FormatConditionType.Blanks:
					return ST_CfType.containsBlanks;
				case FormatConditionType.CellValue:
					return ST_CfType.cellIs;
				case FormatConditionType.ColorScale:
					return ST_CfType.colorScale;
				case FormatConditionType.DataBar:
					return ST_CfType.dataBar;
				case FormatConditionType.DuplicateValues:
					return ST_CfType.duplicateValues;
				case FormatConditionType.Errors:
					return ST_CfType.containsErrors;
				case FormatConditionType.Expression:
					return ST_CfType.expression;
				case FormatConditionType.IconSets:
					return ST_CfType.iconSet;
				case FormatConditionType.NoBlanks:
					return ST_CfType.notContainsBlanks;
				case FormatConditionType.NoErrors:
					return ST_CfType.notContainsErrors;
				case FormatConditionType.Rank:
					return ST_CfType.top10;
				case FormatConditionType.TimePeriod:
					return ST_CfType.timePeriod;
				case FormatConditionType.UniqueValues:
					return ST_CfType.uniqueValues;
			}

			// Any type not matched above is written as cellIs.
			return ST_CfType.cellIs;
		}

		/// <summary>
		/// Converts an optional file time period to the model value. A missing value gives Today,
		/// the same as an explicit today.
		/// </summary>
		public static FormatConditionTimePeriod ToFormatConditionTimePeriod(ST_TimePeriod? value)
		{
			FormatConditionTimePeriod timePeriod = FormatConditionTimePeriod.Today;

			// A rule written without a time period attribute arrives here as null and takes the
			// Today default instead of failing.
			if (value.HasValue == false)
				return timePeriod;

			switch (value.Value)
			{
				case ST_TimePeriod.last7Days:
					timePeriod = FormatConditionTimePeriod.LastSevenDays;
					break;
				case ST_TimePeriod.lastMonth:
					timePeriod = FormatConditionTimePeriod.LastMonth;
					break;
				case ST_TimePeriod.lastWeek:
					timePeriod = FormatConditionTimePeriod.LastWeek;
					break;
				case ST_TimePeriod.nextMonth:
					timePeriod = FormatConditionTimePeriod.NextMonth;
					break;
				case ST_TimePeriod.nextWeek:
					timePeriod = FormatConditionTimePeriod.NextWeek;
					break;
				case ST_TimePeriod.thisMonth:
					timePeriod = FormatConditionTimePeriod.ThisMonth;
					break;
				case ST_TimePeriod.thisWeek:
					timePeriod = FormatConditionTimePeriod.ThisWeek;
					break;
				case ST_TimePeriod.today:
					timePeriod = FormatConditionTimePeriod.Today;
					break;
				case ST_TimePeriod.tomorrow:
					timePeriod = FormatConditionTimePeriod.Tomorrow;
					break;
				case ST_TimePeriod.yesterday:
					timePeriod = FormatConditionTimePeriod.Yesterday;
					break;
			}
			return timePeriod;
		}

		/// <summary>
		/// Reverse of ToFormatConditionTimePeriod. The ten cases pair one to one, so a period
		/// survives a read and write, and an unmatched value is written as today.
		/// </summary>
		public static ST_TimePeriod FromFormatConditionTimePeriod(FormatConditionTimePeriod value)
		{
			switch (value)
			{
				case FormatConditionTimePeriod.LastMonth:
					return ST_TimePeriod.lastMonth;
				case FormatConditionTimePeriod.LastSevenDays:
					return ST_TimePeriod.last7Days;
				case FormatConditionTimePeriod.LastWeek:
					return ST_TimePeriod.lastWeek;
				case FormatConditionTimePeriod.NextMonth:
					return ST_TimePeriod.nextMonth;
				case FormatConditionTimePeriod.NextWeek:
					return ST_TimePeriod.nextWeek;
				case FormatConditionTimePeriod.ThisMonth:
					return ST_TimePeriod.thisMonth;
				case FormatConditionTimePeriod.ThisWeek:
					return ST_TimePeriod.thisWeek;
				case FormatConditionTimePeriod.Today:
					return ST_TimePeriod.today;
				case FormatConditionTimePeriod.Tomorrow:
					return ST_TimePeriod.tomorrow;
				case FormatConditionTimePeriod.Yesterday:
					return ST_TimePeriod.yesterday;
			}

			return ST_TimePeriod.today;
		}

		/// <summary>
		/// Splits one file operator into two nullable outputs. Text operators go to
		/// containsOperator and comparison operators go to conditionOperator. A matched value sets
		/// exactly one of them: greaterThan gives conditionOperator Greater with containsOperator
		/// null. An unmatched value leaves both null.
		/// </summary>
		public static void ToOperator(
		    ST_ConditionalFormattingOperator value,
			out FormatConditionOperator? conditionOperator,
			out FormatConditionTextOperator? containsOperator)
		{
			// Both out parameters must be assigned before the method returns. Starting them as
			// null also marks the output that does not apply to the value.
			conditionOperator = null;
			containsOperator = null;

			switch (value)
			{
				case ST_ConditionalFormattingOperator.beginsWith:
					containsOperator = FormatConditionTextOperator.BeginsWith;
					break;
				case ST_ConditionalFormattingOperator.containsText:
					containsOperator = FormatConditionTextOperator.Contains;
					break;
				case ST_ConditionalFormattingOperator.notContains:
					containsOperator = FormatConditionTextOperator.DoesNotContain;
					break;
				case ST_ConditionalFormattingOperator.endsWith:
					containsOperator = FormatConditionTextOperator.EndsWith;
					break;

				case ST_ConditionalFormattingOperator.between:
					conditionOperator = FormatConditionOperator.Between;
					break;
				case ST_ConditionalFormattingOperator.equal:
					conditionOperator = FormatConditionOperator.Equal;
					break;
				case ST_ConditionalFormattingOperator.greaterThan:
					conditionOperator = FormatConditionOperator.Greater;
					break;
				case ST_ConditionalFormattingOperator.greaterThanOrEqual:
					conditionOperator = FormatConditionOperator.GreaterEqual;
					break;
				case ST_ConditionalFormattingOperator.lessThan:
					conditionOperator = FormatConditionOperator.Less;
					break;
				case ST_ConditionalFormattingOperator.lessThanOrEqual:
					conditionOperator = FormatConditionOperator.LessEqual;
					break;
				case ST_ConditionalFormattingOperator.notBetween:
					conditionOperator = FormatConditionOperator.NotBetween;
					break;
				case ST_ConditionalFormattingOperator.notEqual:
					conditionOperator = FormatConditionOperator.NotEqual;
					break;
			}
		}

		/// <summary>
		/// Overload for comparison operators, the inverse of the conditionOperator side of
		/// ToOperator. Any value not listed is written as greaterThan.
		/// </summary>
		public static ST_ConditionalFormattingOperator FromOperator(FormatConditionOperator conditionOperator)
		{
			switch (conditionOperator)
			{
				case FormatConditionOperator.Between:
					return ST_ConditionalFormattingOperator.between;
				case FormatConditionOperator.Equal:
					return ST_ConditionalFormattingOperator.equal;
				case FormatConditionOperator.Greater:
					return ST_ConditionalFormattingOperator.greaterThan;
				case FormatConditionOperator.GreaterEqual:
					return ST_ConditionalFormattingOperator.greaterThanOrEqual;
				case FormatConditionOperator.Less:
					return ST_ConditionalFormattingOperator.lessThan;
				case FormatConditionOperator.LessEqual:
					return ST_ConditionalFormattingOperator.lessThanOrEqual;
				case FormatConditionOperator.NotBetween:
					return ST_ConditionalFormattingOperator.notBetween;
				case FormatConditionOperator.NotEqual:
					return ST_ConditionalFormattingOperator.notEqual;
			}

			// This fallback differs from the read side, where an unmatched file operator gives
			// null rather than Greater.
			return ST_ConditionalFormattingOperator.greaterThan;
		}

		/// <summary>
		/// Overload for text operators, the inverse of the containsOperator side of ToOperator. It
		/// returns the same results as FromFormatConditionTextOperator further down.
		/// </summary>
		public static ST_ConditionalFormattingOperator FromOperator(FormatConditionTextOperator containsOperator)
		{
			switch (containsOperator)
			{
				case FormatConditionTextOperator.BeginsWith:
					return ST_ConditionalFormattingOperator.beginsWith;
				case FormatConditionTextOperator.Contains:
					return ST_ConditionalFormattingOperator.containsText;
				case FormatConditionTextOperator.DoesNotContain:
					return ST_ConditionalFormattingOperator.notContains;
				case FormatConditionTextOperator.EndsWith:
					return ST_ConditionalFormattingOperator.endsWith;
			}

			return ST_ConditionalFormattingOperator.containsText;
		}

		/// <summary>
		/// Maps the file type of a threshold value by switch. Any value not matched keeps the
		/// Percentage default, which FromFormatConditionValueType also uses as its fallback
		/// (percent).
		/// </summary>
		public static FormatConditionValueType ToFormatConditionValueType(ST_CfvoType value)
		{
			FormatConditionValueType type = FormatConditionValueType.Percentage;

			switch (value)
			{
				case ST_CfvoType.min:
					type = FormatConditionValueType.LowestValue;
					break;
				case ST_CfvoType.max:
					type = FormatConditionValueType.HighestValue;
					break;
				case ST_CfvoType.num:
					type = FormatConditionValueType.Number;
					break;
				case ST_CfvoType.percent:
					type = FormatConditionValueType.Percentage;
					break;
				case ST_CfvoType.percentile:
					type = FormatConditionValueType.Percentile;
					break;
				case ST_CfvoType.formula:
					type = FormatConditionValueType.Formula;
					break;
				case ST_CfvoType.autoMin:
					type = FormatConditionValueType.AutomaticMinimum;
					break;
				case ST_CfvoType.autoMax:
					type = FormatConditionValueType.AutomaticMaximum;
					break;
			}

			return type;
		}

		public static ST_CfvoType FromFormatConditionValueType(FormatConditionValueType value)
		{
			switch (value)
			{
				case FormatConditionValueType.AutomaticMaximum:
					return ST_CfvoType.autoMax;
				case FormatConditionValueType.AutomaticMinimum:
					return ST_CfvoType.autoMin;
				case FormatConditionValueType.Formula:
					return ST_CfvoType.formula;
				case FormatConditionValueType.HighestValue:
					return ST_CfvoType.max;
				case FormatConditionValueType.LowestValue:
					return ST_CfvoType.min;
				case FormatConditionValueType.Number:
					return ST_CfvoType.num;
				case FormatConditionValueType.Percentage:
					return ST_CfvoType.percent;
				case FormatConditionValueType.Percentile:
					return ST_CfvoType.percentile;
			}

			return ST_CfvoType.percent;
		}

		/// <summary>
		/// Only the two explicit directions are matched. The file's context value, and anything
		/// else, becomes DataBarDirection.Context.
		/// </summary>
		public static DataBarDirection ToDataBarDirection(ST_DataBarDirection value)
		{
			switch (value)
			{
				case ST_DataBarDirection.leftToRight:
					return DataBarDirection.LeftToRight;
				case ST_DataBarDirection.rightToLeft:
					return DataBarDirection.RightToLeft;
			}

			return DataBarDirection.Context;
		}

		/// <summary>
		/// Mirror of ToDataBarDirection. Context and any other value are written as context, so the
		/// three values survive a read and write.
		/// </summary>
		public static ST_DataBarDirection FromDataBarDirection(DataBarDirection value)
		{
			switch (value)
			{
				case DataBarDirection.LeftToRight:
					return ST_DataBarDirection.leftToRight;
				case DataBarDirection.RightToLeft:
					return ST_DataBarDirection.rightToLeft;
			}

			return ST_DataBarDirection.context;
		}

		/// <summary>
		/// The file spells the midpoint axis as middle. An unmatched value falls back to Automatic,
		/// the same result as automatic.
		/// </summary>
		public static DataBarAxisPosition ToDataBarAxisPosition(ST_DataBarAxisPosition value)
		{
			switch (value)
			{
				case ST_DataBarAxisPosition.automatic:
					return DataBarAxisPosition.Automatic;
				case ST_DataBarAxisPosition.middle:
					return DataBarAxisPosition.Midpoint;
				case ST_DataBarAxisPosition.none:
					return DataBarAxisPosition.None;
			}

			return DataBarAxisPosition.Automatic;
		}

		/// <summary>
		/// Inverse of ToDataBarAxisPosition, with the same automatic fallback for unmatched values.
		/// </summary>
		public static ST_DataBarAxisPosition FromDataBarAxisPosition(DataBarAxisPosition value)
		{
			switch (value)
			{
				case DataBarAxisPosition.Automatic:
					return ST_DataBarAxisPosition.automatic;
				case DataBarAxisPosition.Midpoint:
					return ST_DataBarAxisPosition.middle;
				case DataBarAxisPosition.None:
					return ST_DataBarAxisPosition.none;
			}

			return ST_DataBarAxisPosition.automatic;
		}

		/// <summary>
		/// The file stores only a gradient flag, so the fill type is rebuilt from it: true gives
		/// Gradient and false gives SolidColor.
		/// </summary>
		public static DataBarFillType ToDataBarFillType(bool hasGradient)
		{
			return hasGradient ? DataBarFillType.Gradient : DataBarFillType.SolidColor;
		}

		/// <summary>
		/// Inverse of ToDataBarFillType. Only Gradient yields true, so SolidColor, or any other
		/// fill type, writes no gradient, and true goes back to Gradient on read.
		/// </summary>
		public static bool DataBarFillTypeToHasGradient(DataBarFillType value)
		{
			return value == DataBarFillType.Gradient;
		}

		/// <summary>
		/// Gives the same result as FromOperator(FormatConditionTextOperator) for every input,
		/// including the containsText fallback, but states the fallback as a default case.
		/// </summary>
		public static ST_ConditionalFormattingOperator FromFormatConditionTextOperator(FormatConditionTextOperator textOperator)
        {
            switch (textOperator)
            {
                case FormatConditionTextOperator.BeginsWith:
                    return ST_ConditionalFormattingOperator.beginsWith;

                case FormatConditionTextOperator.Contains:
                    return ST_ConditionalFormattingOperator.containsText;

                case FormatConditionTextOperator.DoesNotContain:
                    return ST_ConditionalFormattingOperator.notContains;

                case FormatConditionTextOperator.EndsWith:
                    return ST_ConditionalFormattingOperator.endsWith;

                default:
			        return ST_ConditionalFormattingOperator.containsText;
            }
		}
    }
}
