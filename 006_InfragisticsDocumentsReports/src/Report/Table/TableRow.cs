/*
 * Models one table row: it owns an ordered list of cells and places them side by side inside a
 * composition while the report is measured. Measure first turns the Height setting into a row
 * height, then runs a resumable state machine kept in _state and _freshBreak. That machine checks
 * for room, splits the available width between fixed and shared cells, and then either lays the
 * cells out so they may break or flushes them into the space given. Every cell adds one area to
 * composition.Content, and those areas are then given a common height and aligned. Reset clears
 * row and cell results so the row can be measured again after a break, and Stretch can later
 * extend the row's areas to the bottom of the scene.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Composition = Infragistics.Documents.Reports.Report.Projection.Composition;

namespace Infragistics.Documents.Reports.Report.Table
{
    internal class TableRow : Element, ITableRow
    {
        /// <summary>
        /// Owning table. AddCell reads its Pattern to style each new cell.
        /// </summary>
        protected Table _table;
        
        /// <summary>
        /// Starts as AutoHeight and can never be set to null, so Measure can always switch on its
        /// Type.
        /// </summary>
        protected Height _height;
        /// <summary>
        /// Stays null until the Margins getter first runs. While it is null, MarginsResolved falls
        /// back to the shared default.
        /// </summary>
        protected VerticalMargins _margins;
        protected TableCellCollection _cells;
        protected bool _keepSolid;
        protected bool _keepWithNext;
        
        /// <summary>
        /// Sum of the largest bound widths of the fixed-width cells, recomputed in the Create
        /// state.
        /// </summary>
        protected float _fw;
        /// <summary>
        /// Scene width left for the non-fixed cells once the fixed ones are taken out, floored at
        /// zero.
        /// </summary>
        protected float _dw;
        /// <summary>
        /// Sum of the largest bound widths of the Relative, Auto and Max cells. It is the divisor
        /// for sharing out _dw.
        /// </summary>
        protected float _sw;
        /// <summary>
        /// Height given to every cell area at the last measurement. It is zero after Reset, and
        /// also when all cells came out empty.
        /// </summary>
        protected float _activeHeight;

        /// <summary>
        /// One instance shared by all rows, returned by MarginsResolved for rows whose margins were
        /// never touched.
        /// </summary>
        private static VerticalMargins DefaultMargins = new VerticalMargins();

        public TableRow(Report report, Table table) : base(report)
        {
            this._table = table;
        
            this._height = AutoHeight.Instance;
            this._cells = new TableCellCollection();
        }

        public float ActiveHeight 
        { 
            get { return this._activeHeight; }
        }

        public TableCellCollection Cells
        {
            get { return this._cells; }
        }

        public Height Height
        {
            get { return this._height; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                this._height = value;
            }
        }

        public bool KeepSolid
        {
            get { return this._keepSolid; }
            set { this._keepSolid = value; }
        }

        public bool KeepWithNext
        {
            get { return this._keepWithNext; }
            set { this._keepWithNext = value; }
        }

        /// <summary>
        /// Set only by InitializeParent and null until then. It is kept apart from _table, which
        /// the constructor sets.
        /// </summary>
        private ITable parent; 
        public ITable Parent
        {
            get { return parent; }
        }

        public VerticalMargins Margins
        {
            get
            {
                // Reading Margins allocates, so from then on MarginsResolved returns this row's
                // own instance rather than the shared default.
                if (this._margins == null)
                {
                    this._margins = new VerticalMargins();
                }
                return this._margins;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                this._margins = value;
            }
        }

        /// <summary>
        /// Read-only path used throughout Measure, so measuring never allocates margins.
        /// </summary>
        internal VerticalMargins MarginsResolved => this._margins == null ? DefaultMargins : this._margins;

        public Table Table
        {
            get { return this._table; }
        }

        /// <summary>
        /// The table pattern is applied before the cell joins the collection, and its parent is set
        /// last.
        /// </summary>
        public ITableCell AddCell()
        {
            TableCell result = new TableCell(this._report, this);
            this.ApplyPattern(result);
            this._cells.Add(result);
            result.InitializeParent(this);
            return result;
        }

        public void InitializeParent(ITable parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            this.parent = parent;
        }

        /// <summary>
        /// Assumes the row's areas are the last _cells.Count entries of composition.Content, in
        /// cell order, and stretches each one down to the scene bottom. Example: scene Top 100 and
        /// Height 500 give bottom 600, so an area at Top 420 gets Height 180.
        /// </summary>
        public void Stretch(Composition composition)
        {
            float bottom = composition.Scene.Top + composition.Scene.Height;
            int j = composition.Content.Count - this._cells.Count;
            foreach (TableCell current in this._cells)
            {
                Area area = composition.Content[j];
                area.Height = bottom - area.Top;
                // A cell area whose height changed must reset its scene and be realigned, or its
                // content would keep the old vertical placement.
                if (area is Composition)
                {
                    area.ResetScene();
                    Composition projection = (Composition)area;
                    Composition.AlignHorizontal(projection, current.AlignmentResolved, Layout.Vertical);
                    Composition.AlignVertical(projection, current.AlignmentResolved, Layout.Vertical);
                }
                j++;
            }
        }

        /// <summary>
        /// Overridable hook. By default it copies the table pattern's row-cell style onto the cell,
        /// and does nothing when the table has no pattern.
        /// </summary>
        protected virtual void ApplyPattern(ITableCell cell)
        {
            if (this._table.Pattern != null)
            {
                this._table.Pattern.Row.Cell.Apply(cell);
            }
        }

        /// <summary>
        /// Cells sit side by side, so the row's minimum and maximum widths are the sums of the
        /// cells' bounds. A row with no cells yields (0, 0).
        /// </summary>
        public override Bounds GetBounds(Composition composition, IGraphics graphics)
        {
            float min = 0f;
            float max = 0f;
            foreach (TableCell current in this._cells)
            {
                Bounds bounds = current.GetBounds(composition, graphics);
                min += bounds.Min;
                max += bounds.Max;
            }
            return new Bounds(min, max);
        }

        public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
        {
            // Auto height leaves rowHeight at 0. It is then used only in Flush, and only when the
            // height type is not Auto.
            float rowHeight = 0f;
            switch (this._height.Type)
            {
                case HeightType.Fixed:
                    rowHeight = ((FixedHeight)this._height).Value;
                    break;
                case HeightType.Relative:
                {
                    RelativeHeight relativeHeight = (RelativeHeight)this._height;
                    // Example: ResidualHeight 400 with margins 10 and 10 and Value 50 gives (400 -
                    // 20) * 0.5 = 190, before any constraint is applied.
                    rowHeight = composition.ResidualHeight - this.MarginsResolved.Top - this.MarginsResolved.Bottom;
                    rowHeight *= relativeHeight.Value / 100f;
                    if (relativeHeight.Constraint != null)
                    {
                        rowHeight = relativeHeight.Constraint.Apply(rowHeight);
                    }
                    break;
                }
                case HeightType.Max:
                    rowHeight = composition.ResidualHeight - this.MarginsResolved.Top - this.MarginsResolved.Bottom;
                    break;
            }
            // Margins larger than the remaining height would make Relative or Max negative.
            if (rowHeight < 0f)
            {
                rowHeight = 0f;
            }
            // Inside this loop both continue and break go back to the state switch, since break
            // only leaves the switch. Only return exits.
            while (true)
            {
                switch (this._state)
                {
                    // A row already measured to the end reports Ok again without adding any
                    // content.
                    case MeasureState.End:
                        return MeasureResult.Ok;
                    case MeasureState.Start:
                        this._freshBreak = false;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                this._state = MeasureState.CheckOffset;
                                continue;
                            case MeasureMode.Flush:
                            case MeasureMode.MasterFlush:
                                this._state = MeasureState.Create;
                                continue;
                            default:
                                continue;
                        }
                    // Reached when Measure is called again after it returned BreakBefore or
                    // ContentBreak. The flag tells Layout that the row already got fresh space, so
                    // it must not push the row away a second time.
                    case MeasureState.FreshBreak:
                        this._freshBreak = true;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                this._state = MeasureState.CheckOffset;
                                break;
                            case MeasureMode.Flush:
                            case MeasureMode.MasterFlush:
                                this._state = MeasureState.Create;
                                break;
                        }
                        break;
                    case MeasureState.CheckOffset:
                    {
                        // Example: margins 5 and 5 plus a fixed height of 30 need 40. If
                        // ResidualHeight is only 35, the row asks to move to fresh space before
                        // adding anything.
                        float requiredHeight = this.MarginsResolved.Top + this.MarginsResolved.Bottom;
                        if (this._height.Type != HeightType.Auto)
                        {
                            requiredHeight += rowHeight;
                        }
                        if (composition.ResidualHeight < requiredHeight)
                        {
                            this._state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }
                        this._state = MeasureState.Create;
                        break;
                    }
                    case MeasureState.Create:
                    {
                        // The scene is saved so that later steps can restore it. It is moved below
                        // the content already placed plus this row's top margin, and shrunk by
                        // both margins.
                        composition.SaveScene();
                        composition.Scene.Top += composition.ActiveHeight + this.MarginsResolved.Top;
                        composition.Scene.Height = composition.ResidualHeight - this.MarginsResolved.Top - this.MarginsResolved.Bottom;
                        this._fw = 0f;
                        this._sw = 0f;
                        foreach (TableCell current in this._cells)
                        {
                            // Fixed cells keep their widths. All other kinds share what is left in
                            // proportion to their maximum bounds.
                            switch (current.Width.Type)
                            {
                                case WidthType.Fixed:
                                    this._fw += current.GetBounds(composition, graphics).Max;
                                    break;
                                case WidthType.Relative:
                                case WidthType.Auto:
                                case WidthType.Max:
                                    this._sw += current.GetBounds(composition, graphics).Max;
                                    break;
                            }
                        }
                        // Example: scene width 500 with fixed cells of max 100 and 150 gives _fw
                        // 250 and _dw 250. Shared cells of max 50 and 150 give _sw 200, so they
                        // get 62.5 and 187.5 before their left and right margins are taken off.
                        this._dw = composition.Scene.Width - this._fw;
                        if (this._dw < 0f)
                        {
                            this._dw = 0f;
                        }
                        // Only an auto-height row measured in Normal mode goes through Layout, where
                        // a cell may break; every other case flushes each cell into the space
                        // given.
                        if (mode == MeasureMode.Normal && this._height.Type == HeightType.Auto)
                        {
                            this._state = MeasureState.Layout;
                            continue;
                        }
                        this._state = MeasureState.Flush;
                        continue;
                    }
                    case MeasureState.Layout:
                    {
                        // Marks where this row's areas begin, so they can be removed if the row
                        // breaks.
                        int count = composition.Content.Count;
                        bool breakBefore = false;
                        bool contentBreak = false;
                        float maxHeight = 0f;
                        bool allEmpty = true;
                        for (int i = 0; !breakBefore && i < this._cells.Count; i++)
                        {
                            TableCell tableCell = this._cells[i];
                            // A cell that already finished, for example on an earlier page, gets
                            // an empty area that still draws its borders, paddings and background,
                            // so the column stays visible.
                            if (tableCell.Measured)
                            {
                                Area area = new Area();
                                area.Left = composition.Scene.Left + tableCell.MarginsResolved.Left;
                                area.Top = composition.Scene.Top;
                                area.Width = tableCell.ActiveWidth;
                                area.Borders = tableCell.BordersResolved;
                                if (tableCell.MarginsResolved.Left > 0f || tableCell.MarginsResolved.Right > 0f)
                                {
                                    area.Margins = new Margins(tableCell.MarginsResolved.Left, tableCell.MarginsResolved.Right, 0f, 0f);
                                }
                                area.Paddings = tableCell.Paddings;
                                area.Background = tableCell.Background;
                                composition.Content.Add(area);
                                area.Parent = composition;
                            }
                            else
                            {
                                switch (tableCell.Width.Type)
                                {
                                    case WidthType.Fixed:
                                        tableCell.ActiveWidth = ((FixedWidth)tableCell.Width).Value;
                                        break;
                                    case WidthType.Relative:
                                    case WidthType.Auto:
                                    case WidthType.Max:
                                        // When no shared width exists, ActiveWidth keeps whatever
                                        // value it had before.
                                        if (this._sw > 0f)
                                        {
                                            tableCell.ActiveWidth = tableCell.GetBounds(composition, graphics).Max * this._dw / this._sw - tableCell.MarginsResolved.Left - tableCell.MarginsResolved.Right;
                                        }
                                        break;
                                }
                                MeasureResult measureResult = tableCell.Measure(composition, graphics, MeasureMode.Normal);
                                switch (measureResult)
                                {
                                    case MeasureResult.BreakBefore:
                                        breakBefore = true;
                                        break;
                                    case MeasureResult.ContentBreak:
                                        contentBreak = true;
                                        break;
                                }
                                if (!breakBefore)
                                {
                                    // The cell's measurement is expected to have appended its area
                                    // as the last entry, and that area is read back for its
                                    // height.
                                    Area area = composition.Content[composition.Content.Count - 1];
                                    if (!area.Empty)
                                    {
                                        float height = area.Height;
                                        if (maxHeight < height)
                                        {
                                            maxHeight = height;
                                        }
                                        allEmpty = false;
                                    }
                                }
                            }
                            // The next cell starts after this cell's width and its horizontal
                            // margins.
                            composition.Scene.Left += tableCell.ActiveWidth + tableCell.MarginsResolved.Left + tableCell.MarginsResolved.Right;
                        }
                        // With KeepSolid, a row that has not yet moved and has a cell that breaks
                        // midway is pushed whole to fresh space instead.
                        if (!this._freshBreak && this._keepSolid && contentBreak)
                        {
                            breakBefore = true;
                        }
                        if (breakBefore)
                        {
                            // Cells are reset and their areas dropped, so a retry starts from a
                            // clean state.
                            this.Reset();
                            composition.Content.RemoveRange(count, composition.Content.Count - count);
                            composition.RestoreScene();
                            if (!this._freshBreak)
                            {
                                this._state = MeasureState.FreshBreak;
                                return MeasureResult.BreakBefore;
                            }
                            // The row is already in fresh space and still cannot be laid out, so
                            // it is forced through Flush with the same scene offsets.
                            composition.SaveScene();
                            composition.Scene.Top += composition.ActiveHeight + this.MarginsResolved.Top;
                            composition.Scene.Height = composition.ResidualHeight - this.MarginsResolved.Top - this.MarginsResolved.Bottom;
                            this._state = MeasureState.Flush;
                            continue;
                        }
                        else
                        {
                            if (allEmpty)
                            {
                                // If every cell produced nothing, the row leaves no areas and does
                                // not advance ActiveHeight.
                                composition.Content.RemoveRange(count, composition.Content.Count - count);
                            }
                            else
                            {
                                // All cell areas take the tallest cell height, so borders line up
                                // across the row.
                                for (int j = count; j < composition.Content.Count; j++)
                                {
                                    TableCell tableCell = this._cells[j - count];
                                    Area area = composition.Content[j];
                                    area.Height = maxHeight;
                                    if (area is Composition)
                                    {
                                        area.ResetScene();
                                        Composition projection = (Composition)area;
                                        Composition.AlignHorizontal(projection, tableCell.AlignmentResolved, Layout.Vertical);
                                        Composition.AlignVertical(projection, tableCell.AlignmentResolved, Layout.Vertical);
                                    }
                                }
                                composition.ActiveHeight += maxHeight + this.MarginsResolved.Top + this.MarginsResolved.Bottom;
                            }
                            this._activeHeight = maxHeight;
                            composition.RestoreScene();
                            // The next call enters FreshBreak and continues the cells that have
                            // not finished.
                            if (contentBreak)
                            {
                                this._state = MeasureState.FreshBreak;
                                return MeasureResult.ContentBreak;
                            }
                            this._state = MeasureState.End;
                            continue;
                        }
                    }
                    case MeasureState.Flush:
                    {
                        // Flush measures each cell in MasterFlush mode and gives the row no chance
                        // to break.
                        int startCount = composition.Content.Count;
                        float maxHeight = 0f;
                        bool allEmpty = true;
                        for (int i = 0; i < this._cells.Count; i++)
                        {
                            TableCell tableCell = this._cells[i];
                            // A cell that adds no area, whether already finished or empty after
                            // flushing, gets a placeholder so it keeps its slot.
                            bool addPlaceholder = true;
                            if (!tableCell.Measured)
                            {
                                switch (tableCell.Width.Type)
                                {
                                    case WidthType.Fixed:
                                        tableCell.ActiveWidth = ((FixedWidth)tableCell.Width).Value;
                                        break;
                                    case WidthType.Relative:
                                    case WidthType.Auto:
                                    case WidthType.Max:
                                        if (this._sw > 0f)
                                        {
                                            tableCell.ActiveWidth = tableCell.GetBounds(composition, graphics).Max * this._dw / this._sw - tableCell.MarginsResolved.Left - tableCell.MarginsResolved.Right;
                                        }
                                        break;
                                }
                                int countBefore = composition.Content.Count;
                                tableCell.Measure(composition, graphics, MeasureMode.MasterFlush);
                                int countAfter = composition.Content.Count;
                                if (countBefore < countAfter)
                                {
                                    Area area = composition.Content[composition.Content.Count - 1];
                                    if (!area.Empty)
                                    {
                                        float height = area.Height;
                                        if (maxHeight < height)
                                        {
                                            maxHeight = height;
                                        }
                                        allEmpty = false;
                                    }
                                    addPlaceholder = false;
                                }
                            }
                            if (addPlaceholder)
                            {
                                Area area2 = new Area();
                                area2.Left = composition.Scene.Left + tableCell.MarginsResolved.Left;
                                area2.Top = composition.Scene.Top;
                                area2.Width = tableCell.ActiveWidth;
                                area2.Borders = tableCell.BordersResolved;
                                if (tableCell.MarginsResolved.Left > 0f || tableCell.MarginsResolved.Right > 0f)
                                {
                                    area2.Margins = new Margins(tableCell.MarginsResolved.Left, tableCell.MarginsResolved.Right, 0f, 0f);
                                }
                                area2.Paddings = tableCell.Paddings;
                                area2.Background = tableCell.Background;
                                composition.Content.Add(area2);
                                area2.Parent = composition;
                            }
                            composition.Scene.Left += tableCell.ActiveWidth + tableCell.MarginsResolved.Left + tableCell.MarginsResolved.Right;
                        }
                        if (allEmpty)
                        {
                            composition.Content.RemoveRange(startCount, composition.Content.Count - startCount);
                        }
                        else
                        {
                            // Fixed, Relative and Max rows take their computed height instead of
                            // the tallest content height.
                            if (this._height.Type != HeightType.Auto)
                            {
                                maxHeight = rowHeight;
                            }
                            for (int i = startCount; i < composition.Content.Count; i++)
                            {
                                TableCell cell = this._cells[i - startCount];
                                Area area3 = composition.Content[i];
                                area3.Height = maxHeight;
                                if (area3 is Composition)
                                {
                                    area3.ResetScene();
                                    Composition projection = (Composition)area3;
                                    Composition.AlignHorizontal(projection, cell.AlignmentResolved, Layout.Vertical);
                                    Composition.AlignVertical(projection, cell.AlignmentResolved, Layout.Vertical);
                                }
                            }
                            // The composition advances by the row height plus the row's vertical
                            // margins.
                            composition.ActiveHeight += maxHeight + this.MarginsResolved.Top + this.MarginsResolved.Bottom;
                        }
                        this._activeHeight = maxHeight;
                        composition.RestoreScene();
                        this._state = MeasureState.End;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The visitor enters the row, visits each cell in order, and then exits the row.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            foreach (TableCell current in this._cells)
            {
                current.Process(visitor);
            }
            visitor.Exit(this);
        }

        /// <summary>
        /// Each cell is reset before the row, so a re-measure after a break starts every cell over.
        /// </summary>
        public override void Reset()
        {
            foreach (TableCell current in this._cells)
            {
                current.Reset();
            }
            this._activeHeight = 0f;
            base.Reset();
        }

        public override ElementType Type
        {
            get { return ElementType.TableRow; }
        }
    }
}
