using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Kinds of formatting left out when the text of a cell is made.
	/// </summary>
	[Flags]
	internal enum PreventTextFormattingTypes
	{
		None = 0,
	}
}
