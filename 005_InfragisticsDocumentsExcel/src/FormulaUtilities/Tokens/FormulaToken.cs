using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// Base for every token of a parsed formula, kept in postfix order.
	/// </summary>
	internal abstract class FormulaToken
	{
		#region Creation from BIFF8 ptg ids

		/// <summary>
		/// Creates an empty token for a BIFF8 ptg id ([MS-XLS] 2.5.198); its data is read afterwards
		/// by the load visitor. Returns null for ids this version does not know (the formula is
		/// then not loaded further). Attribute tokens (0x19) are made by <see cref="CreateComplexToken"/>.
		/// </summary>
		internal static FormulaToken CreateSimpleToken(BiffRecordStream stream, byte tokenId)
		{
			switch (tokenId)
			{
				case 0x01: return new ExpToken();
				case 0x02: return new TblToken();
				case 0x03: return AddOperator.Instance;
				case 0x04: return SubOperator.Instance;
				case 0x05: return MulOperator.Instance;
				case 0x06: return DivOperator.Instance;
				case 0x07: return PowerOperator.Instance;
				case 0x08: return ConcatOperator.Instance;
				case 0x09: return LTOperator.Instance;
				case 0x0A: return LEOperator.Instance;
				case 0x0B: return EQOperator.Instance;
				case 0x0C: return GEOperator.Instance;
				case 0x0D: return GTOperator.Instance;
				case 0x0E: return NEOperator.Instance;
				case 0x0F: return IsectOperator.Instance;
				case 0x10: return UnionOperator.Instance;
				case 0x11: return RangeOperator.Instance;
				case 0x12: return UplusOperator.Instance;
				case 0x13: return UminusOperator.Instance;
				case 0x14: return PercentOperator.Instance;
				case 0x15: return new ParenToken();
				case 0x16: return MissArgToken.Instance;
				case 0x17: return new StrToken();
				case 0x1C: return new ErrToken();
				case 0x1D: return new BoolToken();
				case 0x1E: return new IntToken();
				case 0x1F: return new NumberToken();
			}

			if (tokenId < 0x20 || tokenId > 0x7F)
				return null;

			// Classified tokens: bits 5-6 give the class (reference 0x20, value 0x40, array 0x60),
			// the low 5 bits the token.
			TokenClass tokenClass = (TokenClass)(tokenId & 0x60);
			switch (tokenId & 0x1F)
			{
				case 0x00: return new ArrayToken(tokenClass);
				case 0x01: return new FunctionOperator(tokenClass);
				case 0x02: return new FunctionVOperator(tokenClass);
				case 0x03: return new NameToken(tokenClass, false);
				case 0x04: return new RefToken(tokenClass);
				case 0x05: return new AreaToken(tokenClass);
				case 0x06: return new MemAreaOperator(tokenClass);
				case 0x07: return new MemErrOperator(tokenClass);
				case 0x08: return new MemNoMemOperator(tokenClass);
				case 0x09: return new MemFuncOperator(tokenClass);
				case 0x0A: return new RefErrToken(tokenClass);
				case 0x0B: return new AreaErrToken(tokenClass);
				case 0x0C: return new RefNToken(tokenClass);
				case 0x0D: return new AreaNToken(tokenClass);
				case 0x19: return new NameXToken(tokenClass, false);
				case 0x1A: return new Ref3DToken(tokenClass);
				case 0x1B: return new Area3DToken(tokenClass);
				case 0x1C: return new RefErr3dToken(tokenClass);
				case 0x1D: return new AreaErr3DToken(tokenClass);
				default: return null;
			}
		}

		/// <summary>
		/// Creates the attribute token (ptgAttr, 0x19) of the attribute type byte that follows the
		/// ptg id; the rest of its data is read by the load visitor. Returns null for unknown types.
		/// </summary>
		internal static FormulaToken CreateComplexToken(BiffRecordStream stream, byte tokenId, ref byte[] data, ref int dataIndex)
		{
			if (tokenId != 0x19)
				return CreateSimpleToken(stream, tokenId);

			byte attrType = stream.ReadByteFromBuffer(ref data, ref dataIndex);
			switch (attrType)
			{
				case 0x01: return new AttrVolatileToken();
				case 0x02: return new AttrIfToken();
				case 0x04: return new AttrChooseToken();
				case 0x08: return new AttrSkipToken();
				case 0x10: return new AttrSumToken();
				case 0x40: return new AttrSpaceToken();
				case 0x41: return new AttrSpaceVolitileToken();
				default: return null;
			}
		}

		#endregion // Creation from BIFF8 ptg ids

		private TokenClass tokenClass;

		protected FormulaToken(TokenClass tokenClass)
		{
			this.tokenClass = tokenClass;
		}

		public abstract void Accept(FormulaTokenVisitor visitor);
		public abstract TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor);
		public abstract TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument);

		public abstract Token Token { get; }

		public abstract string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo);

		/// <summary>
		/// Whether this token means the same in <paramref name="sourceContext"/> as
		/// <paramref name="comparisonToken"/> in <paramref name="comparisonContext"/>. Here: whether
		/// both are of the same type and class; tokens with data compare it in their overrides.
		/// </summary>
		public virtual bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
		{
			if (comparisonToken == null || comparisonToken.GetType() != this.GetType())
				return false;

			return this.TokenClass == comparisonToken.TokenClass;
		}

		/// <summary>
		/// Whether the token is an operator on references (intersection, union, range).
		/// </summary>
		public virtual bool IsReferenceOperator
		{
			get { return false; }
		}

		/// <summary>
		/// The class the token's value is given in: reference, value or array.
		/// </summary>
		public virtual TokenClass TokenClass
		{
			get { return this.tokenClass; }
			set { this.tokenClass = value; }
		}
	}
}
