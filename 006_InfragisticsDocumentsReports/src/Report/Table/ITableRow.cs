/*
 * One body row from ITable.AddRow, with height, vertical margins, keep flags, cells and its owning
 * table.
 */
namespace Infragistics.Documents.Reports.Report.Table
{
	public interface ITableRow
	{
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

		bool KeepSolid
		{
			get;
			set;
		}

		bool KeepWithNext
		{
			get;
			set;
		}

		ITableCell AddCell();

		ITable Parent
		{
			get;
		}
	}
}
