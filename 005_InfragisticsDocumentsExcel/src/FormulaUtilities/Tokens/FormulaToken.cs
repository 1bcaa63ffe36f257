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

		public virtual TokenClass TokenClass
		{
			get { return this.tokenClass; }
			set { this.tokenClass = value; }
		}
	}
}
