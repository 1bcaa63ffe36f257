using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// What a value formatter reports about the text it made.
	/// </summary>
	[Flags]
	internal enum ValueFormatterFlags
	{
		None = 0,
	}
}
