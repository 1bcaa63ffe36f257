/*
 * Declares the contract for a table cell, created by AddCell on a row, header, footer or divider.
 * It has alignment, width, height, borders, paddings, background and margins limited to
 * HorizontalMargins. It takes flowing content through the same positionless Add methods that
 * ISegment offers, except header, footer and nested segment, so a cell can hold further tables,
 * lists and grids. Parent is typed as ITableRow.
 */
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using TOC = Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Index;

namespace Infragistics.Documents.Reports.Report.Table
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	public interface ITableCell
	{
		ContentAlignment Alignment
		{
			get;
			set;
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

		/// <summary>
		/// HorizontalMargins only, because rows, headers, footers and dividers carry
		/// VerticalMargins; vertical spacing is set on the row-level part and horizontal spacing on
		/// each cell.
		/// </summary>
		HorizontalMargins Margins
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

		IQuickText AddQuickText( string text );
		IQuickImage AddQuickImage( Image image );
		IQuickList AddQuickList();
		IQuickTable AddQuickTable();
		IText AddText();
		IImage AddImage( Image image );
		IMetafile AddMetafile( Metafile metafile );
		IRule AddRule();
		IGap AddGap();
		IGroup AddGroup();
		IChain AddChain();
		IBand AddBand();
		ITable AddTable();
		IGrid AddGrid();
		IFlow AddFlow();
		IList AddList();
		ITree AddTree();
		ISite AddSite();
		ICanvas AddCanvas();
		IRotator AddRotator();
		IContainer AddContainer( string name );
		ICondition AddCondition( IContainer container, bool fit );
		IStretcher AddStretcher();
		/// <summary>
		/// AddDummy and AddPageBreak return void, so nothing comes back to configure.
		/// </summary>
		void AddDummy();
		void AddPageBreak();
		TOC.ITOC AddTOC();
		IIndex AddIndex();

		ITableRow Parent
		{
			get;
		}
	}
}
