using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.ConditionalFormatting;


#region Infragistics Source Cleanup Region



#endregion // Infragistics Source Cleanup Region

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	#region ObjectModelWorksheetPartManager Class
	/// <summary>
	/// The worksheet manager class.
	/// </summary>
	internal sealed partial class ObjectModelWorksheetPartManager : OfficeOpenXml.Excel.PartManagers.WorksheetPartManager
	{
		#region Private/Internal Members

		#region Constants

		/// <summary>
		/// Escaped form of a line feed within the description text, so that a newline can be
		/// carried in an attribute value without being normalized away.
		/// </summary>
		private const string DescriptionNewline = "_x000a_";

		/// <summary>
		/// This prefix is not a general rule. This is used for comment shapes. The &#95;x0000_ indicates
		/// a top-level shape and the "s" indicates a shape (as opposed to connectors which can
		/// also have this prefix).
		/// </summary>
		public const string CommentShapeIdPrefix = "_x0000_s";

		#endregion // Constants

		#region Member Variables

		private List<UnknownShape> _controlShapesInCurrentWorksheet;
		private Int16 _currentColumnIndex;
		private WorkbookFormat _currentFormatDuringSave;
		private List<WorksheetShape> _legacyShapesInCurrentWorksheet;

		/// <summary>
		/// Keyed by an integer shared-formula index, so later cells that refer to the same index
		/// can reuse the formula already parsed.
		/// </summary>
		private Dictionary<int, Formula> _sharedFormulas;
		/// <summary>
		/// Keyed by formula text, so identical formulas are parsed only once.
		/// </summary>
		private Dictionary<string, Formula> _parsedNormalFormulas;

		private Worksheet _worksheet;

		/// <summary>
		/// Holds a row index that is tracked separately from the rows themselves, for rows with a
		/// custom height.
		/// </summary>
		private int _firstCustomHeightRowIndex;
		private bool _needsFullRecalc;

		/// <summary>
		/// Set while an auto filter is being read, so nested elements can be handled in that
		/// context.
		/// </summary>
		private bool _loadingAutoFilter;

		internal ConditionalFormatInfo _conditionalFormatInfo;

		#endregion // Member Variables

		#endregion // Private/Internal Members
	}
	#endregion // ObjectModelWorksheetPartManager Class
}
