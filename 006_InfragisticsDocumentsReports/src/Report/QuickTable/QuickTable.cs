/*
 * Lays out a table of rows on pages, building one bordered block per page that holds an optional
 * header, the rows placed so far, an optional divider and an optional footer. Measure is a state
 * machine kept in the inherited _state field. A call either finishes, or returns BreakBefore or
 * ContentBreak after storing where to resume, and the caller calls again once a new page is ready.
 * Rows are measured in order from _marker, and each row runs its own state machine inside the
 * table composition. Header, footer and divider are re-measured into separate compositions each
 * time a block is built. GetBounds supplies the block width, and Reset clears all progress so the
 * table can be laid out again.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    internal class QuickTable : DecoratedBlock, IQuickTable
    {
        /// <summary>
        /// Created once in the constructor. Each time a page block is built they are measured again
        /// from scratch (Reset, then MasterFlush) into a new composition.
        /// </summary>
        private QuickTableHeader _header = null;
        private QuickTableFooter _footer = null;
        private QuickTableDivider _divider = null;
        /// <summary>
        /// Column widths in order. GetBounds adds them all up for the table width, and each row
        /// adds up a cell's ColSpan of them for that cell's width.
        /// </summary>
        private List<float> _columns = null;
        private QuickTableRowCollection _rows = null;
        private bool _keepSolid = false;
        private bool _stretch = false;
        /// <summary>
        /// Number of page blocks added since the last Reset. While it is zero, a header that does
        /// not repeat is still placed, so such a header appears only in the first block.
        /// </summary>
        private int _bodyCounter = 0;
        /// <summary>
        /// Index of the first row not yet finished. Layout and Flush start from it and store the
        /// index where they stopped, so the call after a page break resumes at that row. Reset sets
        /// it back to 0.
        /// </summary>
        private int _marker = 0;
        private Object parent = null;

        public QuickTable(Report report)
            : base(report)
        {
            _header = new QuickTableHeader(_report, this);
            _footer = new QuickTableFooter(_report, this);
            _divider = new QuickTableDivider(_report, this);
            _columns = new List<float>();
            _rows = new QuickTableRowCollection();
        }

        public List<float> Columns { get { return _columns; } }

        public IQuickTableDivider Divider { get { return _divider; } }
        public IQuickTableFooter Footer { get { return _footer; } }
        public IQuickTableHeader Header { get { return _header; } }

        public bool KeepSolid
        {
            get { return _keepSolid; }
            set { _keepSolid = value; }
        }

        public Object Parent
        {
            get { return this.parent; }
        }

        public bool Stretch
        {
            get { return _stretch; }
            set { _stretch = value; }
        }

        public void AddColumn(float width)
        {
            _columns.Add(width);
        }

        public IQuickTableRow AddRow()
        {
            QuickTableRow row = new QuickTableRow(_report, this);
            _rows.Add(row);
            return row;
        }

        /// <summary>
        /// Parent stays null until this is called. A null argument throws rather than clearing the
        /// parent.
        /// </summary>
        public void InitializeParent(Object parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            this.parent = parent;
        }

        /// <summary>
        /// Width is the horizontal margins, plus paddings, plus every column, plus half of each
        /// resolved left and right border pen. For example, margins 10+10, paddings 5+5, columns
        /// 100 and 150, and 2-wide pens on both sides give 20+10+250+1+1 = 282. Min and max are the
        /// same value, so the table neither shrinks nor grows.
        /// </summary>
        public override Bounds GetBounds(Composition composition,
                                         Graphics.IGraphics graphics)
        {
            float width = _margins != null ? _margins.Left + _margins.Right : 0.0f;
            if (_paddings != null)
            {
                width += _paddings.Left + _paddings.Right;
            }
            foreach (float columnWidth in _columns)
            {
                width += columnWidth;
            }
            if (BordersResolved.HasLeft && BordersResolved.Left.Pen != null)
            {
                width += BordersResolved.Left.Pen.Width / 2.0f;
            }
            if (BordersResolved.HasRight && BordersResolved.Right.Pen != null)
            {
                width += BordersResolved.Right.Pen.Width / 2.0f;
            }

            return new Bounds(width, width);
        }

        /// <summary>
        /// Returns Ok when the table is done. It returns BreakBefore when nothing was placed and
        /// the whole table must start on the next page. It returns ContentBreak when one block was
        /// added and more rows remain. Before each early return, _state is set to FreshBreak so the
        /// next call knows it starts at the top of a fresh page.
        /// </summary>
        public override MeasureResult Measure(Composition composition,
                                              Graphics.IGraphics graphics,
                                              MeasureMode mode)
        {
            // These are filled in by the Create state of the same call. Create always runs before
            // Layout or Flush within one call, because every return leaves the state at FreshBreak
            // or End.
            Composition block = null;
            Composition table = null;
            Composition header = null;
            Composition footer = null;
            Composition divider = null;

            // State-machine block.
            while (true)
            {
                switch (_state)
                {
                    // Normal mode first checks that the margins fit. Flush builds a block only if
                    // height is left; otherwise it ends with Ok and adds nothing. MasterFlush
                    // always builds.
                    case MeasureState.Start:
                        _freshBreak = false;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;

                            case MeasureMode.Flush:
                                if (composition.ResidualHeight > 0.0f)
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

                    // Same routing as Start, but it records that this call begins on a fresh page.
                    // Layout uses that to force at least one row onto the page instead of breaking
                    // again and again.
                    case MeasureState.FreshBreak:
                        _freshBreak = true;
                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;

                            case MeasureMode.Flush:
                                if (composition.ResidualHeight > 0.0f)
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

                    case MeasureState.CheckOffset:
                        // Only the vertical margins are checked here. For example, with margins 8
                        // and 12, a residual height of 15 is less than 20, so the table breaks
                        // before and nothing is added.
                        float offset = _margins != null ? _margins.Top + _margins.Bottom : 0.0f;
                        if (composition.ResidualHeight < offset)
                        {
                            // Break before.
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }
                        _state = MeasureState.Create;
                        break;

                    case MeasureState.Create:
                        // The block sits inside the margins. With left and right margins of 10 and
                        // a GetBounds max of 282, its width is 262. Its height is all the
                        // remaining page height minus the top and bottom margins, and it is
                        // trimmed later to what is used.
                        block = new Composition();
                        block.Parent = composition;
                        if (_margins != null)
                        {
                            block.Left = composition.Scene.Left + _margins.Left;
                            block.Top = composition.Scene.Top + composition.ActiveHeight + _margins.Top;
                            block.Width = this.GetBounds(composition, graphics).Max - _margins.Left - _margins.Right;
                            block.Height = composition.ResidualHeight - _margins.Top - _margins.Bottom;
                        }
                        else
                        {
                            block.Left = composition.Scene.Left;
                            block.Top = composition.Scene.Top + composition.ActiveHeight;
                            block.Width = this.GetBounds(composition, graphics).Max;
                            block.Height = composition.ResidualHeight;
                        }
                        block.Borders = BordersResolved;
                        block.Margins = _margins;
                        block.Paddings = _paddings;
                        block.Background = _background;
                        block.ResetScene();

                        table = new Composition();
                        table.Parent = block;
                        table.Left = block.Scene.Left;
                        table.Top = block.Scene.Top;
                        table.Width = block.Scene.Width; // No margins and borders in header/footer for now.
                        table.Height = block.Scene.Height;

                        // The state must be chosen before the header, footer and divider checks
                        // below, because the footer and divider conditions read _state to tell
                        // Layout from Flush.
                        if (mode == MeasureMode.Normal)
                        {
                            _state = MeasureState.Layout;
                        }
                        else
                        {
                            _state = MeasureState.Flush;
                        }

                        // Header
                        if (_header.Cells.Count > 0)
                        {
                            // A repeating header goes into every block. A header that does not
                            // repeat goes only into the first block, while _bodyCounter is still
                            // 0.
                            if (_header.Repeat || _bodyCounter == 0)
                            {
                                header = new Composition();
                                header.Parent = block;
                                header.Fake = true;
                                header.Left = block.Scene.Left;
                                header.Top = block.Scene.Top;
                                header.Width = block.Scene.Width; // No margins and borders in header/footer for now.
                                header.Height = block.Scene.Height;
                                header.ResetScene();

                                _header.Reset();
                                _header.Measure(header, graphics, MeasureMode.MasterFlush);
                                header.Height = _header.ActiveHeight;
                                // NOTE: The header and the footer will be in the same
                                // block as the body. If it happens that the body has
                                // to be split we handle that differently
                                // for the footer.
                                table.Height -= header.Height;
                            }
                        }

                        // Footer
                        if (_footer.Cells.Count > 0)
                        {
                            // A repeating footer is reserved on every page. In Flush the table
                            // ends in this call, so its footer is reserved too. A footer that does
                            // not repeat is otherwise handled only when the last row is reached in
                            // Layout.
                            if (_footer.Repeat || _state == MeasureState.Flush)
                            {
                                footer = new Composition();
                                footer.Parent = block;
                                footer.Fake = true;
                                footer.Left = block.Scene.Left;
                                footer.Top = block.Scene.Top;
                                footer.Width = block.Scene.Width; // No margins and borders in header/footer for now.
                                footer.Height = block.Scene.Height;
                                footer.ResetScene();

                                _footer.Reset();
                                _footer.Measure(footer, graphics, MeasureMode.MasterFlush);
                                footer.Height = _footer.ActiveHeight;
                                table.Height -= footer.Height;
                            }
                        }

                        // Divider
                        if ((_divider.Cells).Count > 0 && (_state == MeasureState.Layout))
                        {
                            divider = new Composition();
                            divider.Parent = block;
                            divider.Fake = true;
                            divider.Left = block.Scene.Left;
                            divider.Top = block.Scene.Top;
                            divider.Width = block.Scene.Width;
                            divider.Height = block.Scene.Height;
                            divider.ResetScene();

                            _divider.Reset();
                            _divider.Measure(divider, graphics, MeasureMode.MasterFlush);
                            divider.Height = _divider.ActiveHeight;
                            table.Height -= divider.Height;
                        }

                        // The table scene is rebuilt only now, so it reflects the height left
                        // after the header, footer and divider were taken out.
                        table.ResetScene();
                        break;

                    // This place contains loop that fills page with rows.
                    case MeasureState.Layout:
                        // chunk becomes true when this page is full and rows remain, or a row
                        // continues on the next page. lastRow is the last row that placed
                        // something, and stretching uses it.
                        bool chunk = false;
                        QuickTableRow lastRow = null;

                        int i = _marker;
                        int n = _rows.Count;

                        // Solid rows
                        if (_keepSolid)
                        {
                            while ((!chunk) && (i < n))
                            {
                                QuickTableRow row = _rows[i];

                                // If footer should be repeated on each page the footer
                                // composition will already contain the footer row container.
                                // In that case the table composition is goning to be outside of
                                // the composition of the footer container therefore
                                // no page breaks will happen due to the table being overlapping
                                // the footer, so no need for subtraction.
                                // On the other hand if the footer is not repeated on each page, then
                                // we need to check if we are measuring the last row which might not fit
                                // though the footer.
                                if ((i == n - 1) && (_footer.Cells.Count > 0) && !_footer.Repeat)
                                {
                                    footer = new Composition();
                                    footer.Parent = block;
                                    footer.Fake = true;
                                    footer.Left = block.Scene.Left;
                                    footer.Top = block.Scene.Top;
                                    footer.Width = block.Scene.Width; // No margins and borders in header/footer for now.
                                    footer.Height = block.Scene.Height;
                                    footer.ResetScene();

                                    _footer.Reset();
                                    _footer.Measure(footer, graphics, MeasureMode.MasterFlush);
                                    footer.Height = _footer.ActiveHeight;
                                    table.Height -= footer.Height;
                                    table.Scene.Height -= footer.Height;

                                    // Clamped at zero, so a footer taller than the space left
                                    // gives the row no room and makes it break instead of
                                    // producing a negative height.
                                    if (table.Height < 0.0f)
                                    {
                                        table.Height = 0.0f;
                                    }
                                    if (table.Scene.Height < 0.0f)
                                    {
                                        table.Scene.Height = 0.0f;
                                    }
                                }

                                MeasureResult rowResult = row.Measure(table, graphics, MeasureMode.Normal);
                                if (rowResult != MeasureResult.BreakBefore)
                                {
                                    lastRow = row;
                                }
                                if ((rowResult == MeasureResult.BreakBefore) || (rowResult == MeasureResult.ContentBreak))
                                {
                                    // Not on a fresh page: every row measured in this call is
                                    // reset and nothing is added, so the whole table starts again
                                    // at _marker on the next page.
                                    if (!_freshBreak)
                                    {
                                        // Reset all measures.
                                        for (int resetIndex = _marker; resetIndex <= i; resetIndex++)
                                        {
                                            row = _rows[resetIndex];
                                            row.Reset();
                                        }

                                        // Break before.
                                        _state = MeasureState.FreshBreak;
                                        return MeasureResult.BreakBefore;
                                    }
                                    else
                                    {
                                        // If the very first row on a fresh page still does not
                                        // fit, it is flushed here so it uses the remaining space
                                        // instead of breaking on every page without end.
                                        if ((_marker == i) && (rowResult == MeasureResult.BreakBefore))
                                        {
                                            row.Measure(table, graphics, MeasureMode.Flush);
                                            lastRow = row;
                                            i++;
                                            chunk = (i < n);
                                        }
                                        else
                                        {
                                            // i is not advanced. A row that returned ContentBreak
                                            // keeps its own state and continues from the same
                                            // index on the next call.
                                            chunk = true;
                                        }
                                    }
                                }
                                else if (rowResult == MeasureResult.Ok)
                                {
                                    i++;
                                }
                            }
                        }
                        // Non-solid rows (KeepWithNext)
                        else
                        {
                            // This is a local copy. It is cleared after the first row that fits,
                            // so only the first row of a fresh page gets forced placement.
                            bool freshBreak = _freshBreak;
                            // Index where the current KeepWithNext run starts, or -1 when no run
                            // is open. table.Mark saves the table state at that point so Rollback
                            // can return to it.
                            int rowIndex = -1;

                            while ((!chunk) && (i < n))
                            {
                                QuickTableRow row = _rows[i];

                                // If footer should be repeated on each page the footer
                                // block will already contain the footer table cell.
                                // In that case the table block is goning to be outside of
                                // the block of the footer table cell therefore
                                // no page breaks will happen due to the table being overlapping
                                // the footer, so no need for subtraction.
                                // On the other hand if the footer is not repeated on each page, then
                                // we need to check if we are measuring the last row which might not fit
                                // though the footer.
                                if ((i == n - 1) && (_footer.Cells.Count > 0) && !_footer.Repeat)
                                {
                                    footer = new Composition();
                                    footer.Parent = block;
                                    footer.Fake = true;
                                    footer.Left = block.Scene.Left;
                                    footer.Top = block.Scene.Top;
                                    footer.Width = block.Scene.Width; // No margins and borders in header/footer for now.
                                    footer.Height = block.Scene.Height;
                                    footer.ResetScene();

                                    _footer.Reset();
                                    _footer.Measure(footer, graphics, MeasureMode.MasterFlush);
                                    footer.Height = _footer.ActiveHeight;
                                    table.Height -= footer.Height;
                                    table.Scene.Height -= footer.Height;

                                    if (table.Height < 0.0f)
                                    {
                                        table.Height = 0.0f;
                                    }
                                    if (table.Scene.Height < 0.0f)
                                    {
                                        table.Scene.Height = 0.0f;
                                    }
                                }

                                // Mark additional attribute to restore "fresh-break" state. This time
                                // the state depends on the first "KeepWithNext" statement we hit.
                                if (!freshBreak)
                                {
                                    if (row.KeepWithNext && (rowIndex == -1))
                                    {
                                        rowIndex = i;
                                        table.Mark();
                                    }
                                }

                                MeasureResult rowResult = row.Measure(table, graphics, MeasureMode.Normal);
                                if (rowResult != MeasureResult.BreakBefore)
                                {
                                    lastRow = row;
                                }
                                // A row that fits clears the local fresh-page flag. Any later
                                // failure on this page is then treated as a normal break.
                                if (rowResult == MeasureResult.Ok)
                                {
                                    i++;
                                    freshBreak = false;
                                }
                                else
                                {
                                    // On a fresh page the row is forced through Flush into the
                                    // remaining space and any open run is dropped. If it was the
                                    // last row, chunk stays false and the table ends.
                                    if (freshBreak && (rowResult == MeasureResult.BreakBefore))
                                    {
                                        row.Measure(table, graphics, MeasureMode.Flush);
                                        rowIndex = -1;
                                        i++;
                                        if (i < n)
                                        {
                                            chunk = true;
                                        }
                                    }
                                    else
                                    {
                                        // The first row of this call did not fit, so nothing has
                                        // been placed yet. The whole table breaks before and
                                        // resumes at this same row.
                                        if ((_marker == i) && (rowResult == MeasureResult.BreakBefore))
                                        {
                                            // Break before.
                                            _state = MeasureState.FreshBreak;
                                            return MeasureResult.BreakBefore;
                                        }
                                        if ((rowResult == MeasureResult.BreakBefore) || (rowResult == MeasureResult.ContentBreak))
                                        {
                                            // The run rolls back when the breaking row is itself
                                            // KeepWithNext or did not fit at all. For example, if
                                            // rows 3 and 4 are KeepWithNext and row 5 breaks
                                            // before, the table rolls back to its state before row
                                            // 3, rows 3 to 5 are reset, and i becomes 3, so all
                                            // three move to the next page.
                                            if ((rowIndex >= 0) && (row.KeepWithNext || (rowResult == MeasureResult.BreakBefore)))
                                            {
                                                // Roll back changes in table measure block.
                                                table.Rollback();

                                                // Reset all affected rows.
                                                for (int resetIndex = rowIndex; resetIndex <= i; resetIndex++)
                                                {
                                                    row = _rows[resetIndex];
                                                    row.Reset();
                                                }
                                                i = rowIndex;
                                                rowIndex = -1;

                                                // For the further algorithm we need to update "lastRow" to valid pointer.
                                                if (i > 0)
                                                {
                                                    // After the rollback, the row before the run is the
                                                    // last one still placed. It is null when the run
                                                    // started at row 0.
                                                    lastRow = _rows[i - 1];
                                                }
                                                else
                                                {
                                                    lastRow = null;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other result closes the open run without rolling
                                            // back.
                                            rowIndex = -1;
                                        }
                                        chunk = true;
                                    }
                                }

                                // A run ends at the first row that is not KeepWithNext, so only
                                // the row right after the run is kept with it.
                                if (!row.KeepWithNext)
                                {
                                    rowIndex = -1;
                                }
                            }
                        }

                        // The table can be empty, for example when a rollback removed every row
                        // measured on this page. The block is then not added, but _marker and the
                        // return value still move on to the next page.
                        bool empty = table.Content.Count == 0;

                        // One page body.
                        if (!empty)
                        {
                            // The block is added once per page. Incrementing _bodyCounter stops a
                            // header that does not repeat from being measured again.
                            composition.Content.Add(block);
                            _bodyCounter++;

                            // Header.
                            if (header != null)
                            {
                                block.Content.Add(header);
                                header.Parent = block;
                                header.Top = block.Scene.Top + block.ActiveHeight;
                                block.ActiveHeight += header.Height;
                            }

                            // Table.
                            block.Content.Add(table);
                            table.Parent = block;
                            // Without Stretch the table shrinks to the height its rows used. With
                            // Stretch it keeps the full height and the last row is grown to fill
                            // it.
                            if (!_stretch)
                            {
                                if (table.ResidualHeight > 0.0f)
                                {
                                    table.Height -= table.ResidualHeight;
                                }
                            }
                            else
                            {
                                if (lastRow != null)
                                {
                                    // When the table finishes on this page, the divider is not
                                    // placed, so its reserved height goes back to the table before
                                    // the last row is stretched.
                                    if ((divider != null) && (!chunk)) // Not a page break.
                                    {
                                        table.Height += divider.Height;
                                        table.Scene.Height += divider.Height;
                                    }

                                    lastRow.Stretch(table);
                                }
                            }
                            // Parts are stacked downward in the block. Each part's Top is the
                            // block's current ActiveHeight, which then grows by that part's
                            // height.
                            table.Top = block.Scene.Top + block.ActiveHeight;
                            block.ActiveHeight += table.Height;
                            table.ResetScene();

                            // Divider (inner).
                            if (_divider.Inner && divider != null && chunk)
                            {
                                block.Content.Add(divider);
                                divider.Parent = block;
                                divider.Top = block.Scene.Top + block.ActiveHeight;
                                block.ActiveHeight += divider.Height;
                            }

                            // Footer.
                            if (footer != null)
                            {
                                // A footer that does not repeat is placed only when the table ends
                                // on this page. If it was reserved for the last row but that row
                                // broke, it is left out.
                                if (_footer.Repeat || !chunk)
                                {
                                    block.Content.Add(footer);
                                    footer.Parent = block;
                                    footer.Top = block.Scene.Top + block.ActiveHeight;
                                    block.ActiveHeight += footer.Height;
                                }
                            }

                            // Divider (outer).
                            if (!_divider.Inner && divider != null && chunk)
                            {
                                block.Content.Add(divider);
                                divider.Parent = block;
                                divider.Top = block.Scene.Top + block.ActiveHeight;
                                block.ActiveHeight += divider.Height;
                            }

                            // The block shrinks to the height of its contents.
                            if (block.ResidualHeight > 0.0f)
                            {
                                block.Height -= block.ResidualHeight;
                            }

                            // The block's height and margins advance the parent's ActiveHeight
                            // only when the inherited _panel is null.
                            if (_panel == null)
                            {
                                composition.ActiveHeight += block.Height;

                                if (_margins != null)
                                {
                                    composition.ActiveHeight += _margins.Top + _margins.Bottom;
                                }
                            }

                        } // !empty

                        // Store current position.
                        _marker = i;

                        // The stored _marker is the index where the next call resumes.
                        // ContentBreak tells the caller this block is done and more remains.
                        // Otherwise End ends the next loop pass with Ok.
                        if (chunk)
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.ContentBreak;
                        }
                        else
                        {
                            _state = MeasureState.End;
                        }
                        break;

                    // Flush rows in Mode.Flush mode.
                    case MeasureState.Flush:
                        // Flush places every remaining row with MasterFlush in one block, without
                        // checking whether any row breaks.
                        int index = _marker;
                        int count = _rows.Count;
                        while (index < count)
                        {
                            QuickTableRow row = _rows[index];
                            row.Measure(table, graphics, MeasureMode.MasterFlush);
                            index++;
                        }

                        composition.Content.Add(block);
                        _bodyCounter++;

                        if (header != null)
                        {
                            block.Content.Add(header);
                            header.Parent = block;
                            header.Top = block.Scene.Top + block.ActiveHeight;
                            block.ActiveHeight += header.Height;
                        }

                        // With Auto height the table keeps only the height it used. Otherwise it
                        // fills what is left of the block after the header, minus the footer.
                        if (_height.Type == HeightType.Auto)
                        {
                            if (table.ResidualHeight > 0.0f)
                            {
                                table.Height -= table.ResidualHeight;
                            }
                        }
                        else
                        {
                            if (footer != null)
                            {
                                table.Height = block.ResidualHeight - footer.Height;
                            }
                            else
                            {
                                table.Height = block.ResidualHeight;
                            }
                        }
                        // The table is skipped when it has no positive height, for example when
                        // the header and footer already fill the block.
                        if (table.Height > 0.0f)
                        {
                            block.Content.Add(table);
                            table.Parent = block;
                            table.Top = block.Scene.Top + block.ActiveHeight;
                            block.ActiveHeight += table.Height;
                            table.ResetScene();
                        }

                        // Any footer reserved in Create is placed here because the table ends in
                        // this call.
                        if (footer != null)
                        {
                            block.Content.Add(footer);
                            footer.Parent = block;
                            footer.Top = block.Scene.Top + block.ActiveHeight;
                            block.ActiveHeight += footer.Height;
                        }

                        if (_height.Type == HeightType.Auto)
                        {
                            if (block.ResidualHeight > 0.0f)
                            {
                                block.Height -= block.ResidualHeight;
                            }
                        }

                        if (_panel == null)
                        {
                            composition.ActiveHeight += block.Height;

                            if (_margins != null)
                            {
                                composition.ActiveHeight += _margins.Top + _margins.Bottom;
                            }
                        }

                        // All rows are now placed, so _marker equals the row count.
                        _marker = index;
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
        /// The visitor sees the table first, then header, footer and divider, then each row in
        /// order, and finally Exit for the table.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);

            _header.Process(visitor);
            _footer.Process(visitor);
            _divider.Process(visitor);

            foreach (QuickTableRow row in _rows)
            {
                row.Process(visitor);
            }

            visitor.Exit(this);
        }

        /// <summary>
        /// Rows are reset first and then the counters. With _bodyCounter back at 0, a header that
        /// does not repeat is placed again on the next layout.
        /// </summary>
        public override void Reset()
        {
            foreach (QuickTableRow row in _rows)
            {
                row.Reset();
            }

            _bodyCounter = 0;
            _marker = 0;
            
            base.Reset();
        }

        public override ElementType Type
        {
            get { return ElementType.QuickTable; }
        }

    }
}
