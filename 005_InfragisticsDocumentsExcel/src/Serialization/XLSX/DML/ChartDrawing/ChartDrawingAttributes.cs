using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartDrawing
{
	#region ChartDrawingAttributes

	/// <summary>
	/// Defines the attribute names used in the schemas contained in the http://schemas.openxmlformats.org/drawingml/2006/chartDrawing namespace.
	/// </summary>
	internal class ChartDrawingAttributes
	{
		#region Constants

		#region Attribute names
		/// <summary>
		/// These are local attribute names. Read compares them against the strict qualified name of
		/// each attribute, so they must match the markup exactly, case included.
		/// </summary>
		internal const string fLocksText = "fLocksText";
		internal const string fPublished = "fPublished";
		internal const string macro = "macro";
		internal const string textlink = "textlink";
		#endregion //Attribute names

		#endregion //Constants
	}
	#endregion //ChartDrawingAttributes
}
