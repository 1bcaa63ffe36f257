using System;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// The place a formula is read, written or calculated in: its workbook, worksheet, owning cell and format.
	/// </summary>
	internal class FormulaContext
	{
	}
}
