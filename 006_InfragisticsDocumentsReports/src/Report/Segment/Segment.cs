/*
 * Lays out a block that carries headers, footers and child elements and can split across pages.
 * The Add methods build child elements, append them to _content and, for most kinds, set this
 * segment as their parent. Measure is a resumable state machine. Each call builds a surface inset
 * by the margins and reserves room for the header and footer picked from _bodyHeaders and
 * _bodyFooters by _bodyCounter. It then measures children from _marker on and returns BreakBefore
 * or ContentBreak when the caller has to supply a new page and call again. Reset clears the
 * per-run queues, counter and marker before delegating to the base reset.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.TOC;
using Container = Infragistics.Documents.Reports.Report.Container;
using Group = Infragistics.Documents.Reports.Report.Group;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickList;

namespace Infragistics.Documents.Reports.Report.Segment
{
	internal class Segment : DecoratedBlock, ISegment
	{
		/// <summary>
		/// Shared instance that AlignmentResolved returns when no alignment was set, so reading the
		/// resolved value never allocates or stores anything.
		/// </summary>
		private static ContentAlignment DefaultAlignment = new ContentAlignment();
		private ContentAlignment _alignment;
		private bool _stretch;
		private SegmentHeaderCollection _headers;
		private SegmentFooterCollection _footers;
		private ElementCollection _content;
		/// <summary>
		/// Queue of headers for successive bodies (surfaces). Measure fills it from _headers and
		/// appends a repeating header again each time it is used, so entry _bodyCounter is the
		/// header for the current body.
		/// </summary>
		private SegmentHeaderCollection _bodyHeaders;
		private SegmentFooterCollection _bodyFooters;
		/// <summary>
		/// Number of surfaces emitted so far. It indexes _bodyHeaders and _bodyFooters, and an
		/// index past their end means the body gets no header or footer.
		/// </summary>
		private int _bodyCounter;
		/// <summary>
		/// Index in _content of the first child not yet fully placed. Measure resumes from here
		/// after a break.
		/// </summary>
		private int _marker;
		private object parent;

		public Segment( Report report) : base( report )
		{
			_headers = new SegmentHeaderCollection();
			_footers = new SegmentFooterCollection();
			_content = new ElementCollection();
			_bodyHeaders = new SegmentHeaderCollection();
			_bodyFooters = new SegmentFooterCollection();
		}

		/// <summary>
		/// The getter creates and keeps an alignment on first read, so merely reading it turns the
		/// default into an explicitly set value.
		/// </summary>
		public ContentAlignment Alignment
		{
			get
			{
				if (_alignment == null)
				{
					_alignment = new ContentAlignment();
				}
				return _alignment;
			}
			set
			{
				_alignment = value;
			}
		}

		/// <summary>
		/// Falls back to the shared default without storing it, so measuring never changes whether
		/// Alignment was set.
		/// </summary>
		internal ContentAlignment AlignmentResolved
		{
			get
			{
				if (_alignment == null)
				{
					return DefaultAlignment;
				}
				return _alignment;
			}
		}

        public object Parent
        {
            get { return this.parent; }
        }

		public bool Stretch
		{
			get
			{
				return _stretch;
			}
			set
			{
				_stretch = value;
			}
		}

		/// <summary>
		/// Each Add method follows the same pattern: create the element for _report, append it to
		/// _content in call order (which is layout order), set this segment as its parent, and
		/// return it for configuration.
		/// </summary>
		public IBand AddBand()
		{
			Band.Band band = new Band.Band( _report );
			_content.Add( band );
			band.InitializeParent(this);
			return band;
		}

		public ICanvas AddCanvas()
		{
			Canvas canvas = new Canvas(_report);
			_content.Add(canvas);
            canvas.InitializeParent(this);
			return canvas;
		}

		public IChain AddChain() 
        {
			Chain chain = new Chain(_report);
			_content.Add(chain);
            chain.InitializeParent(this);
			return chain;
		}

        /// <summary>
        /// The container must be the concrete Container type, otherwise the cast throws. The
        /// condition is registered in that container's Conditions and also placed in this segment's
        /// content, but gets no parent set here.
        /// </summary>
        public ICondition AddCondition(IContainer container, bool fit)
        {
            if ( container == null )
                throw new ArgumentNullException( "container" );
            Container less = (Container) container;
            Condition more = new Condition( _report, less, fit );
            less.Conditions.Add( more );
            _content.Add( more );
            return more;
        }
        
        public IContainer AddContainer(string name)
        {
			if ( name == null )
				throw new ArgumentNullException( "name" );
            Container container = new Container(_report, name);
            _content.Add(container);
            container.InitializeParent(this);
            return container;
		}

		/// <summary>
		/// Appended without InitializeParent, as are Gap, Metafile, PageBreak, Rule and Stretcher
		/// elements below.
		/// </summary>
		public void AddDummy()
		{
			_content.Add( new Dummy( _report ) );
		}

		public IFlow AddFlow()
		{
			Flow.Flow flow = new Flow.Flow( _report );
			_content.Add( flow );
			flow.InitializeParent(this);
			return flow;
		}

		/// <summary>
		/// Footers go to _footers, not _content. They are copied into _bodyFooters when Measure
		/// starts and are laid out only through that queue.
		/// </summary>
		public ISegmentFooter AddFooter()
		{
			SegmentFooter footer = new SegmentFooter( _report );
			_footers.Add( footer );
			return footer;
		}

		public IGap AddGap()
		{
			Gap gap = new Gap( _report );
			_content.Add( gap );
			return gap;
		}

		public IGrid AddGrid()
		{
			Grid.Grid grid = new Grid.Grid( _report );
			_content.Add( grid );
			grid.InitializeParent(this);
			return grid;
		}

		public IGroup AddGroup()
		{
			Group group = new Group( _report );
			_content.Add( group );
			group.InitializeParent(this);
			return group;
		}

		public ISegmentHeader AddHeader()
		{
			SegmentHeader header = new SegmentHeader( _report );
			_headers.Add( header );
			return header;
		}

		public IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image)
		{
			if ( image == null )
				throw new ArgumentNullException( "image" );
			Infragistics.Documents.Reports.Report.Image imageElement = new Infragistics.Documents.Reports.Report.Image( _report, image );
			_content.Add( imageElement );
			imageElement.InitializeParent(this);
			return imageElement;
		}

		/// <summary>
		/// Only the first index of the report is placed in this content and registered on the
		/// report. Later calls return a new Index that is neither added to any content nor
		/// registered.
		/// </summary>
		public IIndex AddIndex()
		{
			Index.Index indexElement = new Index.Index( _report );
            if ( _report.Index == null )
            {
				_content.Add(indexElement);
                _report.Index = indexElement;                
            }            
			return indexElement;
		}

		public IList AddList()
		{
			List.List list = new List.List( _report );
			_content.Add( list );
			list.InitializeParent(this);
			return list;
		}

        public IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile)
        {
            if (metafile == null)
                throw new ArgumentNullException("metafile");
            Infragistics.Documents.Reports.Report.Metafile ole2image = new Infragistics.Documents.Reports.Report.Metafile(_report, metafile);
            _content.Add(ole2image);
            return ole2image;
        }

		public void AddPageBreak()
		{
			_content.Add( new PageBreak( _report ) );
		}

		public IQuickList AddQuickList()
		{
			QuickList.QuickList list = new QuickList.QuickList(_report);
			_content.Add(list);
			list.InitializeParent(this);
			return list;
		}

        public IQuickImage AddQuickImage(Infragistics.Documents.Reports.Graphics.Image image) 
		{
			if (image == null) 
            {
				throw new ArgumentNullException("image");
			}
			QuickImage imageElement = new QuickImage(_report, image);
			_content.Add(imageElement);
            imageElement.InitializeParent(this);
			return imageElement;
		}

		public IQuickTable AddQuickTable()
		{
			QuickTable.QuickTable table = new QuickTable.QuickTable( _report );
			_content.Add( table );
			table.InitializeParent(this);
			return table;
		}

		public QuickText.IQuickText AddQuickText( string text )
		{
			if ( text == null )
				throw new ArgumentNullException( "text" );
			QuickText.QuickText par = new QuickText.QuickText( _report, text );
			_content.Add( par );
			par.InitializeParent(this);
			return par;
		}

		public IRotator AddRotator()
		{
			Rotator rotator = new Rotator( _report );
			_content.Add( rotator );
			rotator.InitializeParent(this);
			return rotator;
		}

		public IRule AddRule()
		{
			Rule rule = new Rule( _report );
			_content.Add( rule );
			return rule;
		}

		public ISegment AddSegment()
		{
			Segment segment = new Segment( _report );
			_content.Add( segment );
			segment.InitializeParent(this);
			return segment;
		}

		public ISite AddSite()
		{
			Infragistics.Documents.Reports.Report.Site site = new Infragistics.Documents.Reports.Report.Site( _report );
			_content.Add( site );
			site.InitializeParent(this);
			return site;
		}

		public IStretcher AddStretcher()
		{
			Stretcher stretcher = new Stretcher( _report );
			_content.Add( stretcher );
			return stretcher;
		}

		public ITable AddTable()
		{
			Table.Table table = new Table.Table( _report );
			_content.Add( table );
			table.InitializeParent(this);
			return table;
		}

		public Text.IText AddText()
		{
			Text.Text par = new Text.Text( _report );
			_content.Add( par );
			par.InitializeParent(this);
			return par;
		}

		/// <summary>
		/// Same rule as AddIndex: only the first TOC of the report is added and registered, and
		/// later calls return an unattached instance.
		/// </summary>
		public ITOC AddTOC()
		{
			TOC.TOC toc = new TOC.TOC(_report);
			if ( _report.TOC == null )
			{
				_content.Add( toc );
				_report.TOC = toc;
			}
			return toc;
		}

		public Tree.ITree AddTree()
		{
			Tree.Tree tree = new Tree.Tree(_report);
			_content.Add(tree);
			tree.InitializeParent(this);
			return tree;
		}

        public void InitializeParent(object parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            this.parent = parent;
        }

		/// <summary>
		/// The loop dispatches on _state until a state returns. Start leads to CheckOffset, Create
		/// or End depending on mode, and Create leads to Layout in Normal mode or Flush otherwise.
		/// Whenever a break result is returned, _state is left at FreshBreak, so the next call
		/// resumes on the new page.
		/// </summary>
		public override MeasureResult Measure( Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics, MeasureMode mode )
		{
			Composition surface = null;
			Composition area = null;
			Composition headerArea = null;
			Composition footerArea = null;
			while ( true )
			{
				switch ( _state )
				{
					case MeasureState.End:
					{
						return MeasureResult.Ok;
					}
					case MeasureState.Start:
					{
						_freshBreak = false;
						// Every header and footer enters the body queues once here. Repeating ones
						// are appended again later as each is consumed.
						foreach ( SegmentHeader header in _headers )
							_bodyHeaders.Add( header );
						foreach ( SegmentFooter footer in _footers )
							_bodyFooters.Add( footer );
						switch ( mode )
						{
							case MeasureMode.Normal:
							{
								_state = MeasureState.CheckOffset;
								continue;
							}
							case MeasureMode.Flush:
							{
								// When flushing with no height left, the segment ends without
								// emitting a surface.
								if ( composition.ResidualHeight > 0 )
									_state = MeasureState.Create;
								else
									_state = MeasureState.End;
								continue;
							}
							case MeasureMode.MasterFlush:
							{
								_state = MeasureState.Create;
								continue;
							}
						}
						continue;
					}
					// Entered when resuming after a break. _freshBreak tells Layout that this is a
					// new page, so an element that still reports BreakBefore is forced out rather
					// than breaking forever.
					case MeasureState.FreshBreak:
					{
						_freshBreak = true;
						switch ( mode )
						{
							case MeasureMode.Normal:
							{
								_state = MeasureState.CheckOffset;
								continue;
							}
							case MeasureMode.Flush:
							{
								if ( composition.ResidualHeight > 0 )
									_state = MeasureState.Create;
								else
									_state = MeasureState.End;
								continue;
							}
							case MeasureMode.MasterFlush:
							{
								_state = MeasureState.Create;
								continue;
							}
						}
						continue;
					}
					case MeasureState.CheckOffset:
					{
						// The remaining height must at least hold the vertical margins. For
						// example, with top 10, bottom 10 and residual 15, the segment breaks
						// before itself and is retried on the next page.
						float offset = _margins != null ? _margins.Top + _margins.Bottom : 0;
						if ( composition.ResidualHeight < offset )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						_state = MeasureState.Create;
						continue;
					}
					case MeasureState.Create:
					{
						// The surface is inset by the margins. For example, with scene left 0 and
						// width 500 and margins left 20 and right 30, the surface has left 20 and
						// width 450, and its height is the residual height minus top and bottom
						// margins.
						surface = new Composition();
						surface.Parent = composition;
						if ( _margins != null )
						{
							surface.Left = composition.Scene.Left + _margins.Left;
							surface.Top = composition.Scene.Top + composition.ActiveHeight + _margins.Top;
							surface.Width = composition.Scene.Width - _margins.Left - _margins.Right;
							surface.Height = composition.ResidualHeight - _margins.Top - _margins.Bottom;
						}
						else
						{
							surface.Left = composition.Scene.Left;
							surface.Top = composition.Scene.Top + composition.ActiveHeight;
							surface.Width = composition.Scene.Width;
							surface.Height = composition.ResidualHeight;
						}
						surface.Borders = BordersResolved;
						surface.Margins = _margins;
						surface.Paddings = _paddings;
						surface.Background = _background;
						surface.ResetScene();
						if ( mode == MeasureMode.Normal )
							_state = MeasureState.Layout;
						else
							_state = MeasureState.Flush;
						// The body area starts as the whole surface scene, and the header and
						// footer heights are then subtracted from it.
						area = new Composition();
						area.Parent = surface;
						area.Left = surface.Scene.Left;
						area.Top = surface.Scene.Top;
						area.Width = surface.Scene.Width;
						area.Height = surface.Scene.Height;
						// The header for this body is _bodyHeaders[_bodyCounter]. Re-appending a
						// repeating header makes it the entry for a later body. With one repeating
						// header, body 0 uses index 0 and appends it as index 1, and so on. A
						// non-repeating header appears only on body 0.
						if ( _bodyCounter < _bodyHeaders.Count )
						{
							SegmentHeader header = _bodyHeaders[ _bodyCounter ];
							if ( header.Content.Count > 0 )
							{
								if ( header.Repeat )
									_bodyHeaders.Add( header );
								headerArea = new Composition();
								headerArea.Parent = surface;
								headerArea.Fake = true;
								headerArea.Left = surface.Scene.Left;
								headerArea.Top = surface.Scene.Top;
								headerArea.Width = surface.Scene.Width;
								headerArea.Height = surface.Scene.Height;
								headerArea.ResetScene();
								header.Reset();
								// The header is measured in MasterFlush into a full-surface area,
								// and the unused residual is then cut off. For example, on a 700
								// surface with a header using 50, the residual is 650,
								// headerArea.Height becomes 50 and the body area becomes 650.
								header.Measure( headerArea, graphics, MeasureMode.MasterFlush );
								if ( headerArea.ResidualHeight > 0 )
									headerArea.Height -= headerArea.ResidualHeight;
								area.Height -= headerArea.Height;
							}
						}
						if ( _bodyCounter < _bodyFooters.Count )
						{
							SegmentFooter footer = _bodyFooters[ _bodyCounter ];
							if ( footer.Content.Count > 0 )
							{
								if ( footer.Repeat )
									_bodyFooters.Add( footer );
								footerArea = new Composition();
								footerArea.Parent = surface;
								footerArea.Fake = true;
								footerArea.Left = surface.Scene.Left;
								footerArea.Top = surface.Scene.Top;
								footerArea.Width = surface.Scene.Width;
								footerArea.Height = surface.Scene.Height;
								footerArea.ResetScene();
								footer.Reset();
								footer.Measure( footerArea, graphics, MeasureMode.MasterFlush );
								if ( footerArea.ResidualHeight > 0 )
									footerArea.Height -= footerArea.ResidualHeight;
								area.Height -= footerArea.Height;
							}
						}
						area.ResetScene();
						continue;
					}
					// Measures children from _marker in Normal mode. The local freshBreak stays
					// true only until the first child fits.
					case MeasureState.Layout:
					{
						bool partialBreak = false;
						bool freshBreak = _freshBreak;
						int i = _marker;
						int count = _content.Count;
						while ( !partialBreak && i < count )
						{
							Element element = _content[ i ];
							MeasureResult result = element.Measure( area, graphics, MeasureMode.Normal );
							if ( result != MeasureResult.Ok )
							{
								// On a fresh page, a child that still cannot fit is flushed into
								// the area anyway and skipped, and a partial break follows if more
								// children remain.
								if ( freshBreak && result == MeasureResult.BreakBefore )
								{
									element.Measure( area, graphics, MeasureMode.Flush );
									++i;
									if ( i < count )
										partialBreak = true;
								}
								else
								{
									// If the very first child of this call breaks before on a page
									// that is not fresh, the whole segment breaks before and
									// nothing is emitted.
									if ( _marker == i && result == MeasureResult.BreakBefore )
									{
										_state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									// A page-break element is consumed by stepping past it. Any
									// other break leaves i at the element so it resumes there.
									if ( result == MeasureResult.PageBreak )
										++i;
									partialBreak = true;
								}
							}
							else
							{
								++i;
								freshBreak = false;
							}
						}
						// A surface is emitted only if something was placed. Header, body and
						// footer are then stacked top to bottom through surface.ActiveHeight.
						if ( area.Content.Count != 0 )
						{
							composition.Content.Add( surface );
							++_bodyCounter;
							if ( headerArea != null )
							{
								surface.Content.Add( headerArea );
								headerArea.Parent = surface;
								headerArea.Top = surface.Scene.Top + surface.ActiveHeight;
								surface.ActiveHeight += headerArea.Height;
							}
							surface.Content.Add( area );
							area.Parent = surface;
							// Without Stretch the body shrinks to its content. With Stretch it
							// keeps the rest of the page height.
							if ( !_stretch && area.ResidualHeight > 0 )
								area.Height -= area.ResidualHeight;
							area.Top = surface.Scene.Top + surface.ActiveHeight;
							surface.ActiveHeight += area.Height;
							area.ResetScene();
							Composition.AlignHorizontal( area, AlignmentResolved, Layout.Vertical );
							Composition.AlignVertical( area, AlignmentResolved, Layout.Vertical );
							if ( footerArea != null )
							{
								surface.Content.Add( footerArea );
								footerArea.Parent = surface;
								footerArea.Top = surface.Scene.Top + surface.ActiveHeight;
								surface.ActiveHeight += footerArea.Height;
							}
							// The surface is trimmed to its used height, and the parent's
							// ActiveHeight then advances by that height plus the vertical margins.
							if ( surface.ResidualHeight > 0 )
								surface.Height -= surface.ResidualHeight;
							composition.ActiveHeight += surface.Height;
							if ( _margins != null )
								composition.ActiveHeight += _margins.Top + _margins.Bottom;
						}
						// The saved marker lets the next call continue with the unplaced child. A
						// partial break returns ContentBreak with the state at FreshBreak.
						_marker = i;
						if ( partialBreak )
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
						_state = MeasureState.End;
						continue;
					}
					// Flush places every remaining child in MasterFlush mode without break checks,
					// always emits the surface, and adds the body area only if it has positive
					// height.
					case MeasureState.Flush:
					{
						int count = _marker;
						int total = _content.Count;
						while ( count < total )
						{
							Element element = _content[ count ];
							element.Measure( area, graphics, MeasureMode.MasterFlush );
							++count;
						}
						composition.Content.Add( surface );
						++_bodyCounter;
						if ( headerArea != null )
						{
							surface.Content.Add( headerArea );
							headerArea.Parent = surface;
							headerArea.Top = surface.Scene.Top + surface.ActiveHeight;
							surface.ActiveHeight += headerArea.Height;
						}
						if ( area.ResidualHeight > 0 )
							area.Height -= area.ResidualHeight;
						if ( area.Height > 0 )
						{
							surface.Content.Add( area );
							area.Parent = surface;
							area.Top = surface.Scene.Top + surface.ActiveHeight;
							surface.ActiveHeight += area.Height;
							area.ResetScene();
							Composition.AlignHorizontal( area, AlignmentResolved, Layout.Vertical );
							Composition.AlignVertical( area, AlignmentResolved, Layout.Vertical );
						}
						if ( footerArea != null )
						{
							surface.Content.Add( footerArea );
							footerArea.Parent = surface;
							footerArea.Top = surface.Scene.Top + surface.ActiveHeight;
							surface.ActiveHeight += footerArea.Height;
						}
						if ( surface.ResidualHeight > 0 )
							surface.Height -= surface.ResidualHeight;
						Margins margins = MarginsResolved;
						composition.ActiveHeight += surface.Height + margins.Top + margins.Bottom;
						_marker = count;
						_state = MeasureState.End;
						continue;
					}
				}
			}
		}

		/// <summary>
		/// Visits the segment, then its defined headers and footers (not the body queues, so each
		/// one is visited once), then its content, then exits.
		/// </summary>
		public override void Process( Visitor visitor )
		{
			visitor.Process( this );
			foreach ( SegmentHeader header in _headers )
				header.Process( visitor );
			foreach ( SegmentFooter footer in _footers )
				footer.Process( visitor );
			foreach ( Element element in _content )
				element.Process( visitor );
			visitor.Exit( this );
		}

		/// <summary>
		/// Resets children and clears the per-run header and footer queues, the body counter and
		/// the resume marker.
		/// </summary>
		public override void Reset()
		{
			foreach ( Element element in _content )
				element.Reset();
			_bodyHeaders.Clear();
			_bodyFooters.Clear();
			_bodyCounter = 0;
			_marker = 0;
			base.Reset();
		}

		public override ElementType Type
		{
			get
			{
				return ElementType.Segment;
			}
		}
	}
}
