/*
 * A table header row holding a Repeat flag, height, vertical margins and cells.
 */
namespace Infragistics.Documents.Reports.Report.Table
{
	public interface ITableHeader
	{
		bool Repeat
		{
			get;
			set;
		}

		Height Height
		{
			get;
			set;
		}

		VerticalMargins Margins
		{
			get;
			set;
		}

		ITableCell AddCell();
	}
}
