using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// Base for every token of a parsed formula, kept in postfix order.
	/// </summary>
	internal abstract class FormulaToken
	{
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
