using System.Diagnostics;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The format lives on the worksheet column block covering the owner column, so each access
	/// re-reads it from that block.
	/// </summary>
	internal
		sealed class WorksheetColumnOwnedFormatProxy
		: WorksheetCellFormatProxy
		
	{
		public WorksheetColumnOwnedFormatProxy(
			GenericCachedCollectionEx<WorksheetCellFormatData> collection,
			WorksheetColumn column)
			: base(
				column.Worksheet.GetColumnBlock( column.IndexInternal ).CellFormat,
				collection,
				column )
		{
			Debug.Assert( this.Worksheet == column.Worksheet );
		}

		#region Overrides

		public override void AfterSet( GenericCachedCollection<WorksheetCellFormatData> collection )
		{
			base.AfterSet( collection );

			this.GetColumnBlock().CellFormat = this.element;

			WorksheetColumn column = (WorksheetColumn)this.Owner;
			WorksheetColumnBlock columnBlock = column.OnAfterColumnChange();
			// The block OnAfterColumnChange returns now holds this column's format, so the element
			// is re-read from it.
			this.element = columnBlock.CellFormat;

			// If the default style changes from Normal to another and then back to normal, it cannot 
			// be distinguished from another change from our point of view, so we have to dirty the 
			// height of each row anytime the style changes.
			column.Worksheet.DirtyMeasuredRowHeight();
		}

		public override GenericCachedCollection<WorksheetCellFormatData> BeforeSet(
			bool willModifyElement )
		{
			WorksheetColumn column = (WorksheetColumn)this.Owner;
			WorksheetColumnBlock columnBlock = column.OnBeforeColumnChange();

			// The base works on that block's format, and whatever element it leaves is written
			// back to the same block.
			this.element = columnBlock.CellFormat;

			GenericCachedCollection<WorksheetCellFormatData> collection = base.BeforeSet( willModifyElement );

			columnBlock.CellFormat = this.element;

			return collection;
		}

		public override WorksheetCellFormatData Element
		{
			get
			{
				this.element = this.GetColumnBlock().CellFormat;

				return this.element;
			}
		}

		protected internal
			override Worksheet Worksheet
		{
			get
			{
				WorksheetColumn column = this.Owner as WorksheetColumn;

				if( column == null )
					return null;

				return column.Worksheet;
			}
		}

		#endregion Overrides

		#region Private Methods

		private WorksheetColumnBlock GetColumnBlock()
		{
			WorksheetColumn column = (WorksheetColumn)this.Owner;
			return column.Worksheet.GetColumnBlock( column.IndexInternal );
		}

		#endregion Private Methods
}


}
