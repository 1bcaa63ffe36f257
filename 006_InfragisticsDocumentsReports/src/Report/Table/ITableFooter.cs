/*
 * A table footer row with a Repeat flag, height, vertical margins and cells.
 */
namespace Infragistics.Documents.Reports.Report.Table
{
	public interface ITableFooter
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
