/*
 * Represents a range with no sheet part whose relative rows and columns are offsets from the
 * formula's owning cell, since AreRelativeAddressesOffsets is true. The constructors pass the
 * range and class to AreaToken. The Accept overloads send the visitor to VisitAreaNToken. Token
 * maps the class to an AreaN code. Area3DNToken derives from this class and adds a worksheet
 * reference.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	#region AreaNToken

	internal class AreaNToken : AreaToken
	{
		#region Constructor

		public AreaNToken(TokenClass tokenClass) : base(tokenClass)
		{
		}

		// Constructor that doesn't take a TokenClass, since the members don't need a token class.
		public AreaNToken(CellAddressRange range) : base(range)
		{
		}
		public AreaNToken(CellAddressRange range, TokenClass tokenClass) : base(range, tokenClass)
		{
		}

		#endregion // Constructor

		#region Accept

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitAreaNToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitAreaNToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitAreaNToken( this, argument );
		}

		#endregion // Accept

		#region AreRelativeAddressesOffsets

		/// <summary>
		/// True: relative parts are offsets, so the range they cover depends on the evaluating
		/// cell.
		/// </summary>
		public override bool AreRelativeAddressesOffsets
		{
			get { return true; }
		}

		#endregion // AreRelativeAddressesOffsets

		#region Token

		public override Token Token
		{
			get
			{
				// Reference, Value and Array each have their own AreaN code.
				switch (this.TokenClass)
				{
					case TokenClass.Reference: return Token.AreaNR;
					case TokenClass.Value: return Token.AreaNV;
					case TokenClass.Array: return Token.AreaNA;

						// no AreaNB

					default:
						// There is no blank-class code, so any other class falls back to AreaNV.
						return Token.AreaNV;
				}
			}
		}

		#endregion Token
	} 
	#endregion // AreaNToken
}
