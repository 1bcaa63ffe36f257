using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>Extension forms of <see cref="DMLChartUtils"/>' fill conversions (spPr.Group2.ToFill()).</summary>
	internal static class DMLChartFillExtensions
	{
		/// <summary>The chart fill of a shape properties fill choice; null when it has none.</summary>
		public static ChartFillBase ToFill(this EG_FillProperties group)
		{
			return group == null ? null : DMLChartUtils.ToFill(group);
		}

		// Extension forms of DMLChartUtils' data source parsers (numRef.ParseNumRef(...)).

		public static WorkbookColorInfo ToWorkbookColorInfo(this CT_SolidColorFillProperties solidFill)
		{
			return DMLChartUtils.ToWorkbookColorInfo(solidFill);
		}

		public static ErrorBars ToErrorBars(this CT_ErrBars errBars, Sheet sheet)
		{
			return DMLChartUtils.ToErrorBars(errBars, sheet);
		}

		public static FormattedString ToFormattedString(this CT_Tx text, IFormattedStringOwner owner)
		{
			return DMLChartUtils.ToFormattedString(text, owner);
		}

		public static FormattedString ToFormattedString(this CT_TextBody_DML rich, IFormattedStringOwner owner)
		{
			return DMLChartUtils.ToFormattedString(rich, owner);
		}

		public static DisplayUnit ToDisplayUnit(this CT_DispUnits instance, out double? customUnit)
		{
			return DMLChartUtils.ToDisplayUnit(instance, out customUnit);
		}

		public static SeriesValuesBase ParseNumRef(this CT_NumRef numRef, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager, bool isXVal)
		{
			return DMLChartUtils.ParseNumRef(numRef, sheet, loadManager, isXVal);
		}

		public static SeriesValuesBase ParseNumData(this CT_NumData numData, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager, bool isXVal)
		{
			return DMLChartUtils.ParseNumData(numData, sheet, loadManager, isXVal);
		}

		public static XValues ParseStrRef(this CT_StrRef strRef, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
		{
			return DMLChartUtils.ParseStrRef(strRef, sheet, loadManager);
		}

		public static XValues ParseMultiLvlStrRef(this CT_MultiLvlStrRef strRef, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
		{
			return DMLChartUtils.ParseMultiLvlStrRef(strRef, sheet, loadManager);
		}

		public static XValues ParseStrData(this CT_StrData strData, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
		{
			return DMLChartUtils.ParseStrData(strData, sheet, loadManager);
		}

		/// <summary>A missing element is Default; otherwise its (resolved) val.</summary>
		public static ExcelDefaultableBoolean ToExcelDefaultableBoolean(this CT_Boolean value)
		{
			if (value == null)
				return ExcelDefaultableBoolean.Default;

			return value.ValResolved ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
		}

		/// <summary>The chart fill of a line fill choice; null when it has none.</summary>
		public static ChartFillBase ToFill(this EG_LineFillProperties group)
		{
			return group == null ? null : DMLChartUtils.ToFill(group);
		}
	}
}

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>Formula helpers of the chart loaders.</summary>
	internal static class ChartFormulaHelper
	{
		/// <summary>
		/// The formula of a chart element (series values, title text) from the formula of a named
		/// reference: the same object when it is a single target formula already, else a copy.
		/// </summary>
		public static SingleTargetFormula ToSingleTargetFormula(Formula formula)
		{
			if (formula == null)
				return null;

			SingleTargetFormula single = formula as SingleTargetFormula;
			return single ?? new SingleTargetFormula(formula, false);
		}
	}
}
