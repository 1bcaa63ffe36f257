using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// Base for operand tokens that refer to cells, regions or names.
	/// </summary>
	internal abstract class ReferenceToken : OperandToken
	{
		protected ReferenceToken(TokenClass tokenClass)
			: base(tokenClass)
		{
		}
	}
}
