/*
 * Declares the contract for one section of a Report, which is reachable back through Parent.
 * Page-wide settings are read-write properties: size, orientation, alignment, borders, margins,
 * paddings, background, page numbering and line numbering. Content is added through factory
 * methods that return the new item's interface for further setup. Headers, footers, stationery and
 * decorations come back as their own interfaces, which place content at coordinates. The flowing
 * Add methods take no position at all.
 */
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Segment;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Index;

namespace Infragistics.Documents.Reports.Report.Section
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	public interface ISection
	{
		bool Flip
		{
			get;
			set;
		}

		PageSize PageSize
		{
			get;
			set;
		}

		PageOrientation PageOrientation
		{
			get;
			set;
		}

		ContentAlignment PageAlignment
		{
			get;
			set;
		}

		Borders PageBorders
		{
			get;
			set;
		}

		Margins PageMargins
		{
			get;
			set;
		}

		Paddings PagePaddings
		{
			get;
			set;
		}

		Background PageBackground
		{
			get;
			set;
		}

		PageNumbering PageNumbering
		{
			get;
			set;
		}

		SectionLineNumbering LineNumbering
		{
			get;
			set;
		}

		ISectionHeader AddHeader();
		ISectionFooter AddFooter();
		IStationery AddStationery();
		IDecoration AddDecoration();
		/// <summary>
		/// There are three page overloads: default size, a PageSize value, or explicit width and
		/// height. Each returns an ISectionPage whose Width and Height remain settable afterwards.
		/// </summary>
		ISectionPage  AddPage();
		ISectionPage AddPage( PageSize size );
		ISectionPage AddPage( float width, float height );
		ISegment AddSegment();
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
		/// Unlike the other adders it returns nothing, so there is no handle to configure the break
		/// once it is added.
		/// </summary>
		void AddPageBreak();
		ITOC AddTOC();
		IIndex AddIndex();

		Report Parent
		{
			get;
		}

		/// <summary>
		/// This is the non-generic IEnumerable, so items come back typed as object and must be cast
		/// to the interfaces above before use.
		/// </summary>
		System.Collections.IEnumerable Content
		{
			get;
		}
	}
}
