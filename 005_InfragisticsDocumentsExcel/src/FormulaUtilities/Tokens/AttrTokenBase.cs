using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// Base for the attribute tokens (PtgAttr); the sub-type is given by <see cref="Type"/>.
	/// </summary>
	internal abstract class AttrTokenBase : FormulaToken
	{
		protected AttrTokenBase()
			: base(TokenClass.Control)
		{
		}

		public abstract AttrType Type { get; }

		public override Token Token
		{
			get { return Token.Attr; }
		}
	}
}
