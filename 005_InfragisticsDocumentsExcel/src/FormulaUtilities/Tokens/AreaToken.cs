/*
 * Represents a reference to a rectangular region on the formula's own worksheet, given by the
 * addresses of its corners. Visitors reach it through the three Accept overloads, which all
 * dispatch to VisitAreaToken. Evaluation resolves the corners against the formula context into an
 * absolute region and returns the worksheet's cached reference for it. The token class picks which
 * of the three area token ids it is written as.
 */
using System;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A reference to a rectangular region on the formula's own worksheet (PtgArea).
	/// </summary>
	internal class AreaToken : CellReferenceToken
	{
		private CellAddressRange cellAddressRange;

		/// <summary>
		/// Leaves the range null; it is set afterwards through CellAddressRange, as for tokens
		/// created from a ptg id.
		/// </summary>
		public AreaToken(TokenClass tokenClass)
			: base(tokenClass)
		{
		}

		public AreaToken(CellAddressRange range)
			: this(range, TokenClass.Reference)
		{
		}

		public AreaToken(CellAddressRange range, TokenClass tokenClass)
			: base(tokenClass)
		{
			this.cellAddressRange = range;
		}

		public override void Accept(FormulaTokenVisitor visitor)
		{
			visitor.VisitAreaToken(this);
		}

		public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
		{
			return visitor.VisitAreaToken(this);
		}

		public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
		{
			return visitor.VisitAreaToken(this, argument);
		}

		public override bool AreRelativeAddressesOffsets
		{
			get { return false; }
		}

		public override CellReferenceToken CreateEquivalentRefErrorToken()
		{
			return new AreaErrToken(this.TokenClass);
		}

		public override object GetCalcValue(FormulaContext context)
		{
			Worksheet worksheet = context.Worksheet;

			if (worksheet == null)
				return ExcelReferenceError.Instance;

			WorksheetRegionAddress address = this.CellAddressRange.ToAbsoluteAddress(context, this.AreRelativeAddressesOffsets, true);

			// A region past the edge of the sheet evaluates as a reference error.
			if (!address.IsValid)
				return ExcelReferenceError.Instance;

			// Valid regions go through the worksheet's region cache, so repeated evaluations of
			// one region share its cached reference.
			return worksheet.GetCachedRegion(address).CalcReference;
		}

		public override bool HasRelativeAddresses
		{
			// A token built with only a class has no range until one is set, so it reports no
			// relative addresses then.
			get { return this.cellAddressRange != null && this.cellAddressRange.HasRelativeAddresses; }
		}

		public override bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
		{
			if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
				return false;

			// This cast holds because the base check already required the same runtime type.
			AreaToken other = (AreaToken)comparisonToken;

			// Each side resolves in its own context, so relative areas in different cells compare
			// equal when they land on the same region.
			return this.CellAddressRange.ToAbsoluteAddress(sourceContext, this.AreRelativeAddressesOffsets, false)
				.Equals(other.CellAddressRange.ToAbsoluteAddress(comparisonContext, other.AreRelativeAddressesOffsets, false));
		}

		public override Token Token
		{
			get
			{
				switch (this.TokenClass)
				{
					case TokenClass.Reference:
						return Token.AreaR;

					case TokenClass.Array:
						return Token.AreaA;
				}

				// Value, and any class other than Reference or Array, is written as AreaV.
				return Token.AreaV;
			}
		}

		public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
		{
			return this.CellAddressRange.ToString(context, this.AreRelativeAddressesOffsets);
		}

		/// <summary>
		/// The addresses of the region's corners.
		/// </summary>
		public CellAddressRange CellAddressRange
		{
			get { return this.cellAddressRange; }
			set { this.cellAddressRange = value; }
		}
	}
}
