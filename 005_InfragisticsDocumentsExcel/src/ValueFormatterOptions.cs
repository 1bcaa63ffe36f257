using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Options of a value formatter.
	/// </summary>
	[Flags]
	internal enum ValueFormatterOptions
	{
		None = 0,
	}
}
