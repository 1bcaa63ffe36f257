/*
 * Models one report section: page settings, per-page header, footer and stationery lists,
 * decorations, and an ordered list of content elements. The Add methods build an element tied to
 * the same report and append it to content or to the matching side list; most content builders
 * also call InitializeParent with this section. Measure walks the content in order and lays it
 * onto projection pages, opening a page at the start, at each page element and whenever an element
 * reports a break, while counting page and line numbers. The static AddPage builds each page and
 * returns the area that content fills, and Process visits everything in a fixed order.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.Section
{
    /// <summary>
    /// Page settings that were never set stay null. The public getters create and store them on
    /// first read, while the internal Resolved getters return shared static defaults without
    /// storing anything.
    /// </summary>
    internal class Section : ISection
    {
        /// <summary>
        /// Owning report, handed to every element the Add methods create and used to hold the
        /// report-wide index and table of contents.
        /// </summary>
        private Report _report;

        /// <summary>
        /// When true, AddPage mirrors margins on pages whose one-based position in the section is
        /// even, using the right margin as the left offset.
        /// </summary>
        private bool _flip;

        /// <summary>
        /// Size for implicit pages and for the parameterless AddPage; it starts as Letter and
        /// cannot be set to null.
        /// </summary>
        private PageSize _pageSize;

        /// <summary>
        /// Landscape swaps width and height inside the static AddPage for every page of the
        /// section, including explicit page elements.
        /// </summary>
        private PageOrientation _pageOrientation;

        private ContentAlignment _pageAlignment;

        private Borders _pageBorders;

        private Margins _pageMargins;

        /// <summary>
        /// Paddings and background have no resolved default; when null they reach AddPage as null,
        /// so no padding inset is applied.
        /// </summary>
        private Paddings _pagePaddings;

        private Background _pageBackground;

        private PageNumbering _pageNumbering;

        /// <summary>
        /// When non-null, Measure gives each text element its own line-numbering setup so that
        /// numbering runs on from one text to the next.
        /// </summary>
        private SectionLineNumbering _lineNumbering;

        /// <summary>
        /// Headers, footers and stationeries are chosen by page index within the section. Measure
        /// works on copies of these lists because AddPage appends repeating entries.
        /// </summary>
        private SectionHeaderCollection _headers;

        private SectionFooterCollection _footers;

        private StationeryCollection _stationeries;

        /// <summary>
        /// Decorations are not part of the content flow; AddPage measures each one whose range
        /// includes the page index onto its own full-page composition.
        /// </summary>
        private DecorationCollection _decorations;

        /// <summary>
        /// Elements in layout order; Measure consumes them by index and may measure the same
        /// element several times when it spans pages.
        /// </summary>
        private ElementCollection _content;

        /// <summary>
        /// Set by the caller before Measure; the first page that Measure creates gets this number.
        /// </summary>
        private int _firstPageNumber;

        /// <summary>
        /// Written only by Measure. During the loop it holds the number of the page being created,
        /// which the static AddPage stamps on the projection page.
        /// </summary>
        private int _lastPageNumber;

        /// <summary>
        /// Starting number for line numbering; the matching end number is derived during Measure.
        /// </summary>
        private int _firstLineNumber;

        private int _lastLineNumber;

        /// <summary>
        /// Starts as a Letter portrait section with empty lists; alignment, borders, margins,
        /// paddings, background, page numbering and line numbering stay null until set or read.
        /// </summary>
        public Section(Report report)
        {
            this._report = report;
            this._pageSize = PageSizes.Letter;
            this._pageOrientation = PageOrientation.Portrait;
            this._headers = new SectionHeaderCollection();
            this._footers = new SectionFooterCollection();
            this._stationeries = new StationeryCollection();
            this._decorations = new DecorationCollection();
            this._content = new ElementCollection();
        }

        /// <summary>
        /// Exposes the content list as a non-generic sequence in layout order.
        /// </summary>
        public System.Collections.IEnumerable Content
        {
            get
            {
                return this._content;
            }
        }

        public DecorationCollection Decorations
        {
            get
            {
                return this._decorations;
            }
        }

        public int FirstLineNumber
        {
            get
            {
                return this._firstLineNumber;
            }

            set
            {
                this._firstLineNumber = value;
            }
        }

        public int FirstPageNumber
        {
            get
            {
                return this._firstPageNumber;
            }

            set
            {
                this._firstPageNumber = value;
            }
        }

        public bool Flip
        {
            get
            {
                return this._flip;
            }

            set
            {
                this._flip = value;
            }
        }

        public int LastLineNumber
        {
            get
            {
                return this._lastLineNumber;
            }
        }

        /// <summary>
        /// After Measure, the number of the last page the section produced.
        /// </summary>
        public int LastPageNumber
        {
            get
            {
                return this._lastPageNumber;
            }
        }

        public SectionLineNumbering LineNumbering
        {
            get
            {
                return this._lineNumbering;
            }

            set
            {
                this._lineNumbering = value;
            }
        }

        /// <summary>
        /// Reading this creates and stores an alignment object. Measure uses PageAlignmentResolved
        /// instead, which leaves the field untouched.
        /// </summary>
        public ContentAlignment PageAlignment
        {
            get
            {
                if (this._pageAlignment == null)
                {
                    this._pageAlignment = new ContentAlignment();
                }

                return this._pageAlignment;
            }

            set
            {
                this._pageAlignment = value;
            }
        }

        /// <summary>
        /// Falls back to one static instance shared by all sections when nothing was set.
        /// </summary>
        internal ContentAlignment PageAlignmentResolved
        {
            get
            {
                if (this._pageAlignment == null)
                {
                    return Section.DefaultAlignment;
                }
                else
                {
                    return this._pageAlignment;
                }
            }
        }

        public Background PageBackground
        {
            get
            {
                if (this._pageBackground == null)
                {
                    this._pageBackground = new Background();
                }

                return this._pageBackground;
            }

            set
            {
                this._pageBackground = value;
            }
        }

        public Borders PageBorders
        {
            get
            {
                if (this._pageBorders == null)
                {
                    this._pageBorders = new Borders();
                }

                return this._pageBorders;
            }

            set
            {
                this._pageBorders = value;
            }
        }

        /// <summary>
        /// Implicit pages take their borders from here, so they always get a non-null Borders.
        /// </summary>
        internal Borders PageBordersResolved
        {
            get
            {
                if (this._pageBorders == null)
                {
                    return Section.DefaultBorders;
                }
                else
                {
                    return this._pageBorders;
                }
            }
        }

        public PageNumbering PageNumbering
        {
            get
            {
                if (this._pageNumbering == null)
                {
                    this._pageNumbering = new PageNumbering();
                }

                return this._pageNumbering;
            }

            set
            {
                this._pageNumbering = value;
            }
        }

        public PageOrientation PageOrientation
        {
            get
            {
                return this._pageOrientation;
            }

            set
            {
                this._pageOrientation = value;
            }
        }

        public Paddings PagePaddings
        {
            get
            {
                if (this._pagePaddings == null)
                {
                    this._pagePaddings = new Paddings();
                }

                return this._pagePaddings;
            }

            set
            {
                this._pagePaddings = value;
            }
        }

        /// <summary>
        /// Null is refused because AddPage() and Measure read Width and Height from this value
        /// without checks.
        /// </summary>
        public PageSize PageSize
        {
            get
            {
                return this._pageSize;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                else
                {
                    this._pageSize = value;
                }
            }
        }

        public Margins PageMargins
        {
            get
            {
                if (this._pageMargins == null)
                {
                    this._pageMargins = new Margins();
                }

                return this._pageMargins;
            }

            set
            {
                this._pageMargins = value;
            }
        }

        /// <summary>
        /// Implicit pages always get non-null margins from here, so AddPage always applies a margin
        /// inset to them. Explicit page elements pass their own value, which may be null.
        /// </summary>
        internal Margins PageMarginsResolved
        {
            get
            {
                if (this._pageMargins == null)
                {
                    return Section.DefaultMargins;
                }
                else
                {
                    return this._pageMargins;
                }
            }
        }

        /// <summary>
        /// Returns the same object as Report.
        /// </summary>
        public Report Parent
        {
            get
            {
                return this.Report;
            }
        }

        public Report Report
        {
            get
            {
                return this._report;
            }
        }

        /// <summary>
        /// The content builders construct with the report, append to content and then call
        /// InitializeParent with this section; elements are measured in the order they were added.
        /// </summary>
        public IBand AddBand()
        {
            Band.Band band = new Band.Band(this._report);
            this._content.Add(band);
            band.InitializeParent(this);
            return band;
        }

        public ICanvas AddCanvas()
        {
            Canvas canvas = new Canvas(this._report);
            this._content.Add(canvas);
            canvas.InitializeParent(this);
            return canvas;
        }

        public IChain AddChain()
        {
            Chain chain = new Chain(this._report);
            this._content.Add(chain);
            chain.InitializeParent(this);
            return chain;
        }

        /// <summary>
        /// Casts to the concrete Container, so an IContainer from another implementation throws
        /// InvalidCastException. The condition goes both into the container's Conditions and into
        /// this section's content, and it gets no InitializeParent call.
        /// </summary>
        public ICondition AddCondition(IContainer container, bool fit)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            Container c = (Container)container;
            Condition condition = new Condition(this._report, c, fit);
            c.Conditions.Add(condition);
            this._content.Add(condition);
            return condition;
        }

        public IContainer AddContainer(string name)
        {
            Container container = new Container(this._report, name);
            this._content.Add(container);
            container.InitializeParent(this);
            return container;
        }

        /// <summary>
        /// Decorations go to their own list rather than content; they are measured per page in
        /// AddPage instead of in the flow.
        /// </summary>
        public IDecoration AddDecoration()
        {
            Decoration decoration = new Decoration(this._report);
            this._decorations.Add(decoration);
            return decoration;
        }

        public IFlow AddFlow()
        {
            Flow.Flow flow = new Flow.Flow(this._report);
            this._content.Add(flow);
            flow.InitializeParent(this);
            return flow;
        }

        /// <summary>
        /// Footers are picked by page index: the first one added serves page index 0, the second
        /// serves index 1, and a repeating one carries on from there.
        /// </summary>
        public ISectionFooter AddFooter()
        {
            SectionFooter footer = new SectionFooter(this._report);
            this._footers.Add(footer);
            return footer;
        }

        /// <summary>
        /// Gaps, metafiles, rules, stretchers and page breaks are appended without an
        /// InitializeParent call.
        /// </summary>
        public IGap AddGap()
        {
            Gap gap = new Gap(this._report);
            this._content.Add(gap);
            return gap;
        }

        public IGrid AddGrid()
        {
            Grid.Grid grid = new Grid.Grid(this._report);
            this._content.Add(grid);
            grid.InitializeParent(this);
            return grid;
        }

        public IGroup AddGroup()
        {
            Group group = new Group(this._report);
            this._content.Add(group);
            group.InitializeParent(this);
            return group;
        }

        public ISectionHeader AddHeader()
        {
            SectionHeader header = new SectionHeader(this._report);
            this._headers.Add(header);
            return header;
        }

        /// <summary>
        /// A null image is refused before anything is added to content.
        /// </summary>
        public IImage AddImage(Graphics.Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            Image imag = new Image(this._report, image);
            this._content.Add(imag);
            imag.InitializeParent(this);
            return imag;
        }

        /// <summary>
        /// Only the first index in the report is appended here and stored on the report. When one
        /// already exists, the new Index is returned but is placed in no content list.
        /// </summary>
        public IIndex AddIndex()
        {
            Index.Index index = new Index.Index(this._report);
            if (this._report.Index == null)
            {
                this._content.Add(index);
                this._report.Index = index;
            }

            return index;
        }

        public IList AddList()
        {
            List.List list = new List.List(this._report);
            this._content.Add(list);
            list.InitializeParent(this);
            return list;
        }

        public IMetafile AddMetafile(Graphics.Metafile metafile)
        {
            if (metafile == null)
            {
                throw new ArgumentNullException("metafile");
            }

            Metafile meta = new Metafile(this._report, metafile);
            this._content.Add(meta);
            return meta;
        }

        /// <summary>
        /// Uses the section's current PageSize; orientation is applied later in the static AddPage.
        /// </summary>
        public ISectionPage AddPage()
        {
            return this.AddPage(this._pageSize.Width, this._pageSize.Height);
        }

        public ISectionPage AddPage(PageSize size)
        {
            if (size == null)
            {
                throw new ArgumentNullException("size");
            }

            return this.AddPage(size.Width, size.Height);
        }

        /// <summary>
        /// Zero sizes pass and only negative values throw. The page takes the raw borders, margins,
        /// paddings and background fields, so any that were never set reach it as null.
        /// </summary>
        public ISectionPage AddPage(float width, float height)
        {
            if (width < 0)
            {
                throw new ArgumentOutOfRangeException("width", "[0.0, ...]");
            }

            if (height < 0)
            {
                throw new ArgumentOutOfRangeException("height", "[0.0, ...]");
            }

            SectionPage page = new SectionPage(this._report);
            page.Width = width;
            page.Height = height;
            page.Borders = this._pageBorders;
            page.Margins = this._pageMargins;
            page.Paddings = this._pagePaddings;
            page.Background = this._pageBackground;
            this._content.Add(page);
            return page;
        }

        public void AddPageBreak()
        {
            this._content.Add(new PageBreak(this._report));
        }

        public IQuickImage AddQuickImage(Graphics.Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            QuickImage qui = new QuickImage(this._report, image);
            this._content.Add(qui);
            qui.InitializeParent(this);
            return qui;
        }

        public QuickList.IQuickList AddQuickList()
        {
            QuickList.QuickList list = new QuickList.QuickList(this._report);
            this._content.Add(list);
            list.InitializeParent(this);
            return list;
        }

        public QuickTable.IQuickTable AddQuickTable()
        {
            QuickTable.QuickTable table = new QuickTable.QuickTable(this._report);
            this._content.Add(table);
            table.InitializeParent(this);
            return table;
        }

        public QuickText.IQuickText AddQuickText(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            QuickText.QuickText qt = new QuickText.QuickText(this._report, text);
            this._content.Add(qt);
            qt.InitializeParent(this);
            return qt;
        }

        public IRotator AddRotator()
        {
            Rotator rotator = new Rotator(this._report);
            this._content.Add(rotator);
            rotator.InitializeParent(this);
            return rotator;
        }

        public IRule AddRule()
        {
            Rule rule = new Rule(this._report);
            this._content.Add(rule);
            return rule;
        }

        public Segment.ISegment AddSegment()
        {
            Segment.Segment ss = new Segment.Segment(this._report);
            this._content.Add(ss);
            ss.InitializeParent(this);
            return ss;
        }

        public ISite AddSite()
        {
            Site site = new Site(this._report);
            this._content.Add(site);
            site.InitializeParent(this);
            return site;
        }

        /// <summary>
        /// Stationery, like headers, is chosen by page index and repeats by default.
        /// </summary>
        public IStationery AddStationery()
        {
            Stationery stationery = new Stationery(this._report);
            this._stationeries.Add(stationery);
            return stationery;
        }

        public IStretcher AddStretcher()
        {
            Stretcher stretcher = new Stretcher(this._report);
            this._content.Add(stretcher);
            return stretcher;
        }

        public ITable AddTable()
        {
            Table.Table t = new Table.Table(this._report);
            this._content.Add(t);
            t.InitializeParent(this);
            return t;
        }

        public IText AddText()
        {
            Text.Text t = new Text.Text(this._report);
            this._content.Add(t);
            t.InitializeParent(this);
            return t;
        }

        /// <summary>
        /// Works like AddIndex: only the first TOC of the report lands in content and is registered
        /// on the report.
        /// </summary>
        public ITOC AddTOC()
        {
            TOC.TOC toc = new TOC.TOC(this._report);
            if (this._report.TOC == null)
            {
                this._content.Add(toc);
                this._report.TOC = toc;
            }

            return toc;
        }

        public ITree AddTree()
        {
            Tree.Tree tree = new Tree.Tree(this._report);
            this._content.Add(tree);
            tree.InitializeParent(this);
            return tree;
        }

        /// <summary>
        /// Implicit pages use the section's settings and are aligned when they are closed. Explicit
        /// page elements use their own settings, hold only themselves and are never aligned.
        /// </summary>
        public void Measure(Projection.Projection projection, IGraphics graphics)
        {
            // headers
            SectionHeaderCollection headers = new SectionHeaderCollection();
            // The copies absorb the entries AddPage appends for repeats, so the section's own
            // lists keep their original length for the next Measure.
            foreach (SectionHeader header in this._headers)
            {
                headers.Add(header);
            }

            // footers
            SectionFooterCollection footers = new SectionFooterCollection();
            foreach (SectionFooter footer in this._footers)
            {
                footers.Add(footer);
            }

            // stationeries
            StationeryCollection stationeries = new StationeryCollection();
            foreach (Stationery stationery in this._stationeries)
            {
                stationeries.Add(stationery);
            }

            // resolve
            Projection.Composition composition = null;
            // flush marks that the current page is implicit and must be aligned when closed.
            // pageIndex counts pages within this section from 0 and drives the choice of header,
            // footer, stationery, decoration and flipped margins.
            bool flush = false;
            int pageIndex = 0;
            bool ensurePage = true;
            // resolve first page
            if (this._content.Count > 0)
            {
                // An explicit page element at the start replaces the implicit first page.
                Element element = this._content[0];
                if (element.Type == ElementType.Page)
                {
                    ensurePage = false;
                }
            }

            // LastPageNumber is the number of the page being built, and AddPage stamps it on that
            // page, so it must be set before the first AddPage call.
            this._lastPageNumber = this._firstPageNumber;
            this._lastLineNumber = this._firstLineNumber;
            if (ensurePage)
            {
                composition = Section.AddPage(this, projection, graphics, headers, footers, stationeries, pageIndex, this._pageSize.Width, this._pageSize.Height, this.PageBordersResolved, this.PageMarginsResolved, this._pagePaddings, this._pageBackground, false);
                flush = true;
                pageIndex++;
            }
            else
            {
                // cause next page increments last page number
                this._lastPageNumber--;
            }

            // content
            MeasureMode mode = MeasureMode.Normal;
            // measureBeginDone is true while no element has finished on the current page.
            // pageDummy is true right after an explicit page, which holds nothing else.
            bool measureBeginDone = true;
            bool pageDummy = false;
            // currentLine is the next line number to hand out.
            int currentLine = this._firstLineNumber;
            int i = 0;
            int count = this._content.Count;
            // i advances only when an element finishes, returns PageBreak or is a page element;
            // otherwise the same element is measured again on a new page or in Flush mode.
            while (i < count)
            {
                Element element = this._content[i];
                // page?
                if (element.Type == ElementType.Page)
                {
                    // An explicit page element closes the current page, aligning it only if it was
                    // implicit. It then builds a page from the element's own size, borders,
                    // margins, paddings, background and Blank flag.
                    SectionPage page = (SectionPage)element;
                    // compose current page
                    this._lastPageNumber++;
                    if (flush)
                    {
                        Projection.Composition.AlignHorizontal(composition, this.PageAlignmentResolved, Layout.Vertical);
                        Projection.Composition.AlignVertical(composition, this.PageAlignmentResolved, Layout.Vertical);
                    }

                    // create current page
                    composition = Section.AddPage(this, projection, graphics, headers, footers, stationeries, pageIndex, page.Width, page.Height, page.Borders, page.Margins, page.Paddings, page.Background, page.Blank);
                    flush = false;
                    pageIndex++;

                    // process
                    element.Measure(composition, graphics, MeasureMode.MasterFlush);
                    // The page element is measured once in MasterFlush onto its own page; the next
                    // non-page element will start a new implicit page.
                    pageDummy = true;

                    i++;
                }
                else
                {
                    // This is the first ordinary element after an explicit page, so an implicit
                    // page opens with the section's settings. flush is false here, so the explicit
                    // page is left unaligned.
                    if (pageDummy)
                    {
                        // compose current page
                        this._lastPageNumber++;
                        if (flush)
                        {
                            Projection.Composition.AlignHorizontal(composition, this.PageAlignmentResolved, Layout.Vertical);
                            Projection.Composition.AlignVertical(composition, this.PageAlignmentResolved, Layout.Vertical);
                        }

                        // create current page
                        composition = Section.AddPage(this, projection, graphics, headers, footers, stationeries, pageIndex, this._pageSize.Width, this._pageSize.Height, this.PageBordersResolved, this.PageMarginsResolved, this._pagePaddings, this._pageBackground, false);
                        flush = true;
                        pageIndex++;
                        pageDummy = false;
                        measureBeginDone = true;
                    }

                    // line numbering
                    if (this._lineNumbering != null)
                    {
                        // Each attempt at a text gets a new numbering object starting at
                        // currentLine. Because currentLine only moves after the text finishes, a
                        // text that is re-measured on a later page keeps the same first line.
                        if (element.Type == ElementType.Text)
                        {
                            Text.Text text = (Text.Text)element;
                            text.LineNumbering = new TextLineNumbering();
                            text.LineNumbering.First = currentLine;
                            text.LineNumbering.OffsetX = this._lineNumbering.OffsetX;
                            text.LineNumbering.OffsetY = this._lineNumbering.OffsetY;
                            text.LineNumbering.Style = this._lineNumbering.Style;
                        }
                    }

                    // measure
                    MeasureResult result = element.Measure(composition, graphics, mode);
                    // For a non-Ok result, PageBreak means the element is done, so i moves past it
                    // before a new page opens.
                    if (result != MeasureResult.Ok)
                    {
                        if (result == MeasureResult.PageBreak)
                        {
                            i++;
                        }

                        mode = MeasureMode.Normal;
                        // A BreakBefore on a page where nothing has finished yet is retried on the
                        // same page in Flush mode instead of opening another page. Any other break
                        // opens a new implicit page and retries in Normal mode. Example: a 17-high
                        // TOC item meeting 10 units left after other items gets a new page; if it
                        // breaks there too, it is flushed.
                        if (measureBeginDone && result == MeasureResult.BreakBefore)
                        {
                            // break before
                            mode = MeasureMode.Flush;
                        }
                        else
                        {
                            // break after
                            this._lastPageNumber++;
                            if (flush)
                            {
                                Projection.Composition.AlignHorizontal(composition, this.PageAlignmentResolved, Layout.Vertical);
                                Projection.Composition.AlignVertical(composition, this.PageAlignmentResolved, Layout.Vertical);
                            }

                            // create dummy
                            composition = Section.AddPage(this, projection, graphics, headers, footers, stationeries, pageIndex, this._pageSize.Width, this._pageSize.Height, this.PageBordersResolved, this.PageMarginsResolved, this._pagePaddings, this._pageBackground, false);
                            flush = true;
                            pageIndex++;
                            measureBeginDone = true;
                        }
                    }
                    else
                    {
                        // The element is finished: move on, return to Normal mode, and mark the
                        // page as no longer fresh so that a later BreakBefore opens a new page.
                        i++;
                        mode = MeasureMode.Normal;
                        measureBeginDone = false;
                        if (this._lineNumbering != null)
                        {
                            if (element.Type == ElementType.Text)
                            {
                                Text.Text text = (Text.Text)element;
                                // The next text continues after this one; for example, a
                                // LastLineNumber of 5 makes the next text start at 6.
                                currentLine = text.LastLineNumber + 1;
                            }
                        }
                    }
                }
            }

            // Align the final page if it is implicit; a trailing explicit page is left as
            // measured.
            if (flush)
            {
                Projection.Composition.AlignHorizontal(composition, this.PageAlignmentResolved, Layout.Vertical);
                Projection.Composition.AlignVertical(composition, this.PageAlignmentResolved, Layout.Vertical);
            }

            // currentLine is one past the last number handed out, hence the minus one.
            this._lastLineNumber = currentLine - 1;
        }

        /// <summary>
        /// Resets only content elements; headers, footers, stationeries and decorations are reset
        /// by AddPage each time they are drawn.
        /// </summary>
        public void Reset()
        {
            foreach (Element element in this._content)
            {
                element.Reset();
            }
        }

        /// <summary>
        /// Shared fallbacks returned by the Resolved properties; every section without its own
        /// setting gets these same instances.
        /// </summary>
        private static Margins DefaultMargins = new Margins();

        private static Borders DefaultBorders = new Borders();

        private static ContentAlignment DefaultAlignment = new ContentAlignment();

        /// <summary>
        /// Builds one projection page and returns the inner composition that content flows into.
        /// The caller sets LastPageNumber first because it becomes the page number. The header,
        /// footer and stationery lists passed in are the caller's working copies and may grow here.
        /// </summary>
        private static Projection.Composition AddPage(Section section, Projection.Projection projection, IGraphics graphics, SectionHeaderCollection headers, SectionFooterCollection footers, StationeryCollection stationeries, int pageIndex, float width, float height, Borders borders, Margins spacings, Paddings paddings, Background background, bool blank)
        {
            // Landscape swaps the given size, so 100 wide by 200 high becomes 200 by 100; the
            // swapped values also size the compositions below.
            if (section.PageOrientation == PageOrientation.Landscape)
            {
                float temp = width;
                width = height;
                height = temp;
            }

            Projection.ProjectionPage page = projection.AddPage(width, height);
            page.Section = section;
            page.RelativeIndex = pageIndex;
            page.Number = section.LastPageNumber;
            Projection.Composition composition = page.AddComposition();
            // exclude margins
            if (spacings != null)
            {
                // The outer composition sits inside the margins. With Flip on, page indexes 1, 3,
                // 5 take the right margin as their left offset. With a left margin of 50 and a
                // right margin of 20, index 0 starts at 50 and index 1 at 20, and both lose 70 in
                // width.
                width -= spacings.Left + spacings.Right;
                height -= spacings.Top + spacings.Bottom;
                if (section.Flip && (pageIndex + 1) % 2 == 0)
                {
                    composition.Left = spacings.Right;
                }
                else
                {
                    composition.Left = spacings.Left;
                }

                composition.Top = spacings.Top;
            }
            else
            {
                // Without margins the outer composition covers the whole page.
                composition.Left = 0;
                composition.Top = 0;
            }

            composition.Width = width;
            composition.Height = height;
            composition.ResetScene();
            // stationery
            Stationery stationery = null;
            // Blank pages get no stationery, header, footer or decorations, but they still get
            // borders, background and paddings.
            if (!blank)
            {
                // Chosen by page index; a repeating entry is appended again so that the next index
                // finds it.
                if (pageIndex < stationeries.Count)
                {
                    stationery = stationeries[pageIndex];
                    if (stationery.Repeat)
                    {
                        stationeries.Add(stationery);
                    }

                    stationery.Reset();
                    stationery.Measure(composition, graphics, MeasureMode.MasterFlush);
                }
            }

            // header
            SectionHeader header = null;
            if (!blank)
            {
                // For a list [A, B] where only B repeats, index 0 takes A, and index 1 takes B and
                // appends it. Index 2 then takes the appended B, and so on. If nothing repeats,
                // pages past the end of the list get no header.
                if (pageIndex < headers.Count)
                {
                    header = headers[pageIndex];
                    if (header.Repeat)
                    {
                        headers.Add(header);
                    }

                    // The header is measured into a scene cut to its own height at the top of the
                    // margin box.
                    composition.Scene.Height = header.Height;
                    header.Reset();
                    header.Measure(composition, graphics, MeasureMode.MasterFlush);
                }
            }

            // footer
            SectionFooter footer = null;
            if (!blank)
            {
                if (pageIndex < footers.Count)
                {
                    footer = footers[pageIndex];
                    if (footer.Repeat)
                    {
                        footers.Add(footer);
                    }

                    // The scene is reset and then narrowed to the bottom band. Its top moves down
                    // by the scene height minus the footer height, for example 700 - 50 = 650 for
                    // a 50-high footer.
                    composition.ResetScene();
                    composition.Scene.Top += composition.Scene.Height - footer.Height;
                    composition.Scene.Height = footer.Height;
                    footer.Reset();
                    footer.Measure(composition, graphics, MeasureMode.MasterFlush);
                }
            }

            // copy borders and background of section page to composition
            composition.Borders = borders;
            // Borders and background are assigned only after the header and footer are measured,
            // and then the scene is reset again.
            composition.Background = background;
            // true scene size
            composition.ResetScene();
            // content
            Projection.Composition content = new Projection.Composition();
            // Consider a 500 by 700 margin box with a 40-high header, a 30-high footer and
            // paddings of 10 on every side. The content offsets grow by 10 on the left and 50 on
            // the top, and its size becomes 480 by 610.
            content.Parent = composition;
            content.Width = width;
            content.Height = height;
            if (!blank)
            {
                if (header != null)
                {
                    content.Top += header.Height;
                    content.Height -= header.Height;
                }

                if (footer != null)
                {
                    content.Height -= footer.Height;
                }
            }

            if (paddings != null)
            {
                content.Left += paddings.Left;
                content.Top += paddings.Top;
                content.Width -= paddings.Left + paddings.Right;
                content.Height -= paddings.Top + paddings.Bottom;
            }

            content.ResetScene();
            composition.Content.Add(content);
            if (!blank)
            {
                // Each decoration whose range covers this page index gets its own page-sized
                // composition that ignores margins. Rear decorations are inserted at the front of
                // the page's composition list, and others go after the existing ones.
                foreach (Decoration decoration in section.Decorations)
                {
                    if (decoration.InRange(pageIndex))
                    {
                        Projection.Composition d = new Projection.Composition();
                        d.Page = page;
                        if (decoration.Rear)
                        {
                            page.Compositions.Insert(0, d);
                        }
                        else
                        {
                            page.Compositions.Add(d);
                        }

                        d.Width = page.Width;
                        d.Height = page.Height;
                        d.ResetScene();
                        decoration.Reset();
                        decoration.Measure(d, graphics, MeasureMode.MasterFlush);
                    }
                }
            }

            // Measure fills this inner composition with content; the outer one keeps the header,
            // footer and stationery output.
            return content;
        }

        /// <summary>
        /// Visits the section, then its headers, footers, stationeries, decorations and content in
        /// that order, and calls Exit last.
        /// </summary>
        internal void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (SectionHeader header in this._headers)
            {
                header.Process(visitor);
            }

            foreach (SectionFooter footer in this._footers)
            {
                footer.Process(visitor);
            }

            foreach (Stationery stationery in this._stationeries)
            {
                stationery.Process(visitor);
            }

            foreach (Decoration decoration in this._decorations)
            {
                decoration.Process(visitor);
            }

            foreach (Element element in this._content)
            {
                element.Process(visitor);
            }

            visitor.Exit(this);
        }
    }
}
