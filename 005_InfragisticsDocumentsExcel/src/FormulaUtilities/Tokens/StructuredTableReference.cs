using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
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
			WorksheetRegion region = this.GetRegion(context);
			if (region == null || region.Worksheet == null)
				return ExcelReferenceError.Instance;

			return region.CalcReference;
		}

		/// <summary>
		/// The cells of the table as it is now that the text between the brackets names: the
		/// data rows unless #All, #Data, #Headers, #Totals or #This Row (the row of the formula's
		/// cell) say otherwise, of the columns named, or of all; null when a part is missing.
		/// </summary>
		internal WorksheetRegion GetRegion(FormulaContext context)
		{
			WorksheetTable table = this.GetTable(context);
			if (table == null)
				return this.region;

			WorksheetRegionAddress whole = table.WholeTableAddress;
			int firstDataRow = table.IsHeaderRowVisible ? whole.FirstRowIndex + 1 : whole.FirstRowIndex;
			int lastDataRow = table.IsTotalsRowVisible ? whole.LastRowIndex - 1 : whole.LastRowIndex;
			int firstRow = int.MaxValue, lastRow = -1;
			int firstColumn = int.MaxValue, lastColumn = -1;

			foreach (string item in GetItems(this.innerReference))
			{
				if (item.StartsWith("#", StringComparison.Ordinal))
				{
					int first = firstDataRow, last = lastDataRow;
					switch (item.ToUpperInvariant())
					{
						case "#ALL": first = whole.FirstRowIndex; last = whole.LastRowIndex; break;
						case "#DATA": break;
						case "#HEADERS": first = last = table.IsHeaderRowVisible ? whole.FirstRowIndex : -1; break;
						case "#TOTALS": first = last = table.IsTotalsRowVisible ? whole.LastRowIndex : -1; break;
						case "#THIS ROW":
							first = last = context.OwningCellAddress.RowIndex;
							if (first < firstDataRow || first > lastDataRow)
								return null;
							break;
						default: return null;
					}

					if (first < whole.FirstRowIndex || last > whole.LastRowIndex)
						return null;

					firstRow = Math.Min(firstRow, first);
					lastRow = Math.Max(lastRow, last);
					continue;
				}

				foreach (string name in item.Split(':'))
				{
					WorksheetTableColumn column = table.Columns[Regex.Replace(name, "'(.)", "$1")];
					if (column == null)
						return null;

					firstColumn = Math.Min(firstColumn, column.ColumnIndex);
					lastColumn = Math.Max(lastColumn, column.ColumnIndex);
				}
			}

			if (lastRow < 0)
			{
				firstRow = firstDataRow;
				lastRow = lastDataRow;
			}

			if (lastColumn < 0)
			{
				firstColumn = whole.FirstColumnIndex;
				lastColumn = whole.LastColumnIndex;
			}

			if (table.Worksheet == null || lastRow < firstRow)
				return null;

			return table.Worksheet.GetCachedRegion(firstRow, firstColumn, lastRow, lastColumn);
		}

		/// <summary>
		/// The keywords and column names between the brackets; the column names of a range are
		/// joined by ':'.
		/// </summary>
		private static List<string> GetItems(string innerReference)
		{
			List<string> items = new List<string>();
			StringBuilder item = new StringBuilder();
			bool isList = innerReference.TrimStart().StartsWith("[", StringComparison.Ordinal);
			int depth = 0;

			for (int i = 0; i < innerReference.Length; i++)
			{
				char c = innerReference[i];
				if (c == '\'' && i + 1 < innerReference.Length)
					item.Append(c).Append(innerReference[++i]);
				else if (isList && c == '[')
					depth++;
				else if (isList && c == ']')
					depth--;
				else if (isList && depth == 0 && c == ',')
				{
					items.Add(item.ToString());
					item.Clear();
				}
				else if (isList == false || depth > 0 || c == ':')
					item.Append(c);
			}

			if (item.Length > 0)
				items.Add(item.ToString());

			return items;
		}

		/// <summary>
		/// The table: the one the reference was connected to, else the table of its name in the
		/// formula's workbook or, without a name, the table of the formula's cell, which it is
		/// then connected to, as names are.
		/// </summary>
		private WorksheetTable GetTable(FormulaContext context)
		{
			WorksheetTable table = this.tableReference as WorksheetTable;
			NamedReferenceBase name = this.tableReference as NamedReferenceBase;
			if (table != null || name == null)
				return table;

			WorksheetCellAddress cell = context.OwningCellAddress;
			if (name.Name != null)
				table = WorksheetTableCollection.FindTable(context.Workbook, name.Name);
			else if (context.Worksheet != null && cell.IsValid)
				table = context.Worksheet.Rows[cell.RowIndex].GetCellAssociatedTableInternal(cell.ColumnIndex);

			if (table != null)
				this.tableReference = table;

			return table;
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
			NamedReferenceBase table = (NamedReferenceBase)this.GetTable(context) ?? this.tableReference as NamedReferenceBase;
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
