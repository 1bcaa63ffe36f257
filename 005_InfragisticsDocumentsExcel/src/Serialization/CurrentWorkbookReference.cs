using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// The workbook itself, as formulas refer to it: Sheet1!A1 names a worksheet of this workbook.
	/// </summary>
	internal class CurrentWorkbookReference : WorkbookReferenceBase
	{
		public CurrentWorkbookReference(Workbook workbook)
			: base(workbook)
		{
		}

		public override NamedReferenceBase CreateNamedReference(string name, object scope, bool validateName)
		{
			NamedReferenceCollection collection = this.TargetWorkbook.NamedReferences;
			NamedReference reference = new NamedReference(collection, scope ?? this.TargetWorkbook);
			reference.SetNameInternal(name, validateName);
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

			WorksheetCollection worksheets = this.TargetWorkbook.Worksheets;
			if (worksheetIndex < 0 || worksheetIndex >= worksheets.Count)
				return new WorksheetReferenceError(this);

			return new WorksheetReferenceLocal(this, worksheets[worksheetIndex]);
		}

		internal override WorkbookReferenceUnconnected Disconnect()
		{
			return new WorkbookReferenceUnconnected(null, false);
		}

		/// <summary>
		/// Names are looked up among the workbook's names (a worksheet's names when the scope is a
		/// worksheet), then among those made for formulas, where a missing one is made if asked.
		/// </summary>
		public override NamedReferenceBase GetNamedReference(string name, object scope, bool createIfMissing)
		{
			Workbook workbook = this.TargetWorkbook;

			if (scope == null || scope == this)
				scope = workbook;

			NamedReferenceBase reference = workbook.NamedReferences.Find(name, scope);
			if (reference != null)
				return reference;

			reference = workbook.HiddenNamedReferences.Find(name, scope);
			if (reference != null)
				return reference;

			return base.GetNamedReference(name, scope, createIfMissing);
		}

		public override string GetWorksheetName(int worksheetIndex)
		{
			if (worksheetIndex == -1)
				return "#REF!";

			WorksheetCollection worksheets = this.TargetWorkbook.Worksheets;
			if (worksheetIndex < 0 || worksheetIndex >= worksheets.Count)
				return null;

			return worksheets[worksheetIndex].Name;
		}

		public override WorksheetReferenceSingle GetWorksheetReference(string worksheetName)
		{
			if (worksheetName == null)
				return this.GetWorksheetReference(-2);

			WorksheetCollection worksheets = this.TargetWorkbook.Worksheets;
			if (!worksheets.Exists(worksheetName))
				return this.GetWorksheetReference(-1);

			return this.GetWorksheetReference(worksheets.IndexOf(worksheets[worksheetName]));
		}

		public override string GetWorksheetReferenceString(int firstWorksheetIndex, int lastWorksheetIndex, GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName)
		{
			string first = this.GetWorksheetName(firstWorksheetIndex);

			if (first == null)
				return string.Empty;

			if (firstWorksheetIndex == -1)
				return first;

			string names = lastWorksheetIndex != firstWorksheetIndex && lastWorksheetIndex >= 0
				? first + ":" + this.GetWorksheetName(lastWorksheetIndex)
				: first;

			return QuoteWorksheetNameIfNeeded(names) + "!";
		}

		/// <summary>
		/// Makes the references to worksheets follow a change of the worksheets' order.
		/// </summary>
		public void UpdateWorksheetReference(Worksheet worksheet)
		{
			this.ClearWorksheetReferences();
		}

		public override object WorkbookScope
		{
			get { return this.TargetWorkbook; }
		}

		public override IList<string> WorksheetNames
		{
			get
			{
				List<string> names = new List<string>();
				foreach (Worksheet worksheet in this.TargetWorkbook.Worksheets)
					names.Add(worksheet.Name);

				return names;
			}
		}

		/// <summary>
		/// Puts a worksheet name (or first:last names) in single quotes, doubling quotes inside,
		/// when it has characters other than letters, digits, underscores and periods, or starts
		/// with a digit.
		/// </summary>
		internal static string QuoteWorksheetNameIfNeeded(string name)
		{
			bool needsQuotes = name.Length == 0 || char.IsDigit(name[0]);

			foreach (char c in name)
			{
				if (!char.IsLetterOrDigit(c) && c != '_' && c != '.' && c != ':')
				{
					needsQuotes = true;
					break;
				}
			}

			if (!needsQuotes)
				return name;

			return "'" + name.Replace("'", "''") + "'";
		}
	}
}
