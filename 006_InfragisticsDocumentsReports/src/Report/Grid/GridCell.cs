using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Projection;
using BandImpl = Infragistics.Documents.Reports.Report.Band.Band;
using ChainImpl = Infragistics.Documents.Reports.Report.Chain;
using ContainerImpl = Infragistics.Documents.Reports.Report.Container;

#if GRID || RELEASE

namespace Infragistics.Documents.Reports.Report.Grid
{

    internal class GridCell : Element, IGridCell
    {
        private static readonly Borders DefaultBorders = new Borders();
        private static readonly ContentAlignment DefaultAlignment = new ContentAlignment();

        private GridRow _row;
        private ContentAlignment _alignment;
        private int _colSpan;
        private int _rowSpan;
        private Height _height;        
        private Borders _borders;
        private Paddings _paddings;
        private Background _background;
        private ElementCollection _content;
        private float _activeWidth;
        
        // --- measurement --- //
        private int _marker;

        /// <summary>
        /// Initializes a new instance of the <see cref="GridCell"/> class.
        /// </summary>
        public GridCell(Infragistics.Documents.Reports.Report.Report report, GridRow row) : base(report)
        {
            _row = row;
            _colSpan = 1;
            _rowSpan = 1;
            _height = AutoHeight.Instance;
            _content = new ElementCollection();
        }

        public float ActiveWidth
        {
            get => _activeWidth;
            set => _activeWidth = value;
        }

        public ContentAlignment Alignment
        {
            get { return _alignment ?? (_alignment = new ContentAlignment()); }
            set { _alignment = value; }
        }

        internal ContentAlignment AlignmentResolved => _alignment ?? DefaultAlignment;

        public Background Background
        {
            get { return _background ?? (_background = new Background()); }
            set { _background = value; }
        }

        public Borders Borders
        {
            get { return _borders ?? (_borders = new Borders()); }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                _borders = value;
            }
        }

        public Borders BordersResolved => _borders ?? DefaultBorders;

        public int ColSpan
        {
            get => _colSpan;
            set
            {
                if (value < 1)
                    throw new ArgumentOutOfRangeException(null, "[1, ...]");
                _colSpan = value;
            }
        }

        public Height Height
        {
            get { return _height; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                _height = value;
            }
        }

        public Paddings Paddings
        {
            get { return _paddings ?? (_paddings = new Paddings()); }
            set { _paddings = value; }
        }

        IGridRow parent;

        public IGridRow Parent => parent;

        public GridRow Row => _row;

        public int RowSpan
        {
            get => _rowSpan;
            set
            {
                if (value < 1)
                    throw new ArgumentOutOfRangeException(null, "[1, ...]");
                _rowSpan = value;
            }
        }

        public IBand AddBand()
        {
            BandImpl impl = new BandImpl(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public ICanvas AddCanvas()
        {
            Canvas impl = new Canvas(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public IChain AddChain()
        {
            ChainImpl impl = new ChainImpl(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public ICondition AddCondition(IContainer container, bool fit)
        {
            if (container == null)
                throw new ArgumentNullException("container");
            ContainerImpl impl = (ContainerImpl)container;
            Condition cond = new Condition(_report, impl, fit);
            impl.Conditions.Add(cond);
            _content.Add(cond);
            return cond;
        }

        public IContainer AddContainer(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            ContainerImpl impl = new ContainerImpl(_report, name);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public void AddDummy()
        {
            _content.Add(new Dummy(_report));
        }

        public Flow.IFlow AddFlow()
        {
            Flow.Flow impl = new Flow.Flow(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public IGap AddGap()
        {
            Gap impl = new Gap(_report);
            _content.Add(impl);
            return impl;
        }

        public IGrid AddGrid()
        {
            Grid impl = new Grid(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public IGroup AddGroup()
        {
            Group impl = new Group(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public Index.IIndex AddIndex()
        {
            Index.Index impl = new Index.Index(_report);
            if (_report.Index == null)
            {
                _content.Add(impl);
                _report.Index = impl;
            }
            return impl;
        }

        public List.IList AddList()
        {
            List.List impl = new List.List(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public void AddPageBreak()
        {
            _content.Add(new PageBreak(_report));
        }

        public IQuickImage AddQuickImage(Infragistics.Documents.Reports.Graphics.Image image)
        {
            if (image == null)
                throw new ArgumentNullException("image");
            QuickImage impl = new QuickImage(_report, image);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public QuickList.IQuickList AddQuickList()
        {
            QuickList.QuickList impl = new QuickList.QuickList(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public QuickTable.IQuickTable AddQuickTable()
        {
            QuickTable.QuickTable impl = new QuickTable.QuickTable(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public QuickText.IQuickText AddQuickText(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            QuickText.QuickText impl = new QuickText.QuickText(_report, text);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image)
        {
            if (image == null)
                throw new ArgumentNullException("image");
            Image impl = new Image(_report, image);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile)
        {
            if (metafile == null)
                throw new ArgumentNullException("metafile");
            Metafile impl = new Metafile(_report, metafile);
            _content.Add(impl);
            return impl;
        }

        public IRotator AddRotator()
        {
            Rotator impl = new Rotator(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public IRule AddRule()
        {
            Rule impl = new Rule(_report);
            _content.Add(impl);
            return impl;
        }

        public ISite AddSite()
        {
            Site impl = new Site(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public IStretcher AddStretcher()
        {
            Stretcher impl = new Stretcher(_report);
            _content.Add(impl);
            return impl;
        }

        public Table.ITable AddTable()
        {
            Table.Table impl = new Table.Table(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public Text.IText AddText()
        {
            Text.Text impl = new Text.Text(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public Infragistics.Documents.Reports.Report.TOC.ITOC AddTOC()
        {
            TOC.TOC impl = new TOC.TOC(_report);
            if (_report.TOC == null)
            {
                _content.Add(impl);
                _report.TOC = impl;
            }
            return impl;
        }

        public Tree.ITree AddTree()
        {
            Tree.Tree impl = new Tree.Tree(_report);
            _content.Add(impl);
            impl.InitializeParent(this);
            return impl;
        }

        public void InitializeParent(IGridRow parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            this.parent = parent;
        }

        public override Bounds GetBounds(Composition composition, IGraphics graphics)
        {
            float minWidth = 0;
            float maxWidth = 0;
            foreach (Element element in _content)
            {
                Bounds bounds = element.GetBounds(composition, graphics);
                if (minWidth < bounds.Min)
                    minWidth = bounds.Min;
                if (maxWidth < bounds.Max)
                    maxWidth = bounds.Max;
            }

            float margin = 0;
            if (_paddings != null)
                margin = _paddings.Left + _paddings.Right;
            if (BordersResolved.HasLeft && BordersResolved.Left.Pen != null)
                margin += BordersResolved.Left.Pen.Width / 2;
            if (BordersResolved.HasRight && BordersResolved.Right.Pen != null)
                margin += BordersResolved.Right.Pen.Width / 2;

            return new Bounds(minWidth + margin, maxWidth + margin);
        }

        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            Composition result = null;

            float itemHeight = 0;
            switch (_height.Type)
            {
                case HeightType.Fixed:
                    itemHeight = ((FixedHeight)_height).Value;
                    break;
                case HeightType.Relative:
                    RelativeHeight relativeHeight = (RelativeHeight)_height;
                    itemHeight = (composition.Scene.Height * relativeHeight.Value) / 100.0F;
                    if (relativeHeight.Constraint != null)
                        itemHeight = relativeHeight.Constraint.Apply(itemHeight);
                    break;
                case HeightType.Max:
                case HeightType.Auto:
                    itemHeight = composition.Scene.Height;
                    break;
            }  
            if (itemHeight < 0)
                itemHeight = 0;

            // state machine
            for (; ; )
            {
                MeasureState st = _state;
                switch (st)
                {
                    case MeasureState.Start:
                        _freshBreak = false;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                continue; // next state
                            case MeasureMode.Flush:
                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                continue; // next state
                        }
                        throw new NotSupportedException();
                    case MeasureState.FreshBreak:
                        _freshBreak = true;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                continue; // next state
                            case MeasureMode.Flush:
                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                continue; // next state
                        }
                        throw new NotSupportedException();
                    case MeasureState.CheckOffset:
                        float minHeight = 0;
                        if (_height.Type != HeightType.Auto)
                            minHeight += itemHeight;
                        if (composition.Scene.Height < minHeight)
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }
                        _state = MeasureState.Create;
                        continue; // next state
                    case MeasureState.Create:
                        result = new Composition();
                        result.Parent = composition;
                        result.Left = composition.Scene.Left;
                        result.Top = composition.Scene.Top;
                        result.Width = _activeWidth;
                        result.Height = itemHeight;
                        result.Borders = BordersResolved;
                        result.Paddings = _paddings;
                        result.Background = _background;
                        result.ResetScene();
                        if (mode == MeasureMode.Normal && _height.Type == HeightType.Auto)
                            _state = MeasureState.Layout;
                        else
                            _state = MeasureState.Flush;
                        continue; // next state
                    case MeasureState.Layout:
                        bool contentLeft = false;
                        int i = _marker;
                        int count = _content.Count;
                        bool freshBreak = _freshBreak;
                        while (!contentLeft && i < count)
                        {
                            Element element = _content[i];
                            MeasureResult er = element.Measure(result, graphics, MeasureMode.Normal);
                            if (er != MeasureResult.Ok)
                            {
                                // fix infinite loop caused by FreshBreak from content
                                if (freshBreak && er == MeasureResult.BreakBefore)
                                {
                                    element.Measure(result, graphics, MeasureMode.Flush);
                                    i++;
                                    if (i < count)
                                        contentLeft = true;
                                }
                                else
                                {
                                    if (_marker == i && er == MeasureResult.BreakBefore)
                                    {                                        
                                        _state = MeasureState.FreshBreak;
                                        return MeasureResult.BreakBefore;
                                    }
                                    if (er == MeasureResult.PageBreak)
                                    {
                                        i++;
                                    }
                                    contentLeft = true;
                                }
                            }
                            else
                            {
                                i++;
                                freshBreak = false;
                            }
                        }
                        // created elements should be saved on overlapping
                        composition.Content.Add(result);
    
                        if (result.ResidualHeight > 0)
                            result.Height -= result.ResidualHeight;

                        if (result.Content.Count == 0)
                            result.Empty = true;
                        _marker = i;
                        if (contentLeft)
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.ContentBreak;
                        }
                        _state = MeasureState.End;
                        continue; // next state
                    case MeasureState.Flush:
                        int j = _marker;
                        for (int ii = _content.Count; j < ii; j++)
                        {
                            Element element = _content[j];
                            element.Measure(result, graphics, MeasureMode.MasterFlush);
                        }

                        // created elements should be saved on overlapping
                        composition.Content.Add(result);

                        if (_height.Type == HeightType.Auto && result.ResidualHeight > 0)
                            result.Height -= result.ResidualHeight;

                        if (result.Content.Count == 0)
                            result.Empty = true;
                        _marker = j;
                        _state = MeasureState.End;
                        continue; // next state
                    case MeasureState.End:
                        return MeasureResult.Ok;
                }
                throw new InvalidOperationException("GridCell");
            }
        }

        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (Element element in _content)
                element.Process(visitor);
            visitor.Exit(this);
        }

        public override void Reset()
        {
            foreach (Element element in _content)
                element.Reset();
            _activeWidth = 0;
            _marker = 0;
            base.Reset();
        }

        public override ElementType Type => ElementType.GridCell;
    }
}

#endif
