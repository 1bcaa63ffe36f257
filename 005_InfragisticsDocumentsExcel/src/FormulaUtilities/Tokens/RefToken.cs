/*
 * Stands for one cell on the formula's own sheet, keeping its address in a CellAddress.
 * Evaluation, equivalence checks and text output each resolve that address through a
 * FormulaContext and pass AreRelativeAddressesOffsets, which is false here. The token class
 * selects which of the RefR, RefA or RefV token ids is reported.
 */
using System;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A reference to a single cell on the formula's own worksheet (PtgRef).
	/// </summary>
	internal class RefToken : CellReferenceToken
	{
		private CellAddress cellAddress;

		/// <summary>
		/// Leaves the address null until the CellAddress property is set, and HasRelativeAddresses
		/// then reports false.
		/// </summary>
		public RefToken(TokenClass tokenClass)
			: base(tokenClass)
		{
		}

		public RefToken(CellAddress cellAddress)
			: this(cellAddress, TokenClass.Reference)
		{
		}

		public RefToken(CellAddress cellAddress, TokenClass tokenClass)
			: base(tokenClass)
		{
			this.cellAddress = cellAddress;
		}

		public override void Accept(FormulaTokenVisitor visitor)
		{
			visitor.VisitRefToken(this);
		}

		public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
		{
			return visitor.VisitRefToken(this);
		}

		public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
		{
			return visitor.VisitRefToken(this, argument);
		}

		public override bool AreRelativeAddressesOffsets
		{
			get { return false; }
		}

		public override CellReferenceToken CreateEquivalentRefErrorToken()
		{
			return new RefErrToken(this.TokenClass);
		}

		public override object GetCalcValue(FormulaContext context)
		{
			Worksheet worksheet = context.Worksheet;

			// Without a worksheet in the context there is nothing to look the cell up in, so the
			// result is the reference error value.
			if (worksheet == null)
				return ExcelReferenceError.Instance;

			WorksheetCellAddress address = this.CellAddress.ToAbsoluteAddress(context, this.AreRelativeAddressesOffsets, true);

			// An address that does not resolve to a valid cell also yields the reference error, so
			// the row lookup below is never reached with it.
			if (!address.IsValid)
				return ExcelReferenceError.Instance;

			// The result is the cell's calc reference, not its value, so callers receive a
			// reference to the cell.
			return worksheet.Rows[address.RowIndex].GetCellCalcReference(address.ColumnIndex);
		}

		public override bool HasRelativeAddresses
		{
			get { return this.cellAddress != null && this.cellAddress.HasRelativeAddresses; }
		}

		public override bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
		{
			if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
				return false;

			RefToken other = (RefToken)comparisonToken;

			// Addresses are compared as the cells they resolve to, so a relative and an offset form
			// of the same cell match.
			return this.CellAddress.ToAbsoluteAddress(sourceContext, this.AreRelativeAddressesOffsets, false)
				.Equals(other.CellAddress.ToAbsoluteAddress(comparisonContext, other.AreRelativeAddressesOffsets, false))
				&& this.CellAddress.RowAddressIsRelative == other.CellAddress.RowAddressIsRelative
				&& this.CellAddress.ColumnAddressIsRelative == other.CellAddress.ColumnAddressIsRelative;
		}

		public override Token Token
		{
			get
			{
				// The Reference class maps to RefR and the Array class to RefA, and any other
				// class falls through to RefV.
				switch (this.TokenClass)
				{
					case TokenClass.Reference:
						return Token.RefR;

					case TokenClass.Array:
						return Token.RefA;
				}

				return Token.RefV;
			}
		}

		public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
		{
			// The text comes from the address alone, and getFormulaStringInfo is not consulted.
			return this.CellAddress.ToString(context, this.AreRelativeAddressesOffsets);
		}

		/// <summary>
		/// The address of the cell.
		/// </summary>
		public CellAddress CellAddress
		{
			get { return this.cellAddress; }
			set { this.cellAddress = value; }
		}
	}
}
