/*
 * Lays out a table of rows with optional header, footer and divider sections, splitting it into
 * pieces when it does not fit the space a parent composition offers. GetBounds reports the
 * narrowest and widest width the table can take. Measure resolves width and height, then runs a
 * state machine that builds an outer composition of header, body, divider and footer parts and
 * places rows into the body. Progress between calls lives in _state, _marker (index of the next
 * row to place) and _bodyCounter (pieces emitted so far), and Reset clears these along with every
 * row. An optional TablePattern styles the table and each row added afterwards.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Table
{
    class Table : DecoratedBlock, ITable
    {
        // fields -----------------------

        TableHeader _header;
        /// <summary>
        /// Header, footer and divider are built lazily by their getters. Layout code tests them
        /// through the Has* properties so that a check never creates an empty section.
        /// </summary>
        TableFooter _footer;
        TableDivider _divider;

        TableRowCollection _rows;

        /// <summary>
        /// Selects the Layout branch. When true, any break on the first attempt resets the placed
        /// rows and moves the whole table to a fresh area. When false, rows break one by one and
        /// KeepWithNext chains are rolled back together.
        /// </summary>
        bool _keepSolid;
        /// <summary>
        /// When true, the last placed row is stretched to fill the body; when false, the body is
        /// trimmed to the height it used.
        /// </summary>
        bool _stretch;

        TablePattern _pattern;

        /// <summary>
        /// Counts pieces actually added to a parent. Zero means the first piece, which gets the
        /// header even when Header.Repeat is off.
        /// </summary>
        int _bodyCounter;

        /// <summary>
        /// Index of the first row not yet placed. Each Layout or Flush pass starts here and stores
        /// where it stopped.
        /// </summary>
        int _marker;

        // constructors -----------------

        public Table(Report report)
            : base(report)
        {
            // Rows start empty, while the header, footer, divider and pattern stay null until they
            // are asked for.
            _rows = new TableRowCollection();
        }

        // properties --------------------

        public ITableDivider Divider
        {
            // Reading Divider creates the section on first use; HasDivider tests for it without
            // creating one.
            get
            {
                if (_divider == null) { 
                    _divider = new TableDivider(_report, this);
                }

                return _divider;
            }
        }

        public ITableFooter Footer
        {
            get {
                if (_footer == null) { 
                    _footer = new TableFooter(_report, this);
                }

                return _footer;
            }
        }

        internal bool HasDivider
        {
            get { return _divider != null; }
        }

        internal bool HasFooter
        {
            get { return _footer != null; }
        }

        internal bool HasHeader
        {
            get { return _header != null; }
        }

        public ITableHeader Header
        {
            get {
                if (_header == null) { 
                    _header = new TableHeader(_report, this);
                }

                return _header;
            }
        }

        public bool KeepSolid
        {
            get { return _keepSolid; }
            set { _keepSolid = value; }
        }

        /// <summary>
        /// Set only by InitializeParent, and null until that is called.
        /// </summary>
        object parent;

        public object Parent
        {
            get { return parent; }
        }

        public TablePattern Pattern
        {
            get { return _pattern; }
        }

        public TableRowCollection Rows
        {
            get { return _rows; }
        }

        public bool Stretch
        {
            get { return _stretch; }
            set { _stretch = value; }
        }

        public ITableRow AddRow()
        {
            TableRow row = new TableRow(_report, this);

            // The pattern's row style is applied before the row joins _rows and gets its parent.
            // As a result, this method styles only rows added after ApplyPattern was called.
            if (_pattern != null)
            {
                _pattern.Row.Apply(row);
            }

            _rows.Add(row);

            row.InitializeParent(this);

            return row;
        }

        // methods -----------------------

        public void ApplyPattern(TablePattern pattern)
        {
            // A null pattern only clears the stored reference. Nothing already applied is undone
            // here, and rows added later get no row style.
            _pattern = pattern;

            if (_pattern != null)
            {
                _pattern.Apply(this);
            }
        }

        public void InitializeParent(object parent)
        {
            // Null is rejected, so once Parent has been set it stays non-null.
            if (parent == null)
                throw new ArgumentNullException("parent");

            this.parent = parent;
        }

        /// <summary>
        /// Returns the minimum and maximum width, both widened by residualWidth. Measure's Auto
        /// width case fits this range to the scene width.
        /// </summary>
        public override Bounds GetBounds(Composition composition, IGraphics graphics)
        {
            float left = 0, right = 0;

            // Horizontal margins are added to both ends in every width mode. Auto later adds the
            // paddings and half of each border pen as well.
            float residualWidth = _margins != null ? _margins.Left + _margins.Right : 0;

            switch (_width.Type)
            {
                case WidthType.Fixed:
                    // A fixed width is both minimum and maximum. For example, Fixed 200 with
                    // margins 10+10 yields bounds (220, 220).
                    left = ((FixedWidth)_width).Value;
                    right = left;
                    break;

                case WidthType.Relative:
                    RelativeWidth relativeWidth = (RelativeWidth)_width;

                    // Only the maximum scales with the scene; left stays 0. For example, scene
                    // 500, margins 10+10 and 50% gives right 240. The constraint's Apply is then
                    // run on each end.
                    right = composition.Scene.Width - residualWidth;
                    right *= relativeWidth.Value / 100;

                    if (relativeWidth.Constraint != null)
                    {
                        left = relativeWidth.Constraint.Apply(left);
                        right = relativeWidth.Constraint.Apply(right);
                    }
                    break;

                case WidthType.Max:
                    right = composition.Scene.Width - residualWidth;
                    break;

                case WidthType.Auto:
                    Bounds bounds = null;

                    // The header sets left and right directly, and the footer, divider and every
                    // row can only raise them. The result is the largest minimum and the largest
                    // maximum among all parts.
                    if (HasHeader && _header.Cells.Count > 0)
                    {
                        bounds = _header.GetBounds(composition, graphics);
                        left = bounds.Min;
                        right = bounds.Max;
                    }

                    if (HasFooter && _footer.Cells.Count > 0)
                    {
                        bounds = _footer.GetBounds(composition, graphics);
                        if (left < bounds.Min)
                            left = bounds.Min;
                        if (right < bounds.Max)
                            right = bounds.Max;
                    }

                    if (HasDivider && _divider.Cells.Count > 0)
                    {
                        bounds = _divider.GetBounds(composition, graphics);
                        if (left < bounds.Min)
                            left = bounds.Min;
                        if (right < bounds.Max)
                            right = bounds.Max;
                    }

                    foreach (TableRow row in _rows)
                    {
                        bounds = row.GetBounds(composition, graphics);
                        if (left < bounds.Min)
                            left = bounds.Min;
                        if (right < bounds.Max)
                            right = bounds.Max;
                    }


                    // Auto also reserves the paddings and half of each resolved left and right
                    // border pen. For example, margins 10+10, paddings 4+4 and pens of 2 and 2
                    // give 30, so row bounds (100, 300) become (130, 330).
                    if (_paddings != null)
                    {
                        residualWidth += _paddings.Left + _paddings.Right;
                    }

                    if (BordersResolved.HasLeft && BordersResolved.Left.Pen != null)
                    {
                        residualWidth += BordersResolved.Left.Pen.Width / 2;
                    }

                    if (BordersResolved.HasRight && BordersResolved.Right.Pen != null)
                    {
                        residualWidth += BordersResolved.Right.Pen.Width / 2;
                    }

                    break;
            }

            return new Bounds(left + residualWidth, right + residualWidth);
        }

        /// <summary>
        /// Resolves width and height first, then loops through _state until a step returns.
        /// BreakBefore means nothing was placed and the table must start in a fresh area.
        /// ContentBreak means a piece may have been emitted and rows remain. Ok means all rows are
        /// placed.
        /// </summary>
        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {

            Projection.Composition compositionResult = null;
            Projection.Composition headerComposition = null;
            Projection.Composition bodyComposition = null;
            Projection.Composition dividerComposition = null;
            Projection.Composition footerComposition = null;

            // The value 65535 survives only for an Auto height measured in MasterFlush mode; every
            // other case overwrites it from a fixed value or the parent's ResidualHeight.
            float width = 0, height = 65535;

            switch (_width.Type)
            {
                case WidthType.Fixed:
                    width = ((FixedWidth)_width).Value;
                    break;

                case WidthType.Relative:
                    RelativeWidth relativeWidth = (RelativeWidth)_width;
                    width = composition.Scene.Width;

                    if (_margins != null)
                    {
                        width -= _margins.Left + _margins.Right;
                    }

                    // Relative width is a percentage of the scene width less the horizontal
                    // margins. For example, scene 600, no margins and 25% gives 150 before any
                    // constraint.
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

                case WidthType.Auto:
                    // The bounds from GetBounds already include the margins, so they are taken
                    // back off the width that Fit returns.
                    width = GetBounds(composition, graphics).Fit(composition.Scene.Width);

                    if (_margins != null)
                    {
                        width -= _margins.Left + _margins.Right;
                    }
                    break;
            }

            // Clamps a negative width, which arises when the margins are wider than the available
            // scene width.
            if (width < 0)
            {
                width = 0;
            }


            switch (_height.Type)
            {
                case HeightType.Fixed:
                    height = ((FixedHeight)_height).Value;
                    break;

                case HeightType.Relative:
                    RelativeHeight relativeHeight = (RelativeHeight)_height;
                    height = composition.ResidualHeight;

                    if (_margins != null)
                    {
                        height -= _margins.Top + _margins.Bottom;
                    }

                    // Relative height is a share of the parent's ResidualHeight less the vertical
                    // margins. For example, 400 with margins 5+5 at 50% gives 195.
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

            if (height < 0)
            {
                height = 0;
            }

            float residualHeight;

            while (true)
            {

                switch (_state)
                {
                    // FreshBreak and Start route identically by mode. They differ only in
                    // _freshBreak, which tells Layout whether this piece opens a fresh area after
                    // a break.
                    case MeasureState.FreshBreak:
                        _freshBreak = true;

                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;

                            case MeasureMode.Flush:
                                // In Flush mode, a parent with no ResidualHeight left gets nothing
                                // and the table ends. MasterFlush always goes on to create.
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

                    // free space for table break

                    case MeasureState.CheckOffset:
                        // Required space is the vertical margins plus the resolved height for
                        // non-Auto tables. For example, margins 5+5 and Fixed 100 need 110, so a
                        // ResidualHeight of 80 returns BreakBefore with nothing placed.
                        residualHeight = _margins != null ? _margins.Top + _margins.Bottom : 0;

                        if (_height.Type != HeightType.Auto)
                        {
                            residualHeight += height;
                        }
                            
                        if (composition.ResidualHeight < residualHeight)
                        {                           
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }
                        else
                        {
                            _state = MeasureState.Create;
                        }
                        break;

                    // create layouts

                    case MeasureState.Create:
                        // The outer composition carries the resolved width and height plus the
                        // borders, margins, paddings and background; its Left and Top are then
                        // offset below.
                        compositionResult = new Projection.Composition();
                        compositionResult.Parent = composition;
                        compositionResult.Left = composition.Scene.Left;
                        compositionResult.Top = composition.Scene.Top;
                        compositionResult.Width = width;
                        compositionResult.Height = height;
                        compositionResult.Borders = BordersResolved;
                        compositionResult.Margins = _margins;
                        compositionResult.Paddings = _paddings;
                        compositionResult.Background = _background;

                        // Without a panel, the table flows below the parent's ActiveHeight,
                        // shifted by its own margins. Inside a panel, it takes Left, Top and Angle
                        // from the panel's attached properties, each defaulting to 0.
                        if (_panel == null)
                        {
                            if (_margins != null)
                            {
                                compositionResult.Left += _margins.Left;
                                compositionResult.Top += composition.ActiveHeight + _margins.Top;
                            }
                            else
                            {
                                compositionResult.Top += composition.ActiveHeight;
                            }
                        }
                        else
                        {
                            PropertyCollection properties = _panel.AttachedProperties[this];

                            compositionResult.Left += properties.GetValue("Left", 0f);
                            compositionResult.Top += properties.GetValue("Top", 0f);
                            compositionResult.RotationAngle = properties.GetValue("Angle", 0f);
                        }

                        compositionResult.ResetScene();

                        // The body starts with the whole outer scene. The header, footer and
                        // divider heights are taken off it below, and its scene is reset at the
                        // end of this step.
                        bodyComposition = new Projection.Composition();
                        bodyComposition.Parent = compositionResult;
                        bodyComposition.Left = compositionResult.Scene.Left;
                        bodyComposition.Top = compositionResult.Scene.Top;
                        bodyComposition.Width = compositionResult.Scene.Width;
                        bodyComposition.Height = compositionResult.Scene.Height;

                        // Only Normal mode with an Auto height lays rows out with break handling;
                        // every other combination flushes all remaining rows into one piece. The
                        // choice is made before the sections because the footer and divider
                        // reservations depend on it.
                        if ((mode == MeasureMode.Normal) && (_height.Type == HeightType.Auto))
                        {
                            _state = MeasureState.Layout;
                        }
                        else
                        {
                            _state = MeasureState.Flush;
                        }

                        if (HasHeader && _header.Cells.Count > 0)
                        {
                            // The header appears on every piece only when Repeat is set; otherwise
                            // only the first piece, with _bodyCounter at 0, gets it. It is
                            // measured in a Fake composition in MasterFlush mode, and its active
                            // height plus its own margins is taken off the body.
                            if (_header.Repeat || (_bodyCounter == 0))
                            {
                                headerComposition = new Projection.Composition();
                                headerComposition.Parent = compositionResult;
                                headerComposition.Fake = true;
                                headerComposition.Left = compositionResult.Scene.Left;
                                headerComposition.Top = compositionResult.Scene.Top;
                                headerComposition.Width = compositionResult.Scene.Width;
                                headerComposition.Height = compositionResult.Scene.Height;
                                headerComposition.ResetScene();

                                _header.Reset();
                                _header.Measure(headerComposition, graphics, MeasureMode.MasterFlush);

                                headerComposition.Height = _header.ActiveHeight + _header.MarginsResolved.Top + _header.MarginsResolved.Bottom;

                                bodyComposition.Height -= headerComposition.Height;
                            }
                        }

                        if (HasFooter && _footer.Cells.Count > 0)
                        {
                            // A repeating footer, or any footer on the flush path, is reserved
                            // now. A non-repeating footer on the Layout path is reserved only when
                            // the last row is reached.
                            if (_footer.Repeat || (_state == MeasureState.Flush))
                            {
                                footerComposition = new Projection.Composition();
                                footerComposition.Parent = compositionResult;
                                footerComposition.Fake = true;
                                footerComposition.Left = compositionResult.Scene.Left;
                                footerComposition.Top = compositionResult.Scene.Top;
                                footerComposition.Width = compositionResult.Scene.Width;
                                footerComposition.Height = compositionResult.Scene.Height;
                                footerComposition.ResetScene();

                                _footer.Reset();
                                _footer.Measure(footerComposition, graphics, MeasureMode.MasterFlush);

                                footerComposition.Height = _footer.ActiveHeight + _footer.MarginsResolved.Top + _footer.MarginsResolved.Bottom;

                                bodyComposition.Height -= footerComposition.Height;
                            }
                        }

                        // The divider is reserved only on the Layout path, because only there can
                        // a piece end with rows still to come.
                        if (HasDivider && _divider.Cells.Count > 0 && _state == MeasureState.Layout)
                        {
                            dividerComposition = new Projection.Composition();
                            dividerComposition.Parent = compositionResult;
                            dividerComposition.Fake = true;
                            dividerComposition.Left = compositionResult.Scene.Left;
                            dividerComposition.Top = compositionResult.Scene.Top;
                            dividerComposition.Width = compositionResult.Scene.Width;
                            dividerComposition.Height = compositionResult.Scene.Height;
                            dividerComposition.ResetScene();

                            _divider.Reset();
                            _divider.Measure(dividerComposition, graphics, MeasureMode.MasterFlush);

                            dividerComposition.Height = _divider.ActiveHeight + _divider.MarginsResolved.Top + _divider.MarginsResolved.Bottom;

                            bodyComposition.Height -= dividerComposition.Height;
                        }

                        bodyComposition.ResetScene();
                        break;

                    // layout table content

                    case MeasureState.Layout:
                        // overlap marks that this piece ends with rows left over. lastRow is the
                        // last row measured without BreakBefore, and the stretch step uses it.
                        bool overlap = false;
                        TableRow lastRow = null;

                        int current = _marker;
                        int count = _rows.Count;

                        if (_keepSolid == true)
                        {
                            while (overlap == false && current < count)
                            {
                                TableRow row = _rows[current];          

                                // On reaching the last row, a non-repeating footer is measured
                                // here. Its height comes off both the body and the body's scene,
                                // clamped at zero, so that row is laid out against the reduced
                                // space.
                                if (current == count - 1)
                                {
                                    if (HasFooter && _footer.Cells.Count > 0 && _footer.Repeat == false)
                                    {                                          
                                        footerComposition = new Projection.Composition();
                                        footerComposition.Parent = compositionResult;
                                        footerComposition.Fake = true;
                                        footerComposition.Left = compositionResult.Scene.Left;
                                        footerComposition.Top = compositionResult.Scene.Top;
                                        footerComposition.Width = compositionResult.Scene.Width;
                                        footerComposition.Height = compositionResult.Scene.Height;
                                        footerComposition.ResetScene();

                                        _footer.Reset();
                                        _footer.Measure(footerComposition, graphics, MeasureMode.MasterFlush);

                                        footerComposition.Height = _footer.ActiveHeight + _footer.MarginsResolved.Top + _footer.MarginsResolved.Bottom;

                                        bodyComposition.Height -= footerComposition.Height;
                                        bodyComposition.Scene.Height -= footerComposition.Height;

                                        if (bodyComposition.Height < 0)
                                        {
                                            bodyComposition.Height = 0;
                                        }

                                        if (bodyComposition.Scene.Height < 0)
                                        {
                                            bodyComposition.Scene.Height = 0;
                                        }
                                    }
                                }

                                // Rows are measured in Normal mode into the shared body. Ok moves
                                // on to the next index, and any break is handled just below.
                                MeasureResult result = row.Measure(bodyComposition, graphics, MeasureMode.Normal);

                                if (result != MeasureResult.BreakBefore)
                                    lastRow = row;

                                if (result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak)
                                {
                                    // On the first attempt, with _freshBreak false, any break
                                    // abandons the attempt. Rows from _marker to current are
                                    // reset, and BreakBefore sends the table to a fresh area with
                                    // _marker unchanged.
                                    if (_freshBreak == false)
                                    {
                                        for (int i = _marker; i <= current; i++)
                                        {
                                            row = _rows[i];
                                            row.Reset();
                                        }

                                        _state = MeasureState.FreshBreak;
                                        return MeasureResult.BreakBefore;

                                    }
                                    else
                                    {
                                        // After a fresh break, a first row that still reports
                                        // BreakBefore is passed back as BreakBefore; otherwise the
                                        // piece ends here. current is not advanced, so the next
                                        // piece resumes at the row that broke.
                                        if (_marker == current && result == MeasureResult.BreakBefore)
                                        {
                                            _state = MeasureState.FreshBreak;
                                            return MeasureResult.BreakBefore;
                                        }

                                        overlap = true;
                                    }

                                }
                                else if (result == MeasureResult.Ok)
                                {
                                    current++;
                                }
                            }

                        }
                        else
                        {
                            // freshTry stays true only until one row fits in a fresh area.
                            // lastPossibleRow holds the index where the current KeepWithNext chain
                            // starts, or -1 when no chain is open.
                            bool freshTry = _freshBreak;
                            int lastPossibleRow = -1;

                            while (overlap == false && current < count)
                            {
                                TableRow row = _rows[current];

                                if (current == count - 1)
                                {
                                    if (HasFooter && _footer.Cells.Count > 0 && _footer.Repeat == false)
                                    {                                            
                                        footerComposition = new Projection.Composition();
                                        footerComposition.Parent = compositionResult;
                                        footerComposition.Fake = true;
                                        footerComposition.Left = compositionResult.Scene.Left;
                                        footerComposition.Top = compositionResult.Scene.Top;
                                        footerComposition.Width = compositionResult.Scene.Width;
                                        footerComposition.Height = compositionResult.Scene.Height;
                                        footerComposition.ResetScene();

                                        _footer.Reset();
                                        _footer.Measure(footerComposition, graphics, MeasureMode.MasterFlush);

                                        footerComposition.Height = _footer.ActiveHeight + _footer.MarginsResolved.Top + _footer.MarginsResolved.Bottom;

                                        bodyComposition.Height -= footerComposition.Height;
                                        bodyComposition.Scene.Height -= footerComposition.Height;

                                        if (bodyComposition.Height < 0)
                                        {
                                            bodyComposition.Height = 0;
                                        }

                                        if (bodyComposition.Scene.Height < 0)
                                        {
                                            bodyComposition.Scene.Height = 0;
                                        }
                                    }
                                }

                                if (freshTry == false)
                                {
                                    // The body is marked before the first row of a KeepWithNext
                                    // chain, so that the whole chain can be rolled back if a
                                    // following row breaks.
                                    if (row.KeepWithNext && lastPossibleRow == -1)
                                    {
                                        lastPossibleRow = current;
                                        bodyComposition.Mark();
                                    }
                                }


                                MeasureResult result = row.Measure(bodyComposition, graphics, MeasureMode.Normal);

                                if (result != MeasureResult.BreakBefore)
                                    lastRow = row;

                                if (result != MeasureResult.Ok)
                                {
                                    // On the first row of a fresh area there is nowhere better to
                                    // move. A BreakBefore row is measured again in Flush mode and
                                    // the piece ends if rows remain, while a ContentBreak row
                                    // simply ends the piece.
                                    if (freshTry == true)
                                    {
                                        if (result == MeasureResult.BreakBefore)
                                        {
                                            row.Measure(bodyComposition, graphics, MeasureMode.Flush);
                                            lastPossibleRow = -1;

                                            current++;

                                            if (current < count)
                                                overlap = true;
                                        }
                                        else
                                        {
                                            overlap = true;
                                        }
                                    }
                                    else
                                    {

                                        // No row has fit in this call and the first one cannot
                                        // start, so the whole table is sent on to a fresh area.
                                        if (_marker == current && result == MeasureResult.BreakBefore)
                                        {
                                            _state = MeasureState.FreshBreak;
                                            return MeasureResult.BreakBefore;
                                        }

                                        if (result == MeasureResult.BreakBefore || result == MeasureResult.ContentBreak)
                                        {
                                            // Rolls back the open chain. For example, if row 3 has
                                            // KeepWithNext and row 4 returns BreakBefore, the body
                                            // returns to its mark before row 3 and rows 3 and 4
                                            // are reset. The next piece then starts at row 3, with
                                            // row 2 as lastRow. A ContentBreak triggers this only
                                            // when the breaking row itself has KeepWithNext.
                                            if (lastPossibleRow >= 0 && (row.KeepWithNext || result == MeasureResult.BreakBefore))
                                            {
                                                bodyComposition.Rollback();

                                                for (int i = lastPossibleRow; i <= current; i++)
                                                {
                                                    row = _rows[i];
                                                    row.Reset();
                                                }

                                                current = lastPossibleRow;
                                                lastPossibleRow = -1;

                                                if (current > 0)
                                                {
                                                    lastRow = _rows[current -1];
                                                }
                                                else
                                                {
                                                    lastRow = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Results other than BreakBefore and ContentBreak end
                                            // the piece without any rollback.
                                            lastPossibleRow = -1;
                                        }

                                        overlap = true;
                                    }
                                }
                                else
                                {
                                    current++;
                                    freshTry = false;
                                }

                                // A row without KeepWithNext closes the chain, so the next chained
                                // row sets a fresh mark.
                                if (row.KeepWithNext == false)
                                {
                                    lastPossibleRow = -1;
                                }
                            }
                        }

                        // A body with no content adds nothing to the parent, but _marker and the
                        // returned result are still updated below.
                        bool emptyContent = bodyComposition.Content.Count == 0;

                        if (!emptyContent)
                        {
                            composition.Content.Add(compositionResult);

                            // Counted only when a piece is really added, so the first-piece header
                            // rule keys on emitted pieces.
                            _bodyCounter++;

                            // Parts are stacked top-down by advancing
                            // compositionResult.ActiveHeight in this order: header, body, inner
                            // divider, footer, then a divider that is not inner.
                            if (headerComposition != null)
                            {
                                compositionResult.Content.Add(headerComposition);

                                headerComposition.Parent = compositionResult;
                                headerComposition.Top = compositionResult.Scene.Top + compositionResult.ActiveHeight;

                                compositionResult.ActiveHeight += headerComposition.Height;
                            }

                            compositionResult.Content.Add(bodyComposition);

                            bodyComposition.Parent = compositionResult;

                            // Without stretch, the body is trimmed by its unused ResidualHeight.
                            // With stretch, the last row takes up the space. A divider reserved
                            // but not needed, because the table finished, first gives its height
                            // back to the body.
                            if (_stretch == false)
                            {
                                if (bodyComposition.ResidualHeight > 0)
                                {
                                    bodyComposition.Height -= bodyComposition.ResidualHeight;
                                }
                            }
                            else
                            {
                                if (lastRow != null)
                                {
                                    if (dividerComposition != null && overlap == false)
                                    {
                                        bodyComposition.Height += dividerComposition.Height;
                                        bodyComposition.Scene.Height += dividerComposition.Height;
                                    }

                                    lastRow.Stretch(bodyComposition);
                                }
                            }

                            // The body is placed under the header by the outer ActiveHeight, and
                            // its scene is reset only once its final height is known.
                            bodyComposition.Top = compositionResult.Scene.Top + compositionResult.ActiveHeight;
                            compositionResult.ActiveHeight += bodyComposition.Height;
                            bodyComposition.ResetScene();

                            // An inner divider goes between the body and the footer, and only when
                            // rows continue in the next piece.
                            if (HasDivider && _divider.Inner && dividerComposition != null & overlap == true)
                            {
                                compositionResult.Content.Add(dividerComposition);

                                dividerComposition.Parent = compositionResult;
                                dividerComposition.Top = compositionResult.Scene.Top + compositionResult.ActiveHeight;

                                compositionResult.ActiveHeight += dividerComposition.Height;
                            }

                            if (footerComposition != null)
                            {
                                // A non-repeating footer appears only on the piece where the table
                                // finishes, while a repeating one appears on every piece.
                                if (HasFooter && _footer.Repeat || overlap == false)
                                {
                                    compositionResult.Content.Add(footerComposition);

                                    footerComposition.Parent = compositionResult;
                                    footerComposition.Top = compositionResult.Scene.Top + compositionResult.ActiveHeight;

                                    compositionResult.ActiveHeight += footerComposition.Height;
                                }
                            }

                            // A divider that is not inner is drawn after the footer, again only
                            // when the piece continues.
                            if (HasDivider == false || _divider.Inner == false)
                            {
                                if (dividerComposition != null && overlap == true)
                                {
                                    compositionResult.Content.Add(dividerComposition);

                                    dividerComposition.Parent = compositionResult;
                                    dividerComposition.Top = compositionResult.Scene.Top + compositionResult.ActiveHeight;

                                    compositionResult.ActiveHeight += dividerComposition.Height;
                                }
                            }

                            // Trims unused height off the outer composition, so the parent
                            // advances only by what was actually stacked.
                            if (compositionResult.ResidualHeight > 0)
                            {
                                compositionResult.Height -= compositionResult.ResidualHeight;
                            }


                            // Only flowing tables advance the parent's ActiveHeight, by the table
                            // height plus the vertical margins. A table placed by a panel leaves
                            // the parent's flow unchanged.
                            if (_panel == null)
                            {
                                composition.ActiveHeight += compositionResult.Height;

                                if (_margins != null)
                                {
                                    composition.ActiveHeight += _margins.Top + _margins.Bottom;
                                }
                            }
                        }

                        // Saves the resume index. With overlap, the state becomes FreshBreak so
                        // the next call continues from _marker in a fresh area.
                        _marker = current;

                        if (overlap == true)
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.ContentBreak;
                        }

                        _state = MeasureState.End;
                        break;

                    // flush table content without layouts

                    case MeasureState.Flush:                      
                        // Every remaining row is measured in MasterFlush mode with no break
                        // checks, so this single piece takes all the rows regardless of space.
                        int j = _marker;
                        int end = _rows.Count;

                        while (j < end)
                        {
                            TableRow row = _rows[j];
                            row.Measure(bodyComposition, graphics, MeasureMode.MasterFlush);
                            j++;
                        }

                        composition.Content.Add(compositionResult);

                        _bodyCounter++;

                        if (headerComposition != null)
                        {
                            compositionResult.Content.Add(headerComposition);

                            headerComposition.Parent = compositionResult;
                            headerComposition.Top = compositionResult.Scene.Top + compositionResult.ActiveHeight;

                            compositionResult.ActiveHeight += headerComposition.Height;
                        }

                        // An Auto body shrinks to its content. A sized table's body fills whatever
                        // the outer composition has left after the header, less the footer.
                        if (_height.Type == HeightType.Auto)
                        {
                            if (bodyComposition.ResidualHeight > 0)
                            {
                                bodyComposition.Height -= bodyComposition.ResidualHeight;
                            }
                        }
                        else
                        {
                            if (footerComposition != null)
                            {
                                bodyComposition.Height = compositionResult.ResidualHeight - footerComposition.Height;
                            }
                            else
                            {
                                bodyComposition.Height = compositionResult.ResidualHeight;
                            }
                        }

                        // A body with no positive height is left out rather than added empty.
                        if (bodyComposition.Height > 0)
                        {
                            compositionResult.Content.Add(bodyComposition);

                            bodyComposition.Parent = compositionResult;
                            bodyComposition.Top = compositionResult.Scene.Top + compositionResult.ActiveHeight;

                            compositionResult.ActiveHeight += bodyComposition.Height;
                            bodyComposition.ResetScene();
                        }

                        // On this path the footer was reserved in Create whenever it has cells, so
                        // it is always placed here.
                        if (footerComposition != null)
                        {
                            compositionResult.Content.Add(footerComposition);

                            footerComposition.Parent = compositionResult;
                            footerComposition.Top = compositionResult.Scene.Top + compositionResult.ActiveHeight;

                            compositionResult.ActiveHeight += footerComposition.Height;
                        }

                        // Only Auto tables trim the outer composition; fixed, relative and max
                        // heights keep their resolved value.
                        if (_height.Type == HeightType.Auto)
                        {
                            if (compositionResult.ResidualHeight > 0)
                            {
                                compositionResult.Height -= compositionResult.ResidualHeight;
                            }
                        }

                        if (_panel == null)
                        {
                            composition.ActiveHeight += compositionResult.Height;

                            if (_margins != null)
                            {
                                composition.ActiveHeight += _margins.Top + _margins.Bottom;
                            }
                        }

                        // j has reached the row count here, so _marker records that every row is
                        // placed.
                        _marker = j;

                        _state = MeasureState.End;
                        break;

                    case MeasureState.End: return MeasureResult.Ok;
                }

            }
        }

        public override void Process(Visitor visitor)
        {
            // Visits the table, then the header, footer and divider, then each row in order, and
            // finally Exit. Sections that were never created are skipped.
            visitor.Process(this);

            if (HasHeader)
            {
                _header.Process(visitor);
            }

            if (HasFooter)
            {
                _footer.Process(visitor);
            }

            if (HasDivider)
            {
                _divider.Process(visitor);
            }

            foreach (TableRow row in _rows)
            {
                row.Process(visitor);
            }

            visitor.Exit(this);
        }

        /// <summary>
        /// Resets every row, the piece counter and the resume index before the base reset, so the
        /// next Measure starts from row 0 and treats its first piece as the header-bearing one
        /// again.
        /// </summary>
        public override void Reset()
        {
            foreach (TableRow row in _rows)
            {
                row.Reset();
            }

            _bodyCounter = 0;
            _marker = 0;
            base.Reset();
        }

        public override ElementType Type
        {
            get { return ElementType.Table; }
        }
    }
}
