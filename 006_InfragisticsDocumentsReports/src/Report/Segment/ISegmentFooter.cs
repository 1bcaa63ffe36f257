/*
 * Declares the contract for a segment footer returned by ISegment.AddFooter. It exposes Repeat,
 * Layout, Alignment, a Height-typed height and box settings. Content is added through positionless
 * Add methods like the segment's, but the set is smaller: it has no chain, condition, stretcher,
 * dummy, page break, table of contents, index or nested segment.
 */
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report;

namespace Infragistics.Documents.Reports.Report.Segment
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	public interface ISegmentFooter
	{
		bool Repeat
		{
			get;
			set;
		}

		Layout Layout
		{
			get;
			set;
		}

		ContentAlignment Alignment
		{
			get;
			set;
		}

		/// <summary>
		/// Uses the Height type rather than a float, in contrast with ISectionFooter.Height.
		/// </summary>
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
		IBand AddBand();
		ITable AddTable();
		IGrid AddGrid();
		IFlow AddFlow();
		IList AddList();
		ITree AddTree();
		ISite AddSite();
		ICanvas AddCanvas();
		IRotator AddRotator();
		/// <summary>
		/// This is the last adder here; AddCondition exists on ISegment but not on the footer.
		/// </summary>
		IContainer AddContainer( string name );
	}
}
