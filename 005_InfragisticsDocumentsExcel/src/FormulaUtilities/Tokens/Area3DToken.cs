/*
 * Represents a range on a given worksheet with fixed addresses, since AreRelativeAddressesOffsets
 * is false. GetCalcValue makes the range absolute through the context, returns #REF! if the result
 * is invalid, and otherwise asks the worksheet reference for a calc reference. Unlike the offset
 * variant, it does not check the owning cell. The Token code depends on the token class, and
 * ToString puts the reference name before the range text. AreaErr3DToken derives from this class
 * and inherits its reference and string output.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	#region Area3DToken

	internal class Area3DToken : AreaToken
	{
		#region Members

		/// <summary>
		/// The sheet part. This stays null when the class-only constructor is used.
		/// </summary>
		private Infragistics.Documents.Excel.Serialization.WorksheetReference worksheetReference;

		#endregion // Members

		#region Constructor

		/// <summary>
		/// This constructor sets only the class. AreaErr3DToken calls it through its own class-only
		/// constructor.
		/// </summary>
		public Area3DToken(TokenClass tokenClass) : base(tokenClass)
		{
		}
		public Area3DToken(Infragistics.Documents.Excel.Serialization.WorksheetReference worksheetReference, CellAddressRange range) : base(range)
		{
			this.worksheetReference = worksheetReference;
		}

		public Area3DToken(Infragistics.Documents.Excel.Serialization.WorksheetReference worksheetReference, CellAddressRange range, TokenClass tokenClass) : base(range, tokenClass)
		{
			this.worksheetReference = worksheetReference;
		}

		#endregion // Constructor

		#region Accept

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitArea3DToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitArea3DToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitArea3DToken( this, argument );
		}

		#endregion // Accept

		#region AreRelativeAddressesOffsets

		/// <summary>
		/// False: relative parts are read as addresses, so the same token gives the same range in
		/// any cell.
		/// </summary>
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
			// Copies the sheet, range and class, so the error token keeps its text but evaluates
			// to #REF!.
			return new AreaErr3DToken( this.worksheetReference, this.CellAddressRange, this.TokenClass );
		} 
		#endregion CreateEquivalentRefErrorToken

		#region GetCalcValue

		public override object GetCalcValue(FormulaContext context)
		{
			// get the absolute addresses from the area.
            WorksheetRegionAddress wrAddress = this.CellAddressRange.ToAbsoluteAddress(context, AreRelativeAddressesOffsets, true);
            // A range that can't be made absolute gives #REF!, not an exception.
            if (false == wrAddress.IsValid)
				return ExcelReferenceError.Instance;
			
			return this.worksheetReference.GetCalcReference( wrAddress );
		}

		#endregion // GetCalcValue

		#region Token

		public override Token Token
		{
			get
			{
				// Reference, Value and Array each map to a 3D area code of their own.
				switch (this.TokenClass)
				{
					// We need to use the "New" equivalents of the 3d area tokens.
					//
					case TokenClass.Reference: return Token.Area3DR;
					case TokenClass.Value: return Token.Area3DV;
					case TokenClass.Array: return Token.Area3DA;
					default:
						// Any other class falls back to the value code, the same as
						// TokenClass.Value.
						return Token.Area3DV;
				}
			}
		}

		#endregion // Token

		#region GetStringRepresentation
		public override string ToString(FormulaContext context, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo getFormulaStringInfo)
		{
			// The reference may be deleted.
			// 
			string reference = this.worksheetReference.GetReferenceName(getFormulaStringInfo, false);

			// When the reference is deleted, only "#REF!" is written, not "#REF!" followed by the
			// range.
			if ("#REF!" == reference)
				return reference;

			return reference + base.ToString(context, getFormulaStringInfo);
		}

		#endregion

		#region WorksheetReference

		/// <summary>
		/// Gets and sets the sheet reference read by GetCalcValue and ToString.
		/// </summary>
		public override WorksheetReference WorksheetReference
		{
			get { return this.worksheetReference; }
			set { this.worksheetReference = value; }
		} 

		#endregion // WorksheetReference
	} 
	#endregion // Area3DToken
}
