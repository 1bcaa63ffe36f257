using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// Internal class for the union operator.
	/// </summary>
	class UnionOperator : BinaryOperatorToken
	{
		#region Private Properties

		/// <summary>
		/// Union only ever yields a reference, so there is a single instance in the Reference class
		/// and no Array variant.
		/// </summary>
		private UnionOperator()
			: base( TokenClass.Reference )
		{
		}

		#endregion // Private Properties

		#region Public Properties

		#region Instance - 'Reference' class

		/// <summary>
		/// Gets an instance of the 'Reference' class.
		/// </summary>
		public static readonly UnionOperator Instance = new UnionOperator();

		#endregion // Instance - 'Reference' class

		#region IsReferenceOperator

		/// <summary>
		/// Returns true if this token represents a reference operator that produces a reference.
		/// </summary>
		public override bool IsReferenceOperator
		{
			get
			{
				// Combining two references gives a reference, not a value.
				return true;
			}
		}

		#endregion // IsReferenceOperator

		#region Precedence

		/// <summary> Gets the precedence of the Token.</summary>
		public override int Precedence
		{
			get
			{
				return 2;
			}
		}

		#endregion // Precedence

		#region Token

		/// <summary> Gets the Token as a <see cref="Token"/>.
		/// </summary>
		public override Token Token
		{
			get
			{
				// The printed symbol is resolved from the culture's decimal separator, so the same
				// token can print differently under different cultures.
				return Documents.Excel.FormulaUtilities.Tokens.Token.Union;
			}
		}

		#endregion // Token

		#endregion // Public Properties

		#region Base Class Overrides

		#region ToString

		/// <summary>
		/// Returns a string representation of the token.
		/// </summary>
		/// <param name="context">A reference to the <see cref="FormulaContext"/>.</param>
		/// <param name="getFormulaStringInfo">An object containing flags to indicate whether the string is being created for display or save purposes.</param>
		/// <returns>A string representation of the token using the basic syntax.</returns>
		public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
		{
			// Use the FormulaParser static method to retrieve the resolved union operator.
			return FormulaParser.GetUnionOperatorResolved( context.Culture.NumberFormat.NumberDecimalSeparator ).ToString();
		}

		#endregion // ToString

		#endregion // Base Class Overrides
	}
}
