using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A reference to a rectangular region on the formula's own worksheet (PtgArea).
	/// </summary>
	internal class AreaToken : CellReferenceToken
	{
		public AreaToken(TokenClass tokenClass)
			: base(tokenClass)
		{
		}
	}
}
