using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartDrawing
{/// <summary>
 /// Utility class for Chart Drawing
 /// </summary>
	internal class DMLChartDrawingUtils
	{
		/// <summary>
		/// Prefix used for every element that the chart-drawing Write methods open.
		/// </summary>
		public const string NamespacePrefix = "cd";


	}
}
