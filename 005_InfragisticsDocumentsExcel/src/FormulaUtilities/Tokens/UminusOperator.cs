using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// Biff internal class for the Uminus operator.
	/// </summary>
	class UminusOperator : UnaryOperatorToken
	{
		#region Private Properties

		/// <summary>
		/// Private so only the two shared instances exist; the token class is fixed when each is
		/// built.
		/// </summary>
		private UminusOperator( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		#endregion // Private Properties

		#region Public Properties

		#region Instance - 'Value' class

		/// <summary>
		/// Gets an instance of the 'Value' class.
		/// </summary>
		public static readonly UminusOperator Instance = new UminusOperator( TokenClass.Value );

		#endregion // Instance - 'Value' class

		#region InstanceArrayClass - 'Array' class

		/// <summary>
		/// Gets an instance of the 'Array' class.
		/// </summary>
		public static readonly UminusOperator InstanceArrayClass = new UminusOperator( TokenClass.Array );

		#endregion // InstanceArrayClass - 'Array' class

		#region IsRightAssociative

		/// <summary>
		/// Indicates whether the sub-formula represented by this token is composed as right-associative.
		/// </summary>
		public override bool IsRightAssociative
		{
			get
			{
				// Right-associative so repeated signs nest from the right: --A is read as -(-A).
				return true;
			}
		}

		#endregion // IsRightAssociative

		#region Precedence

		/// <summary> Gets the precedence of the Token.</summary>
		public override int Precedence
		{
			get
			{
				// Shares precedence 3 with unary plus so both signs are treated alike; subtraction
				// uses 6.
				return 3;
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
				// Prints the same "-" as subtraction, so the two are told apart only by this Token
				// value.
				return Documents.Excel.FormulaUtilities.Tokens.Token.Uminus;
			}
		}

		#endregion // Token

		#region TokenClass

		/// <summary>
		/// Sets the TokenClass of the token
		/// </summary>
		public override TokenClass TokenClass
		{
			// Discarding the value keeps the shared static instances unchanged. Storing it would
			// alter the class of every formula using that instance.
			set
			{
				//  token of this type have fixed TokenClass
            // Note: When a formula is parsed, a UminusOperator token may initially be created
            // with an Undefined token class. And once a matching OperatorToken is found
            // the UminusOperator token class gets corrected by the parser by simply setting
            // the 'TokenClass' property. If we were to throw an exception here like we do
            // in most of the other Infragistics.Excel.FormulaUtilities.Tokens classes, then
            // the correct operation of the parser would be broken. So we need to allow the
            // setting of the TokenClass, even though they can't really be changed.
			}
		}

		#endregion // TokenClass

		#endregion // Public Properties

		#region Base Class Overrides

		#region ToString

		/// <summary>
		/// Returns a string representation of the token.
		/// </summary>
		/// <param name="context">A reference to the <see cref="FormulaContext"/>.</param>
		/// <param name="getFormulaStringInfo">An object containing flags to indicate whether the string is being created for display or save purposes.</param>
		/// <returns>A string representation of the token using the basic syntax. For example: "-".</returns>
		public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
		{
			// Always just returns "-"
			return "-";
		}

		#endregion // ToString

		#endregion // Base Class Overrides
	}
}
