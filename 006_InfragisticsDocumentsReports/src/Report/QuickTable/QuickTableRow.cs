/*
 * Lays out one table row: each cell gets the width of the columns it spans, and the cells are
 * placed left to right into the table composition. Measure is a state machine. Layout measures
 * cells in Normal mode, takes the tallest cell as the row height and sizes every cell area to it,
 * or breaks the row when a cell does not fit. Flush measures every cell with MasterFlush and
 * places it regardless of space. The owning QuickTable calls Measure, Reset and Stretch on each
 * row, and the column widths come from that table.
 */
using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    internal class QuickTableRow : Element, IQuickTableRow
    {
        /// <summary>
        /// The owning table; its Columns list supplies the cell widths.
        /// </summary>
        protected QuickTable _table = null;
        protected Height _height = null;
        protected QuickTableCellCollection _cells = null;
        protected bool _keepSolid = false;
        protected bool _keepWithNext = false;

        /// <summary>
        /// Height of the row after the last Layout or Flush, including cell margins. Reset sets it
        /// to 0.
        /// </summary>
        protected float _activeHeight = 0.0f;

        /// <summary>
        /// A new row has Auto height, so its height comes from its tallest cell.
        /// </summary>
        public QuickTableRow(Report report,
                             QuickTable table)
            : base(report)
        {
            _table = table;
            _height = AutoHeight.Instance;
            _cells = new QuickTableCellCollection();
        }

        public float ActiveHeight
        {
            get { return _activeHeight; }
        }

        public QuickTableCellCollection Cells { get { return _cells; } }

        public Height Height
        {
            get { return _height; }
            // Null is rejected, so Measure can always read _height.Type.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _height = value;
            }
        }

        public bool KeepSolid
        {
            get { return _keepSolid; }
            set { _keepSolid = value; }
        }

        public bool KeepWithNext
        {
            get { return _keepWithNext; }
            set { _keepWithNext = value; }
        }

        public IQuickTable Parent
        {
            get { return this.Table; }
        }

        public QuickTable Table { get { return _table; } }

        /// <summary>
        /// Each overload adds the new cell in order and sets this row as its parent. Cell order is
        /// column order during layout.
        /// </summary>
        public IContainerCell AddCell()
        {
            ContainerCell cell = new ContainerCell(_report);
            _cells.Add(cell);
            //we are not going to use the result, we are externally initializing the parent
            cell.InitializeParent(this);
            return cell;
        }

        /// <summary>
        /// A null text or image throws before any cell is created.
        /// </summary>
        public ITextCell AddCell(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            TextCell cell = new TextCell(_report, text);
            _cells.Add(cell);
            //we are not going to use the result, we are externally initializing the parent
            cell.InitializeParent(this);
            return cell;
        }

        public IImageCell AddCell(Infragistics.Documents.Reports.Graphics.Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            ImageCell cell = new ImageCell(_report, image);
            _cells.Add(cell);
            //we are not going to use the result, we are externally initializing the parent
            cell.InitializeParent(this);
            return cell;
        }

        /// <summary>
        /// Grows the row's cells down to the bottom of the composition's scene. It treats the last
        /// _cells.Count areas in the composition as this row's areas, so it must be called on the
        /// row measured last. For example, scene top 50 and height 300 give a bottom of 350; an
        /// area at top 320 with bottom margin 2 gets height 28.
        /// </summary>
        public void Stretch(Composition composition)
        {
            float height = composition.Scene.Top + composition.Scene.Height;

            int index = composition.Content.Count - _cells.Count;
            foreach (QuickTableCell cell in _cells)
            {
                Area area = composition.Content[index];
                area.Height = height - area.Top - area.MarginsResolved.Bottom;
                area.ResetScene();
                cell.Align(area);
                index++;
            }
        }

        /// <summary>
        /// Fixed, Relative and Max heights are resolved first, on every call, against the
        /// composition's current residual height.
        /// </summary>
        public override MeasureResult Measure(Composition composition,
                                              Graphics.IGraphics graphics,
                                              MeasureMode mode)
        {
            // Relative is a percentage of the residual height; for example 25 of a residual 400
            // gives 100, which is then passed through the constraint if there is one. Auto stays 0
            // here.
            float height = 0.0f;
            switch (_height.Type)
            {
                case HeightType.Fixed:
                    height = ((FixedHeight)(Object)_height).Value;
                    break;
                case HeightType.Relative:
                    RelativeHeight relative = (RelativeHeight)(Object)_height;
                    height = (composition.ResidualHeight * relative.Value) / 100.0f;
                    if (relative.Constraint != null)
                    {
                        height = relative.Constraint.Apply(height);
                    }
                    break;
                case HeightType.Max:
                    height = composition.ResidualHeight;
                    break;
            }
            // Negative results are clamped, so no row gets a negative height.
            if (height < 0.0f)
            {
                height = 0.0f;
            }

            // State-machine block.
            while (true)
            {
                switch (_state)
                {
                    // In Normal mode the row checks for space first. Both flush modes place the
                    // row unconditionally.
                    case MeasureState.Start:
                        _freshBreak = false;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;
                            case MeasureMode.Flush:
                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                break;
                        }
                        break;

                    // Marks that this call starts on a fresh page. Layout then forces a row that
                    // does not fit into Flush instead of breaking again.
                    case MeasureState.FreshBreak:
                        _freshBreak = true;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;
                            case MeasureMode.Flush:
                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                break;
                        }
                        break;

                    case MeasureState.CheckOffset:
                        // Only rows that are not Auto have a known height to check in advance. An
                        // Auto row has an offset of 0 and never breaks here.
                        float offset = 0.0f;
                        if (_height.Type != HeightType.Auto) offset += height;
                        if (composition.ResidualHeight < offset)
                        {
                            // Break before.
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }
                        _state = MeasureState.Create;
                        break;

                    // Save initial scene.
                    case MeasureState.Create:
                        // The scene is saved, then moved to start at the row's top and span the
                        // remaining height, so cells measure from there. Each path through Layout
                        // or Flush restores it.
                        composition.SaveScene();
                        composition.Scene.Top += composition.ActiveHeight;
                        composition.Scene.Height = composition.ResidualHeight;

                        // Rows that are not Auto skip Layout even in Normal mode. Flush gives them
                        // their resolved height without checking cell breaks.
                        if ((mode == MeasureMode.Normal) && (_height.Type == HeightType.Auto))
                        {
                            _state = MeasureState.Layout;
                        }
                        else
                        {
                            _state = MeasureState.Flush;
                        }
                        break;

                    // This place contains actual layout loop
                    // that fills page with cell projections.
                    case MeasureState.Layout:
                        // The content count is remembered so that every area this row adds can be
                        // removed if the row breaks.
                        int initialLength = composition.Content.Count;
                        bool chunk = false;
                        bool cellChunk = false;

                        float rowHeight = 0.0f;

                        bool empty = true;
                        int colIndex = 0;
                        int colCount = _table.Columns.Count;

                        int i = 0;
                        int n = _cells.Count;
                        while ((!chunk) && (i < n))
                        {
                            QuickTableCell cell = _cells[i];

                            // Measure cell. If we already measured this cell,
                            // then cell width is already computed and measure
                            // result will be "CellMeasureResult.Ok". If we didn't
                            // measure that cell, then compute cell width and
                            // call actual measure method.
                            if (!cell.Measured)
                            {
                                // Compute column width.
                                float width = 0.0f;
                                // Width is the sum of ColSpan columns starting at colIndex, capped
                                // at the column count. With columns 100, 80 and 60, a first cell
                                // with ColSpan 2 gets 180, and a second cell with ColSpan 2 gets
                                // only 60.
                                for (int j = 0, n2 = cell.ColSpan; (j < n2) && (colIndex < colCount); colIndex++, j++)
                                {
                                    width += _table.Columns[colIndex];
                                }
                                cell.ActiveWidth = width;

                                // BreakBefore ends the loop and drops the row. ContentBreak lets
                                // the row finish on this page but makes it continue on the next
                                // one.
                                switch (cell.Measure(composition, graphics, MeasureMode.Normal))
                                {
                                    case MeasureResult.BreakBefore:
                                        chunk = true;
                                        break;
                                    case MeasureResult.ContentBreak:
                                        cellChunk = true;
                                        break;
                                }

                                // Compute cell height.
                                if (!chunk)
                                {
                                    // Uses the area that the cell's measure just appended,
                                    // counting its vertical margins. The tallest cell sets the row
                                    // height.
                                    Area cellArea = composition.Content[composition.Content.Count - 1];
                                    if (!cellArea.Empty)
                                    {
                                        float cellHeight = cellArea.Height + cellArea.MarginsResolved.Top + cellArea.MarginsResolved.Bottom;
                                        if (rowHeight < cellHeight)
                                        {
                                            rowHeight = cellHeight;
                                        }
                                        empty = false;
                                    }
                                }
                            }
                            else
                            {
                                // A cell that is already measured is not measured again. It gets
                                // an empty placeholder area in its slot with its margins, borders
                                // and background, so the areas still pair one to one with the
                                // cells.
                                colIndex += cell.ColSpan;

                                // Table row was resetted in the previous attempt.
                                // No need to check result anymore in the second pass.
                                // We need actual measured coordinates result.
                                Area area = new Area();
                                area.Left = composition.Scene.Left + cell.MarginsResolved.Left;
                                area.Top = composition.Scene.Top + cell.MarginsResolved.Top;
                                area.Width = cell.ActiveWidth - cell.MarginsResolved.Left - cell.MarginsResolved.Right;
                                area.Borders = cell.BordersResolved;
                                area.Margins = cell.MarginsResolved;
                                area.Paddings = cell.Paddings;
                                area.Background = cell.Background;
                                composition.Content.Add(area);
                                area.Parent = composition;
                            }

                            // The scene's left edge moves past each cell. RestoreScene puts it
                            // back later.
                            composition.Scene.Left += cell.ActiveWidth;

                            i++;
                        }

                        // A keep-solid row that would split on a page that is not fresh is treated
                        // as not fitting, so it moves whole to the next page.
                        if ((!_freshBreak && _keepSolid) && cellChunk)
                        {
                            chunk = true;
                        }

                        // No space for the next cell themself. Break current table row and return.
                        if (chunk)
                        {
                            // The row resets its cells, removes every area it added and restores
                            // the scene, so a failed attempt leaves the composition as it was.
                            this.Reset();
                            composition.Content.RemoveRange(initialLength, composition.Content.Count - initialLength);
                            composition.RestoreScene();

                            if (!_freshBreak)
                            {
                                // Break before.
                                _state = MeasureState.FreshBreak;
                                return MeasureResult.BreakBefore;
                            }
                            else
                            {
                                // On a fresh page the row is not broken again. The scene is set up
                                // once more and the row is placed through Flush.
                                composition.SaveScene();
                                composition.Scene.Top += composition.ActiveHeight;
                                composition.Scene.Height = composition.ResidualHeight;
                                _state = MeasureState.Flush;
                            }
                        }
                        else
                        {
                            // If no cell produced visible content, its areas are removed and the
                            // row adds no height.
                            if (empty)
                            {
                                composition.Content.RemoveRange(initialLength, composition.Content.Count - initialLength);
                            }
                            else
                            {
                                // Normalize TableCell heights to same size.
                                i = initialLength;
                                n = composition.Content.Count;
                                while (i < n)
                                {
                                    // The k-th new area belongs to the k-th cell. Each area gets
                                    // the row height minus its own vertical margins, so with a row
                                    // height of 40 and margins 3 and 2 the area is 35 high. The
                                    // cell is then aligned in it.
                                    QuickTableCell cell = _cells[i - initialLength];
                                    Area area = composition.Content[i];
                                    area.Height = rowHeight - area.MarginsResolved.Top - area.MarginsResolved.Bottom;
                                    area.ResetScene();

                                    cell.Align(area);

                                    i++;
                                }

                                composition.ActiveHeight += rowHeight;
                            }

                            _activeHeight = rowHeight;

                            composition.RestoreScene();

                            // A split cell makes the row return ContentBreak. On the next call the
                            // measured cells get placeholders and the rest are measured again.
                            if (cellChunk)
                            {
                                _state = MeasureState.FreshBreak;
                                return MeasureResult.ContentBreak;
                            }
                            else
                            {
                                _state = MeasureState.End;
                            }
                        }
                        break;

                    // Flush row in Mode.Flush mode.
                    case MeasureState.Flush:
                        // Flush measures every cell with MasterFlush and never breaks, so the row
                        // always ends in End.
                        initialLength = composition.Content.Count;

                        rowHeight = 0.0f;

                        empty = true;
                        colIndex = 0;
                        colCount = _table.Columns.Count;

                        i = 0;
                        n = _cells.Count;
                        while (i < n)
                        {
                            QuickTableCell cell = _cells[i];
                            // A placeholder is needed when the cell was already measured, or when
                            // MasterFlush appended no area for it.
                            bool needsPlaceholder = true;

                            // Measure cell. If we already measured this cell,
                            // then cell width is already computed and measure result
                            // will be "CellMeasureResult.Ok". If we didn't measure
                            // that cell, then compute cell width and call actual
                            // measure method.
                            if (!cell.Measured)
                            {
                                // Compute column width.
                                float width = 0.0f;
                                for (int j = 0, n2 = cell.ColSpan; (j < n2) && (colIndex < colCount); colIndex++, j++)
                                {
                                    width += _table.Columns[colIndex];
                                }
                                cell.ActiveWidth = width;

                                int oldLength = composition.Content.Count;
                                cell.Measure(composition, graphics, MeasureMode.MasterFlush);
                                int newLength = composition.Content.Count;

                                // Just like dummy.
                                if (oldLength < newLength)
                                {
                                    Area cellArea = composition.Content[composition.Content.Count - 1];
                                    if (!cellArea.Empty)
                                    {
                                        float cellHeight = cellArea.Height + cellArea.MarginsResolved.Top + cellArea.MarginsResolved.Bottom;
                                        if (rowHeight < cellHeight)
                                        {
                                            rowHeight = cellHeight;
                                        }
                                        empty = false;
                                    }
                                    needsPlaceholder = false;
                                }
                            }
                            else
                            {
                                // Table row was resetted in the previous attempt.
                                // No need to check result anymore in the second pass.
                                // We need actual measured coordinates result.
                                colIndex += cell.ColSpan;
                            }

                            // If cell was disappeared for some reason, do not copy it.
                            if (needsPlaceholder)
                            {
                                Area area = new Area();
                                area.Left = composition.Scene.Left + cell.MarginsResolved.Left;
                                area.Top = composition.Scene.Top + cell.MarginsResolved.Top;
                                area.Width = cell.ActiveWidth - cell.MarginsResolved.Left - cell.MarginsResolved.Right;
                                area.Borders = cell.BordersResolved;
                                area.Margins = cell.MarginsResolved;
                                area.Paddings = cell.Paddings;
                                area.Background = cell.Background;
                                composition.Content.Add(area);
                                area.Parent = composition;
                            }

                            composition.Scene.Left += cell.ActiveWidth;

                            i++;
                        }

                        if (empty)
                        {
                            composition.Content.RemoveRange(initialLength, composition.Content.Count - initialLength);
                        }
                        else
                        {
                            // A row that is not Auto uses its resolved height instead of its
                            // tallest cell. An empty row still adds nothing, even with a fixed
                            // height.
                            if (_height.Type != HeightType.Auto)
                            {
                                rowHeight = height;
                            }
                            i = initialLength;
                            n = composition.Content.Count;
                            while (i < n)
                            {
                                QuickTableCell cell = _cells[i - initialLength];
                                Area area = composition.Content[i];
                                area.Height = rowHeight - area.MarginsResolved.Top - area.MarginsResolved.Bottom;
                                area.ResetScene();

                                cell.Align(area);

                                i++;
                            }
                            composition.ActiveHeight += rowHeight;
                        }
                        // The scene is restored in both branches so the next row starts from the
                        // original left edge and top.
                        _activeHeight = rowHeight;
                        composition.RestoreScene();

                        // Go straight to "End" because we will use all allocated
                        // space and we will be out of it anyway.
                        _state = MeasureState.End;
                        break;

                    case MeasureState.End:
                        return MeasureResult.Ok;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The visitor sees the row, then each cell in order, then Exit for the row.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);

            foreach (QuickTableCell cell in _cells)
            {
                cell.Process(visitor);
            }

            visitor.Exit(this);
        }

        /// <summary>
        /// Every cell and the stored height are cleared, and base.Reset clears the rest, so the
        /// next Measure starts the row over.
        /// </summary>
        public override void Reset()
        {
            foreach (QuickTableCell cell in _cells)
            {
                cell.Reset();
            }
            _activeHeight = 0.0f;

            base.Reset();
        }

        public override ElementType Type
        {
            get { return ElementType.QuickTableRow; }
        }

    }
}
