/*
 * Holds an ordered set of ListItem objects with list-wide settings (bullets, start number, the gap
 * between items, a keep-solid flag) and lays them out into nested Projection.Composition objects.
 * GetBounds reports the width range the list can take, and Measure uses it for an Auto width.
 * Measure is a resumable state machine driven by the inherited _state and by _marker, the index of
 * the first item not yet placed. A list that does not fit returns BreakBefore or ContentBreak with
 * _state left at FreshBreak, and the next call builds a fresh composition for the remaining items.
 * Reset rewinds every item and _marker so layout can start over, and ApplyPattern copies a
 * ListPattern's values onto the list.
 */
namespace Infragistics
{
    namespace Documents
    {
        namespace Reports
        {
            namespace Report
            {
                namespace List
                {


                    /// <summary>
                    /// A list element that owns its ListItem children. Items are created through
                    /// AddItem, which hands this list to each item. During Measure the list writes
                    /// each item's Index and reads its KeepWithNext flag.
                    /// </summary>
                    internal class List
                        : DecoratedBlock,
                          IList
                    {

                        #region Private Members

                        // Function
                        private Bullets _bullets;
                        /// <summary>
                        /// Defaults to 1 in the constructor and can be overwritten through
                        /// StartNumber or by a pattern's Apply.
                        /// </summary>
                        private int _startNumber;
                        /// <summary>
                        /// Vertical gap added to the child composition's ActiveHeight between
                        /// consecutive items, and only when another item follows. With 3 items that
                        /// all fit and the default of 5, Layout adds 10 units in total.
                        /// </summary>
                        private float _interval;
                        /// <summary>
                        /// Items in display order. _marker and each item's Index are positions in
                        /// this collection.
                        /// </summary>
                        private ItemCollection _items;
                        /// <summary>
                        /// When true, Layout treats the pending items as one block. A break in any
                        /// of them sends the whole remainder back with BreakBefore instead of
                        /// splitting it, unless the list is already being re-measured after a
                        /// break.
                        /// </summary>
                        private bool _keepSolid;

                        // Structure
                        private ListPattern _pattern;

                        // State
                        private int _marker;
                        /// <summary>
                        /// Written only by InitializeParent and read by Parent; it stays null until
                        /// that call.
                        /// </summary>
                        private object parent;

                        #endregion // Private Members


                        #region Constructor

                        /// <summary>
                        /// Initializes an instance of List.
                        /// </summary>
                        public List ( Report report )
                            : base ( report )
                        {
                            // Defaults: a new Bullets, numbering from 1, a 5-unit gap between
                            // items and an empty item collection. Keep-solid stays false and no
                            // pattern is recorded until ApplyPattern.
                            _bullets = new Bullets ();
                            _startNumber = 1;
                            _interval = 5.0f;
                            _items = new ItemCollection ();
                        }

                        #endregion // Constructor


                        #region Bullets

                        /// <summary>
                        /// Gets or sets the bullets.
                        /// </summary>
                        public Bullets Bullets
                        {
                            get
                            {
                                return _bullets;
                            }
                            set
                            {
                                // Rejecting null keeps _bullets non-null from construction on,
                                // which GetBounds relies on when it reads _bullets.Indent without
                                // a check.
                                if ( value == null )
                                {
                                    throw new System.ArgumentNullException ();
                                }

                                _bullets = value;
                            }
                        }

                        #endregion // Bullets


                        #region Interval

                        /// <summary>
                        /// Gets or sets the interval.
                        /// </summary>
                        public float Interval
                        {
                            get
                            {
                                return _interval;
                            }
                            set
                            {
                                // Any value is accepted, including zero or negative, and Measure
                                // adds it as it is between items.
                                _interval = value;
                            }
                        }

                        #endregion // Interval


                        #region KeepSolid

                        /// <summary>
                        /// Selects between the solid and the non-solid branch of the Layout state
                        /// in Measure.
                        /// </summary>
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

                        #endregion // KeepSolid

                        #region Parent

                        /// <summary>
                        /// Read-only. Its value comes from InitializeParent, which ListItem.AddList
                        /// calls with the item that holds this nested list.
                        /// </summary>
                        public object Parent
                        {
                            get
                            {
                                return parent;
                            }
                        }

                        #endregion // Parent

                        #region Pattern

                        /// <summary>
                        /// Gets the pattern.
                        /// </summary>
                        public ListPattern Pattern
                        {
                            get
                            {
                                // Null until ApplyPattern is called, and null again after
                                // ApplyPattern(null).
                                return _pattern;
                            }
                        }

                        #endregion // Pattern

                        #region StartNumber

                        /// <summary>
                        /// Gets or sets the start number.
                        /// </summary>
                        public int StartNumber
                        {
                            get
                            {
                                return _startNumber;
                            }
                            set
                            {
                                // No range check, so any integer, including zero or negative, is
                                // stored.
                                _startNumber = value;
                            }
                        }

                        #endregion // StartNumber


                        #region AddItem

                        /// <summary>
                        /// Adds an item.
                        /// </summary>
                        public IListItem AddItem ()
                        {
                            // The new item gets this list as its owner and is appended at the end.
                            // Its insertion order is therefore its position in _items and the
                            // Index that Measure later assigns to it.
                            ListItem item = new ListItem ( _report, this );

                            _items.Add ( item );

                            return item;
                        }

                        #endregion // AddItem


                        #region ApplyPattern

                        /// <summary>
                        /// Applies the specified pattern.
                        /// </summary>
                        public void ApplyPattern ( ListPattern pattern )
                        {
                            // The pattern is recorded even when it is null. A null pattern only
                            // clears Pattern and leaves in place the values an earlier pattern
                            // wrote.
                            _pattern = pattern;

                            if ( _pattern != null )
                            {
                                // Apply writes the pattern's bullets, start number, interval,
                                // borders, margins, paddings and background through this list's
                                // IList setters, replacing the current values.
                                _pattern.Apply ( this );
                            }
                        }

                        #endregion // ApplyPattern


                        #region InitializeParent

                        /// <summary>
                        /// Initializes the parent.
                        /// </summary>
                        /// <param name="parent">Parent drawer.</param>
                        public void InitializeParent ( object parent )
                        {
                            // A null parent throws, so Parent is either unset or a non-null
                            // object.
                            if ( parent == null )
                            {
                                throw new System.ArgumentNullException ( "parent" );
                            }

                            this.parent = parent;
                        }

                        #endregion // InitializeParent


                        #region GetBounds

                        /// <summary>
                        /// Returns the bounds.
                        /// </summary>
                        /// <param name="composition">Composition.</param>
                        /// <param name="graphics">Graphics.</param>
                        public override Bounds GetBounds ( Projection.Composition composition,
                                                           Graphics.IGraphics graphics )
                        {
                            // Content.
                            float min = 0.0f;
                            // min and max are the narrowest and widest widths the content can
                            // take. Both start at 0 and are set per width type; for Max, and for
                            // Relative without a constraint, min stays 0.
                            float max = 0.0f;

                            // Decoration.
                            float w = ( _margins != null ) ? ( _margins.Left + _margins.Right ) : 0.0f;

                            // w starts as the two side margins and is added to both ends of the
                            // result, so the returned bounds include margins for every width type.
                            // Only Auto adds paddings, border halves and the bullet indent on top
                            // of that.
                            switch ( _width.Type )
                            {
                                case WidthType.Fixed :
                                {
                                    // Fixed width: min and max both equal the fixed value. For
                                    // example, a 200-unit list with 10-unit side margins gives
                                    // Bounds(220, 220).
                                    FixedWidth width = (FixedWidth) _width;

                                    min = width.Value;

                                    max = min;
                                }
                                break;
                                case WidthType.Relative :
                                {
                                    RelativeWidth width = (RelativeWidth) _width;

                                    // Relative width is a percentage of the scene width after the
                                    // margins. With scene 500, margins 10+10 and 50% without a
                                    // constraint, max is 480 * 0.5 = 240, and the result is
                                    // Bounds(20, 260) because min is still 0 when w is added.
                                    max = composition.Scene.Width - w;

                                    max *= width.Value / 100.0f;

                                    // The constraint's Apply runs on both ends, min included, so
                                    // it can affect the lower bound as well as the upper.
                                    if ( width.Constraint != null )
                                    {
                                        min = width.Constraint.Apply ( min );
                                        max = width.Constraint.Apply ( max );
                                    }
                                }
                                break;
                                case WidthType.Max :
                                {
                                    // Max width leaves min at 0 and offers the whole scene width
                                    // less the side margins.
                                    max = composition.Scene.Width - w;
                                }
                                break;
                                case WidthType.Auto :
                                {
                                    // Auto width takes the largest min and the largest max among
                                    // the items, each taken separately from the item's own
                                    // GetBounds. An item's GetBounds in turn spans that item's
                                    // content.
                                    foreach ( ListItem item in _items )
                                    {
                                        var b = item.GetBounds ( composition, graphics );

                                        if ( min < b.Min )
                                        {
                                            min = b.Min;
                                        }

                                        if ( max < b.Max )
                                        {
                                            max = b.Max;
                                        }
                                    }

                                    // Auto also counts what surrounds the content. For example,
                                    // items spanning up to (100, 300), paddings 5+5, 1-unit pens
                                    // on both sides, a bullet indent of 15 and no margins give w =
                                    // 10 + 0.5 + 0.5 + 15 = 26, so the result is Bounds(126, 326).
                                    if ( _paddings != null )
                                    {
                                        w += _paddings.Left + _paddings.Right;
                                    }

                                    // Only half of each pen width is added, and only when the
                                    // resolved border on that side exists and has a pen.
                                    if ( BordersResolved.HasLeft && ( BordersResolved.Left.Pen != null ) )
                                    {
                                        w += BordersResolved.Left.Pen.Width / 2.0f;
                                    }

                                    if ( BordersResolved.HasRight && ( BordersResolved.Right.Pen != null ) )
                                    {
                                        w += BordersResolved.Right.Pen.Width / 2.0f;
                                    }

                                    // The bullet indent counts only for a non-empty list. An Auto
                                    // list with no items gets Bounds(w, w) from margins, paddings
                                    // and borders alone.
                                    if ( _items.Count > 0 )
                                    {
                                        w += _bullets.Indent;
                                    }
                                }
                                break;
                            }

                            return new Bounds ( min + w, max + w );
                        }

                        #endregion // GetBounds


                        #region Measure

                        /// <summary>
                        /// Performs measurement.
                        /// </summary>
                        /// <param name="composition">Composition.</param>
                        /// <param name="graphics">Graphics.</param>
                        public override MeasureResult Measure ( Projection.Composition composition,
                                                                Graphics.IGraphics graphics,
                                                                MeasureMode mode )
                        {
                            // c is the composition this call builds for the list's part on the
                            // current area. It is created only in the Create state. Every path
                            // into Layout or Flush passes through Create in the same call, because
                            // each return leaves _state at FreshBreak or End.
                            Projection.Composition c = null;

                            // W and H are the list's own width and height. They are recomputed
                            // from the current composition on every call, so a list resumed on a
                            // new page is sized for that page.
                            float W = 0.0f;
                            float H = 0.0f;

                            switch ( _width.Type )
                            {
                                case WidthType.Fixed :
                                {
                                    FixedWidth width = (FixedWidth) _width;

                                    // A Fixed width is used as given; unlike the other width
                                    // types, margins are not subtracted from it.
                                    W = width.Value;
                                }
                                break;
                                case WidthType.Relative :
                                {
                                    RelativeWidth width = (RelativeWidth) _width;

                                    // Relative width is the scene width minus the side margins,
                                    // times the percentage, then passed through the constraint if
                                    // there is one. Scene 600, margins 20+20 and 50% give 280.
                                    W = composition.Scene.Width;

                                    if ( _margins != null )
                                    {
                                        W -= ( _margins.Left + _margins.Right );
                                    }

                                    W *= width.Value / 100.0f;

                                    if ( width.Constraint != null )
                                    {
                                        W = width.Constraint.Apply ( W );
                                    }
                                }
                                break;
                                case WidthType.Max :
                                {
                                    // Max width takes the full scene width less the side margins.
                                    W = composition.Scene.Width;

                                    if ( _margins != null )
                                    {
                                        W -= ( _margins.Left + _margins.Right );
                                    }
                                }
                                break;
                                case WidthType.Auto :
                                {
                                    // Auto width fits the bounds from GetBounds into the scene
                                    // width and then takes the margins back out, because GetBounds
                                    // counted them in.
                                    W = GetBounds ( composition, graphics ).Fit ( composition.Scene.Width );

                                    if ( _margins != null )
                                    {
                                        W -= ( _margins.Left + _margins.Right );
                                    }
                                }
                                break;
                            }

                            // Margins wider than the scene, or a negative fixed width, end up here
                            // and give a zero-width list rather than a negative one.
                            if ( W < 0.0f )
                            {
                                W = 0.0f;
                            }

                            // 65535 stands when nothing below replaces it, as for an Auto height
                            // measured in MasterFlush mode. Fixed, Relative and Max heights always
                            // overwrite it.
                            H = 65535.0f;

                            switch ( _height.Type )
                            {
                                case HeightType.Fixed :
                                {
                                    FixedHeight height = (FixedHeight) _height;

                                    // A Fixed height is taken as given; vertical margins are not
                                    // subtracted from it.
                                    H = height.Value;
                                }
                                break;
                                case HeightType.Relative :
                                {
                                    RelativeHeight height = (RelativeHeight) _height;

                                    // Relative height is a share of the height still free in the
                                    // parent after the vertical margins. With 400 free, margins
                                    // 10+10 and 50%, H is 380 * 0.5 = 190, before any constraint.
                                    H = composition.ResidualHeight;

                                    if ( _margins != null )
                                    {
                                        H -= _margins.Top + _margins.Bottom;
                                    }

                                    H *= height.Value / 100.0f;

                                    if ( height.Constraint != null )
                                    {
                                        H = height.Constraint.Apply ( H );
                                    }
                                }
                                break;
                                case HeightType.Max :
                                {
                                    // Max height takes all the height still free in the parent,
                                    // less the vertical margins.
                                    H = composition.ResidualHeight;

                                    if ( _margins != null )
                                    {
                                        H -= _margins.Top + _margins.Bottom;
                                    }
                                }
                                break;
                                case HeightType.Auto :
                                {
                                    // An Auto height normally starts from all the free height and
                                    // is shrunk after layout. In MasterFlush mode it keeps 65535
                                    // instead, so forced content is not bounded by the parent's
                                    // residual height.
                                    if ( mode != MeasureMode.MasterFlush )
                                    {
                                        H = composition.ResidualHeight;

                                        if ( _margins != null )
                                        {
                                            H -= _margins.Top + _margins.Bottom;
                                        }
                                    }
                                }
                                break;
                            }

                            // A negative H, for example margins larger than the free height,
                            // becomes 0.
                            if ( H < 0.0f )
                            {
                                H = 0.0f;
                            }

                            // Each case sets _state and breaks to loop again, until some case
                            // returns. After a return of Ok the state stays at End, so later calls
                            // return Ok at once until _state is changed.
                            while ( true )
                            {
                                switch ( _state )
                                {
                                    // Start clears _freshBreak, because the list has not yet
                                    // returned a break. Normal mode checks for room first. Flush
                                    // builds a composition only when height remains and otherwise
                                    // ends with Ok and nothing added. MasterFlush always builds
                                    // one.
                                    case MeasureState.Start :
                                    {
                                        _freshBreak = false;

                                        switch ( mode )
                                        {
                                            case MeasureMode.Normal :
                                            {
                                                _state = MeasureState.CheckOffset;
                                            }
                                            break;
                                            case MeasureMode.Flush :
                                            {
                                                if ( composition.ResidualHeight > 0.0f )
                                                {
                                                    _state = MeasureState.Create;
                                                }
                                                else
                                                {
                                                    _state = MeasureState.End;
                                                }
                                            }
                                            break;
                                            case MeasureMode.MasterFlush :
                                            {
                                                _state = MeasureState.Create;
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                    // A call resumes here after this list returned a break.
                                    // Setting _freshBreak lets Layout force in an item that still
                                    // does not fit instead of breaking again. The transitions are
                                    // the same as for Start.
                                    case MeasureState.FreshBreak :
                                    {
                                        _freshBreak = true;

                                        switch ( mode )
                                        {
                                            case MeasureMode.Normal :
                                            {
                                                _state = MeasureState.CheckOffset;
                                            }
                                            break;
                                            case MeasureMode.Flush :
                                            {
                                                if ( composition.ResidualHeight > 0.0f )
                                                {
                                                    _state = MeasureState.Create;
                                                }
                                                else
                                                {
                                                    _state = MeasureState.End;
                                                }
                                            }
                                            break;
                                            case MeasureMode.MasterFlush :
                                            {
                                                _state = MeasureState.Create;
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                    case MeasureState.CheckOffset :
                                    {
                                        // The room needed up front is the vertical margins plus,
                                        // for any non-Auto height, the full H; an Auto height
                                        // needs only its margins here. With margins 10+10 and a
                                        // Fixed height of 100, less than 120 free returns
                                        // BreakBefore and the next call resumes at FreshBreak.
                                        float s = ( _margins != null ) ? ( _margins.Top + _margins.Bottom ) : 0.0f;

                                        if ( _height.Type != HeightType.Auto )
                                        {
                                            s += H;
                                        }

                                        if ( composition.ResidualHeight < s )
                                        {
                                            _state = MeasureState.FreshBreak;

                                            return MeasureResult.BreakBefore;
                                        }

                                        _state = MeasureState.Create;
                                    }
                                    break;
                                    case MeasureState.Create :
                                    {
                                        // A new child composition is built on every pass, so each
                                        // area the list spans gets its own composition of size W
                                        // by H, parented to the current one.
                                        c = new Projection.Composition ();

                                        c.Parent = composition;

                                        // Scene.
                                        c.Left = composition.Scene.Left;
                                        // c starts at the parent's scene origin and is then offset
                                        // below. Borders, margins, paddings and background are
                                        // handed to it so that it carries the list's decoration.
                                        c.Top = composition.Scene.Top;
                                        c.Width = W;
                                        c.Height = H;

                                        // Effects.
                                        c.Borders = BordersResolved;
                                        c.Margins = _margins;
                                        c.Paddings = _paddings;
                                        c.Background = _background;

                                        // Position.
                                        if ( _panel == null )
                                        {
                                            // Default.
                                            if ( _margins != null )
                                            {
                                                // In normal flow the list goes below what the parent
                                                // already holds. ActiveHeight plus the top margin
                                                // gives the offset: 150 already used and a 10-unit
                                                // top margin put the list 160 below the scene top,
                                                // and 10 in from the scene left.
                                                c.Left += _margins.Left;

                                                c.Top += composition.ActiveHeight + _margins.Top;
                                            }
                                            else
                                            {
                                                c.Top += composition.ActiveHeight;
                                            }
                                        }
                                        else
                                        {
                                            // Graphics objects.
                                            PropertyCollection pc = _panel.AttachedProperties[this];

                                            // Offsets.
                                            c.Left += pc.GetValue ( "Left", 0.0f );
                                            // Inside a panel the parent's ActiveHeight is not
                                            // used. The list is placed by the panel's attached
                                            // Left, Top and Angle values for this list, each
                                            // defaulting to 0.
                                            c.Top += pc.GetValue ( "Top", 0.0f );

                                            // Angle.
                                            c.RotationAngle = pc.GetValue ( "Angle", 0.0f );
                                        }

                                        // Prepare to measure.
                                        c.ResetScene ();

                                        // In Normal mode only an Auto height lays items out one by
                                        // one with break checks. A list with a set height goes to
                                        // Flush, where every remaining item is measured in
                                        // MasterFlush mode and no break is reported.
                                        switch ( mode )
                                        {
                                            case MeasureMode.Normal :
                                            {
                                                if ( _height.Type == HeightType.Auto )
                                                {
                                                    _state = MeasureState.Layout;
                                                }
                                                else
                                                {
                                                    _state = MeasureState.Flush;
                                                }
                                            }
                                            break;
                                            case MeasureMode.Flush :
                                            case MeasureMode.MasterFlush :
                                            {
                                                _state = MeasureState.Flush;
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                    case MeasureState.Layout :
                                    {
                                        // Layout places items from _marker onward into c. m moves
                                        // forward over placed items, and stop means the pass ended
                                        // with items left for a later call.
                                        bool stop = false;

                                        // _marker is the index of the first item not yet fully
                                        // placed. It is written back at the end of Layout and
                                        // Flush and set to 0 by Reset.
                                        int m = _marker;
                                        int ct = _items.Count;

                                        if ( _keepSolid )
                                        {
                                            // Solid block.
                                            while ( ( false == stop ) &&
                                                    ( m < ct ) )
                                            {
                                                // Index is rewritten on every pass to the item's
                                                // position in _items before the item is measured.
                                                ListItem current = _items[m];

                                                // Set item index.
                                                current.Index = m;

                                                MeasureResult result = current.Measure ( c,
                                                                                         graphics,
                                                                                         MeasureMode.Normal );

                                                // In a solid list, any break means the pending items
                                                // do not fit together in this area.
                                                if ( ( result == MeasureResult.BreakBefore ) ||
                                                     ( result == MeasureResult.ContentBreak ) )
                                                {
                                                    // When the list is not yet re-measuring after a
                                                    // break, every item from _marker through m is reset
                                                    // and the whole remainder goes back with
                                                    // BreakBefore. c is dropped without being added, so
                                                    // nothing from this pass stays in the parent.
                                                    if ( false == _freshBreak )
                                                    {
                                                        for ( int i = _marker; i <= m; ++i )
                                                        {
                                                            current = _items[i];

                                                            current.Reset ();
                                                        }

                                                        _state = MeasureState.FreshBreak;

                                                        return MeasureResult.BreakBefore;
                                                    }
                                                    else
                                                    {
                                                        // Already on a fresh page: if even the first pending
                                                        // item refuses, it is forced in with Flush, as in a
                                                        // non-solid list. Otherwise split here.
                                                        if ( ( _marker == m ) && ( result == MeasureResult.BreakBefore ) )
                                                        {
                                                            current.Measure ( c,
                                                                              graphics,
                                                                              MeasureMode.Flush );

                                                            // The forced item counts as placed. If items remain,
                                                            // the interval is added and the pass stops, so the
                                                            // next call resumes with the following item.
                                                            ++m;

                                                            if ( m < ct )
                                                            {
                                                                c.ActiveHeight += _interval;

                                                                stop = true;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Any other break on the fresh area stops with m
                                                            // unchanged, so item m is resumed next time from its
                                                            // own saved position.
                                                            stop = true;
                                                        }
                                                    }
                                                }
                                                else if ( result == MeasureResult.Ok )
                                                {
                                                    // An item that fits advances m. The interval is
                                                    // added only when another item follows, so no gap
                                                    // trails the last item.
                                                    ++m;

                                                    if ( m < ct )
                                                    {
                                                        c.ActiveHeight += _interval;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Non-solid block.
                                            bool freshBreak = _freshBreak;
                                            // freshBreak is a local copy that is cleared once an
                                            // item fits, while _freshBreak stays set for the whole
                                            // call. reset holds the index of the first item of an
                                            // open keep-with-next run, or -1 when no run is open.
                                            int reset = -1;

                                            while ( ( false == stop ) &&
                                                    ( m < ct ) )
                                            {
                                                ListItem current = _items[m];

                                                // Set item index.
                                                current.Index = m;

                                                // Protect.
                                                if ( ( false == freshBreak ) && ( current.KeepWithNext ) && ( reset == -1 ) )
                                                {
                                                    // The start of a keep-with-next run is remembered
                                                    // and the composition marked, so the whole run can
                                                    // be undone if a later item breaks. No run is opened
                                                    // while freshBreak is set, so items placed before
                                                    // the first fitting item on a fresh area are never
                                                    // rolled back.
                                                    reset = m;

                                                    c.Mark ();
                                                }

                                                var result = current.Measure ( c,
                                                                               graphics,
                                                                               MeasureMode.Normal );

                                                if ( result != MeasureResult.Ok )
                                                {
                                                    if ( ( freshBreak ) && ( result == MeasureResult.BreakBefore ) )
                                                    {
                                                        // Stubborn break.
                                                        current.Measure ( c,
                                                                          graphics,
                                                                          MeasureMode.Flush );

                                                        // On a fresh area, an item that refuses to start is
                                                        // forced in with Flush and any open run is closed.
                                                        // If items remain, the interval is added and the
                                                        // pass stops after the forced item.
                                                        reset = -1;

                                                        ++m;

                                                        if ( m < ct )
                                                        {
                                                            c.ActiveHeight += _interval;

                                                            stop = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The first pending item cannot start here, so the
                                                        // whole list moves on and c is discarded without
                                                        // being added. A run opened for that same item is
                                                        // simply abandoned along with c.
                                                        if ( ( _marker == m ) && ( result == MeasureResult.BreakBefore ) )
                                                        {
                                                            _state = MeasureState.FreshBreak;

                                                            return MeasureResult.BreakBefore;
                                                        }

                                                        if ( ( result == MeasureResult.BreakBefore ) || ( result == MeasureResult.ContentBreak ) )
                                                        {
                                                            // Rollback content if any.
                                                            if ( ( reset >= 0 ) && ( ( current.KeepWithNext ) || ( result == MeasureResult.BreakBefore ) ) )
                                                            {
                                                                // Rollback happens when a run is open and either the
                                                                // breaking item itself keeps with the next one or it
                                                                // could not start at all. Items reset through m are
                                                                // reset and m returns to reset. For example, if
                                                                // items 1 and 2 keep with next and item 3 returns
                                                                // BreakBefore, c is rolled back to before item 1,
                                                                // items 1 to 3 are reset and _marker becomes 1. If
                                                                // item 3 instead returns ContentBreak and does not
                                                                // keep with next, there is no rollback and item 3 is
                                                                // split after items 1 and 2.
                                                                c.Rollback ();

                                                                for ( int i = reset; i <= m; ++i )
                                                                {
                                                                    current = _items[i];

                                                                    current.Reset ();
                                                                }

                                                                m = reset;

                                                                reset = -1;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Any other non-Ok result closes the run without
                                                            // rollback and stops the pass.
                                                            reset = -1;
                                                        }

                                                        // m now points at the item to resume with: either
                                                        // the one that broke, or the start of the
                                                        // rolled-back run.
                                                        stop = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // Next content.
                                                    ++m;

                                                    if ( m < ct )
                                                    {
                                                        c.ActiveHeight += _interval;
                                                    }

                                                    // Once one item has fitted on this area, a later
                                                    // refusal is no longer forced in; it ends the pass
                                                    // instead.
                                                    freshBreak = false;
                                                }

                                                // A run ends at the first item that does not keep
                                                // with next, once that item has been measured.
                                                if ( false == current.KeepWithNext )
                                                {
                                                    reset = -1;
                                                }
                                            }
                                        }

                                        // The composition is kept only if something was placed in
                                        // it. An empty c is neither added nor counted in the
                                        // parent's height.
                                        bool empty = ( c.Content.Count == 0 );

                                        if ( false == empty )
                                        {
                                            // List goes to the composition.
                                            composition.Content.Add ( c );

                                            // Shrink.
                                            if ( c.ResidualHeight > 0.0f )
                                            {
                                                // An Auto-height composition started with all the
                                                // free height, so subtracting its residual leaves
                                                // only what was used. For example, 700 offered with
                                                // 400 reported residual leaves 300.
                                                c.Height -= c.ResidualHeight;
                                            }

                                            // List counts in the parent.
                                            if ( _panel == null )
                                            {
                                                // Outside a panel, the list takes up its height plus
                                                // its vertical margins in the parent's flow. Inside
                                                // a panel, the parent's ActiveHeight is left
                                                // unchanged.
                                                composition.ActiveHeight += c.Height;

                                                if ( _margins != null )
                                                {
                                                    composition.ActiveHeight += _margins.Top + _margins.Bottom;
                                                }
                                            }
                                        }

                                        // Saving m lets the next call start from the first item
                                        // not yet placed, or from the start of a rolled-back run.
                                        _marker = m;

                                        if ( true == stop )
                                        {
                                            // Items remain, so the list returns ContentBreak. The
                                            // next call resumes at FreshBreak and builds a new
                                            // composition for the rest.
                                            _state = MeasureState.FreshBreak;

                                            return MeasureResult.ContentBreak;
                                        }

                                        // All items are placed; the loop then reaches End and
                                        // returns Ok.
                                        _state = MeasureState.End;
                                    }
                                    break;
                                    case MeasureState.Flush :
                                    {
                                        // Solid element.
                                        int m = _marker;
                                        int ct = _items.Count;

                                        // Flush measures every remaining item in MasterFlush mode
                                        // and does not look at the results, so it always finishes
                                        // the list in this call. Intervals go only between items.
                                        while ( m < ct )
                                        {
                                            ListItem current = _items[m];

                                            // Set item index.
                                            current.Index = m;

                                            current.Measure ( c,
                                                             graphics, MeasureMode.MasterFlush );

                                            ++m;

                                            if ( m < ct )
                                            {
                                                c.ActiveHeight += _interval;
                                            }
                                        }

                                        // Shrink.
                                        if ( ( _height.Type == HeightType.Auto ) && ( c.ResidualHeight > 0.0f ) )
                                        {
                                            // Only an Auto height is shrunk here. A Fixed,
                                            // Relative or Max height keeps its full size even if
                                            // the items used less.
                                            c.Height -= c.ResidualHeight;
                                        }

                                        // Unlike Layout, c is added even when no item was placed
                                        // in it.
                                        composition.Content.Add ( c );

                                        // Counts in the parent.
                                        if ( _panel == null )
                                        {
                                            composition.ActiveHeight += c.Height;

                                            if ( _margins != null )
                                            {
                                                composition.ActiveHeight += _margins.Top + _margins.Bottom;
                                            }
                                        }

                                        // _marker now equals the item count, so a resumed call
                                        // would have nothing left to place.
                                        _marker = m;

                                        _state = MeasureState.End;
                                    }
                                    break;
                                    case MeasureState.End :
                                    {
                                        return MeasureResult.Ok;
                                    }
                                }
                            }
                        }

                        #endregion // Measure


                        #region Process

                        public override void Process ( Visitor visitor )
                        {
                            // Visits the list first, then each item in order, then calls Exit for
                            // the list, so a visitor sees the items nested between Process and
                            // Exit.
                            visitor.Process ( this );

                            foreach ( var element in _items )
                            {
                                element.Process ( visitor );
                            }

                            visitor.Exit ( this );
                        }

                        #endregion // Process


                        #region Reset

                        /// <summary>
                        /// Resets the measurement state.
                        /// </summary>
                        public override void Reset ()
                        {
                            // Every item is reset as well and _marker returns to 0, so a later
                            // Measure lays out the whole list again from item 0. The base class
                            // then handles its own reset.
                            foreach ( var i in _items )
                            {
                                i.Reset ();
                            }

                            _marker = 0;

                            base.Reset ();
                        }

                        #endregion // Reset


                        #region Type

                        /// <summary>
                        /// Gets the type.
                        /// </summary>
                        public override ElementType Type
                        {
                            get
                            {
                                return ElementType.List;
                            }
                        }

                        #endregion // Type

                    }
                }
            }
        }
    }
}
