using System;
using System.Diagnostics;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// Internal class defining the TBL control Token.
	/// </summary>
	internal class TblToken : SpecialFormulaToken
	{
		#region Methods

		/// <summary>
		/// Data-table cells always use the Control token class; the other constructors chain here
		/// so that stays true.
		/// </summary>
		public TblToken() : base(TokenClass.Control)
		{
		}

		/// <summary>
		/// CellAddress takes the row before the column, the reverse of this constructor's
		/// parameters. Both flags are passed as false.
		/// </summary>
		public TblToken( short firstColumn, int firstRow )
			: this( new CellAddress( firstRow, false, firstColumn, false ) )
		{
		}

		public TblToken( CellAddress cellAddress ) : this()
		{
			this.cellAddress = cellAddress;
		}

		#region Visitor pattern methods (FormulaTokenVisitor, FormulaTokenVisitor<TResult>, FormulaTokenVisitor<TArgument, TResult>)

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitTblToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitTblToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitTblToken( this, argument );
		}
		#endregion  Visitor pattern methods (FormulaTokenVisitor, FormulaTokenVisitor<TResult>, FormulaTokenVisitor<TArgument, TResult>)

		#endregion // Methods

		#region Properties

		#region IsCellReference
		/// <summary> Gets a value indicating whether the token is a cell reference</summary>
		public override bool IsCellReference
		{
			get
			{
				// Reported as a cell reference although its token class is Control, so code that
				// looks for cell references treats it as one.
				return true;
			}
		}
		#endregion // IsCellReference

		#region Token
		/// <summary> Gets the Token as a <see cref="Token"/>.
		/// </summary>
		public override Token Token
		{
			get
			{
				return Documents.Excel.FormulaUtilities.Tokens.Token.Tbl;
			}
		}
		#endregion // Token

		#region CellAddress

		/// <summary>
		/// Gets/Sets the cell address of the TblToken.
		/// </summary>
		public CellAddress CellAddress
		{
			get
			{
				return this.cellAddress;
			}
			set
			{
				this.cellAddress = value;
			}
		}
		#endregion // CellAddress

		#endregion // Properties

		#region Base Class Overrides

		#region IsEquivalentTo
		/// <summary>
		/// Compares the current Token to the specified formula
		/// <paramref name="sourceContext" /> to determine if the current Token's
		/// formula is equivalent to the specified formula.
		/// </summary>
		/// <param name="sourceContext">The formula context upon which the recipient method is performed.</param>
		/// <param name="comparisonToken">The formula whose relationship to the recipient formula will be tested.</param>
		/// <param name="comparisonContext">The formula context upon which the <paramref name="comparisonToken" /> will be compared.</param>
		/// <returns>true if the formulas are equivalent; false otherwise.</returns>
		/// <remarks>
		/// Two formulas are considered equivilent if the following requirements are met:
		/// <list type="bullet">
		/// <item>Tokens in each position are the same.</item>
		/// <item>Each function has the same number of arguments.</item>
		/// <item>Constant values are equal.</item>
		/// <item>Cell references consist of the same cell, or corresponding "adjacent" cells when
		/// 'relative' references are involved.</item>
		/// <item>Range operators involve equivalent ranges using the same rules applied to
		/// reference tokens.</item>
		/// </list>
		/// </remarks>
		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			DebugUtilities.VerifyNonNullArgument( sourceContext, "sourceContext" );

			// The base check runs first; only after it passes is comparisonToken assumed to be a
			// TblToken and cast.
			if ( !base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) )
				return false;

			Debug.Assert( sourceContext.HasCellContext, "Worksheet context required for a Tbl token." );
			Debug.Assert( comparisonContext.HasCellContext, "Worksheet context required for a Tbl token." );

			// If the worksheets aren't the same, they can't be equivalent (tables only exist on a particular worksheet).
			if ( sourceContext.Worksheet != comparisonContext.Worksheet )
				return false;

			Debug.Assert( comparisonToken is TblToken, "The formula returned an inequivalent class." );
			TblToken otherToken = (TblToken)comparisonToken;
			// Compares the stored addresses as they are, not the worksheet cells they resolve to.
			return this.cellAddress.Equals( otherToken.cellAddress );
		}
		#endregion // IsEquivalentTo

		#region ToString

		/// <summary>
		/// Returns a string representation of the token.
		/// </summary>
		/// <param name="context">A reference to the <see cref="FormulaContext"/>.</param>
		/// <param name="getFormulaStringInfo">An object containing flags to indicate whether the string is being created for display or save purposes.</param>
		/// <returns>A string representation of the token using the basic syntax.</returns>
		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			Debug.Assert( context.HasCellContext, "A worksheet cell location is required for the TblToken." );
			// Resolves the stored address against the cell in the context to find the actual
			// worksheet cell of the table interior.
			WorksheetCellAddress worksheetAddress = this.cellAddress.ToAbsoluteAddress( context, false, true );

			// Always return a formula string for a data table region cell if possible
			// and not the logical 'TABLE(rowinputcell,colinputcell)' formula, which cannot be parsed by Excel.
			// Return a similar expression just to show something where the passed in getFormulaStringInfo argument
			// is ignored. Always try to get the part of the orig. formula associated with the data table cell
			if ( worksheetAddress.IsValid && context.Worksheet != null )
			{
				WorksheetRow row = context.Worksheet.Rows[worksheetAddress.RowIndex];
				WorksheetDataTable dataTable = row.GetCellAssociatedDataTableInternal( worksheetAddress.ColumnIndex );

				// The data table is looked up through the resolved cell's row, so the text shown
				// comes from the table rather than from this token.
				if ( dataTable != null )
					return dataTable.GetDisplayFormula();
			}

			// Reached when the address cannot be resolved, there is no worksheet or no data table. This text is
			// for display and cannot be parsed back as a formula.
			return "<Data Table Interior, Source: " + this.cellAddress.ToString( context, false ) + ">";
		}
		#endregion // ToString

		#endregion // Base Class Overrides

        #region Private Members
        private CellAddress cellAddress;
		#endregion // Private Members

	}
}
