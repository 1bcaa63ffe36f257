using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// Biffs the sub operator.
	/// </summary>
	class SubOperator : BinaryOperatorToken
	{
		#region Private Properties

		/// <summary>
		/// Private so only the two shared instances below exist; callers pick Instance or
		/// InstanceArrayClass by the token class they need.
		/// </summary>
		private SubOperator( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		#endregion // Private Properties

		#region Public Properties

		#region Instance - 'Value' class

		/// <summary>
		/// Gets an instance of the 'Value' class.
		/// </summary>
		public static readonly SubOperator Instance = new SubOperator( TokenClass.Value );

		#endregion // Instance - 'Value' class

		#region InstanceArrayClass - 'Array' class

		/// <summary>
		/// Gets an instance of the 'Array' class.
		/// </summary>
		public static readonly SubOperator InstanceArrayClass = new SubOperator( TokenClass.Array );

		#endregion // InstanceArrayClass - 'Array' class

		#region Precedence

		/// <summary> Gets the precedence of the Token.</summary>
		public override int Precedence
		{
			get
			{
				// Only meaningful against the Precedence of other tokens: subtraction sits at 6,
				// unary plus and minus at 3, union at 2.
				return 6;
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
				// Unary minus prints the same "-" text, so the two are told apart by this Token
				// value, not by their string form.
				return Documents.Excel.FormulaUtilities.Tokens.Token.Sub;
			}
		}

		#endregion // Token

		#region TokenClass

		/// <summary>
		/// Sets the TokenClass of the token
		/// </summary>
		public override TokenClass TokenClass
		{
			// Discarding the value also protects the shared static instances. A setter that stored
			// it would change the class of every formula holding that instance.
			set
			{
				//  token of this type have fixed TokenClass
				// Note: When a formula is parsed, a SubOperator token may initially be created
				// with an Undefined token class. And once a matching OperatorToken is found
				// the SubOperator token class gets corrected by the parser by simply setting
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
