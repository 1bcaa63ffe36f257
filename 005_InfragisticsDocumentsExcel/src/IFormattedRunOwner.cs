/*
 * The contract for a holder of formatting runs over an unformatted string beginning at StartIndex.
 * It creates, adds, inserts and lists runs for a workbook.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	internal interface IFormattedRunOwner
	{
		void AddRun(FormattingRunBase run);
		FormattingRunBase CreateRun(int absoluteStartIndex);
		List<FormattingRunBase> GetFormattingRuns(Workbook workbook);
		void InsertRun(int runIndex, FormattingRunBase run);
		int StartIndex { get; }
		string UnformattedString { get; } 
	}
}
