/*
 * Declares the contract for a segment, a flowing container obtained from ISection.AddSegment or
 * ISegment.AddSegment, so segments can nest. Alignment, borders, margins, paddings, background and
 * Stretch are read-write. Content is appended through positionless Add methods that return the new
 * item's interface. Parent is typed as object, so callers must cast it to whichever owner created
 * the segment.
 */
using System;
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
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Index;

namespace Infragistics.Documents.Reports.Report.Segment
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	public interface ISegment
	{
		ContentAlignment Alignment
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

		bool Stretch
		{
			get;
			set;
		}

		/// <summary>
		/// These return ISegmentHeader and ISegmentFooter, which add content by flow, unlike the
		/// coordinate-based section versions.
		/// </summary>
		ISegmentHeader AddHeader();
		ISegmentFooter AddFooter();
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
		/// AddDummy and AddPageBreak return void, so neither gives back an object to configure.
		/// </summary>
		void AddDummy();
		void AddPageBreak();
		ITOC AddTOC();
		IIndex AddIndex();

		Object Parent
		{
			get;
		}
	}
}
