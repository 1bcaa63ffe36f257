namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The cell formats of a workbook; the default element is the format of cells with no
	/// format of their own.
	/// </summary>
	internal class WorksheetCellFormatCollection : GenericCachedCollectionEx<WorksheetCellFormatData>
	{
		public WorksheetCellFormatCollection(Workbook workbook)
			: base(workbook)
		{
		}

		public override WorksheetCellFormatData DefaultElement
		{
			get
			{
				if (base.DefaultElement == null)
					base.DefaultElement = new WorksheetCellFormatData(this.Workbook, WorksheetCellFormatType.CellFormat);
				return base.DefaultElement;
			}
			set { base.DefaultElement = value; }
		}
	}
}
