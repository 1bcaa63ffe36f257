using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	internal abstract class WorksheetCellFormatProxy : IWorksheetCellFormat
	{
	}
}
