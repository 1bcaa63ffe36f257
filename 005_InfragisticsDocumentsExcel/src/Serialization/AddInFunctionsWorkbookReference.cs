using System;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// The workbook reference that holds the names of add-in functions a formula calls. It has no
	/// worksheets; each name is created the first time it is asked for.
	/// </summary>
	internal class AddInFunctionsWorkbookReference : WorkbookReferenceBase
	{
		public AddInFunctionsWorkbookReference(Workbook workbook)
			: base(workbook)
		{
		}

		public override NamedReferenceBase CreateNamedReference(string name, object scope, bool validateName)
		{
			NamedReferenceUnconnected reference = new NamedReferenceUnconnected(name, this.TargetWorkbook.CurrentFormat, NameType.AddInFunctionName, validateName);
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
			return new WorkbookReferenceUnconnected(null, false);
		}

		public override string GetWorksheetName(int worksheetIndex)
		{
			return worksheetIndex == -1 ? "#REF!" : null;
		}

		public override WorksheetReferenceSingle GetWorksheetReference(string worksheetName)
		{
			return this.GetWorksheetReference(-2);
		}

		public override string GetWorksheetReferenceString(int firstWorksheetIndex, int lastWorksheetIndex, GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName)
		{
			return string.Empty;
		}
	}
}
