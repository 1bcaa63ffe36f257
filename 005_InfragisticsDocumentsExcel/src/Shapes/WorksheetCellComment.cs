using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A comment (note) attached to a cell. It is drawn as a text box next to its cell.
	/// </summary>
	public class WorksheetCellComment : WorksheetShapeWithText
	{
		#region Member Variables

		private FormattedString _text;
		private WorksheetCell _cell;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates an empty comment.
		/// </summary>
		public WorksheetCellComment()
			: base()
		{
			this._text = new FormattedString(string.Empty);
		}

		#endregion // Constructor

		#region Base Class Overrides

		internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitWorksheetCellComment(this, argument);
		}

		/// <summary>
		/// Comments belong to cells, not to the shapes collection.
		/// </summary>
		internal override bool CanBeAddedToShapesCollection
		{
			get { return false; }
		}

		internal override ShapeType? Type2003
		{
			get { return ShapeType.TextBox; }
		}

		internal override ST_ShapeType? Type2007
		{
			get { return null; }
		}

		public override Sheet Sheet
		{
			get { return this._cell == null ? base.Sheet : this._cell.Worksheet; }
		}

		#endregion // Base Class Overrides

		#region Methods

		/// <summary>
		/// Called when the comment is attached to <paramref name="cell"/>.
		/// </summary>
		internal void OnAddedToCell(WorksheetCell cell)
		{
			this._cell = cell;

			// A comment not placed yet, or placed with no size (as one read without its anchor), is
			// shown beside its cell, as a box over three columns and four rows.
			if (this.TopLeftCornerCell != null && this.GetBoundsInTwips().Size.IsEmpty == false)
				return;

			Worksheet worksheet = cell.Worksheet;
			int row = Math.Max(0, cell.RowIndex - 1);
			short column = (short)Math.Min(cell.ColumnIndex + 1, worksheet.Columns.MaxCount - 1);
			this.SetAnchors(worksheet, new WorksheetCellAddress(row, column), new System.Drawing.PointF(23, 50),
				new WorksheetCellAddress(Math.Min(row + 4, worksheet.Rows.MaxCount - 1), (short)Math.Min(column + 2, worksheet.Columns.MaxCount - 1)), new System.Drawing.PointF(23, 20), false);
		}

		/// <summary>
		/// A comment's OBJ record has its note structure too.
		/// </summary>
		internal override void PopulateObjRecords()
		{
			base.PopulateObjRecords();

			if (this.Obj.Nts == null)
				this.Obj.Nts = new Serialization.BIFF8.OBJRecords.FtNts();
		}

		/// <summary>
		/// Called when the comment is taken off its cell.
		/// </summary>
		internal void OnRemovedFromCell()
		{
			this._cell = null;
		}

		#endregion // Methods

		#region Properties

		/// <summary>The author of the comment.</summary>
		public string Author { get; set; }

		/// <summary>The cell the comment is attached to, or null.</summary>
		public WorksheetCell Cell
		{
			get { return this._cell; }
		}

		/// <summary>The option flags of the comment's NOTE record in the .xls format (such as whether it is shown).</summary>
		internal ushort NoteOptionFlags { get; set; }

		/// <summary>The text of the comment.</summary>
		public new FormattedString Text
		{
			get { return this._text; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				this._text = value;
			}
		}

		#endregion // Properties
	}
}
