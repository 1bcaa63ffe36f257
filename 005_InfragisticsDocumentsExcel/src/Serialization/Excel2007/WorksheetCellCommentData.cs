using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// Class for holding comment data that we parse from the VML. This is used
	/// for backwards compatibility with the comment model prior to 2010.
	/// </summary>
    internal class WorksheetCellCommentData
	{
		/// <summary>
		/// All four fields are set only in the constructor and stored as given. No range check is
		/// made on the row or column index.
		/// </summary>
		WorksheetCellComment comment;
		int rowIndex;
		short columnIndex;
		uint authorId;

		/// <summary>
		/// Creates a new comment data instance.
		/// </summary>
		public WorksheetCellCommentData(WorksheetCellComment comment, uint authorId, int rowIndex, short columnIndex)
		{
			// Arguments are stored unchanged. The author id is only meaningful against the author
			// list it was read with.
			this.authorId = authorId;
			this.columnIndex = columnIndex;
			this.comment = comment;
			this.rowIndex = rowIndex;
		}

		/// <summary>
        /// The index of the author. This can be used in conjunction with a list of authors
		/// to determine the author. Required.
		/// </summary>
		public uint AuthorId
		{
			get { return authorId; }
		}

		/// <summary>
		/// The column index where the comment is located.
		/// </summary>
		public short ColumnIndex
		{
			get { return columnIndex; }
		}

		/// <summary>
		/// Comment associated with this data instance.
		/// </summary>
		public WorksheetCellComment Comment
		{
			get { return comment; }
		}

		/// <summary>
		/// The row index at which the comment is located.
		/// </summary>
		public int RowIndex
		{
			get { return rowIndex; }
		}
	}
}
