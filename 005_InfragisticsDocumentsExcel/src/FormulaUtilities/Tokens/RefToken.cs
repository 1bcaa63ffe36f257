using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A reference to a single cell on the formula's own worksheet (PtgRef).
	/// </summary>
	internal class RefToken : CellReferenceToken
	{
		public RefToken(TokenClass tokenClass)
			: base(tokenClass)
		{
		}
	}
}
