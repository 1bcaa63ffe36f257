using System;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A reference to a table or parts of a table, such as Table1[[#Data],[Column1]].
	/// </summary>
	internal class StructuredTableReference : ReferenceToken
	{
		private object tableReference;
		private string innerReference;
		private WorksheetRegion region;

		/// <param name="tableReference">The table.</param>
		/// <param name="innerReference">The text between the brackets, such as [#Data],[Column1].</param>
		/// <param name="region">The cells the reference stands for.</param>
		/// <param name="tokenClass">The token class.</param>
		public StructuredTableReference(object tableReference, string innerReference, WorksheetRegion region, TokenClass tokenClass)
			: base(tokenClass)
		{
			this.tableReference = tableReference;
			this.innerReference = innerReference;
			this.region = region;
		}

		public StructuredTableReference(StructuredTableReference token)
			: this(token.tableReference, token.innerReference, token.region, token.TokenClass)
		{
		}

		public override void Accept(FormulaTokenVisitor visitor)
		{
			visitor.VisitStructuredTableReference(this);
		}

		public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
		{
			return visitor.VisitStructuredTableReference(this);
		}

		public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
		{
			return visitor.VisitStructuredTableReference(this, argument);
		}

		public override object GetCalcValue(FormulaContext context)
		{
			if (this.region == null || this.region.Worksheet == null)
				return ExcelReferenceError.Instance;

			return this.region.CalcReference;
		}

		public override bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
		{
			if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
				return false;

			StructuredTableReference other = (StructuredTableReference)comparisonToken;
			return object.Equals(this.tableReference, other.tableReference)
				&& string.Equals(this.innerReference, other.innerReference, StringComparison.OrdinalIgnoreCase);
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

				return Token.AreaV;
			}
		}

		public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
		{
			NamedReferenceBase table = this.tableReference as NamedReferenceBase;
			string name = table == null ? string.Empty : table.Name;
			return name + "[" + this.innerReference + "]";
		}

		/// <summary>
		/// The cells the reference stands for.
		/// </summary>
		public WorksheetRegion Region
		{
			get { return this.region; }
		}

		/// <summary>
		/// The table the reference names.
		/// </summary>
		/// <summary>The workbook of the table: the workbook of the referenced table, or null when unknown.</summary>
		public Serialization.WorkbookReferenceBase WorkbookReference
		{
			get
			{
				WorksheetTable table = this.TableReference as WorksheetTable;
				Workbook workbook = table == null || table.Worksheet == null ? null : table.Worksheet.Workbook;
				return workbook == null ? null : workbook.CurrentWorkbookReference;
			}
		}

		public object TableReference
		{
			get { return this.tableReference; }
		}
	}
}
