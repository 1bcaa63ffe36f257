/*
 * Flow is a block element of the report model. It holds an ordered list of child elements and an
 * optional set of columns, and lays the children out page by page. The Add methods create a child
 * and append it to the content list; for most kinds they also link the child back to this flow as
 * its parent. Measure is a resumable state machine: it works out the body width and height limit,
 * builds a body composition, then either fills the columns one after another or packs the children
 * into rows through ComposeRows. It stores the index of the next unplaced child in _marker, so a
 * later call carries on from there after a break. Reset rewinds that progress, and Process walks
 * the flow, its columns and its content with a visitor.
 */
namespace Infragistics.Documents.Reports.Report.Flow
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Report.Band;
    using Infragistics.Documents.Reports.Report.Flow;
    using Infragistics.Documents.Reports.Report.Grid;
    using Infragistics.Documents.Reports.Report.List;
    using Infragistics.Documents.Reports.Report.Projection;
    using Infragistics.Documents.Reports.Report.QuickList;
    using Infragistics.Documents.Reports.Report.QuickTable;
    using Infragistics.Documents.Reports.Report.Table;
    using Infragistics.Documents.Reports.Report.Text;
    using Infragistics.Documents.Reports.Report.Tree;
    using System;

    /// <summary>
    /// Implements IFlow on DecoratedBlock. The fields it reads but does not declare here (_report,
    /// _margins, _paddings, _width, _height, _state, _panel, _background) and BordersResolved come
    /// from the base class chain.
    /// </summary>
    internal class Flow :
        DecoratedBlock,
        IFlow
    {
        /// <summary>
        /// A new flow has no columns and no content. While the column collection stays empty,
        /// Measure takes the row-packing path through ComposeRows instead of filling columns.
        /// </summary>
        public Flow(Report report) 
            : base(report)
        {
            this._columns = new FlowColumnCollection();
            this._content = new ElementCollection();
        }

        /// <summary>
        /// The Add methods of this shape append the new child at the end of _content, so the order
        /// of calls is the layout order. InitializeParent links the child back to this flow, and
        /// the concrete child is returned through its interface for further setup.
        /// </summary>
        public IBand AddBand()
        {
            Infragistics.Documents.Reports.Report.Band.Band band = new Infragistics.Documents.Reports.Report.Band.Band(this._report);
            this._content.Add(band);
            band.InitializeParent(this);
            return band;
        }

        public ICanvas AddCanvas()
        {
            Infragistics.Documents.Reports.Report.Canvas canvas = new Infragistics.Documents.Reports.Report.Canvas(this._report);
            this._content.Add(canvas);
            canvas.InitializeParent(this);
            return canvas;
        }

        public IChain AddChain()
        {
            Infragistics.Documents.Reports.Report.Chain chain = new Infragistics.Documents.Reports.Report.Chain(this._report);
            this._content.Add(chain);
            chain.InitializeParent(this);
            return chain;
        }

        /// <summary>
        /// Columns are kept apart from _content. Adding the first column switches Measure from row
        /// packing to column filling. When a pattern was set through ApplyPattern, its column
        /// settings are applied to the new column before it is stored.
        /// </summary>
        public IFlowColumn AddColumn()
        {
            FlowColumn column = new FlowColumn(this._report, this);
            if (this._pattern != null)
            {
                this._pattern.Column.Apply(column);
            }
            this._columns.Add(column);
            return column;
        }

        /// <summary>
        /// Adds a marker element with no parent link and no return value. In column mode, Layout
        /// and Flush move on to the next column when they reach an element of type FlowColumnBreak,
        /// and they step past it.
        /// </summary>
        public void AddColumnBreak()
        {
            FlowColumnBreak columnBreak = new FlowColumnBreak(this._report);
            this._content.Add(columnBreak);
        }

        /// <summary>
        /// The interface argument is cast to the concrete Container, so a different IContainer
        /// implementation makes the cast throw. The condition is registered in two places: in the
        /// container's Conditions and in this flow's content. The fit flag is passed through
        /// unchanged.
        /// </summary>
        public ICondition AddCondition(IContainer container, bool fit)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            Infragistics.Documents.Reports.Report.Container concreteContainer = (Infragistics.Documents.Reports.Report.Container) container;
            Condition element = new Condition(this._report, concreteContainer, fit);
            concreteContainer.Conditions.Add(element);
            this._content.Add(element);
            return element;
        }

        /// <summary>
        /// Only null is rejected here. An empty name passes this check and reaches the Container
        /// constructor as it is.
        /// </summary>
        public IContainer AddContainer(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            Infragistics.Documents.Reports.Report.Container container = new Infragistics.Documents.Reports.Report.Container(this._report, name);
            this._content.Add(container);
            container.InitializeParent(this);
            return container;
        }

        /// <summary>
        /// The dummy is appended without a parent link and is not returned, so the caller cannot
        /// configure it further.
        /// </summary>
        public void AddDummy()
        {
            Dummy dummy = new Dummy(this._report);
            this._content.Add(dummy);
        }

        /// <summary>
        /// A nested flow keeps its own content, columns and _marker. It is measured through its own
        /// Measure when this flow's layout reaches it.
        /// </summary>
        public IFlow AddFlow()
        {
            Infragistics.Documents.Reports.Report.Flow.Flow flow = new Infragistics.Documents.Reports.Report.Flow.Flow(this._report);
            this._content.Add(flow);
            flow.InitializeParent(this);
            return flow;
        }

        /// <summary>
        /// The gap is appended and returned without a parent link, unlike the block-type children
        /// above.
        /// </summary>
        public IGap AddGap()
        {
            Gap gap = new Gap(this._report);
            this._content.Add(gap);
            return gap;
        }

        public IGrid AddGrid()
        {
            Infragistics.Documents.Reports.Report.Grid.Grid grid = new Infragistics.Documents.Reports.Report.Grid.Grid(this._report);
            this._content.Add(grid);
            grid.InitializeParent(this);
            return grid;
        }

        public IGroup AddGroup()
        {
            Infragistics.Documents.Reports.Report.Group group = new Infragistics.Documents.Reports.Report.Group(this._report);
            this._content.Add(group);
            group.InitializeParent(this);
            return group;
        }

        /// <summary>
        /// A null graphics image is rejected before any element is created, so nothing is added to
        /// the content on failure.
        /// </summary>
        public Infragistics.Documents.Reports.Report.IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            Infragistics.Documents.Reports.Report.Image e = new Infragistics.Documents.Reports.Report.Image(this._report, image);
            this._content.Add(e);
            e.InitializeParent(this);
            return e;
        }

        /// <summary>
        /// A report holds at most one index through this method. The first call adds the index to
        /// this flow and registers it on the report. Later calls still build and return a new
        /// Index, but it is neither in any content list nor on the report, so this flow does not
        /// lay it out.
        /// </summary>
        public Infragistics.Documents.Reports.Report.Index.IIndex AddIndex()
        {
            Infragistics.Documents.Reports.Report.Index.Index index = new Infragistics.Documents.Reports.Report.Index.Index(this._report);
            if (this._report.Index == null)
            {
                this._content.Add(index);
                this._report.Index = index;
            }
            return index;
        }

        public IList AddList()
        {
            Infragistics.Documents.Reports.Report.List.List list = new Infragistics.Documents.Reports.Report.List.List(this._report);
            this._content.Add(list);
            list.InitializeParent(this);
            return list;
        }

        /// <summary>
        /// A null metafile throws before anything is appended. The element gets no parent link.
        /// </summary>
        public Infragistics.Documents.Reports.Report.IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile)
        {
            if (metafile == null)
            {
                throw new ArgumentNullException("metafile");
            }
            Infragistics.Documents.Reports.Report.Metafile element = new Infragistics.Documents.Reports.Report.Metafile(this._report, metafile);
            this._content.Add(element);
            return element;
        }

        /// <summary>
        /// In row mode, ComposeRows treats an element whose Type is PageBreak as the end of a row.
        /// In Normal mode it also returns ContentBreak there, so the rest of the content moves to
        /// the next page.
        /// </summary>
        public void AddPageBreak()
        {
            PageBreak pageBreak = new PageBreak(this._report);
            this._content.Add(pageBreak);
        }

        public Infragistics.Documents.Reports.Report.IRotator AddRotator()
        {
            Infragistics.Documents.Reports.Report.Rotator rotator = new Infragistics.Documents.Reports.Report.Rotator(this._report);
            this._content.Add(rotator);
            rotator.InitializeParent(this);
            return rotator;
        }

        /// <summary>
        /// In row mode, ComposeRows closes the current row at an element of type FlowRowBreak. It
        /// removes the row's body if it received nothing, and continues with a fresh row.
        /// </summary>
        public void AddRowBreak()
        {
            RowBreak rowBreak = new RowBreak(this._report);
            this._content.Add(rowBreak);
        }

        /// <summary>
        /// Null text is rejected. The quick text is linked to this flow so it can reach its parent.
        /// </summary>
        public Infragistics.Documents.Reports.Report.QuickText.IQuickText AddQuickText(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            Infragistics.Documents.Reports.Report.QuickText.QuickText quickText = new Infragistics.Documents.Reports.Report.QuickText.QuickText(this._report, text);
            this._content.Add(quickText);
            quickText.InitializeParent(this);
            return quickText;
        }

        public Infragistics.Documents.Reports.Report.IQuickImage AddQuickImage(Infragistics.Documents.Reports.Graphics.Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            Infragistics.Documents.Reports.Report.QuickImage quickImage = new Infragistics.Documents.Reports.Report.QuickImage(this._report, image);
            this._content.Add(quickImage);
            quickImage.InitializeParent(this);
            return quickImage;
        }

        public IQuickList AddQuickList()
        {
            Infragistics.Documents.Reports.Report.QuickList.QuickList list = new Infragistics.Documents.Reports.Report.QuickList.QuickList(this._report);
            this._content.Add(list);
            list.InitializeParent(this);
            return list;
        }

        public IQuickTable AddQuickTable()
        {
            Infragistics.Documents.Reports.Report.QuickTable.QuickTable table = new Infragistics.Documents.Reports.Report.QuickTable.QuickTable(this._report);
            this._content.Add(table);
            table.InitializeParent(this);
            return table;
        }

        /// <summary>
        /// The rule is appended and returned without a parent link.
        /// </summary>
        public Infragistics.Documents.Reports.Report.IRule AddRule()
        {
            Rule rule = new Rule(this._report);
            this._content.Add(rule);
            return rule;
        }

        /// <summary>
        /// The site is linked to this flow like the other block-type children.
        /// </summary>
        public Infragistics.Documents.Reports.Report.ISite AddSite()
        {
            Infragistics.Documents.Reports.Report.Site site = new Infragistics.Documents.Reports.Report.Site(this._report);
            this._content.Add(site);
            site.InitializeParent(this);
            return site;
        }

        /// <summary>
        /// The stretcher gets no parent link.
        /// </summary>
        public Infragistics.Documents.Reports.Report.IStretcher AddStretcher()
        {
            Stretcher stretcher = new Stretcher(this._report);
            this._content.Add(stretcher);
            return stretcher;
        }

        public ITable AddTable()
        {
            Infragistics.Documents.Reports.Report.Table.Table table = new Infragistics.Documents.Reports.Report.Table.Table(this._report);
            this._content.Add(table);
            table.InitializeParent(this);
            return table;
        }

        public IText AddText()
        {
            Infragistics.Documents.Reports.Report.Text.Text text = new Infragistics.Documents.Reports.Report.Text.Text(this._report);
            this._content.Add(text);
            text.InitializeParent(this);
            return text;
        }

        /// <summary>
        /// The same single-instance rule as AddIndex applies. Only the first TOC is placed in this
        /// flow and registered on the report; later calls return an unplaced TOC.
        /// </summary>
        public Infragistics.Documents.Reports.Report.TOC.ITOC AddTOC()
        {
            Infragistics.Documents.Reports.Report.TOC.TOC toc = new Infragistics.Documents.Reports.Report.TOC.TOC(this._report);
            if (this._report.TOC == null)
            {
                this._content.Add(toc);
                this._report.TOC = toc;
            }
            return toc;
        }

        public ITree AddTree()
        {
            Infragistics.Documents.Reports.Report.Tree.Tree tree = new Infragistics.Documents.Reports.Report.Tree.Tree(this._report);
            this._content.Add(tree);
            tree.InitializeParent(this);
            return tree;
        }

        /// <summary>
        /// The pattern is stored even when it is null. A null pattern means columns added later get
        /// no pattern settings. A non-null pattern is applied to this flow at once.
        /// </summary>
        public void ApplyPattern(FlowPattern pattern)
        {
            this._pattern = pattern;
            if (this._pattern != null)
            {
                this._pattern.Apply(this);
            }
        }

        /// <summary>
        /// Called by whichever container adds this flow, as AddFlow does for a nested flow. A null
        /// parent throws and leaves the previous parent in place.
        /// </summary>
        public void InitializeParent(object parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            this.parent = parent;
        }

        /// <summary>
        /// Returns the flow's minimum and maximum outer width. Fixed width gives value/value.
        /// Relative width gives a percentage of the scene width after margins, with the constraint
        /// applied to both ends. Max width gives 0 up to the full width after margins. Auto width
        /// gives the widest child bounds plus paddings and half of each side border pen. Margins
        /// are added to both ends in every case. Example: scene width 600, margins 10 and 10,
        /// Relative 50 with no constraint gives max 580 * 0.5 = 290 and min 0, so the result is
        /// (20, 310).
        /// </summary>
        public override Bounds GetBounds(Infragistics.Documents.Reports.Report.Projection.Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics)
        {
            float min = 0f;
            float max = 0f;
            // extraWidth starts as the horizontal margins. It is added to min and max at the end,
            // so every width type reports outer sizes.
            float extraWidth = (this._margins != null) ? (this._margins.Left + this._margins.Right) : 0f;
            switch (this._width.Type)
            {
                case WidthType.Fixed:
                    min = ((FixedWidth) this._width).Value;
                    max = min;
                    break;

                case WidthType.Relative:
                {
                    RelativeWidth width = (RelativeWidth) this._width;
                    max = composition.Scene.Width - extraWidth;
                    max *= width.Value / 100f;
                    if (width.Constraint != null)
                    {
                        max = width.Constraint.Apply(max);
                        // min is still 0 at this point, so the constraint alone decides the
                        // relative minimum.
                        min = width.Constraint.Apply(min);
                    }
                    break;
                }
                case WidthType.Max:
                    max = composition.Scene.Width - extraWidth;
                    break;

                case WidthType.Auto:
                {
                    // Auto bounds take the largest min and the largest max over the children, not
                    // a sum. Empty content therefore gives 0 and 0 plus the extras.
                    foreach (Element element in this._content)
                    {
                        Bounds bounds = element.GetBounds(composition, graphics);
                        if (min < bounds.Min)
                        {
                            min = bounds.Min;
                        }
                        if (max < bounds.Max)
                        {
                            max = bounds.Max;
                        }
                    }
                    // Paddings and border pens count only for Auto width. The other width types
                    // add margins alone.
                    if (this._paddings != null)
                    {
                        extraWidth += this._paddings.Left + this._paddings.Right;
                    }
                    // Only half of each side border's pen width is added. A side without a pen
                    // adds nothing.
                    if (this.BordersResolved.HasLeft && (this.BordersResolved.Left.Pen != null))
                    {
                        extraWidth += this.BordersResolved.Left.Pen.Width / 2f;
                    }
                    if (this.BordersResolved.HasRight && (this.BordersResolved.Right.Pen != null))
                    {
                        extraWidth += this.BordersResolved.Right.Pen.Width / 2f;
                    }
                    break;
                }
                default:
                    break;
            }
            return new Bounds(min + extraWidth, max + extraWidth);
        }

        /// <summary>
        /// Called repeatedly by the parent while it lays out pages. It returns Ok when everything
        /// is placed, BreakBefore when nothing was placed and the flow must start again later, and
        /// ContentBreak when part was placed and the rest remains. Progress lives in _state,
        /// _freshBreak and _marker between calls. mode selects Normal layout, Flush, or
        /// MasterFlush.
        /// </summary>
        public override MeasureResult Measure(Infragistics.Documents.Reports.Report.Projection.Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics, MeasureMode mode)
        {
            // Every return in this method leaves _state at FreshBreak or End. A new call therefore
            // reaches Layout or Flush only through Create, which sets flowBody before either state
            // uses it.
            Infragistics.Documents.Reports.Report.Projection.Composition flowBody = null;
            // bounds is computed at most once per call. Auto width fills it here, and auto columns
            // reuse it below.
            Bounds bounds = null;
            float bodyWidth = 0f;
            // bodyWidth is the width inside the flow's margins. Fixed width uses the value as it
            // stands. Relative and Max subtract the margins from the scene width, and Auto fits
            // the outer bounds to the scene width and then subtracts the margins. Example: scene
            // 600, margins 10 and 10, Relative 50 gives (600 - 20) * 0.5 = 290.
            switch (this._width.Type)
            {
                case WidthType.Fixed:
                    bodyWidth = ((FixedWidth) this._width).Value;
                    break;

                case WidthType.Relative:
                {
                    RelativeWidth width = (RelativeWidth) this._width;
                    bodyWidth = composition.Scene.Width;
                    if (this._margins != null)
                    {
                        bodyWidth -= this._margins.Left + this._margins.Right;
                    }
                    bodyWidth *= width.Value / 100f;
                    if (width.Constraint != null)
                    {
                        bodyWidth = width.Constraint.Apply(bodyWidth);
                    }
                    break;
                }
                case WidthType.Max:
                    bodyWidth = composition.Scene.Width;
                    if (this._margins != null)
                    {
                        bodyWidth -= this._margins.Left + this._margins.Right;
                    }
                    break;

                case WidthType.Auto:
                    bounds = this.GetBounds(composition, graphics);
                    bodyWidth = bounds.Fit(composition.Scene.Width);
                    if (this._margins != null)
                    {
                        bodyWidth -= this._margins.Left + this._margins.Right;
                    }
                    break;

                default:
                    break;
            }
            // Margins wider than the scene would give a negative width, so the width is clamped to
            // zero.
            if (bodyWidth < 0f)
            {
                bodyWidth = 0f;
            }
            // maximum is the height limit of the body. It keeps the 65535 default for Auto height
            // in MasterFlush mode and for any height type not listed.
            float maximum = 65535f;
            switch (this._height.Type)
            {
                case HeightType.Fixed:
                    maximum = ((FixedHeight) this._height).Value;
                    break;

                case HeightType.Relative:
                {
                    RelativeHeight height = (RelativeHeight) this._height;
                    // The percentage applies to the residual height after the vertical margins.
                    // Example: residual 800, margins 20 and 20, 25 percent gives (800 - 40) * 0.25
                    // = 190.
                    maximum = composition.ResidualHeight;
                    if (this._margins != null)
                    {
                        maximum -= this._margins.Top + this._margins.Bottom;
                    }
                    maximum *= height.Value / 100f;
                    if (height.Constraint != null)
                    {
                        maximum = height.Constraint.Apply(maximum);
                    }
                    break;
                }
                case HeightType.Max:
                    maximum = composition.ResidualHeight;
                    if (this._margins != null)
                    {
                        maximum -= this._margins.Top + this._margins.Bottom;
                    }
                    break;

                case HeightType.Auto:
                    // In Normal and Flush modes an Auto height is bounded by the space left on the
                    // page. In MasterFlush the large default is kept, so the body is not limited
                    // by the residual height.
                    if (mode != MeasureMode.MasterFlush)
                    {
                        maximum = composition.ResidualHeight;
                        if (this._margins != null)
                        {
                            maximum -= this._margins.Top + this._margins.Bottom;
                        }
                    }
                    break;

                default:
                    break;
            }
            // Negative limits, from margins taller than the residual space, are clamped to zero.
            if (maximum < 0f)
            {
                maximum = 0f;
            }
            // Each case either moves _state forward and breaks out of the switch, so the next
            // state runs in the same call, or returns a result to the caller.
            while (true)
            {
                switch (this._state)
                {
                    case MeasureState.End:
                        return MeasureResult.Ok;

                    case MeasureState.Start:
                        // Start and FreshBreak differ only in _freshBreak. It is false on the
                        // first attempt and true once this flow is resumed after returning a
                        // break. Layout uses that flag to decide whether to push content off again
                        // or to force it in.
                        this._freshBreak = false;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                this._state = MeasureState.CheckOffset;
                                break;

                            case MeasureMode.Flush:
                                // A Flush with no height left ends the flow without adding a body.
                                if (composition.ResidualHeight <= 0f)
                                {
                                    this._state = MeasureState.End;
                                    break;
                                }
                                this._state = MeasureState.Create;
                                break;

                            case MeasureMode.MasterFlush:
                                this._state = MeasureState.Create;
                                break;

                            default:
                                break;
                        }
                        break;

                    case MeasureState.FreshBreak:
                        this._freshBreak = true;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                this._state = MeasureState.CheckOffset;
                                break;

                            case MeasureMode.Flush:
                                if (composition.ResidualHeight <= 0f)
                                {
                                    this._state = MeasureState.End;
                                    break;
                                }
                                this._state = MeasureState.Create;
                                break;

                            case MeasureMode.MasterFlush:
                                this._state = MeasureState.Create;
                                break;

                            default:
                                break;
                        }
                        break;

                    case MeasureState.CheckOffset:
                    {
                        // The required space is the vertical margins, plus the height limit when
                        // the height is not Auto. Example: margins 5 and 5 with Fixed 100 need
                        // 110, so a residual of 90 returns BreakBefore and the next call resumes
                        // through FreshBreak.
                        float requiredHeight = (this._margins != null) ? (this._margins.Top + this._margins.Bottom) : 0f;
                        if (this._height.Type != HeightType.Auto)
                        {
                            requiredHeight += maximum;
                        }
                        if (composition.ResidualHeight < requiredHeight)
                        {
                            this._state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }
                        this._state = MeasureState.Create;
                        break;
                    }
                    // Builds the block's own body for this page. Its width is the computed bodyWidth and
                    // its height the computed maximum; it is positioned below the parent's used
                    // height, or at the panel's attached coordinates.
                    case MeasureState.Create:
                    {
                        // A fresh body is built on every pass through Create. Earlier bodies stay
                        // in the parent composition only if Layout or Flush added them.
                        flowBody = new Infragistics.Documents.Reports.Report.Projection.Composition();
                        flowBody.Parent = composition;
                        flowBody.Left = composition.Scene.Left;
                        flowBody.Top = composition.Scene.Top;
                        flowBody.Width = bodyWidth;
                        flowBody.Height = maximum;
                        flowBody.Borders = this.BordersResolved;
                        flowBody.Margins = this._margins;
                        flowBody.Paddings = this._paddings;
                        flowBody.Background = this._background;
                        if (this._panel == null)
                        {
                            if (this._margins != null)
                            {
                                flowBody.Left += this._margins.Left;
                                flowBody.Top += composition.ActiveHeight + this._margins.Top;
                            }
                            else
                            {
                                flowBody.Top += composition.ActiveHeight;
                            }
                        }
                        else
                        {
                            // Inside a panel the body is placed by the attached Left, Top and
                            // Angle values, which default to 0. The flow's margins and the
                            // parent's used height do not move it here.
                            PropertyCollection values = this._panel.AttachedProperties[this];
                            flowBody.Left += values.GetValue("Left", 0f);
                            flowBody.Top += values.GetValue("Top", 0f);
                            flowBody.RotationAngle = values.GetValue("Angle", 0f);
                        }
                        // flowBody.Scene.Width is read below for the column split, so the geometry
                        // must be set before this call.
                        flowBody.ResetScene();
                        // Column widths are set in two passes. The first sums fixed outer widths
                        // (fixedTotal) and the proportional demand of relative, max and auto columns
                        // (shareTotal). The second splits what is left after fixed columns (remaining) among
                        // the others in proportion to their demand. Example: body width 500, one
                        // fixed column of 100, two 50% columns with no margins: shareTotal = 250 + 250 =
                        // 500, remaining = 400, so each relative column gets 250 * 400 / 500 = 200.
                        if (this._columns.Count > 0)
                        {
                            float fixedTotal = 0f;
                            float shareTotal = 0f;
                            foreach (FlowColumn column in this._columns)
                            {
                                // Column margins count toward each column's outer width in both
                                // passes.
                                float columnMargins = column.MarginsResolved.Left + column.MarginsResolved.Right;
                                switch (column.Width.Type)
                                {
                                    case WidthType.Fixed:
                                        fixedTotal += ((FixedWidth) column.Width).Value + columnMargins;
                                        break;

                                    case WidthType.Relative:
                                    {
                                        RelativeWidth columnWidth = (RelativeWidth) column.Width;
                                        // A relative column's share is a percentage of the parent
                                        // composition's scene width, not of flowBody, less that
                                        // column's margins.
                                        float share = ((composition.Scene.Width - columnMargins) * columnWidth.Value) / 100f;
                                        if (columnWidth.Constraint != null)
                                        {
                                            share = columnWidth.Constraint.Apply(share);
                                        }
                                        shareTotal += share + columnMargins;
                                        break;
                                    }
                                    case WidthType.Max:
                                        // A Max column asks for the whole parent scene width, so
                                        // two Max columns split the remaining width equally.
                                        shareTotal += composition.Scene.Width;
                                        break;

                                    case WidthType.Auto:
                                        // An auto column's demand is the maximum width of the
                                        // whole flow from GetBounds, not of the column's own
                                        // content.
                                        if (bounds == null)
                                        {
                                            bounds = this.GetBounds(composition, graphics);
                                        }
                                        shareTotal += bounds.Max;
                                        break;

                                    default:
                                        break;
                                }
                            }
                            // Fixed columns are served first. If they exceed the body width,
                            // nothing is left for the proportional columns.
                            float remaining = flowBody.Scene.Width - fixedTotal;
                            if (remaining < 0f)
                            {
                                remaining = 0f;
                            }
                            foreach (FlowColumn column in this._columns)
                            {
                                float columnMargins = column.MarginsResolved.Left + column.MarginsResolved.Right;
                                switch (column.Width.Type)
                                {
                                    case WidthType.Fixed:
                                        // Fixed columns get their value whatever is left, so the
                                        // column total can exceed the body width.
                                        column.ActiveWidth = ((FixedWidth) column.Width).Value;
                                        break;

                                    case WidthType.Relative:
                                        // shareTotal is a divisor here; when no column asks for a share,
                                        // relative, max and auto columns keep whatever ActiveWidth
                                        // they already had.
                                        if (shareTotal > 0f)
                                        {
                                            RelativeWidth columnWidth = (RelativeWidth) column.Width;
                                            float share = ((composition.Scene.Width - columnMargins) * columnWidth.Value) / 100f;
                                            if (columnWidth.Constraint != null)
                                            {
                                                share = columnWidth.Constraint.Apply(share);
                                            }
                                            float outerShare = share + columnMargins;
                                            // Example with margins: scene 500, column margins 10,
                                            // 50 percent gives share (490 * 50) / 100 = 245 and
                                            // outer share 255. With remaining 400 and shareTotal
                                            // 510, ActiveWidth = 255 * 400 / 510 - 10, which is
                                            // 190.
                                            column.ActiveWidth = ((outerShare * remaining) / shareTotal) - columnMargins;
                                        }
                                        break;

                                    case WidthType.Max:
                                        if (shareTotal > 0f)
                                        {
                                            // Example: two Max columns with no margins, scene 600,
                                            // body 580 and no fixed columns give shareTotal 1200.
                                            // Each column gets 600 * 580 / 1200 = 290.
                                            column.ActiveWidth = ((composition.Scene.Width * remaining) / shareTotal) - columnMargins;
                                        }
                                        break;

                                    case WidthType.Auto:
                                        if (shareTotal > 0f)
                                        {
                                            column.ActiveWidth = ((bounds.Max * remaining) / shareTotal) - columnMargins;
                                        }
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                        // Only Normal mode with Auto height goes through Layout, which may return
                        // a break. Fixed, relative and max heights, and the Flush modes, go to the
                        // Flush state, which places content without returning a break.
                        if ((mode == MeasureMode.Normal) && (this._height.Type == HeightType.Auto))
                        {
                            this._state = MeasureState.Layout;
                            break;
                        }
                        this._state = MeasureState.Flush;
                        break;
                    }
                    case MeasureState.Layout:
                    {
                        bool contentLeft = false;
                        if (this._columns.Count > 0)
                        {
                            bool columnBreak = false;
                            // marker is a working copy of _marker. It is written back after the
                            // pass, including when every column stays empty.
                            int marker = this._marker;
                            int count = this._content.Count;
                            int columnIndex = 0;
                            int columnCount = this._columns.Count;
                            FlowColumn currentColumn = this._columns[columnIndex];
                            Infragistics.Documents.Reports.Report.Projection.Composition body = CreateColumnBody(flowBody, currentColumn);
                            if (this._keepSolid)
                            {
                                // In keep-solid column mode an element is advanced past on Ok or
                                // PageBreak. A column break, BreakBefore or ContentBreak moves on
                                // to the next column. Any other result measures the same element
                                // again.
                                while (!contentLeft && (marker < count))
                                {
                                    Element element = this._content[marker];
                                    MeasureResult result;
                                    columnBreak = element.Type == ElementType.FlowColumnBreak;
                                    result = element.Measure(body, graphics, MeasureMode.Normal);
                                    if (columnBreak || ((result == MeasureResult.BreakBefore) || (result == MeasureResult.ContentBreak)))
                                    {
                                        // A break in the last column on a first attempt undoes the
                                        // whole pass. Every element from _marker up to the current
                                        // one is reset and BreakBefore is returned, so the flow is
                                        // tried again in one piece after the break. On a resumed
                                        // attempt the remaining content is left for the next page
                                        // instead.
                                        if (!this._freshBreak && (columnIndex == (columnCount - 1)))
                                        {
                                            for (int j = this._marker; j <= marker; j++)
                                            {
                                                element = this._content[j];
                                                element.Reset();
                                            }
                                            this._state = MeasureState.FreshBreak;
                                            return MeasureResult.BreakBefore;
                                        }
                                        if (columnBreak)
                                        {
                                            marker++;
                                        }
                                        contentLeft = true;
                                        columnIndex++;
                                        if (columnIndex < columnCount)
                                        {
                                            flowBody.Scene.Left += (currentColumn.ActiveWidth + currentColumn.MarginsResolved.Left) + currentColumn.MarginsResolved.Right;
                                            currentColumn = this._columns[columnIndex];
                                            body = CreateColumnBody(flowBody, currentColumn);
                                            contentLeft = false;
                                            // After BreakBefore the element placed nothing, so it
                                            // is reset and measured fresh in the next column.
                                            // After ContentBreak it keeps its partial state and
                                            // continues there.
                                            if (result == MeasureResult.BreakBefore)
                                            {
                                                element.Reset();
                                            }
                                        }
                                        continue;
                                    }
                                    if ((result == MeasureResult.Ok) || (result == MeasureResult.PageBreak))
                                    {
                                        marker++;
                                    }
                                }
                            }
                            else
                            {
                                // firstAfterBreak is true only until the first element is placed after a
                                // fresh break. While it holds, an element that will not fit even
                                // in the last column is forced in with a Flush measure, so the
                                // loop cannot defer it endlessly.
                                bool firstAfterBreak = this._freshBreak;
                                while (!contentLeft && (marker < count))
                                {
                                    Element element = this._content[marker];
                                    MeasureResult result;
                                    columnBreak = element.Type == ElementType.FlowColumnBreak;
                                    result = element.Measure(body, graphics, MeasureMode.Normal);
                                    // Outside keep-solid mode every element that measures Ok is
                                    // placed, and placing it ends the forced-placement window.
                                    if (!columnBreak && (result == MeasureResult.Ok))
                                    {
                                        marker++;
                                        firstAfterBreak = false;
                                        continue;
                                    }
                                    if ((firstAfterBreak && (result == MeasureResult.BreakBefore)) && (columnIndex == (columnCount - 1))) {
                                        // The forced Flush result is not checked. The element
                                        // counts as placed, and if anything follows it, the pass
                                        // ends with content left for the next page.
                                        element.Measure(body, graphics, MeasureMode.Flush);
                                        marker++;
                                        if (marker < count) {
                                            contentLeft = true;
                                        }
                                        continue;
                                    }
                                    // A column break is stepped over, and so is a page break
                                    // result, since the element ended its part on this page.
                                    if (columnBreak || (result == MeasureResult.PageBreak))
                                    {
                                        marker++;
                                    }
                                    contentLeft = true;
                                    // A PageBreak result ends the whole pass, leaving contentLeft
                                    // set. Other breaks move on to the next column while one
                                    // remains.
                                    if (result != MeasureResult.PageBreak)
                                    {
                                        columnIndex++;
                                        if (columnIndex < columnCount)
                                        {
                                            flowBody.Scene.Left += (currentColumn.ActiveWidth + currentColumn.MarginsResolved.Left) + currentColumn.MarginsResolved.Right;
                                            currentColumn = this._columns[columnIndex];
                                            body = CreateColumnBody(flowBody, currentColumn);
                                            contentLeft = false;
                                            if (result == MeasureResult.BreakBefore)
                                            {
                                                element.Reset();
                                            }
                                        }
                                    }
                                }
                            }
                            // allEmpty stays true only when every column body is empty. An empty body
                            // is not added to the parent, so a page without content takes no
                            // space.
                            bool allEmpty = true;
                            // Columns that received no content still get an empty body. Every
                            // column then has a body, and the alignment loop below can match
                            // bodies to columns by position.
                            for (columnIndex++; columnIndex < columnCount; columnIndex++)
                            {
                                flowBody.Scene.Left += (currentColumn.ActiveWidth + currentColumn.MarginsResolved.Left) + currentColumn.MarginsResolved.Right;
                                currentColumn = this._columns[columnIndex];
                                body = CreateColumnBody(flowBody, currentColumn);
                            }
                            // rowHeight becomes the tallest outer height among the column bodies
                            // after each is trimmed by its residual height. Example: bodies using
                            // 200 and 50 with margins 5 and 5 give outer heights 210 and 60, so
                            // rowHeight is 210 and both bodies are then set to 200.
                            float rowHeight = 0f;
                            foreach (Infragistics.Documents.Reports.Report.Projection.Area area in flowBody.Content)
                            {
                                if (area is Infragistics.Documents.Reports.Report.Projection.Composition)
                                {
                                    area.Height -= ((Infragistics.Documents.Reports.Report.Projection.Composition) area).ResidualHeight;
                                }
                                if (!area.Empty)
                                {
                                    allEmpty = false;
                                }
                                float outerHeight = (area.Height + area.MarginsResolved.Top) + area.MarginsResolved.Bottom;
                                if (rowHeight < outerHeight)
                                {
                                    rowHeight = outerHeight;
                                }
                            }
                            flowBody.ActiveHeight += rowHeight;
                            columnIndex = 0;
                            foreach (Infragistics.Documents.Reports.Report.Projection.Area area in flowBody.Content)
                            {
                                // Every column body is set to the common row height, less its own
                                // vertical margins, so the columns end level.
                                area.Height = (rowHeight - area.MarginsResolved.Top) - area.MarginsResolved.Bottom;
                                if (area is Infragistics.Documents.Reports.Report.Projection.Composition)
                                {
                                    area.ResetScene();
                                    // Content entries that are compositions are the column bodies
                                    // in column order. columnIndex counts only those, so it indexes the
                                    // matching column for its alignment.
                                    currentColumn = this._columns[columnIndex];
                                    Infragistics.Documents.Reports.Report.Projection.Composition columnBody = (Infragistics.Documents.Reports.Report.Projection.Composition) area;
                                    Infragistics.Documents.Reports.Report.Projection.Composition.AlignHorizontal(columnBody, currentColumn.AlignmentResolved, Layout.Vertical);
                                    Infragistics.Documents.Reports.Report.Projection.Composition.AlignVertical(columnBody, currentColumn.AlignmentResolved, Layout.Vertical);
                                    columnIndex++;
                                }
                            }
                            if (!allEmpty)
                            {
                                // The parent's used height grows by the trimmed body height plus
                                // the flow's vertical margins. A panel-placed flow does not
                                // advance it, because its position comes from attached properties.
                                composition.Content.Add(flowBody);
                                if (flowBody.ResidualHeight > 0f)
                                {
                                    flowBody.Height -= flowBody.ResidualHeight;
                                }
                                if (this._panel == null)
                                {
                                    composition.ActiveHeight += flowBody.Height;
                                    if (this._margins != null)
                                    {
                                        composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
                                    }
                                }
                                flowBody.ResetScene();
                                Infragistics.Documents.Reports.Report.Projection.Composition.AlignHorizontal(flowBody, this.AlignmentResolved, Layout.Horizontal);
                            }
                            this._marker = marker;
                        }
                        else
                        {
                            // Row mode: iterator starts at _marker, and ComposeRows moves it to
                            // the first element not yet placed.
                            int iterator = this._marker;
                            if (this._keepSolid)
                            {
                                // In keep-solid row mode, BreakBefore means no row fit.
                                // ContentBreak on a resumed attempt keeps what fit. ContentBreak
                                // on a first attempt resets every element from _marker to iterator
                                // and returns BreakBefore, so the flow is tried again whole after
                                // the break.
                                MeasureResult result = ComposeRows(flowBody, graphics, this._content, ref iterator, MeasureMode.Normal);
                                if (result == MeasureResult.BreakBefore)
                                {
                                    this._state = MeasureState.FreshBreak;
                                    return MeasureResult.BreakBefore;
                                }
                                if (result == MeasureResult.ContentBreak)
                                {
                                    if (this._freshBreak)
                                    {
                                        contentLeft = true;
                                    }
                                    else
                                    {
                                        // iterator can equal the content count when ComposeRows
                                        // stopped after the last element, hence the second bound.
                                        for (int j = this._marker; (j <= iterator) && (j < this._content.Count); j++)
                                        {
                                            Element element = this._content[j];
                                            element.Reset();
                                        }
                                        this._state = MeasureState.FreshBreak;
                                        return MeasureResult.BreakBefore;
                                    }
                                }
                            }
                            else
                            {
                                MeasureResult result = ComposeRows(flowBody, graphics, this._content, ref iterator, MeasureMode.Normal);
                                if (result != MeasureResult.Ok)
                                {
                                    // On a resumed attempt where not even one row fit, the partial
                                    // bodies are cleared and the rows are composed again in Flush
                                    // mode to force content in. A first-attempt BreakBefore is
                                    // passed up, and a ContentBreak keeps what fit.
                                    if (this._freshBreak && (result == MeasureResult.BreakBefore))
                                    {
                                        flowBody.Content.Clear();
                                        ComposeRows(flowBody, graphics, this._content, ref iterator, MeasureMode.Flush);
                                    }
                                    else
                                    {
                                        if (result == MeasureResult.BreakBefore)
                                        {
                                            this._state = MeasureState.FreshBreak;
                                            return MeasureResult.BreakBefore;
                                        }
                                        contentLeft = true;
                                    }
                                }
                            }
                            // A body that received no rows is not added, so the flow takes no
                            // space on this page.
                            if (flowBody.Content.Count > 0)
                            {
                                composition.Content.Add(flowBody);
                                if (flowBody.ResidualHeight > 0f)
                                {
                                    flowBody.Height -= flowBody.ResidualHeight;
                                }
                                if (this._panel == null)
                                {
                                    composition.ActiveHeight += flowBody.Height;
                                    if (this._margins != null)
                                    {
                                        composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
                                    }
                                }
                                flowBody.ResetScene();
                                // The compositions in flowBody's content are the row bodies made
                                // by CreateRowBody. Each is aligned with the flow's own alignment
                                // along a horizontal layout.
                                foreach (Infragistics.Documents.Reports.Report.Projection.Area area in flowBody.Content)
                                {
                                    if (area is Infragistics.Documents.Reports.Report.Projection.Composition)
                                    {
                                        area.ResetScene();
                                        Infragistics.Documents.Reports.Report.Projection.Composition columnBody = (Infragistics.Documents.Reports.Report.Projection.Composition) area;
                                        Infragistics.Documents.Reports.Report.Projection.Composition.AlignHorizontal(columnBody, this.AlignmentResolved, Layout.Horizontal);
                                        Infragistics.Documents.Reports.Report.Projection.Composition.AlignVertical(columnBody, this.AlignmentResolved, Layout.Horizontal);
                                    }
                                }
                            }
                            this._marker = iterator;
                        }
                        // contentLeft means content is left over. The block returns ContentBreak and
                        // resumes in FreshBreak on the next page, starting at _marker.
                        if (contentLeft)
                        {
                            this._state = MeasureState.FreshBreak;
                            return MeasureResult.ContentBreak;
                        }
                        this._state = MeasureState.End;
                        break;
                    }
                    case MeasureState.Flush:
                    {
                        // Flush in column mode measures children in Normal mode while columns
                        // remain. Once the last column reports a break, later measures use
                        // MasterFlush in that same column, and the element is measured again
                        // without advancing marker. The loop ends only when every element is
                        // placed.
                        if (this._columns.Count > 0)
                        {
                            int marker = this._marker;
                            int count = this._content.Count;
                            int columnIndex = 0;
                            int columnCount = this._columns.Count;
                            FlowColumn currentColumn = this._columns[columnIndex];
                            Infragistics.Documents.Reports.Report.Projection.Composition body = CreateColumnBody(flowBody, currentColumn);
                            bool columnBreak = false;
                            MeasureMode flush = MeasureMode.Normal;
                            while (marker < count)
                            {
                                Element element = this._content[marker];
                                MeasureResult result;
                                columnBreak = element.Type == ElementType.FlowColumnBreak;
                                result = element.Measure(body, graphics, flush);
                                if (columnBreak || ((result != MeasureResult.Ok) && (result != MeasureResult.PageBreak)))
                                {
                                    if (columnBreak || (result == MeasureResult.PageBreak))
                                    {
                                        marker++;
                                    }
                                    if (result != MeasureResult.PageBreak)
                                    {
                                        columnIndex++;
                                        if (columnIndex < columnCount)
                                        {
                                            flowBody.Scene.Left += (currentColumn.ActiveWidth + currentColumn.MarginsResolved.Left) + currentColumn.MarginsResolved.Right;
                                            currentColumn = this._columns[columnIndex];
                                            body = CreateColumnBody(flowBody, currentColumn);
                                        }
                                        else
                                        {
                                            // There is no further column, so the rest of the
                                            // content goes into the last column body in
                                            // MasterFlush mode.
                                            flush = MeasureMode.MasterFlush;
                                        }
                                    }
                                }
                                else
                                {
                                    marker++;
                                    continue;
                                }
                            }
                            for (columnIndex++; columnIndex < columnCount; columnIndex++)
                            {
                                flowBody.Scene.Left += (currentColumn.ActiveWidth + currentColumn.MarginsResolved.Left) + currentColumn.MarginsResolved.Right;
                                currentColumn = this._columns[columnIndex];
                                body = CreateColumnBody(flowBody, currentColumn);
                            }
                            float height = 0f;
                            // For a set height the column height is the body height less the
                            // vertical paddings and half of each top and bottom border pen.
                            // Example: Fixed 200, paddings 4 and 4, pens 2 each give 200 - 8 - 1 -
                            // 1 = 190. An Auto height uses the tallest column instead.
                            if (this._height.Type != HeightType.Auto)
                            {
                                height = flowBody.Height;
                                if (this._paddings != null)
                                {
                                    height -= this._paddings.Top + this._paddings.Bottom;
                                }
                                if (this.BordersResolved != null)
                                {
                                    if (this.BordersResolved.HasTop && (this.BordersResolved.Top.Pen != null))
                                    {
                                        height -= this.BordersResolved.Top.Pen.Width / 2f;
                                    }
                                    if (this.BordersResolved.HasBottom && (this.BordersResolved.Bottom.Pen != null))
                                    {
                                        height -= this.BordersResolved.Bottom.Pen.Width / 2f;
                                    }
                                }
                            }
                            else
                            {
                                foreach (Infragistics.Documents.Reports.Report.Projection.Area area in flowBody.Content)
                                {
                                    if (area is Infragistics.Documents.Reports.Report.Projection.Composition)
                                    {
                                        area.Height -= ((Infragistics.Documents.Reports.Report.Projection.Composition) area).ResidualHeight;
                                    }
                                    float outerHeight = (area.Height + area.MarginsResolved.Top) + area.MarginsResolved.Bottom;
                                    if (height < outerHeight)
                                    {
                                        height = outerHeight;
                                    }
                                }
                            }
                            flowBody.ActiveHeight += height;
                            columnIndex = 0;
                            foreach (Infragistics.Documents.Reports.Report.Projection.Area area in flowBody.Content)
                            {
                                area.Height = (height - area.MarginsResolved.Top) - area.MarginsResolved.Bottom;
                                if (area is Infragistics.Documents.Reports.Report.Projection.Composition)
                                {
                                    area.ResetScene();
                                    currentColumn = this._columns[columnIndex];
                                    Infragistics.Documents.Reports.Report.Projection.Composition columnBody = (Infragistics.Documents.Reports.Report.Projection.Composition) area;
                                    Infragistics.Documents.Reports.Report.Projection.Composition.AlignHorizontal(columnBody, currentColumn.AlignmentResolved, Layout.Vertical);
                                    Infragistics.Documents.Reports.Report.Projection.Composition.AlignVertical(columnBody, currentColumn.AlignmentResolved, Layout.Vertical);
                                    columnIndex++;
                                }
                            }
                            // Unlike Layout, Flush adds the body even when it is empty.
                            composition.Content.Add(flowBody);
                            // Only an Auto height is trimmed to the used space. A set height keeps
                            // the full body height.
                            if ((this._height.Type == HeightType.Auto) && (flowBody.ResidualHeight > 0f))
                            {
                                flowBody.Height -= flowBody.ResidualHeight;
                            }
                            if (this._panel == null)
                            {
                                composition.ActiveHeight += flowBody.Height;
                                if (this._margins != null)
                                {
                                    composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
                                }
                            }
                            flowBody.ResetScene();
                            Infragistics.Documents.Reports.Report.Projection.Composition.AlignHorizontal(flowBody, this.AlignmentResolved, Layout.Horizontal);
                            this._marker = marker;
                        }
                        else
                        {
                            int iterator = this._marker;
                            // The MasterFlush result is not checked. The state still ends, and
                            // _marker records where ComposeRows stopped.
                            ComposeRows(flowBody, graphics, this._content, ref iterator, MeasureMode.MasterFlush);
                            composition.Content.Add(flowBody);
                            if ((this._height.Type == HeightType.Auto) && (flowBody.ResidualHeight > 0f))
                            {
                                flowBody.Height -= flowBody.ResidualHeight;
                            }
                            if (this._panel == null)
                            {
                                composition.ActiveHeight += flowBody.Height;
                                if (this._margins != null)
                                {
                                    composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
                                }
                            }
                            flowBody.ResetScene();
                            foreach (Infragistics.Documents.Reports.Report.Projection.Area area in flowBody.Content)
                            {
                                if (area is Infragistics.Documents.Reports.Report.Projection.Composition)
                                {
                                    area.ResetScene();
                                    Infragistics.Documents.Reports.Report.Projection.Composition columnBody = (Infragistics.Documents.Reports.Report.Projection.Composition) area;
                                    Infragistics.Documents.Reports.Report.Projection.Composition.AlignHorizontal(columnBody, this.AlignmentResolved, Layout.Horizontal);
                                    Infragistics.Documents.Reports.Report.Projection.Composition.AlignVertical(columnBody, this.AlignmentResolved, Layout.Horizontal);
                                }
                            }
                            this._marker = iterator;
                        }
                        this._state = MeasureState.End;
                        break;
                    }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The visitor sees the flow, then every column, then every child in content order, then
        /// the flow's exit.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (FlowColumn column in this._columns)
            {
                column.Process(visitor);
            }
            foreach (Element element in this._content)
            {
                element.Process(visitor);
            }
            visitor.Exit(this);
        }

        /// <summary>
        /// Columns and children are reset before _marker is rewound to zero, so the next Measure
        /// starts from the first element. base.Reset is called last.
        /// </summary>
        public override void Reset()
        {
            foreach (FlowColumn column in this._columns)
            {
                column.Reset();
            }
            foreach (Element element in this._content)
            {
                element.Reset();
            }
            this._marker = 0;
            base.Reset();
        }

        /// <summary>
        /// Packs content from marker into rows inside body. Each row is a fake composition as wide
        /// as body, and elements are placed left to right in it. An IBlock element's width comes
        /// from its fitted bounds; any other element counts as zero width. It returns Ok when the
        /// content runs out, ContentBreak when a page break ends the page in Normal mode or a row
        /// breaks after earlier rows, and BreakBefore when a break leaves no rows. marker ends at
        /// the first element of the unfinished row or past the last placed one.
        /// </summary>
        private static MeasureResult ComposeRows(Infragistics.Documents.Reports.Report.Projection.Composition body, Infragistics.Documents.Reports.Graphics.IGraphics graphics, ElementCollection content, ref int marker, MeasureMode mode)
        {
            float width = body.Scene.Width;
            float rowWidth = 0f;
            float rowHeight = 0f;
            // A row body joins body.Content as soon as it is created. That is why an unused row is
            // removed by deleting the last content entry.
            Infragistics.Documents.Reports.Report.Projection.Composition rowBody = CreateRowBody(body);
            int rowElements = 0;
            int index = marker;
            int count = content.Count;
            while (index < count)
            {
                Element element = content[index];
                // A row or page break closes the current row. If the row has content, its height
                // is added to the body; otherwise the empty row is removed.
                if ((element.Type == ElementType.FlowRowBreak) || (element.Type == ElementType.PageBreak))
                {
                    if (rowBody.Content.Count > 0)
                    {
                        rowBody.Height = rowHeight;
                        body.ActiveHeight += rowHeight;
                    }
                    else
                    {
                        body.Content.RemoveAt(body.Content.Count - 1);
                    }
                    index++;
                    marker = index;
                    // Outside Normal mode a page break acts only as a row break, so Flush and
                    // MasterFlush keep filling the same body.
                    if ((mode == MeasureMode.Normal) && (element.Type == ElementType.PageBreak))
                    {
                        return MeasureResult.ContentBreak;
                    }
                    rowElements = 0;
                    rowWidth = 0f;
                    rowHeight = 0f;
                    rowBody = CreateRowBody(body);
                }
                else
                {
                    // Elements that are not IBlock have no bounds here and take no row width, so
                    // they never force a row to close.
                    IBlock block = null;
                    if (element is IBlock)
                    {
                        block = (IBlock) element;
                    }
                    float elementWidth = 0f;
                    if (block != null)
                    {
                        // Fit gives the outer width at this row width. Margins are taken out here
                        // and added back below, so rowWidth grows by exactly the element's outer
                        // width.
                        elementWidth = block.GetBounds(body, graphics).Fit(width) - block.MarginsResolved.Left - block.MarginsResolved.Right;
                    }
                    rowWidth += elementWidth;
                    if (block != null)
                    {
                        rowWidth += block.MarginsResolved.Left + block.MarginsResolved.Right;
                    }
                    // The first element of a row (rowElements == 0) is always measured even if it is
                    // wider than the row. Without this, an oversized element would never fit
                    // anywhere and the loop would not advance.
                    if ((rowWidth <= width) || (rowElements == 0))
                    {
                        MeasureResult result = element.Measure(rowBody, graphics, mode);
                        if (result != MeasureResult.Ok)
                        {
                            // A content, page or before break inside a row undoes the whole row: its body
                            // is removed and every element from the row start to here is reset, so
                            // the row is measured again from scratch later.
                            if ((result == MeasureResult.ContentBreak) || (result == MeasureResult.PageBreak) || (result == MeasureResult.BreakBefore))
                            {
                                body.Content.RemoveAt(body.Content.Count - 1);
                                for (int i = marker; i <= index; i++)
                                {
                                    element = content[i];
                                    element.Reset();
                                }
                                if (body.Content.Count == 0)
                                {
                                    return MeasureResult.BreakBefore;
                                }
                                return MeasureResult.ContentBreak;
                            }
                            // Any other non-Ok result re-measures the same element without
                            // advancing index. This relies on the element's own state changing
                            // between calls.
                            continue;
                        }
                        // The row's height is the tallest ActiveHeight any element left in the row
                        // body.
                        if (rowHeight < rowBody.ActiveHeight)
                        {
                            rowHeight = rowBody.ActiveHeight;
                        }
                        // The row's left edge moves past the element's outer width, and
                        // ActiveHeight is cleared, so the next element starts at the top of the
                        // row beside it. Example: row width 300 with outer widths 120, 120 and 120
                        // places two, since the third gives 360 > 300 and starts a new row.
                        rowBody.Scene.Left += elementWidth;
                        if (block != null)
                        {
                            rowBody.Scene.Left += block.MarginsResolved.Left + block.MarginsResolved.Right;
                        }
                        rowBody.ActiveHeight = 0f;
                        index++;
                        rowElements++;
                        continue;
                    }
                    // The element does not fit the current row: close this row at its tallest
                    // height and start a new one. index is not advanced, so the same element
                    // becomes the first of the new row.
                    rowBody.Height = rowHeight;
                    body.ActiveHeight += rowHeight;
                    // marker moves to the start of the new row, so a later break resets only the
                    // elements of that row.
                    marker = index;
                    rowElements = 0;
                    rowWidth = 0f;
                    rowHeight = 0f;
                    rowBody = CreateRowBody(body);
                }
            }
            // After the last element the open row is closed the same way as at a row break: kept
            // with its height, or removed when empty.
            if (rowBody.Content.Count > 0)
            {
                rowBody.Height = rowHeight;
                body.ActiveHeight += rowHeight;
            }
            else
            {
                body.Content.RemoveAt(body.Content.Count - 1);
            }
            marker = index;
            return MeasureResult.Ok;
        }

        /// <summary>
        /// Creates a column body at flowBody's current scene left plus the column's left margin,
        /// below the used height. Its height is the residual height less the column's vertical
        /// margins. The caller shifts flowBody.Scene.Left by the previous column's outer width
        /// before each call, so the columns sit side by side.
        /// </summary>
        private static Infragistics.Documents.Reports.Report.Projection.Composition CreateColumnBody(Infragistics.Documents.Reports.Report.Projection.Composition composition, FlowColumn column)
        {
            Infragistics.Documents.Reports.Report.Projection.Composition body = new Infragistics.Documents.Reports.Report.Projection.Composition();
            body.Left = composition.Scene.Left + column.MarginsResolved.Left;
            body.Top = (composition.Scene.Top + composition.ActiveHeight) + column.MarginsResolved.Top;
            body.Width = column.ActiveWidth;
            body.Height = (composition.ResidualHeight - column.MarginsResolved.Top) - column.MarginsResolved.Bottom;
            body.Borders = column.Borders;
            body.Margins = column.MarginsResolved;
            body.Paddings = column.Paddings;
            body.Background = column.Background;
            body.ResetScene();
            composition.Content.Add(body);
            body.Parent = composition;
            return body;
        }

        /// <summary>
        /// The live column collection is returned, so changes to it are seen by the next Measure.
        /// </summary>
        public FlowColumnCollection Columns { get => this._columns; }

        /// <summary>
        /// Row bodies are marked Fake and span the full scene width and the residual height.
        /// ComposeRows later sets their real height once the row is closed.
        /// </summary>
        private static Infragistics.Documents.Reports.Report.Projection.Composition CreateRowBody(Infragistics.Documents.Reports.Report.Projection.Composition composition)
        {
            Infragistics.Documents.Reports.Report.Projection.Composition body = new Infragistics.Documents.Reports.Report.Projection.Composition();
            body.Fake = true;
            body.Left = composition.Scene.Left;
            body.Top = composition.Scene.Top + composition.ActiveHeight;
            body.Width = composition.Scene.Width;
            body.Height = composition.ResidualHeight;
            body.ResetScene();
            composition.Content.Add(body);
            body.Parent = composition;
            return body;
        }

        /// <summary>
        /// Reading Alignment creates an instance on first use. After that, AlignmentResolved
        /// returns this flow's own object; setting null makes it fall back to the shared default
        /// again.
        /// </summary>
        public ContentAlignment Alignment
        {
            get
            {
                if (this._alignment == null)
                {
                    this._alignment = new ContentAlignment();
                }
                return this._alignment;
            }
            set
            {
                this._alignment = value;
            }
        }

        /// <summary>
        /// Unlike Alignment, this getter never allocates. With no alignment set it returns the
        /// single static DefaultAlignment.
        /// </summary>
        internal ContentAlignment AlignmentResolved
        {
            get
            {
                if (this._alignment == null)
                {
                    return DefaultAlignment;
                }
                return this._alignment;
            }
        }

        /// <summary>
        /// When true, Layout does not let content split on a first attempt. It resets the elements
        /// it tried and returns BreakBefore instead, and it splits only once the flow is resumed
        /// after a break.
        /// </summary>
        public bool KeepSolid
        {
            get => this._keepSolid;
            set => this._keepSolid = value;
        }

        /// <summary>
        /// Null until InitializeParent is called.
        /// </summary>
        public object Parent { get => this.parent; }

        public FlowPattern Pattern { get => this._pattern; }

        public override ElementType Type { get => ElementType.Flow; }

        private ContentAlignment _alignment;
        private FlowColumnCollection _columns;
        /// <summary>
        /// Children in layout order. Measure indexes into it with _marker, and ComposeRows indexes
        /// into it with marker.
        /// </summary>
        private ElementCollection _content;
        private bool _keepSolid = false;
        private object parent;
        private FlowPattern _pattern;
        /// <summary>
        /// Index of the first child not yet placed. Layout and Flush store it at the end of each
        /// pass, and Reset sets it back to zero.
        /// </summary>
        private int _marker = 0;
        /// <summary>
        /// One static instance serves every flow that has no alignment of its own.
        /// </summary>
        private static ContentAlignment DefaultAlignment = new ContentAlignment();
    }
}
