/*
 * Declares a table: fixed header, footer and divider parts, size and box settings, rows added
 * through AddRow, a pattern applied with ApplyPattern, and Measure returning a Size.
 */
using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Table
{
	public interface ITable
	{
		ITableHeader Header
		{
			get;
		}

		ITableFooter Footer
		{
			get;
		}

		ITableDivider Divider
		{
			get;
		}

		Width Width
		{
			get;
			set;
		}

		Height Height
		{
			get;
			set;
		}

		Borders Borders
		{
			get;
			set;
		}

		Margins Margins
		{
			get;
			set;
		}

		Paddings Paddings
		{
			get;
			set;
		}

		Background Background
		{
			get;
			set;
		}

		bool KeepSolid
		{
			get;
			set;
		}

		bool Stretch
		{
			get;
			set;
		}

		ITableRow AddRow();
		void ApplyPattern( TablePattern pattern );
		Size Measure();

		Object Parent
		{
			get;
		}
	}
}
