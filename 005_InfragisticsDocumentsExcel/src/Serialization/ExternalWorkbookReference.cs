/*
 * Stands for another workbook file in formulas. Worksheet names are collected as formulas name
 * them, and each new name takes the next index. The base class caches one WorksheetReferenceSingle
 * per index. Indexes -1 and -2 are reserved: -1 is the #REF! error sheet and -2 the workbook as a
 * whole.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// Another workbook file that formulas refer to, as in [Book2.xlsx]Sheet1!A1. Only the values
	/// cached in the file are known of it.
	/// </summary>
	internal class ExternalWorkbookReference : WorkbookReferenceBase
	{
		private readonly string _fileName;
		/// <summary>
		/// A name's position in this list is its worksheet index. This class only appends names and
		/// never removes them.
		/// </summary>
		private readonly List<string> _worksheetNames = new List<string>();

		public ExternalWorkbookReference(string fileName, Workbook targetWorkbook)
			: base(targetWorkbook)
		{
			this._fileName = fileName;
		}

		public override NamedReferenceBase CreateNamedReference(string name, object scope, bool validateName)
		{
			// With no target workbook, the name is created in the Excel2007 format.
			NamedReferenceUnconnected reference = new NamedReferenceUnconnected(name, this.TargetWorkbook == null ? WorkbookFormat.Excel2007 : this.TargetWorkbook.CurrentFormat, NameType.Name, validateName);
			reference.ScopeInternal = scope;
			return reference;
		}

		public override WorksheetReferenceSingle CreateWorksheetReference(int worksheetIndex)
		{
			switch (worksheetIndex)
			{
				case -1:
					return new WorksheetReferenceError(this);
				case -2:
					return new WorksheetReferenceToWorkbook(this);
			}

			// Every other index, even one past the known names, gives an external worksheet
			// reference.
			return new WorksheetReferenceExternal(this, worksheetIndex);
		}

		internal override WorkbookReferenceUnconnected Disconnect()
		{
			// Only the file name is kept; the collected worksheet names are not carried over.
			return new WorkbookReferenceUnconnected(this._fileName, false);
		}

		public override string FileName
		{
			get { return this._fileName; }
		}

		public override string GetWorksheetName(int worksheetIndex)
		{
			// -1 reads as #REF!. Any other index outside the list, -2 included, gives null.
			if (worksheetIndex == -1)
				return "#REF!";

			if (worksheetIndex < 0 || worksheetIndex >= this._worksheetNames.Count)
				return null;

			return this._worksheetNames[worksheetIndex];
		}

		/// <summary>
		/// The reference to the worksheet named <paramref name="worksheetName"/>; a name not seen
		/// before is added to the workbook's worksheet names.
		/// </summary>
		public override WorksheetReferenceSingle GetWorksheetReference(string worksheetName)
		{
			if (worksheetName == null)
				return this.GetWorksheetReference(-2);

			// Names match ignoring case, so "sheet1" finds "Sheet1". With two names already known,
			// a new third name is appended and gets index 2.
			int index = this._worksheetNames.FindIndex(name => string.Equals(name, worksheetName, StringComparison.CurrentCultureIgnoreCase));
			if (index < 0)
			{
				this._worksheetNames.Add(worksheetName);
				index = this._worksheetNames.Count - 1;
			}

			return this.GetWorksheetReference(index);
		}

		public override string GetWorksheetReferenceString(int firstWorksheetIndex, int lastWorksheetIndex, GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName)
		{
			bool isFullyResolved;
			string fileName = this.GetResolvedFileName(getFormulaStringInfo, out isFullyResolved);

			string first = this.GetWorksheetName(firstWorksheetIndex);
			// A null first name, as for -2, gives only the file part, e.g. "[Book2.xlsx]!".
			if (first == null)
				return "[" + fileName + "]!";

			// A range is written only when the last index differs from the first and is not
			// negative. For example, 0 and 2 give "Sheet1:Sheet3", while a last index of -1 gives
			// just the first name.
			string names = lastWorksheetIndex != firstWorksheetIndex && lastWorksheetIndex >= 0
				? first + ":" + this.GetWorksheetName(lastWorksheetIndex)
				: first;

			return CurrentWorkbookReference.QuoteWorksheetNameIfNeeded("[" + fileName + "]" + names) + "!";
		}

		public override bool IsExternal
		{
			get { return true; }
		}

		protected override FormulaType NamedReferenceFormulaType
		{
			get { return FormulaType.ExternalNamedReferenceFormula; }
		}

		public override IList<string> WorksheetNames
		{
			get { return this._worksheetNames; }
		}
	}
}
