using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// How a worksheet is displayed.
	/// </summary>
	public class WorksheetDisplayOptions : DisplayOptions
	{
		internal WorksheetDisplayOptions(Worksheet worksheet)
			: base(worksheet)
		{
		}

		internal override bool IsSheetOptions
		{
			get { return true; }
		}
	}
}
