/*
 * Holds a group's child report elements and lays them out either stacked top to bottom or side by
 * side as columns. The Add methods create children that share the group's report and append them
 * to the content collection in order. GetBounds gives the group's minimum and maximum width.
 * Measure is a resumable state machine: each call builds a child Composition inside the caller's
 * composition and places as many children as fit. When space runs out it returns BreakBefore or
 * ContentBreak, and _state and _marker let the next call continue on a fresh area. Reset rewinds
 * the group and all its children so the layout can run again from the first child.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Relies on fields it uses but does not declare: _report, _width, _height, _margins,
	/// _paddings, _background, _panel, _state, _freshBreak and BordersResolved.
	/// </summary>
	internal class Group : DecoratedBlock, IGroup
	{
        /// <summary>
        /// Chooses between the vertical branches (children stacked, widest child sets the width)
        /// and the horizontal branches (children side by side, widths summed) in both GetBounds and
        /// Measure. The constructor sets it to Vertical.
        /// </summary>
        protected Layout _layout;
        /// <summary>
        /// Stays null until Alignment is read or assigned, so AlignmentResolved can tell a group
        /// with no alignment of its own from one that has one.
        /// </summary>
        protected ContentAlignment _alignment;
        /// <summary>
        /// Children in the order they were added. That order is the top-to-bottom order in vertical
        /// layout, the left-to-right column order in horizontal layout, and the order Process
        /// visits them.
        /// </summary>
        protected ElementCollection _content;
        /// <summary>
        /// When set and no fresh break is pending, a child that does not fit sends the whole group
        /// to the next area instead of splitting it.
        /// </summary>
        protected bool _keepSolid;
        /// <summary>
        /// Index of the first child that vertical layout has not yet placed. It is saved at the end
        /// of each Layout or Flush pass so the next Measure call resumes from there, and Reset sets
        /// it back to 0. Horizontal layout does not read it.
        /// </summary>
        protected int _marker;

        /// <summary>
        /// A new group starts with vertical layout and an empty child list. Alignment stays unset
        /// until it is first used.
        /// </summary>
        public Group(Report report) : base(report)
        {
            _layout = Layout.Vertical;
            _content = new ElementCollection();
        }

        public ContentAlignment Alignment
        {
            // Creates the alignment on first read, so callers can set its members through this
            // property without a null check. The created instance is then kept in _alignment.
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
        /// Used by Measure for alignment. It reads the group's own alignment without creating one
        /// and falls back to the single DefaultAlignment instance.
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

        /// <summary>
        /// Read-only reference: callers can change the collection's items but cannot replace the
        /// collection.
        /// </summary>
        public ElementCollection Content
        {
            get
            {
                return _content;
            }
        }

        public bool KeepSolid
        {
            get
            {
                return _keepSolid;
            }
            set
            {
                _keepSolid = value;
            }
        }

        public Layout Layout
        {
            get
            {
                return _layout;
            }
            set
            {
                _layout = value;
            }
        }

        /// <summary>
        /// Set only through InitializeParent. It stays null until a container calls that method on
        /// this group.
        /// </summary>
        private object parent;

        public object Parent
        {
            get
            {
                return parent;
            }
        }

        /// <summary>
        /// Every Add method follows the same steps: create the child with this group's report,
        /// append it to _content, set this group as its parent where the child supports it, and
        /// return it through its interface so the caller can fill it in.
        /// </summary>
        public Band.IBand AddBand()
        {
            Band.Band band = new Band.Band(_report);
            _content.Add(band);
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
        /// A Condition goes into both lists: the container's Conditions collection and this group's
        /// content. It gets no parent call here. The cast means any IContainer that is not a
        /// Container throws InvalidCastException after the null check passes.
        /// </summary>
        public ICondition AddCondition(IContainer container, bool fit)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            Container parent = (Container)container;
            Condition item = new Condition(_report, parent, fit);
            parent.Conditions.Add(item);
            _content.Add(item);
            return item;
        }

        /// <summary>
        /// A null name is rejected before anything is created, so a failed call leaves _content
        /// unchanged.
        /// </summary>
        public IContainer AddContainer(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            Container container = new Container(_report, name);
            _content.Add(container);
            container.InitializeParent(this);
            return container;
        }

        /// <summary>
        /// The dummy element is appended without a parent and nothing is returned, so the caller
        /// cannot configure it.
        /// </summary>
        public void AddDummy()
        {
            _content.Add(new Dummy(_report));
        }

        public Flow.IFlow AddFlow()
        {
            Flow.Flow flow = new Flow.Flow(_report);
            _content.Add(flow);
            flow.InitializeParent(this);
            return flow;
        }

        /// <summary>
        /// Unlike most Add methods, the gap gets no InitializeParent call. AddMetafile, AddRule and
        /// AddStretcher work the same way.
        /// </summary>
        public IGap AddGap()
        {
            Gap gap = new Gap(_report);
            _content.Add(gap);
            return gap;
        }

        public Grid.IGrid AddGrid()
        {
            Grid.Grid grid = new Grid.Grid(_report);
            _content.Add(grid);
            grid.InitializeParent(this);
            return grid;
        }

        public IGroup AddGroup()
        {
            Group group = new Group(_report);
            _content.Add(group);
            group.InitializeParent(this);
            return group;
        }

        public IImage AddImage(Graphics.Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            Image img = new Image(_report, image);
            _content.Add(img);
            img.InitializeParent(this);
            return img;
        }

        /// <summary>
        /// A new Index is always built, but it is added to this group and recorded on the report
        /// only when the report has no index yet. After that, later calls return an Index that is
        /// not placed in any content.
        /// </summary>
        public Index.IIndex AddIndex()
        {
            Index.Index index = new Index.Index(_report);
            if (_report.Index == null)
            {
                _content.Add(index);
                _report.Index = index;
            }
            return index;
        }

        public List.IList AddList()
        {
            List.List list = new List.List(_report);
            _content.Add(list);
            list.InitializeParent(this);
            return list;
        }

        /// <summary>
        /// The caller's metafile is wrapped in a report Metafile element, and the wrapper is what
        /// gets added to content.
        /// </summary>
        public IMetafile AddMetafile(Graphics.Metafile metafile)
        {
            if (metafile == null)
            {
                throw new ArgumentNullException("metafile");
            }
            Metafile mf = new Metafile(_report, metafile);
            _content.Add(mf);
            return mf;
        }

        public IQuickImage AddQuickImage(Graphics.Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            QuickImage img = new QuickImage(_report, image);
            _content.Add(img);
            img.InitializeParent(this);
            return img;
        }

        public QuickList.IQuickList AddQuickList()
        {
            QuickList.QuickList list = new QuickList.QuickList(_report);
            _content.Add(list);
            list.InitializeParent(this);
            return list;
        }

        public QuickTable.IQuickTable AddQuickTable()
        {
            QuickTable.QuickTable table = new QuickTable.QuickTable(_report);
            _content.Add(table);
            table.InitializeParent(this);
            return table;
        }

        public QuickText.IQuickText AddQuickText(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            QuickText.QuickText txt = new QuickText.QuickText(_report, text);
            _content.Add(txt);
            txt.InitializeParent(this);
            return txt;
        }

        /// <summary>
        /// Horizontal layout skips page-break elements entirely. Only vertical layout reacts to a
        /// PageBreak result from a child.
        /// </summary>
        public void AddPageBreak()
        {
            _content.Add(new PageBreak(_report));
        }

        public IRotator AddRotator()
        {
            Rotator rotator = new Rotator(_report);
            _content.Add(rotator);
            rotator.InitializeParent(this);
            return rotator;
        }

        public IRule AddRule()
        {
            Rule rule = new Rule(_report);
            _content.Add(rule);
            return rule;
        }

        public ISite AddSite()
        {
            Site site = new Site(_report);
            _content.Add(site);
            site.InitializeParent(this);
            return site;
        }

        public IStretcher AddStretcher()
        {
            Stretcher stretcher = new Stretcher(_report);
            _content.Add(stretcher);
            return stretcher;
        }

        public Table.ITable AddTable()
        {
            Table.Table table = new Table.Table(_report);
            _content.Add(table);
            table.InitializeParent(this);
            return table;
        }

        public Text.IText AddText()
        {
            Text.Text text = new Text.Text(_report);
            _content.Add(text);
            text.InitializeParent(this);
            return text;
        }

        /// <summary>
        /// Follows the same one-per-report rule as AddIndex: only the first TOC is added here and
        /// registered on the report, and later calls return a TOC that is attached nowhere.
        /// </summary>
        public TOC.ITOC AddTOC()
        {
            TOC.TOC toc = new TOC.TOC(_report);
            if (_report.TOC == null)
            {
                _content.Add(toc);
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

        /// <summary>
        /// Rejects null, so Parent, once set, always refers to an object. A later call replaces the
        /// earlier parent.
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
        /// Returns the narrowest and widest width the group can take, including its horizontal
        /// margins, according to the width type. Measure uses this for Auto width, and a horizontal
        /// parent uses it to size this group's column.
        /// </summary>
        public override Bounds GetBounds(Composition composition, Graphics.IGraphics graphics)
        {
            float min = 0;
            float max = 0;
            // Starts the extra width as the left plus right margins. For Auto width, paddings and
            // half of each side border pen are added further down.
            float borders = _margins != null ? _margins.Left + _margins.Right : 0;
            switch (_width.Type)
            {
                // A fixed width has no range: both min and max are the fixed value.
                case WidthType.Fixed:
                    {
                        min = ((FixedWidth)_width).Value;
                        max = min;
                    }
                    break;
                // Example: scene width 500, margins 10 and 10, Value 50. Then max = (500 - 20) *
                // 50 / 100 = 240 and min stays 0, and the result is (0 + 20, 240 + 20) = (20,
                // 260). Any constraint is applied before the margins are added back.
                case WidthType.Relative:
                    {
                        RelativeWidth width = (RelativeWidth) _width;
                        max = composition.Scene.Width - borders;
                        max *= width.Value / 100;
                        if (width.Constraint != null)
                        {
                            min = width.Constraint.Apply(min);
                            max = width.Constraint.Apply(max);
                        }
                    }
                    break;
                // Max width lets min stay 0 and sets max to the scene width less the margins. The
                // final return adds the margins back.
                case WidthType.Max:
                    {
                        max = composition.Scene.Width - borders;
                    }
                    break;
                // Auto width comes from the children. Only this case also counts paddings and
                // border pens, because the fixed, relative and max cases already give the outer
                // width directly.
                case WidthType.Auto:
                    {
                        if (_layout == Layout.Vertical)
                        {
                            // Stacked children need the widest child, so the largest min and the
                            // largest max are taken separately. They may come from different
                            // children.
                            foreach (Element element in _content)
                            {
                                Bounds bounds = element.GetBounds(composition, graphics);
                                if (min < bounds.Min) min = bounds.Min;
                                if (max < bounds.Max) max = bounds.Max;
                            }
                        }
                        else
                        {
                            // Side-by-side children need room for all of them, so the widths add.
                            // Example: children (30, 50) and (40, 60) give (70, 110) before
                            // borders.
                            foreach (Element element in _content)
                            {
                                Bounds bounds = element.GetBounds(composition, graphics);
                                min += bounds.Min;
                                max += bounds.Max;
                            }
                        }
                        // Continuing the example: margins 5 and 5, paddings 2 and 2, and 1-wide
                        // left and right pens give borders = 10 + 4 + 0.5 + 0.5 = 15. The result
                        // is then (85, 125).
                        if (_paddings != null)
                        {
                            borders += _paddings.Left + _paddings.Right;
                        }
                        if (BordersResolved.HasLeft)
                        {
                            if (BordersResolved.Left.Pen != null)
                            {
                                // Only half of each pen is counted, matching the half pen widths
                                // added to the height in horizontal Measure.
                                borders += BordersResolved.Left.Pen.Width / 2;
                            }
                        }
                        if (BordersResolved.HasRight)
                        {
                            if (BordersResolved.Right.Pen != null)
                            {
                                borders += BordersResolved.Right.Pen.Width / 2;
                            }
                        }
                    }
                    break;
            }
            return new Bounds(min + borders, max + borders);
        }

        /// <summary>
        /// Works out the group's inner width and height, then runs the state machine until it
        /// either returns a break for the caller to handle or reaches End. The mode sets how far it
        /// may stop early: Normal may break, Flush forces placement if any height is left, and
        /// MasterFlush always forces placement.
        /// </summary>
        public override MeasureResult Measure(Composition composition, Graphics.IGraphics graphics, MeasureMode mode)
        {
            // Created only in the Create state. Layout and Flush are reached only after Create in
            // the same call, because every early return leaves _state at FreshBreak. So group is
            // never null when those states read it.
            Composition group = null;
            float width = 0;
            // The width is the group's box without its margins. Unlike GetBounds, the Relative
            // case here applies the constraint to the width after the margins are taken out.
            switch (_width.Type)
            {
                case WidthType.Fixed:
                    {
                        width = ((FixedWidth)_width).Value;
                    }
                    break;
                case WidthType.Relative:
                    {
                        RelativeWidth rw = (RelativeWidth)_width;
                        width = composition.Scene.Width;
                        if (_margins != null)
                        {
                            width -= _margins.Left + _margins.Right;
                        }
                        width *= rw.Value / 100;
                        if (rw.Constraint != null)
                        {
                            width = rw.Constraint.Apply(width);
                        }
                    }
                    break;
                case WidthType.Max:
                    {
                        width = composition.Scene.Width;
                        if (_margins != null)
                        {
                            width -= _margins.Left + _margins.Right;
                        }
                    }
                    break;
                // GetBounds includes the margins, so they are taken back out after Fit chooses a
                // width within the available scene width.
                case WidthType.Auto:
                    {
                        width = GetBounds(composition, graphics).Fit(composition.Scene.Width);
                        if (_margins != null)
                        {
                            width -= _margins.Left + _margins.Right;
                        }
                    }
                    break;
            }
            // Margins larger than the available width would give a negative size. It is clamped to
            // 0.
            if (width < 0)
            {
                width = 0;
            }
            // This starting value is kept only when the height type is Auto and the mode is
            // MasterFlush. Every other case below replaces it.
            float height = 0xFFFF;
            switch (_height.Type)
            {
                case HeightType.Fixed:
                    {
                        height = ((FixedHeight)_height).Value;
                    }
                    break;
                // Relative height is a percentage of the height still free in the parent, after
                // the margins. Example: residual 400, margins 10 and 10, Value 25 gives (400 - 20)
                // * 25 / 100 = 95.
                case HeightType.Relative:
                    {
                        RelativeHeight rh = (RelativeHeight) _height;
                        height = composition.ResidualHeight;
                        if (_margins != null)
                        {
                            height -= _margins.Top + _margins.Bottom;
                        }
                        height *= rh.Value / 100;
                        if (rh.Constraint != null)
                        {
                            height = rh.Constraint.Apply(height);
                        }
                    }
                    break;
                case HeightType.Max:
                    {
                        height = composition.ResidualHeight;
                        if (_margins != null)
                        {
                            height -= _margins.Top + _margins.Bottom;
                        }
                    }
                    break;
                // For Auto height the group first takes all remaining height. Layout and vertical
                // Flush later shrink it by whatever residual is left, and horizontal layout sets
                // it from the tallest column.
                case HeightType.Auto:
                    {
                        if (mode != MeasureMode.MasterFlush)
                        {
                            height = composition.ResidualHeight;
                            if (_margins != null)
                            {
                                height -= _margins.Top + _margins.Bottom;
                            }
                        }
                    }
                    break;
            }
            if (height < 0)
            {
                height = 0;
            }
            // Each state either moves to another state and continues, or returns. A call therefore
            // begins in Start, in FreshBreak (left by an earlier break), or in End.
            while (true)
            {
                switch (_state)
                {
                    // A first attempt on this area. _freshBreak is cleared, so a child that does
                    // not fit may push the group or its remainder to the next area. In Flush mode
                    // with no height left, nothing is created and the call finishes as Ok.
                    case MeasureState.Start:
                        {
                            _freshBreak = false;
                            switch (mode)
                            {
                                case MeasureMode.Normal:
                                    _state = MeasureState.CheckOffset;
                                    continue;
                                case MeasureMode.Flush:
                                    if (composition.ResidualHeight > 0)
                                    {
                                        _state = MeasureState.Create;
                                    }
                                    else
                                    {
                                        _state = MeasureState.End;
                                    }
                                    continue;
                                case MeasureMode.MasterFlush:
                                    _state = MeasureState.Create;
                                    continue;
                            }
                        }
                        continue;
                    // Reached on the call after a break. _freshBreak marks that the group or its
                    // remainder already starts on a new area, so layout forces in an element that
                    // still does not fit instead of breaking again.
                    case MeasureState.FreshBreak:
                        {
                            _freshBreak = true;
                            switch (mode)
                            {
                                case MeasureMode.Normal:
                                    _state = MeasureState.CheckOffset;
                                    continue;
                                case MeasureMode.Flush:
                                    if (composition.ResidualHeight > 0)
                                    {
                                        _state = MeasureState.Create;
                                    }
                                    else
                                    {
                                        _state = MeasureState.End;
                                    }
                                    continue;
                                case MeasureMode.MasterFlush:
                                    _state = MeasureState.Create;
                                    continue;
                            }
                        }
                        continue;
                    // Needs room for the vertical margins, plus the height itself for a non-Auto
                    // height. Example: margins 5 and 5 with a fixed height 100 need 110, so a
                    // residual of 80 returns BreakBefore before anything is built.
                    case MeasureState.CheckOffset:
                        {
                            float offset = _margins != null ? _margins.Top + _margins.Bottom : 0;
                            if (_height.Type != HeightType.Auto)
                            {
                                offset += height;
                            }
                            if (composition.ResidualHeight < offset)
                            {
                                _state = MeasureState.FreshBreak;
                                return MeasureResult.BreakBefore;
                            }
                            else
                            {
                                _state = MeasureState.Create;
                            }
                        }
                        continue;
                    // Builds the composition the children are measured into. It gets the computed
                    // size and the group's own borders, margins, paddings and background.
                    case MeasureState.Create:
                        {
                            group = new Composition();
                            group.Parent = composition;
                            group.Left = composition.Scene.Left;
                            group.Top = composition.Scene.Top;
                            group.Width = width;
                            group.Height = height;
                            group.Borders = BordersResolved;
                            group.Margins = _margins;
                            group.Paddings = _paddings;
                            group.Background = _background;
                            // Without a panel the group sits below what the parent has already
                            // placed (its ActiveHeight), shifted by the left and top margins.
                            if (_panel == null)
                            {
                                if (_margins != null)
                                {
                                    group.Left += _margins.Left;
                                    group.Top += composition.ActiveHeight + _margins.Top;
                                }
                                else
                                {
                                    group.Top += composition.ActiveHeight;
                                }
                            }
                            else
                            {
                                // Inside a panel the position and rotation come from the
                                // properties the panel attached to this group, each 0 when
                                // missing. The parent's ActiveHeight is not used.
                                PropertyCollection pc = _panel.AttachedProperties[this];
                                group.Left += pc.GetValue("Left", 0f);
                                group.Top += pc.GetValue("Top", 0f);
                                group.RotationAngle = pc.GetValue("Angle", 0f);
                            }
                            // Called after position and size are final, so the scene the children
                            // are measured into matches the group's box.
                            group.ResetScene();
                            // Only Normal mode with Auto height does break-aware layout. A fixed,
                            // relative or max height, or either flush mode, places the children
                            // without breaking through Flush.
                            if ((mode == MeasureMode.Normal) && (_height.Type == HeightType.Auto))
                            {
                                _state = MeasureState.Layout;
                            }
                            else
                            {
                                _state = MeasureState.Flush;
                            }
                        }
                        continue;
                    case MeasureState.Layout:
                        {
                            // Vertical layout: children are measured one below the other inside
                            // group, starting at the saved marker.
                            if (_layout == Layout.Vertical)
                            {
                                bool exit = false;
                                // Starting at _marker resumes a group that returned ContentBreak
                                // earlier. Children before it were already placed on earlier
                                // areas.
                                int i = _marker;
                                int count = _content.Count;
                                // Keep-solid path: while no fresh break is pending, any child that
                                // does not fit returns BreakBefore for the whole group.
                                if (_keepSolid)
                                {
                                    while ((exit == false) && (i < count))
                                    {
                                        Element element = _content[i];
                                        MeasureResult result = element.Measure(group, graphics, MeasureMode.Normal);
                                        // BreakBefore and ContentBreak both mean the child did not
                                        // fully fit in this group. Ok and PageBreak let the loop
                                        // move to the next child.
                                        if (result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak)
                                        {
                                            if (!_freshBreak)
                                            {
                                                // Children from the marker through the failing one
                                                // may hold partial state from this attempt. They are
                                                // reset so the retry on the next area measures them
                                                // from the start, and the half-filled group is
                                                // dropped without being added to the parent.
                                                for (int j = _marker; j <= i; j++)
                                                {
                                                    element = _content[j];
                                                    element.Reset();
                                                }
                                                _state = MeasureState.FreshBreak;
                                                return MeasureResult.BreakBefore;
                                            }
                                            else if ((_marker == i) && (result == MeasureResult.BreakBefore))
                                            {
                                                // Already on a fresh area and the first child still
                                                // does not fit even at the top. It is flushed so it
                                                // takes the space it needs, otherwise it would never
                                                // be placed. If more children follow, the pass stops
                                                // and they continue on the next area.
                                                element.Measure(group, graphics, MeasureMode.Flush);
                                                i++;
                                                if (i < count)
                                                {
                                                    exit = true;
                                                }
                                            }
                                            else
                                            {
                                                // On a fresh area, a later child or a content break
                                                // ends this pass. The children placed so far are
                                                // kept, and the rest resume from i.
                                                exit = true;
                                            }
                                        }
                                        else if (result == MeasureResult.Ok || result == MeasureResult.PageBreak)
                                        {
                                            // A child that returned PageBreak is still counted as
                                            // done, so keep-solid layout moves past it.
                                            i++;
                                        }
                                    }
                                }
                                else
                                {
                                    // Local copy of _freshBreak, cleared as soon as any child
                                    // fits. Only children measured before the first successful one
                                    // can be forced in with Flush.
                                    bool freshBreak2 = _freshBreak;
                                    while ((exit == false) && (i < count))
                                    {
                                        Element element = _content[i];
                                        MeasureResult result = element.Measure(group, graphics, MeasureMode.Normal);
                                        if (result != MeasureResult.Ok)
                                        {
                                            // Example: a fresh area where child 0 returns
                                            // BreakBefore. It is flushed to force it in, i becomes
                                            // 1, and if there are more children the pass ends so
                                            // they go to the next area.
                                            if (freshBreak2 && (result == MeasureResult.BreakBefore))
                                            {
                                                element.Measure(group, graphics, MeasureMode.Flush);
                                                i++;
                                                if (i < count)
                                                {
                                                    exit = true;
                                                }
                                            }
                                            else
                                            {
                                                // Nothing from this pass has been placed and the
                                                // first child will not fit, so the whole group moves
                                                // to the next area.
                                                if ((_marker == i) && (result == MeasureResult.BreakBefore))
                                                {
                                                    _state = MeasureState.FreshBreak;
                                                    return MeasureResult.BreakBefore;
                                                }
                                                // The page-break child is counted as done, so the
                                                // next call resumes after it instead of hitting it
                                                // again.
                                                if (result == MeasureResult.PageBreak)
                                                {
                                                    i++;
                                                }
                                                // Ending here leaves i on the child that broke, so
                                                // _marker points at it and it is measured again on
                                                // the next area.
                                                exit = true;
                                            }
                                        }
                                        else
                                        {
                                            i++;
                                            freshBreak2 = false;
                                        }
                                    }
                                }
                                // A pass that placed nothing adds no empty box to the parent, but
                                // _marker is still saved.
                                bool empty = group.Content.Count == 0;
                                if (!empty)
                                {
                                    composition.Content.Add(group);
                                    // The Auto height started as all remaining height. Taking off
                                    // what is still free makes the box exactly as tall as its
                                    // content. Example: started at 500 with 120 free gives 380.
                                    if (group.ResidualHeight > 0)
                                    {
                                        group.Height -= group.ResidualHeight;
                                        group.ResetScene();
                                    }
                                    // Only groups outside a panel use up vertical space in the
                                    // parent. A panel places its children with absolute positions.
                                    if (_panel == null)
                                    {
                                        composition.ActiveHeight += group.Height;
                                        if (_margins != null)
                                        {
                                            composition.ActiveHeight += _margins.Top + _margins.Bottom;
                                        }
                                    }
                                    Composition.AlignHorizontal(group, AlignmentResolved, Layout.Vertical);
                                    Composition.AlignVertical(group, AlignmentResolved, Layout.Vertical);
                                }
                                // Saves where the next call should continue. If all children fit,
                                // it equals the count.
                                _marker = i;
                                // Stopping early returns ContentBreak, and FreshBreak makes the
                                // next call start on a new area from _marker.
                                if (exit)
                                {
                                    _state = MeasureState.FreshBreak;
                                    return MeasureResult.ContentBreak;
                                }
                                _state = MeasureState.End;
                                continue;
                            }
                            else
                            {
                                // Horizontal layout: each child gets a column, and the group's
                                // height becomes that of the tallest column.
                                bool breakBefore = false;
                                bool contentBreak = false;
                                float height2 = 0;
                                bool empty = true;
                                // Starts from the first child on every pass, not from _marker.
                                // Children finished on an earlier area are recognized through
                                // Measured and get placeholders, so later columns keep their x
                                // positions.
                                int i = 0;
                                int count = _content.Count;
                                while ((breakBefore == false) && (i < count))
                                {
                                    Element element = _content[i];
                                    // Page breaks make no sense between columns, so they take no
                                    // space here.
                                    if (element.Type == ElementType.PageBreak)
                                    {
                                        i++;
                                        continue;
                                    }
                                    IBlock block = null;
                                    if (element is IBlock)
                                    {
                                        block = (IBlock)element;
                                    }
                                    // A block's column width is the width it would take within the
                                    // group, less its own margins. Non-block children take 0 width
                                    // unless they produce a non-empty area.
                                    float area = 0;
                                    if (block != null)
                                    {
                                        // Example: a block whose bounds fit to 100 within the
                                        // width, with margins 5 and 5, gets area 90. The scene
                                        // then moves right by 90 + 10 = 100.
                                        area = block.GetBounds(group, graphics).Fit(width) - block.MarginsResolved.Left - block.MarginsResolved.Right;
                                    }
                                    if (element.Measured == false)
                                    {
                                        int content = group.Content.Count;
                                        switch (element.Measure(group, graphics, MeasureMode.Normal))
                                        {
                                            case MeasureResult.BreakBefore:
                                                breakBefore = true;
                                                break;
                                            case MeasureResult.ContentBreak:
                                                contentBreak = true;
                                                break;
                                        }
                                        // The last area added to group is taken as this child's
                                        // output. If it is not empty, its actual width replaces
                                        // the estimate and its height with margins can raise the
                                        // row height.
                                        if ((breakBefore == false) && (content < group.Content.Count))
                                        {
                                            Area cell = group.Content[group.Content.Count - 1];
                                            if (!cell.Empty)
                                            {
                                                area = cell.Width;
                                                float height3 = cell.Height + cell.MarginsResolved.Top + cell.MarginsResolved.Bottom;
                                                if (height2 < height3)
                                                {
                                                    height2 = height3;
                                                }
                                                empty = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A child already finished on an earlier area gets an
                                        // empty placeholder of the same width. This keeps the
                                        // columns after it aligned with the positions they had
                                        // before.
                                        Area cell = new Area();
                                        cell.Left = group.Scene.Left;
                                        cell.Top = group.Scene.Top;
                                        cell.Width = area;
                                        if (block != null)
                                        {
                                            cell.Left += block.MarginsResolved.Left;
                                            cell.Top += block.MarginsResolved.Top;
                                            cell.Margins = block.MarginsResolved;
                                        }
                                        group.Content.Add(cell);
                                        cell.Parent = group;
                                    }
                                    group.Scene.Left += area;
                                    if (block != null)
                                    {
                                        group.Scene.Left += block.MarginsResolved.Left + block.MarginsResolved.Right;
                                    }
                                    // Each column is measured from the top of the group instead of
                                    // below the previous child.
                                    group.ActiveHeight = 0;
                                    i++;
                                }
                                // Under keep-solid, and only when no fresh break is pending, a
                                // column that split is treated like one that did not fit at all,
                                // so the whole row moves together.
                                if (!_freshBreak)
                                {
                                    if (_keepSolid)
                                    {
                                        if (contentBreak)
                                        {
                                            breakBefore = true;
                                        }
                                    }
                                }
                                if (breakBefore)
                                {
                                    // Reset clears every child and the marker, and the half-built
                                    // row is discarded. Whatever happens next starts from a clean
                                    // state.
                                    Reset();
                                    group.Content.Clear();
                                    group.ResetScene();
                                    // Not yet on a fresh area: return BreakBefore and retry the
                                    // whole row on the next one.
                                    if (!_freshBreak)
                                    {
                                        _state = MeasureState.FreshBreak;
                                        return MeasureResult.BreakBefore;
                                    }
                                    // Already on a fresh area and the row still does not fit.
                                    // Flush places all columns with MasterFlush into this same
                                    // group instead of breaking again.
                                    _state = MeasureState.Flush;
                                }
                                else
                                {
                                    if (!empty)
                                    {
                                        // The row height is the tallest column plus top and bottom
                                        // paddings and half of each border pen. Example: a column
                                        // of 40 with margins 2 and 2, paddings 3 and 3 and 1-wide
                                        // pens gives 44 + 6 + 1 = 51.
                                        if (_paddings != null)
                                        {
                                            height2 += _paddings.Top + _paddings.Bottom;
                                        }
                                        if (BordersResolved.HasTop)
                                        {
                                            if (BordersResolved.Top.Pen != null)
                                            {
                                                height2 += BordersResolved.Top.Pen.Width / 2;
                                            }
                                        }
                                        if (BordersResolved.HasBottom)
                                        {
                                            if (BordersResolved.Bottom.Pen != null)
                                            {
                                                height2 += BordersResolved.Bottom.Pen.Width / 2;
                                            }
                                        }
                                        // The box is sized to the row, not to the large starting
                                        // height. The scene is then reset to match.
                                        group.Height = height2;
                                        group.ResetScene();
                                        composition.Content.Add(group);
                                        if (_panel == null)
                                        {
                                            composition.ActiveHeight += group.Height;
                                            if (_margins != null)
                                            {
                                                composition.ActiveHeight += _margins.Top + _margins.Bottom;
                                            }
                                        }
                                        Composition.AlignHorizontal(group, AlignmentResolved, Layout.Horizontal);
                                        Composition.AlignVertical(group, AlignmentResolved, Layout.Horizontal);
                                    }
                                    // A column that split returns ContentBreak. The next call lays
                                    // out the row again, and the finished columns become
                                    // placeholders.
                                    if (contentBreak)
                                    {
                                        _state = MeasureState.FreshBreak;
                                        return MeasureResult.ContentBreak;
                                    }
                                    _state = MeasureState.End;
                                    continue;
                                }
                            }
                        } continue;
                    // Places every remaining child without allowing breaks, then adds the group to
                    // the parent. It is reached from Create for non-Normal modes or non-Auto
                    // heights, and from horizontal layout after a break on a fresh area.
                    case MeasureState.Flush:
                        {
                            if (_layout == Layout.Vertical)
                            {
                                // MasterFlush forces each remaining child in, from the marker to
                                // the end.
                                int i = _marker;
                                int count = _content.Count;
                                for (; i < count; i++)
                                {
                                    Element element = _content[i];
                                    element.Measure(group, graphics, MeasureMode.MasterFlush);
                                }
                                composition.Content.Add(group);
                                // Only an Auto height is shrunk to fit the content. Fixed,
                                // relative and max heights keep the size they were given.
                                if ((_height.Type == HeightType.Auto) && (group.ResidualHeight > 0))
                                {
                                    group.Height -= group.ResidualHeight;
                                    group.ResetScene();
                                }
                                if (_panel == null)
                                {
                                    composition.ActiveHeight += group.Height;
                                    if (_margins != null)
                                    {
                                        composition.ActiveHeight += _margins.Top + _margins.Bottom;
                                    }
                                }
                                Composition.AlignHorizontal(group, AlignmentResolved, Layout.Vertical);
                                Composition.AlignVertical(group, AlignmentResolved, Layout.Vertical);
                                // Every child is now placed, so the marker ends at the child
                                // count.
                                _marker = i;
                            }
                            else
                            {
                                // Same column placement as horizontal Layout, but each child is
                                // forced with MasterFlush and no break can stop the loop.
                                float height2 = 0;
                                bool empty = true;
                                int i = 0;
                                int count = _content.Count;
                                while (i < count)
                                {
                                    Element element = _content[i];
                                    if (element.Type == ElementType.PageBreak)
                                    {
                                        i++;
                                        continue;
                                    }
                                    IBlock block = null;
                                    if (element is IBlock)
                                    {
                                        block = (IBlock)element;
                                    }
                                    float area = 0;
                                    if (block != null)
                                    {
                                        area = block.GetBounds(group, graphics).Fit(width) - block.MarginsResolved.Left - block.MarginsResolved.Right;
                                    }
                                    // A placeholder is needed when the child was already measured
                                    // or added no area, so the columns after it keep their
                                    // positions.
                                    bool cell = true;
                                    if (element.Measured == false)
                                    {
                                        int content = group.Content.Count;
                                        element.Measure(group, graphics, MeasureMode.MasterFlush);
                                        int max = group.Content.Count;
                                        if (content < max)
                                        {
                                            Area c = group.Content[group.Content.Count - 1];
                                            if (!c.Empty)
                                            {
                                                area = c.Width;
                                                float height3 = c.Height + c.MarginsResolved.Top + c.MarginsResolved.Bottom;
                                                if (height2 < height3)
                                                {
                                                    height2 = height3;
                                                }
                                                empty = false;
                                            }
                                            cell = false;
                                        }
                                    }
                                    if (cell)
                                    {
                                        Area c = new Area();
                                        c.Left = group.Scene.Left;
                                        c.Top = group.Scene.Top;
                                        c.Width = area;
                                        if (block != null)
                                        {
                                            c.Left += block.MarginsResolved.Left;
                                            c.Top += block.MarginsResolved.Top;
                                            c.Margins = block.MarginsResolved;
                                        }
                                        group.Content.Add(c);
                                        c.Parent = group;
                                    }
                                    group.Scene.Left += area;
                                    if (block != null)
                                    {
                                        group.Scene.Left += block.MarginsResolved.Left + block.MarginsResolved.Right;
                                    }
                                    group.ActiveHeight = 0;
                                    i++;
                                }
                                if (!empty)
                                {
                                    // A non-Auto height keeps the computed height. An Auto height
                                    // takes the tallest column plus paddings and half border pens,
                                    // as in Layout.
                                    if (_height.Type != HeightType.Auto)
                                    {
                                        height2 = height;
                                    }
                                    else
                                    {
                                        if (_paddings != null)
                                        {
                                            height2 += _paddings.Top + _paddings.Bottom;
                                        }
                                        if (BordersResolved.HasTop)
                                        {
                                            if (BordersResolved.Top.Pen != null)
                                            {
                                                height2 += BordersResolved.Top.Pen.Width / 2;
                                            }
                                        }
                                        if (BordersResolved.HasBottom)
                                        {
                                            if (BordersResolved.Bottom.Pen != null)
                                            {
                                                height2 += BordersResolved.Bottom.Pen.Width / 2;
                                            }
                                        }
                                    }
                                    group.Height = height2;
                                    group.ResetScene();
                                    composition.Content.Add(group);
                                    if (_panel == null)
                                    {
                                        composition.ActiveHeight += group.Height;
                                        if (_margins != null)
                                        {
                                            composition.ActiveHeight += _margins.Top + _margins.Bottom;
                                        }
                                    }
                                    Composition.AlignHorizontal(group, AlignmentResolved, Layout.Horizontal);
                                    Composition.AlignVertical(group, AlignmentResolved, Layout.Horizontal);
                                }
                            }
                            // In vertical layout the group is added even when it has no content,
                            // unlike in Layout. In horizontal layout it is added only when a
                            // column produced a non-empty area.
                            _state = MeasureState.End;
                        }
                        continue;
                    // Once in End, the call returns Ok, and any later call does the same unless
                    // _state is changed.
                    case MeasureState.End:
                        {
                            return MeasureResult.Ok;
                        }
                }
            }
        }

        /// <summary>
        /// Visits depth-first in content order: the visitor sees the group, then each child's whole
        /// subtree, then Exit for the group.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (Element element in _content)
            {
                element.Process(visitor);
            }
            visitor.Exit(this);
        }

        /// <summary>
        /// Children are reset before the marker is cleared and before base.Reset, so the whole
        /// subtree can be measured again from its first child.
        /// </summary>
        public override void Reset()
        {
            foreach (Element element in _content)
            {
                element.Reset();
            }
            _marker = 0;
            base.Reset();
        }

        public override ElementType Type
        {
            get
            {
                return ElementType.Group;
            }
        }

        /// <summary>
        /// One instance shared by every group that has no alignment of its own, returned through
        /// AlignmentResolved.
        /// </summary>
        static private ContentAlignment DefaultAlignment = new ContentAlignment();
        
    }
}
