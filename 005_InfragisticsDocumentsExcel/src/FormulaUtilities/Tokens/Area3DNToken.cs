/*
 * Represents a range on a given worksheet whose relative parts are offsets from the cell that owns
 * the formula, since AreRelativeAddressesOffsets is true. GetCalcValue turns the range into an
 * absolute region using the context. It then asks the worksheet reference for the calc reference
 * of that region. ToString puts the reference name before the base class's range text, unless the
 * name is "#REF!". Converting to an error token keeps the sheet, range and class.
 */
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	#region Area3DNToken

	internal class Area3DNToken : AreaNToken
	{
		#region Members

		/// <summary>
		/// The sheet part of the reference. The setter lets it be swapped without rebuilding the
		/// range.
		/// </summary>
		private Infragistics.Documents.Excel.Serialization.WorksheetReference worksheetReference;

		#endregion // Members

		#region Constructor

		// Constructor that doesn't take a TokenClass, since the members don't need a token class.
		public Area3DNToken(Infragistics.Documents.Excel.Serialization.WorksheetReference worksheetReference, CellAddressRange range) : base(range)
		{
			this.worksheetReference = worksheetReference;
		}

		public Area3DNToken(Infragistics.Documents.Excel.Serialization.WorksheetReference worksheetReference, CellAddressRange range, TokenClass tokenClass) : base(range, tokenClass)
		{
			this.worksheetReference = worksheetReference;
		}

		#endregion // Constructor

		#region Accept

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitArea3DNToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitArea3DNToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitArea3DNToken( this, argument );
		}

		#endregion // Accept

		#region AreRelativeAddressesOffsets

		/// <summary>
		/// True: relative rows and columns are offsets, not fixed addresses, and ToAbsoluteAddress
		/// resolves them.
		/// </summary>
		public override bool AreRelativeAddressesOffsets
		{
			get { return true; }
		}

		#endregion // AreRelativeAddressesOffsets

		#region CreateEquivalentRefErrorToken

		/// <summary>
		/// Creates the reference error token equivalent to the current token.
		/// </summary>
		/// <returns>The new token that represents the error equivalent</returns>
		public override CellReferenceToken CreateEquivalentRefErrorToken( )
		{
			// Keeps the sheet, range and token class, so the error token still writes out the same
			// range text.
			return new AreaErr3DToken( this.worksheetReference, this.CellAddressRange, this.TokenClass );
		} 
		#endregion CreateEquivalentRefErrorToken

		#region GetCalcValue

		public override object GetCalcValue(FormulaContext context)
		{
			// With no valid owning cell the offsets cannot be resolved, so null is returned, not
			// an error value.
			if (false == context.OwningCellAddress.IsValid)
				return null;

			// get the absolute addresses from the area.
			WorksheetRegionAddress wrAddress = this.CellAddressRange.ToAbsoluteAddress(context, AreRelativeAddressesOffsets, true);
			// A region whose offsets land off the sheet becomes the #REF! error.
			if (false == wrAddress.IsValid)
				return ExcelReferenceError.Instance;

			return this.worksheetReference.GetCalcReference(wrAddress); 
		}

		#endregion // GetCalcValue

		#region GetStringRepresentation

		public override string ToString(FormulaContext context, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo getFormulaStringInfo)
		{
			// The reference may be deleted.
			// 
			string reference = this.worksheetReference.GetReferenceName(getFormulaStringInfo, false);

			// A deleted reference renders as "#REF!" by itself, with no range appended.
			if ("#REF!" == reference)
				return reference;

			return reference + base.ToString(context, getFormulaStringInfo);
		}

		#endregion // GetStringRepresentation

		#region WorksheetReference

		/// <summary>
		/// Gets and sets the sheet part of the reference.
		/// </summary>
		public override WorksheetReference WorksheetReference
		{
			get { return this.worksheetReference; }
			set { this.worksheetReference = value; }
		} 

		#endregion // WorksheetReference
	} 
	#endregion // Area3DNToken
}
