/*
 * The divider part of a table: an Inner flag, height, vertical margins and its cells.
 */
namespace Infragistics.Documents.Reports.Report.Table
{
	public interface ITableDivider
	{
		bool Inner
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
