/*
 * Supplies, through one shared instance, the content type that marks the main workbook part of a
 * SpreadsheetML package.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelWorkbookPartManager : ObjectModelWorkbookPartManagerBase
	{
		static public readonly ObjectModelWorkbookPartManager Instance = new ObjectModelWorkbookPartManager();

		/// <summary>
		/// Being private, the constructor leaves Instance as the only object of this class.
		/// </summary>
		private ObjectModelWorkbookPartManager() { }

		#region Base Class Overrides

		#region ContentType

		public override string ContentType
		{
			// This is the standard type for an ordinary workbook, not a macro-enabled one.
			get { return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml"; }
		}

		#endregion ContentType

		#endregion Base Class Overrides
	}
}
