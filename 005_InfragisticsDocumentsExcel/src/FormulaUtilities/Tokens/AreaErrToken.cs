using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	#region AreaErrToken

	/// <summary>
	/// A same-sheet invalid area. It holds no range or sheet, and it always evaluates and is
	/// written as "#REF!".
	/// </summary>
	internal class AreaErrToken : CellReferenceToken
	{
		#region Constructor

		public AreaErrToken(TokenClass tokenClass) : base(tokenClass)
		{
		}

		#endregion // Constructor

		#region Accept

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitAreaErrToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitAreaErrToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitAreaErrToken( this, argument );
		}

		#endregion // Accept

		#region AreRelativeAddressesOffsets

		public override bool AreRelativeAddressesOffsets
		{
			get { return false; }
		}

		#endregion // AreRelativeAddressesOffsets

		#region CreateEquivalentRefErrorToken

		/// <summary>
		/// Creates the reference error token equivalent to the current token.
		/// </summary>
		/// <returns>The new token that represents the error equivalent</returns>
		public override CellReferenceToken CreateEquivalentRefErrorToken( )
		{
			// This is already an error token, so the same instance is returned rather than a copy.
			return this;
		} 
		#endregion CreateEquivalentRefErrorToken

		#region GetCalcValue

		/// <summary>
		/// The context is ignored; the result is always the same error value.
		/// </summary>
		public override object GetCalcValue( FormulaContext context )
		{
			// An error token just represents an invalid cell reference so just return the
			// invalid cell reference error value.
			return ErrorValue.InvalidCellReference.ToCalcErrorValue();
		}

		#endregion // GetCalcValue

		#region IsReferenceError

		public override bool IsReferenceError
		{
			get { return true; }
		}

		#endregion // IsReferenceError

		#region Token

		public override Token Token
		{
			get
			{
				switch (this.TokenClass)
				{
					case TokenClass.Reference: return Token.AreaErrR;
					case TokenClass.Value: return Token.AreaErrV;
					case TokenClass.Array: return Token.AreaErrA;

					default:
						// we shouldnt have a ref error that isnt one of the above classes.  if we do return
						// the value class.
						return Token.RefErrV;
				}
			}
		}

		#endregion // Token

		#region GetStringRepresentation

		public override string ToString(FormulaContext context, Serialization.GetFormulaStringInfo getFormulaStringInfo)
		{
			// No sheet or range is stored, so the text is always "#REF!", whatever the culture or
			// context.
			return "#REF!";
		}

		#endregion
	} 
	#endregion // AreaErrToken
}
