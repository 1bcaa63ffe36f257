using System;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A workbook named in a formula that is not connected to a workbook yet, such as in a formula
	/// parsed without a workbook. Connecting gives the workbook itself (no file name) or the
	/// workbook's reference to that file.
	/// </summary>
	internal class WorkbookReferenceUnconnected : WorkbookReferenceBase
	{
		private readonly string _fileName;
		private readonly bool _isLink;

		/// <param name="fileName">The file name, or null for the workbook the formula is in.</param>
		/// <param name="isLink">Whether the name is of a DDE or OLE link.</param>
		public WorkbookReferenceUnconnected(string fileName, bool isLink)
			: base(null)
		{
			this._fileName = fileName;
			this._isLink = isLink;
		}

		internal override WorkbookReferenceBase Connect(FormulaContext context)
		{
			Workbook workbook = context.Workbook;

			if (workbook == null || this._isLink)
				return this;

			if (this._fileName == null)
				return workbook.CurrentWorkbookReference;

			return workbook.GetWorkbookReference(this._fileName);
		}

		public override NamedReferenceBase CreateNamedReference(string name, object scope, bool validateName)
		{
			NamedReferenceUnconnected reference = new NamedReferenceUnconnected(name, WorkbookFormat.Excel2007, NameType.Name, validateName);
			reference.ScopeInternal = scope;
			return reference;
		}

		public override WorksheetReferenceSingle CreateWorksheetReference(int worksheetIndex)
		{
			if (worksheetIndex == -1)
				return new WorksheetReferenceError(this);

			return new WorksheetReferenceToWorkbook(this);
		}

		internal override WorkbookReferenceUnconnected Disconnect()
		{
			return this;
		}

		public override string FileName
		{
			get { return this._fileName; }
		}

		public override string GetWorksheetName(int worksheetIndex)
		{
			return worksheetIndex == -1 ? "#REF!" : null;
		}

		public override WorksheetReferenceSingle GetWorksheetReference(string worksheetName)
		{
			return new WorksheetReferenceSingleUnconnected(this._fileName, worksheetName);
		}

		public override string GetWorksheetReferenceString(int firstWorksheetIndex, int lastWorksheetIndex, GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName)
		{
			return this._fileName == null ? string.Empty : "[" + this._fileName + "]!";
		}

		public override bool IsConnected
		{
			get { return false; }
		}

		public override bool IsExternal
		{
			get { return this._fileName != null; }
		}
	}
}
