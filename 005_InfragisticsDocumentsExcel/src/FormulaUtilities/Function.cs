using System;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// Describes a worksheet function as the binary formula format knows it: its id, name, argument
	/// counts and token classes.
	/// </summary>
	internal class Function
	{
	}
}
