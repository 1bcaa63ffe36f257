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
