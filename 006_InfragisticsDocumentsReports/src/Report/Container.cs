/*
 * Lays out its children inside a box of its own: Measure derives the box width and height from the
 * width and height settings, margins and the parent composition, creates a child composition for
 * the box, fills it with the children, then adds it to the parent, advancing the parent's used
 * height and aligning the content. Like a chain it keeps progress between calls in the inherited
 * _state and _freshBreak and in _marker, the index of the next child, so a box that breaks is
 * continued by a later call. Conditions registered on a container are switched on according to
 * whether its content fit, and a container with conditions is not split. GetBounds reports the
 * width range the box needs, Load fills the container from XML, and Process and Reset walk the
 * children.
 */
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.IO.XML;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;
using System;
using System.IO;
using System.Xml;

namespace Infragistics.Documents.Reports.Report
{
    internal class Container : DecoratedBlock, IContainer
    {
        /// <summary>
        /// Set once by the constructor and exposed read-only through Name.
        /// </summary>
        private string _name;
        /// <summary>
        /// Null until the Alignment property is read or set; layout reads AlignmentResolved instead
        /// so it never creates one.
        /// </summary>
        private ContentAlignment _alignment;
        /// <summary>
        /// Conditions whose Active flag this container's Measure sets and Reset clears;
        /// AddCondition calls on any chain or container add to it when they name this container.
        /// </summary>
        private ConditionCollection _conditions;
        private ElementCollection _content;
        /// <summary>
        /// Index of the first child not yet placed; Layout and Flush resume from it, and Reset sets
        /// it back to 0.
        /// </summary>
        private int _marker;
        private Object parent;

        /// <summary>
        /// Shared fallback for AlignmentResolved, built by the default constructor and so aligned
        /// left and top.
        /// </summary>
        private static ContentAlignment DefaultAlignment = new ContentAlignment();

        public Container(Report report, string name) : base(report)
        {
            _name = name;
            _conditions = new ConditionCollection();
            _content = new ElementCollection();
        }

        /// <summary>
        /// Reading creates and keeps a default alignment, so a later change to the returned object
        /// changes this container's layout.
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
        /// Used during Measure so an unset alignment falls back to the shared default without
        /// allocating.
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
        /// The collection itself is fixed; AddCondition calls add to it.
        /// </summary>
        public ConditionCollection Conditions
        {
            get 
            { 
                return _conditions; 
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public Object Parent
        {
            get 
            { 
                return parent;
            }
        }

        #region IContainer Members

        public IBand AddBand()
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

        /// <summary>
        /// A nested chain gets this container as parent and its content is measured inside this
        /// container's box.
        /// </summary>
        public IChain AddChain()
        {
            Chain chain = new Chain(_report);
            _content.Add(chain);
            chain.InitializeParent(this);
            return chain;
        }

        /// <summary>
        /// The target may be this container itself, in which case the condition is both laid out
        /// here and switched by this container's Measure. The cast requires a Container instance,
        /// and no parent is set on the condition.
        /// </summary>
        public ICondition AddCondition(IContainer container, bool fit)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            Container parent = (Container)container;
            Condition condition = new Condition(_report, parent, fit);
            parent.Conditions.Add(condition);
            _content.Add(condition);
            return condition;
        }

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

        public IFlow AddFlow()
        {
            Flow.Flow flow = new Flow.Flow(_report);
            _content.Add(flow);
            flow.InitializeParent(this);
            return flow;
        }

        /// <summary>
        /// Like metafiles, rules, stretchers and page breaks, a gap is appended without
        /// InitializeParent.
        /// </summary>
        public IGap AddGap()
        {
            Gap gap = new Gap(_report);
            _content.Add(gap);
            return gap;
        }

        public IGrid AddGrid()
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

        public IList AddList()
        {
            List.List list = new List.List(_report);
            _content.Add(list);
            list.InitializeParent(this);
            return list;
        }

        public IQuickImage AddQuickImage(
            Infragistics.Documents.Reports.Graphics.Image image 
            )
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            QuickImage quickImg = new QuickImage(_report, image);
            _content.Add(quickImg);
            quickImg.InitializeParent(this);
            return quickImg;
        }

        public IQuickList AddQuickList()
        {
            QuickList.QuickList quickList = new QuickList.QuickList(_report);
            _content.Add(quickList);
            quickList.InitializeParent(this);
            return quickList;
        }

        public IQuickTable AddQuickTable()
        {
            QuickTable.QuickTable quickTable = new QuickTable.QuickTable(_report);
            _content.Add(quickTable);
            quickTable.InitializeParent(this);
            return quickTable;
        }

        public IQuickText AddQuickText( string text )
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            QuickText.QuickText quickText = new QuickText.QuickText(_report, text);
            _content.Add(quickText);
            quickText.InitializeParent(this);
            return quickText;
        }

        public IText AddText()
        {
            Text.Text text = new Text.Text(_report);
            _content.Add(text);
            text.InitializeParent(this);
            return text;
        }

        public IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image)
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
        /// Only the report's first index is appended and stored on the report; later calls return
        /// an Index that is neither laid out nor stored.
        /// </summary>
        public IIndex AddIndex()
        {
            Index.Index index = new Index.Index(_report);
            if (_report.Index == null)
            {
                _content.Add(index);
                _report.Index = index;
            }
            return index;
        }

        public IMetafile AddMetafile(
            Infragistics.Documents.Reports.Graphics.Metafile metafile 
            )
        {
            if (metafile == null)
            {
                throw new ArgumentNullException("metafile");
            }
            Metafile meta = new Metafile(_report, metafile);
            _content.Add(meta);
            return meta;
        }

        /// <summary>
        /// No handle is returned and no parent is set; in Layout a child that returns PageBreak
        /// ends the pass and the next call starts after it.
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

        public ITable AddTable()
        {
            Table.Table table = new Table.Table(_report);
            _content.Add(table);
            table.InitializeParent(this);
            return table;
        }

        /// <summary>
        /// Same single-instance rule as AddIndex, for the report's TOC.
        /// </summary>
        public ITOC AddTOC()
        {
            TOC.TOC toc = new TOC.TOC(_report);
            if (_report.TOC == null)
            {
                _content.Add(toc);
                _report.TOC = toc;
            }
            return toc;
        }

        public ITree AddTree()
        {
            Tree.Tree tree = new Tree.Tree(_report);
            _content.Add(tree);
            tree.InitializeParent(this);
            return tree;
        }

        #endregion

        #region IChildElement Members

        /// <summary>
        /// Accepts any non-null object; a second call replaces the stored parent.
        /// </summary>
        public void InitializeParent(Object parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            this.parent = parent;
        }

        #endregion

        #region ILoadable Members

        /// <summary>
        /// Setting XmlResolver to null stops the reader from resolving external resources, such as
        /// DTDs or entities, that the XML refers to.
        /// </summary>
        public void Load(string fileName)
        {
            XmlTextReader reader = new XmlTextReader(fileName);
            reader.XmlResolver = null;
            Load(reader);
            reader.Close();
        }

        /// <summary>
        /// Closing the XmlTextReader built on a stream also closes that stream.
        /// </summary>
        public void Load(Stream stream)
        {
            XmlTextReader reader = new XmlTextReader(stream);
            reader.XmlResolver = null;
            Load(reader);
            reader.Close();
        }

        public void Load(TextReader reader)
        {
            XmlTextReader xmlReader = new XmlTextReader(reader);
            xmlReader.XmlResolver = null;
            Load(xmlReader);
            xmlReader.Close();
        }

        /// <summary>
        /// The caller's reader is not closed here; reading is done by a Reader bound to this report
        /// and this container.
        /// </summary>
        public void Load(XmlTextReader reader)
        {
            Reader ro = new Reader(_report, this);
            ro.Read(reader);
        }

        #endregion

        #region Element Members

        /// <summary>
        /// Returns the narrowest and widest total width the box can take, margins included, so a
        /// parent can size it; Measure's Auto case fits this range to the available width.
        /// </summary>
        public override Bounds GetBounds(
            Projection.Composition composition, 
            Graphics.IGraphics graphics 
            )
        {
            float min = 0;
            float max = 0;
            // Horizontal margins; every width case adds them to both ends of the returned range.
            float over = _margins != null ? _margins.Left + _margins.Right : 0;
            switch (_width.Type)
            {
                // A fixed width is exact, so min and max are equal and only margins are added.
                case WidthType.Fixed:
                    min = ((FixedWidth)_width).Value;
                    max = min;
                    break;
                // The percentage applies to the width left after margins, and margins are added
                // back at the end. Example: scene 500, margins 10 and 10, 50 percent: max = 480 ×
                // 0.5 = 240, returned as (20, 260). min stays 0 unless the constraint lifts it.
                case WidthType.Relative:
                    RelativeWidth relativeWidth = (RelativeWidth)_width;
                    max = composition.Scene.Width - over;
                    max *= relativeWidth.Value / 100;
                    if (relativeWidth.Constraint != null)
                    {
                        min = relativeWidth.Constraint.Apply(min);
                        max = relativeWidth.Constraint.Apply(max);
                    }
                    break;
                // A Max box can shrink to nothing, so min is 0 and max is all the width after
                // margins.
                case WidthType.Max:
                    max = composition.Scene.Width - over;
                    break;
                // Takes the largest min and the largest max over the children and adds paddings
                // and half of each drawn border pen to the margins. Example: children (50, 120)
                // and (80, 100), margins 5+5, paddings 2+2, 2-unit pens left and right: over = 10
                // + 4 + 1 + 1 = 16, result (96, 136). With no children both ends are just over.
                case WidthType.Auto:
                    foreach (Element element in _content)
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
                    if (_paddings != null)
                    {
                        over += _paddings.Left + _paddings.Right;
                    }
                    if (BordersResolved.HasLeft && 
                        (BordersResolved.Left.Pen != null))
                    {
                        over += BordersResolved.Left.Pen.Width / 2;
                    }
                    if (BordersResolved.HasRight && 
                        (BordersResolved.Right.Pen != null))
                    {
                        over += BordersResolved.Right.Pen.Width / 2;
                    }
                    break;
            }
            return new Bounds(min + over, max + over);
        }

        /// <summary>
        /// Derives this call's box width and height, then runs the state machine. The child
        /// composition content is local and is rebuilt by Create on every call; Layout and Flush
        /// are reached only through Create, because Start and FreshBreak route there and each
        /// return inside the loop leaves _state at FreshBreak.
        /// </summary>
        public override MeasureResult Measure(
            Projection.Composition composition, 
            Graphics.IGraphics graphics, 
            MeasureMode mode 
            )
        {
            Projection.Composition content = null;
            float width = 0;
            // Unlike GetBounds, width here excludes margins: Fixed is used as given, Relative is
            // the percentage of the scene width after margins, and Max is all of that width.
            switch (_width.Type)
            {
                case WidthType.Fixed:
                    width = ((FixedWidth)_width).Value;
                    break;
                // Example: scene 500, margins 10 and 10, 50 percent: (500 − 20) × 0.5 = 240, then
                // the constraint, if any, is applied.
                case WidthType.Relative:
                    RelativeWidth relativeWidth = (RelativeWidth)_width;
                    width = composition.Scene.Width;
                    if (_margins != null)
                    {
                        width -= _margins.Left + _margins.Right;
                    }
                    width *= relativeWidth.Value / 100;
                    if (relativeWidth.Constraint != null)
                    {
                        width = relativeWidth.Constraint.Apply(width);
                    }
                    break;
                case WidthType.Max:
                    width = composition.Scene.Width;
                    if (_margins != null)
                    {
                        width -= _margins.Left + _margins.Right;
                    }
                    break;
                // The bounds from GetBounds include margins, so margins are subtracted again from
                // the width Fit picks.
                case WidthType.Auto:
                    width = GetBounds(composition, graphics).Fit(composition.Scene.Width);
                    if (_margins != null)
                    {
                        width -= _margins.Left + _margins.Right;
                    }
                    break;
            }
            // Margins wider than the scene would give a negative width, so it is clamped to 0.
            if (width < 0)
            {
                width = 0;
            }
            // 65535 remains only for Auto height in MasterFlush mode; every other case takes
            // height from the settings or from the parent's residual height.
            float height = 65535;
            switch (_height.Type)
            {
                case HeightType.Fixed:
                    height = ((FixedHeight)_height).Value;
                    break;
                // Example: residual 400, margins 10 and 10, 50 percent: (400 − 20) × 0.5 = 190.
                case HeightType.Relative:
                    RelativeHeight relativeHeight = (RelativeHeight)_height;
                    height = composition.ResidualHeight;
                    if (_margins != null)
                    {
                        height -= _margins.Top + _margins.Bottom;
                    }
                    height *= relativeHeight.Value / 100;
                    if (relativeHeight.Constraint != null)
                    {
                        height = relativeHeight.Constraint.Apply(height);
                    }
                    break;
                case HeightType.Max:
                    height = composition.ResidualHeight;
                    if (_margins != null)
                    {
                        height -= _margins.Top + _margins.Bottom;
                    }
                    break;
                // In Normal and Flush mode an Auto box may grow to all residual height after
                // margins; it is trimmed to its content once the children are placed.
                case HeightType.Auto:
                    if (mode != MeasureMode.MasterFlush)
                    {
                        height = composition.ResidualHeight;
                        if (_margins != null)
                        {
                            height -= _margins.Top + _margins.Bottom;
                        }
                    }
                    break;
            }
            // Vertical margins larger than the residual height would give a negative height, so it
            // is clamped to 0.
            if (height < 0)
            {
                height = 0;
            }
            bool done = false;
            while (!done)
            {
                MeasureState state = _state;
                switch (state)
                {
                    // Normal mode first checks whether the box fits here; Flush creates the box
                    // only while the parent has height left, and MasterFlush always creates it.
                    case MeasureState.Start:
                        _freshBreak = false;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;
                            case MeasureMode.Flush:
                                if (composition.ResidualHeight > 0)
                                {
                                    _state = MeasureState.Create;
                                }
                                else
                                {
                                    _state = MeasureState.End;
                                }
                                break;
                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                break;
                        }
                        break;
                    // Same routing as Start, with _freshBreak set so Layout can force out a child
                    // that does not fit even after a break.
                    case MeasureState.FreshBreak:
                        _freshBreak = true;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;
                            case MeasureMode.Flush:
                                if (composition.ResidualHeight > 0)
                                {
                                    _state = MeasureState.Create;
                                }
                                else
                                {
                                    _state = MeasureState.End;
                                }
                                break;
                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                break;
                        }
                        break;
                    // Space needed up front is the vertical margins plus the full height for
                    // non-Auto boxes; an Auto box needs only its margins because its children
                    // break on their own. Example: fixed height 100, margins 10+10, residual 110:
                    // 120 > 110, so BreakBefore and nothing is placed. Normal mode after a break
                    // comes here too, so a box taller than fresh space reports BreakBefore again;
                    // Chain then measures it in Flush mode.
                    case MeasureState.CheckOffset:
                        float over = _margins != null ? _margins.Top + _margins.Bottom : 0;
                        if (_height.Type != HeightType.Auto)
                        {
                            over += height;
                        }
                        if (composition.ResidualHeight < over)
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }
                        else
                        {
                            _state = MeasureState.Create;
                        }
                        break;
                    // The box starts below what the parent has already used (ActiveHeight) and
                    // inside the margins; borders, paddings and background go with it, and
                    // ResetScene runs after all sizes are set.
                    case MeasureState.Create:
                        content = new Projection.Composition();
                        content.Parent = composition;
                        if (_margins != null)
                        {
                            content.Left = composition.Scene.Left + _margins.Left;
                            content.Top = composition.Scene.Top + 
                                composition.ActiveHeight + _margins.Top;
                        }
                        else
                        {
                            content.Left = composition.Scene.Left;
                            content.Top = composition.Scene.Top + 
                                composition.ActiveHeight;
                        }
                        content.Width = width;
                        content.Height = height;
                        content.Borders = BordersResolved;
                        content.Margins = _margins;
                        content.Paddings = _paddings;
                        content.Background = _background;
                        content.ResetScene();
                        // Only a Normal-mode Auto-height box is filled child by child with breaks;
                        // Fixed, Relative and Max boxes and both flush modes place every remaining
                        // child at once.
                        if ((mode == MeasureMode.Normal) && 
                            (_height.Type == HeightType.Auto))
                        {
                            _state = MeasureState.Layout;
                        }
                        else
                        {
                            _state = MeasureState.Flush;
                        }
                        break;
                    // Same break handling as a chain's layout, but without checkpoints or
                    // rollback: whatever children placed before a break stays in the box.
                    case MeasureState.Layout:
                        bool contentBreak = false;
                        bool freshBreak = _freshBreak;
                        int offset = _marker;
                        int count = _content.Count;
                        while (!contentBreak && (offset < count))
                        {
                            Element element = _content[offset];
                            MeasureResult result = element.Measure(
                                content, 
                                graphics, 
                                MeasureMode.Normal 
                                );
                            switch (result)
                            {
                                case MeasureResult.Ok:
                                offset++;
                                freshBreak = false;
                                break;
                                default:
                                // A child that does not fit even after a break is forced out with
                                // Flush and skipped; if children remain the box then breaks so
                                // they start in new space.
                                if ((freshBreak) && 
                                    (result == MeasureResult.BreakBefore))
                                {
                                    element.Measure(
                                        content, 
                                        graphics, 
                                        MeasureMode.Flush 
                                        );
                                    offset++;
                                    if (offset < count)
                                    {
                                        contentBreak = true;
                                    }
                                }
                                else
                                {
                                    // The first child of this pass does not fit: the new box is
                                    // dropped without being added, and the container reports
                                    // BreakBefore with _marker unchanged.
                                    if ((_marker == offset) && 
                                        (result == MeasureResult.BreakBefore))
                                    {
                                        _state = MeasureState.FreshBreak;
                                        return MeasureResult.BreakBefore;
                                    }
                                    // The child that asked for a page break counts as done, so the
                                    // next call starts after it.
                                    if (result == MeasureResult.PageBreak)
                                    {
                                        offset++;
                                    }
                                    contentBreak = true;
                                }
                                break;
                            }
                        }
                        // Without conditions the box may be split: the filled part is kept and
                        // ContentBreak tells the caller to continue in fresh space.
                        if (_conditions.Count == 0)
                        {
                            // An empty box is not added and uses no height.
                            if (content.Content.Count != 0)
                            {
                                composition.Content.Add(content);
                                // The box was sized to all remaining height, so it is trimmed to
                                // what the children used. Example: height 380, children use 120,
                                // residual 260: height becomes 120 and the parent advances by 120
                                // plus margins 20, so 140.
                                if (content.ResidualHeight > 0)
                                {
                                    content.Height -= content.ResidualHeight;
                                    content.ResetScene();
                                }
                                composition.ActiveHeight += content.Height;
                                if (_margins != null)
                                {
                                    composition.ActiveHeight += 
                                        _margins.Top + _margins.Bottom;
                                }
                                // Alignment runs after the final height is set, so content is
                                // placed within the trimmed box.
                                Projection.Composition.AlignHorizontal(
                                    content, 
                                    AlignmentResolved, 
                                    Layout.Vertical 
                                    );
                                Projection.Composition.AlignVertical(
                                    content, 
                                    AlignmentResolved, 
                                    Layout.Vertical 
                                    );
                            }
                            // Stored before the break is returned so the next call resumes at the
                            // first child not yet placed.
                            _marker = offset;
                            if (contentBreak)
                            {
                                _state = MeasureState.FreshBreak;
                                return MeasureResult.ContentBreak;
                            }
                        }
                        else
                        {
                            // With conditions the box is all or nothing: after a break nothing is
                            // added, _marker stays where it was, and the call still ends with Ok
                            // rather than ContentBreak.
                            if (!contentBreak)
                            {
                                if (content.Content.Count != 0)
                                {
                                    composition.Content.Add(content);
                                    if (content.ResidualHeight > 0)
                                    {
                                        content.Height -= content.ResidualHeight;
                                        content.ResetScene();
                                    }
                                    composition.ActiveHeight += content.Height;
                                    if (_margins != null)
                                    {
                                        composition.ActiveHeight += 
                                            _margins.Top + _margins.Bottom;
                                    }
                                    Projection.Composition.AlignHorizontal(
                                        content, 
                                        AlignmentResolved, 
                                        Layout.Vertical
                                        );
                                    Projection.Composition.AlignVertical(
                                        content, 
                                        AlignmentResolved, 
                                        Layout.Vertical
                                        );
                                }
                                _marker = offset;
                            }
                            // Conditions with Fit true are switched on when all content fit, those
                            // with Fit false when it broke; Reset switches them off again.
                            foreach (Condition condition in _conditions)
                            {
                                if (condition.Fit != contentBreak)
                                {
                                    condition.Active = true;
                                }
                            }
                        }
                        _state = MeasureState.End;
                        break;
                    // Forces all remaining children into the box with MasterFlush and always adds
                    // the box, even when empty; only Auto boxes are trimmed, other heights keep
                    // their computed size.
                    case MeasureState.Flush:
                        int offset2 = _marker;
                        int count2 = _content.Count;
                        while (offset2 < count2)
                        {
                            Element element = _content[offset2];
                            element.Measure(
                                content, 
                                graphics, 
                                MeasureMode.MasterFlush 
                                );
                            offset2++;
                        }
                        composition.Content.Add(content);
                        if ((_height.Type == HeightType.Auto) && 
                            (content.ResidualHeight > 0))
                        {
                            content.Height -= content.ResidualHeight;
                            content.ResetScene();
                        }
                        // The parent's used height grows by the box height plus vertical margins,
                        // the same as after Layout.
                        composition.ActiveHeight += content.Height;
                        if (_margins != null)
                        {
                            composition.ActiveHeight += _margins.Top + 
                                _margins.Bottom;
                        }
                        Projection.Composition.AlignHorizontal(
                            content, 
                            AlignmentResolved, 
                            Layout.Vertical 
                            );
                        Projection.Composition.AlignVertical(
                            content, 
                            AlignmentResolved, 
                            Layout.Vertical 
                            );
                        _marker = offset2;
                        // Content forced out by Flush counts as fitting, so only conditions with
                        // Fit true are switched on.
                        foreach (Condition condition in _conditions)
                        {
                            if (condition.Fit)
                            {
                                condition.Active = true;
                            }
                        }
                        _state = MeasureState.End;
                        break;
                    case MeasureState.End:
                        done = true;
                        break;
                }
            }
            return MeasureResult.Ok;
        }

        /// <summary>
        /// Visits depth first: this container, then each child's whole subtree in list order, then
        /// Exit for this container.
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
        /// Conditions are switched off before the children and _marker are reset, so the Active
        /// state from an earlier layout does not carry into the next one.
        /// </summary>
        public override void Reset()
        {
            foreach (Condition condition in _conditions)
            {
                condition.Active = false;
            }
            foreach (Element element in _content)
            {
                element.Reset();
            }
            _marker = 0;
            base.Reset();
        }

        public override ElementType Type
        {
            get { return ElementType.Container; }
        }

        #endregion
    }
}
