/*
 * Lays out child elements turned a quarter turn inside a decorated box. The Add methods build
 * children, append them to _content in call order and, for most types, set this Rotator as their
 * parent. Measure first works out the box size from the width and height settings, then steps a
 * state machine. That machine may ask for a break before, and otherwise builds an outer
 * composition that carries the decoration plus a fake inner composition with width and height
 * swapped. Children are measured into the inner composition, which is then anchored at a corner,
 * turned by 90 or -90 degrees, and aligned with its alignment remapped to the turned axes.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
namespace Infragistics.Documents.Reports.Report
{
    //* Rotator Class
    internal class Rotator : DecoratedBlock, IRotator
    {
        //* Private shared members
        private static ContentAlignment DefaultAlignment = new ContentAlignment();

        //* Private members
        private ContentAlignment _alignment;
        /// <summary>
        /// Picks the turn direction used in Measure: true turns by 90 degrees from the top-right
        /// corner of the outer Scene, and false turns by -90 degrees from the bottom-left corner.
        /// </summary>
        private bool _backward;
        /// <summary>
        /// Holds the children in the order they were added; that order is used for measuring,
        /// visiting and resetting.
        /// </summary>
        private ElementCollection _content;
        /// <summary>
        /// Set only through InitializeParent and read through Parent; it stays null until
        /// InitializeParent is called.
        /// </summary>
        private object parent;


        //* Constructor
        public Rotator(Report report) : base(report)
        {
            _content = new ElementCollection();
        }

        //* Properties

        public ContentAlignment Alignment
        {
            get
            {
                // Created on first read and kept, so fields set on the returned object apply to
                // this rotator.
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

        internal ContentAlignment AlignmentResolved
        {
            get
            {
                // Without an explicit alignment, the shared static default is returned instead, so
                // reading this property never allocates and leaves Alignment unset.
                if (_alignment == null)
                    {
                        return DefaultAlignment;
                    }
                return _alignment;
            }
        }

        public bool Backward
        {
            get
            {
                return _backward;
            }
            set
            {
                _backward = value;
            }
        }

        //* IContainer implementation

        public object Parent
        {
            get
            {
                return parent;
            }
        }

        public IBand AddBand()
        {
            // Each Add method follows the same order: create the element for this report, append
            // it to _content, set this Rotator as its parent, and return it through its interface
            // type.
            Band.Band element = new Band.Band(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public ICanvas AddCanvas()
        {
            Canvas element = new Canvas(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public ICondition AddCondition(IContainer container, bool fit)
        {
            if (container == null)
                {
                    throw new System.ArgumentNullException("container");
                }
            // The cast throws InvalidCastException if the given IContainer is not a Container. The
            // condition is registered in that container's Conditions and is also laid out as a
            // child here, without a parent being set.
            Container bag = (Container)container;
            Condition element = new Condition(_report, bag, fit);
            bag.Conditions.Add(element);
            _content.Add(element);
            return element;
        }

        public IContainer AddContainer(System.String name)
        {
            if (name == null)
                {
                    throw new System.ArgumentNullException("name");
                }
            Container element = new Container(_report, name);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IFlow AddFlow()
        {
            Flow.Flow element = new Flow.Flow(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IGap AddGap()
        {
            // Gap, Metafile, Rule and Stretcher elements are appended without an InitializeParent
            // call.
            Gap element = new Gap(_report);
            _content.Add(element);
            return element;
        }

        public IGrid AddGrid()
        {
            Grid.Grid element = new Grid.Grid(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IGroup AddGroup()
        {
            Group element = new Group(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image)
        {
            // The Image, Metafile, QuickImage and QuickText arguments are checked for null before
            // any element is created, so a rejected call leaves _content unchanged.
            if (image == null)
                {
                    throw new System.ArgumentNullException("image");
                }
            Image element = new Image(_report, image);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IList AddList()
        {
            List.List element = new List.List(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile)
        {
            if (metafile == null)
                {
                    throw new System.ArgumentNullException("metafile");
                }
            Metafile element = new Metafile(_report, metafile);
            _content.Add(element);
            return element;
        }

        public IQuickImage AddQuickImage(Infragistics.Documents.Reports.Graphics.Image image)
        {
            if (image == null)
                {
                    throw new System.ArgumentNullException("image");
                }
            QuickImage element = new QuickImage(_report, image);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IQuickList AddQuickList()
        {
            QuickList.QuickList element = new QuickList.QuickList(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IQuickTable AddQuickTable()
        {
            QuickTable.QuickTable element = new QuickTable.QuickTable(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IQuickText AddQuickText(System.String text)
        {
            if (text == null)
                {
                    throw new System.ArgumentNullException("text");
                }
            QuickText.QuickText element = new QuickText.QuickText(_report, text);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IRule AddRule()
        {
            Rule element = new Rule(_report);
            _content.Add(element);
            return element;
        }

        public ISite AddSite()
        {
            Site element = new Site(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IStretcher AddStretcher()
        {
            Stretcher element = new Stretcher(_report);
            _content.Add(element);
            return element;
        }

        public ITable AddTable()
        {
            Table.Table element = new Table.Table(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public IText AddText()
        {
            Text.Text element = new Text.Text(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public ITree AddTree()
        {
            Tree.Tree element = new Tree.Tree(_report);
            _content.Add(element);
            element.InitializeParent(this);
            return element;
        }

        public void InitializeParent(object parent)
        {
            // A null parent is rejected, and a second call replaces the stored parent.
            if (parent == null)
                {
                    throw new System.ArgumentNullException("parent");
                }
            this.parent = parent;
        }

        //* Element overrides

        public override Bounds GetBounds(Composition composition, IGraphics graphics)
        {
            // minimumHeight feeds the first Bounds value and maximumWidth the second, and the
            // margins are added back to both. A fixed width gives equal bounds; for example, a
            // fixed 120 with margins of 10 and 10 returns Bounds(140, 140). Relative scales the
            // scene width less margins by Value/100 and applies the Constraint, so the lower bound
            // stays 0 unless the constraint raises it. Max and Auto take the whole scene width
            // less margins.
            float minimumHeight = 0;
            float maximumWidth = 0;
            float margins = _margins != null ? _margins.Left + _margins.Right: 0;
            switch (_width.Type)
            {
                case WidthType.Fixed:
                    minimumHeight = ((FixedWidth)_width).Value;
                    maximumWidth = minimumHeight;
                    break;
                case WidthType.Relative:
                    RelativeWidth width1 = (RelativeWidth)_width;
                    maximumWidth = composition.Scene.Width - margins;
                    maximumWidth *= width1.Value / 100;
                    if (width1.Constraint != null)
                    {
                        minimumHeight = width1.Constraint.Apply(minimumHeight);
                        maximumWidth = width1.Constraint.Apply(maximumWidth);
                    }
                    break;
                case WidthType.Max:
                case WidthType.Auto:
                    maximumWidth = composition.Scene.Width - margins;
                    break;
            }
            return new Bounds(minimumHeight + margins, maximumWidth + margins);
        }

        /// <summary>
        /// The box width and height are recomputed from the settings on every call, before the
        /// state machine resumes from _state. When the box does not fit, Measure returns
        /// BreakBefore, and the following call resumes from FreshBreak.
        /// </summary>
        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            //* Consts
            
            const MeasureMode DummyMode = MeasureMode.MasterFlush;

            //* Variables

            Projection.Composition internalComposition = null;
            // Both compositions are locals filled in by the Create step. Create always moves on to
            // Layout without returning, so the two steps run within one call.
            Projection.Composition dummyComposition = null;

            //* The code

            float width = 0;
            // Width excludes the margins. Relative takes Value/100 of the remaining scene width
            // and then applies the constraint; a width type not listed leaves 0.
            switch (_width.Type)
            {
                case WidthType.Fixed:
                    width = ((FixedWidth)_width).Value;
                    break;
                case WidthType.Relative:
                    RelativeWidth widthRelative = (RelativeWidth)_width;
                    width = composition.Scene.Width;
                    if(_margins != null)
                    {
                        width -= _margins.Left + _margins.Right;
                    }
                    width *= widthRelative.Value / 100;
                    if(widthRelative.Constraint != null)
                    {
                        width = widthRelative.Constraint.Apply(width);
                    }
                    break;
                case WidthType.Max:
                case WidthType.Auto:
                    width = composition.Scene.Width;
                    if (_margins != null)
                    {
                        width -= _margins.Left + _margins.Right;
                    }
                    break;
            }
            // A negative result, such as margins wider than the scene, is clamped to 0.
            if (width < 0)
            {
                width = 0;
            }
            float height = 0;
            // Relative and Max heights start from the composition's remaining height rather than
            // from the scene height.
            switch(_height.Type)
            {
                case HeightType.Fixed:
                    height = ((FixedHeight)_height).Value;
                    break;
                case HeightType.Relative:
                    RelativeHeight heightRelative = (RelativeHeight)_height;
                    height = composition.ResidualHeight;
                    if (_margins != null)
                    {
                        height -= _margins.Top + _margins.Bottom;
                    }
                    height *= heightRelative.Value / 100;
                    if (heightRelative.Constraint != null)
                    {
                        height = heightRelative.Constraint.Apply(height);
                    }
                    break;
                case HeightType.Max:
                    height = composition.ResidualHeight;
                    if (_margins != null)
                    {
                        height -= _margins.Top + _margins.Bottom;
                    }
                    break;
                // Auto height is the largest child upper bound plus the vertical paddings and half
                // of each drawn top and bottom border. For example, paddings of 4 and 4, border
                // pens of 2 and 2, and children with Max 30 and 50 give 50 + 10 = 60. Child bounds
                // are widths, which become heights once turned. With no children, the height stays
                // 0 and the paddings are not added.
                case HeightType.Auto:
                    float autoHeightPadding = 0;
                    if (_paddings != null)
                    {
                        autoHeightPadding += _paddings.Top + _paddings.Bottom;
                    }
                    if(BordersResolved.HasTop && BordersResolved.Top.Pen != null)
                    {
                        autoHeightPadding += BordersResolved.Top.Pen.Width / 2;
                    }
                    if (BordersResolved.HasBottom && BordersResolved.Bottom.Pen != null)
                    {
                        autoHeightPadding += BordersResolved.Bottom.Pen.Width / 2;
                    }
                    foreach (Element item in _content)
                    {
                        Bounds bounds = item.GetBounds(composition, graphics);
                        if (height < (bounds.Max + autoHeightPadding))
                        {
                            height = bounds.Max + autoHeightPadding;
                        }
                    }
                    break;
            }
            if (height < 0)
            {
                height = 0;
            }
            // The loop exits only by returning, at End with Ok or at CheckOffset with BreakBefore.
            // Each case sets the next state before leaving the switch.
            while(true)
            {
                switch (_state)
                {
                // Normal mode checks the fit first. Flush and MasterFlush skip that check and
                // build the box whenever any height remains; otherwise they end without adding
                // anything.
                case MeasureState.Start:
                    _freshBreak = false;
                    switch (mode)
                    {
                    case MeasureMode.Normal:
                        _state = MeasureState.CheckOffset;
                        break;
                    case MeasureMode.Flush:
                    case MeasureMode.MasterFlush:
                        if(composition.ResidualHeight > 0)
                        {
                            _state = MeasureState.Create;
                            break;
                        }
                        _state = MeasureState.End;
                        break;
                    }
                    break;
                // Reached on the call after a BreakBefore; it sets _freshBreak and then repeats
                // the same routing as Start.
                case MeasureState.FreshBreak:
                    _freshBreak = true;
                    switch (mode)
                    {
                        case MeasureMode.Normal:
                            _state = MeasureState.CheckOffset;
                            break;
                        case MeasureMode.Flush:
                        case MeasureMode.MasterFlush:
                            if (composition.ResidualHeight > 0)
                            {
                                _state = MeasureState.Create;
                                break;
                            }
                            _state = MeasureState.End;
                            break;
                    }
                    break;
                // The needed height is the box plus its vertical margins. For example, a height of
                // 60 with margins of 5 and 5 needs 70, so a ResidualHeight of 65 returns
                // BreakBefore and leaves _state at FreshBreak for the retry.
                case MeasureState.CheckOffset:
                    float checkHeight = height;
                    if (_margins != null)
                    {
                        checkHeight += _margins.Top + _margins.Bottom;
                    }
                    if (composition.ResidualHeight < checkHeight)
                    {
                        _state = MeasureState.FreshBreak;
                        return MeasureResult.BreakBefore;
                    }
                    _state = MeasureState.Create;
                    break;
                // The outer composition starts at the parent's current fill position, shifted in
                // by the left and top margins, and carries the borders, paddings and background.
                // ResetScene follows these settings so that Scene is derived from them.
                case MeasureState.Create:
                    internalComposition = new Projection.Composition();
                    internalComposition.Parent = composition;
                    internalComposition.Left = composition.Scene.Left;
                    internalComposition.Top = composition.Scene.Top + composition.ActiveHeight;
                    if (_margins != null)
                    {
                        internalComposition.Left += _margins.Left;
                        internalComposition.Top += _margins.Top;
                    }
                    internalComposition.Width = width;
                    internalComposition.Height = height;
                    internalComposition.Borders = BordersResolved;
                    internalComposition.Margins = _margins;
                    internalComposition.Paddings = _paddings;
                    internalComposition.Background = _background;
                    internalComposition.ResetScene();
                    // The fake inner composition is where the children actually land. Its sides
                    // are swapped from the outer Scene; for example, a Scene 200 wide and 50 high
                    // gives an inner area 50 wide and 200 high.
                    dummyComposition = new Projection.Composition();
                    dummyComposition.Fake = true;
                    dummyComposition.Parent = internalComposition;
                    //* Rotation
                    dummyComposition.Width = internalComposition.Scene.Height;
                    dummyComposition.Height = internalComposition.Scene.Width;
                    dummyComposition.ResetScene();
                    _state = MeasureState.Layout;
                    break;
                case MeasureState.Layout:
                    // Each child is measured once, in MasterFlush mode, into the fake inner
                    // composition rather than into the parent.
                    foreach (Element item in _content)
                    {
                        item.Measure(dummyComposition, graphics, DummyMode);
                    }
                    // For Auto width, the box is shrunk to fit: unused inner height is cut off,
                    // and the used height becomes the outer width plus the horizontal paddings and
                    // half of each drawn side border. For example, an inner height of 200 with 80
                    // unused leaves 120, and paddings of 3 and 3 give a width of 126. Other width
                    // types keep the width computed earlier.
                    if(_width.Type == WidthType.Auto)
                    {
                        if (dummyComposition.ResidualHeight > 0)
                        {
                            dummyComposition.Height -= dummyComposition.ResidualHeight;
                            dummyComposition.ResetScene();
                        }
                        internalComposition.Width = dummyComposition.Height;
                        if(_paddings != null)
                        {
                            internalComposition.Width += _paddings.Left + _paddings.Right;
                        }
                        if (BordersResolved.HasLeft && BordersResolved.Left.Pen != null)
                        {
                            internalComposition.Width += BordersResolved.Left.Pen.Width / 2;
                        }
                        if (BordersResolved.HasRight && BordersResolved.Right.Pen != null)
                        {
                            internalComposition.Width += BordersResolved.Right.Pen.Width / 2;
                        }
                        internalComposition.ResetScene();
                    }
                    // The inner composition becomes content of the outer one, and the outer one
                    // becomes content of the parent. The parent's ActiveHeight then grows by the
                    // box height plus the vertical margins, so following elements start below the
                    // box.
                    internalComposition.Content.Add(dummyComposition);
                    composition.Content.Add(internalComposition);
                    composition.ActiveHeight += internalComposition.Height;
                    if(_margins != null)
                    {
                        composition.ActiveHeight += _margins.Top + _margins.Bottom;
                    }
                    // The inner origin is anchored at a corner of the outer Scene and turned: at
                    // the top-right with 90 degrees when backward, and at the bottom-left with -90
                    // degrees otherwise.
                    if(_backward)
                    {
                        dummyComposition.Left = internalComposition.Scene.Left + internalComposition.Scene.Width;
                        dummyComposition.Top = internalComposition.Scene.Top;
                        dummyComposition.RotationAngle = 90;
                    }
                    else
                    {
                        dummyComposition.Left = internalComposition.Scene.Left;
                        dummyComposition.Top = internalComposition.Scene.Top + internalComposition.Scene.Height;
                        dummyComposition.RotationAngle = -90;
                    }
                    //* Temporary alignment
                    ContentAlignment temporaryAlignment = new ContentAlignment();
                    // Alignment is stated for the outer box, so it is remapped to the inner axes.
                    // The outer vertical alignment sets the inner horizontal alignment, with the
                    // sides mirrored by direction: Top becomes Right for -90 degrees and Left for
                    // 90 degrees, while Middle and Justify map straight across.
                    switch (AlignmentResolved.Vertical)
                    {
                        case Infragistics.Documents.Reports.Report.Alignment.Top:
                            if (_backward)
                            {
                                temporaryAlignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Left;
                            }
                            else
                            {
                                temporaryAlignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Right;
                            }
                            break;
                        case Infragistics.Documents.Reports.Report.Alignment.Middle:
                            temporaryAlignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Center;
                            break;
                        case Infragistics.Documents.Reports.Report.Alignment.Bottom:
                            if (_backward)
                            {
                                temporaryAlignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Right;
                            }
                            else
                            {
                                temporaryAlignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Left;
                            }
                            break;
                        case Infragistics.Documents.Reports.Report.Alignment.Justify:
                            temporaryAlignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Justify;
                            break;
                    }
                    // The outer horizontal alignment sets the inner vertical alignment the same
                    // way: Left becomes Top for -90 degrees and Bottom for 90 degrees. Any value
                    // not listed leaves the default of the temporary alignment.
                    switch (AlignmentResolved.Horizontal)
                    {
                        case Infragistics.Documents.Reports.Report.Alignment.Left:
                            if (_backward)
                            {
                                temporaryAlignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Bottom;
                            }
                            else
                            {
                                temporaryAlignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Top;
                            }
                            break;
                        case Infragistics.Documents.Reports.Report.Alignment.Center:
                            temporaryAlignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Middle;
                            break;
                        case Infragistics.Documents.Reports.Report.Alignment.Right:
                            if (_backward)
                            {
                                temporaryAlignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Top;
                            }
                            else
                            {
                                temporaryAlignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Bottom;
                            }
                            break;
                        case Infragistics.Documents.Reports.Report.Alignment.Justify:
                            temporaryAlignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Justify;
                            break;
                    }
                    // Alignment is applied only after the children have been measured and any
                    // Auto-width shrink has set the inner size.
                    Projection.Composition.AlignHorizontal(dummyComposition, temporaryAlignment, Layout.Vertical);
                    Projection.Composition.AlignVertical(dummyComposition, temporaryAlignment, Layout.Vertical);
                    _state = MeasureState.End;
                    break;
                case MeasureState.End:
                    return MeasureResult.Ok;
                }
            }
        }

        /// <summary>
        /// Children are visited between Process and Exit on this element, in _content order, so a
        /// visitor sees them nested inside the rotator.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (Element item in _content)
            {
                item.Process(visitor);
            }
            visitor.Exit(this);
        }

        /// <summary>
        /// Each child is reset first, and then the base reset runs for this element itself.
        /// </summary>
        public override void Reset()
        {
            foreach (Element item in _content)
            {
                item.Reset();
            }
            base.Reset();
        }

        public override ElementType Type
        {
            get
            {
                return ElementType.Rotator;
            }
        }
    }
}
