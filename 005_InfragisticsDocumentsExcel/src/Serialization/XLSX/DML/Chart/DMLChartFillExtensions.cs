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

		/// <summary>The chart fill of a line fill choice; null when it has none.</summary>
		public static ChartFillBase ToFill(this EG_LineFillProperties group)
		{
			return group == null ? null : DMLChartUtils.ToFill(group);
		}
	}
}
