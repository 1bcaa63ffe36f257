using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// Base for the attribute tokens (PtgAttr); the sub-type is given by <see cref="Type"/>.
	/// </summary>
	internal abstract class AttrTokenBase : FormulaToken
	{
		/// <summary>
		/// The sub-types of the attribute token (the option byte of PtgAttr).
		/// </summary>
		internal enum AttrType : byte
		{
			Volatile = 0x01,
			If = 0x02,
			Choose = 0x04,
			Skip = 0x08,
			Sum = 0x10,
			Space = 0x40,
			SpaceVolatile = 0x41,
		}

		protected AttrTokenBase()
			: base(TokenClass.Control)
		{
		}

		public abstract AttrType Type { get; }

		public override Token Token
		{
			get { return Token.Attr; }
		}

		/// <summary>
		/// Attributes are not written in formula text unless a sub-type says otherwise.
		/// </summary>
		public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
		{
			return string.Empty;
		}

		/// <summary>
		/// Whether the formula is recalculated on every calculation because of this token.
		/// </summary>
		public virtual bool Volatile
		{
			get { return false; }
		}
	}
}
