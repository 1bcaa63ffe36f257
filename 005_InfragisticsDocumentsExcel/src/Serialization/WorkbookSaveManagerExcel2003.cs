using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// Saves a workbook in the BIFF8 (.xls) format: the workbook globals, then one substream per sheet.
	/// </summary>
	internal class WorkbookSaveManagerExcel2003 : WorkbookSaveManager
	{
	}
}
