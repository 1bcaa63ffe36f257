/*
 * Marks a sheet-qualified range that no longer points anywhere valid. GetCalcValue always returns
 * the invalid cell reference error, whatever the context. IsReferenceError is true. The Token code
 * depends on the class, with RefErrV as the fallback. Constructors, reference handling and
 * ToString all come from Area3DToken, so the sheet and range text still appear when the formula is
 * written out.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	#region AreaErr3DToken

	internal class AreaErr3DToken : Area3DToken
	{
		#region Constructor

		public AreaErr3DToken(TokenClass tokenClass) : base(tokenClass)
		{
		}
		public AreaErr3DToken(Infragistics.Documents.Excel.Serialization.WorksheetReference worksheet, CellAddressRange range, TokenClass tokenClass) : base(worksheet, range, tokenClass)
		{
		}

		#endregion // Constructor

		#region Accept

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitAreaErr3DToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitAreaErr3DToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitAreaErr3DToken( this, argument );
		}

		#endregion // Accept

		#region AreRelativeAddressesOffsets

		public override bool AreRelativeAddressesOffsets
		{
			get { return false; }
		}

		#endregion // AreRelativeAddressesOffsets

		#region GetCalcValue

		/// <summary>
		/// The context is ignored: the result is always the converted InvalidCellReference error.
		/// </summary>
		public override object GetCalcValue( FormulaContext context )
		{
			// An error token just represents an invalid cell reference so just return the
			// invalid cell reference error value.
			return ErrorValue.InvalidCellReference.ToCalcErrorValue();
		}

		#endregion // GetCalcValue

		#region IsReferenceError

		/// <summary>
		/// True, so callers can treat this as an error without evaluating it.
		/// </summary>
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
				// Reference and Array both give AreaErr3dR, and Value gives AreaErr3dV.
				switch (this.TokenClass)
				{
					case TokenClass.Reference: return Token.AreaErr3dR;
					case TokenClass.Value: return Token.AreaErr3dV;
					case TokenClass.Array: return Token.AreaErr3dR;
					default:
						// Any other class gives the plain RefErrV code.
						return Token.RefErrV;
				}
			}
		}

		#endregion // Token
	} 
	#endregion // AreaErr3DToken
}
