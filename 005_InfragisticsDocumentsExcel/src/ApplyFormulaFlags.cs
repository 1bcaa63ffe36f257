using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Enumeration values used when applying a formula to a cell.
	/// </summary>
	[Flags]
	internal enum ApplyFormulaFlags
	{
		/// <summary>
		/// There are no special options to use when applying the formula to the cell.
		/// </summary>
		None = 0x0,

		/// <summary>
		/// Prevents the number format of the cell from being changed when the formula is applied.
		/// </summary>
		PreventNumberFormat = 0x0001,		
	}
}
