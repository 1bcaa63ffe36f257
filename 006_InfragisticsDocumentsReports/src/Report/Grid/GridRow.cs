/*
 * Represents one grid row and lays it out. AdjustBounds widens per-column minimum and maximum
 * widths in a BoundsManager, sharing a spanning cell's width among its columns. Measure then
 * places the cells in a Composition through a state machine kept in _state between calls, so a row
 * can ask for a break before itself, split on a content break, or be forced out when flushing.
 * Cells spanning several rows are carried between rows through SpanManager entries, which Measure
 * reads for covered columns and rewrites for the columns this row starts.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report.Grid
{
	internal class GridRow : Element, IGridRow
	{
		#region Member Variables

		protected Grid _grid;
		protected Height _height;
		protected GridCellCollection _cells;
		protected bool _keepSolid;
		protected bool _keepWithNext;
		/// <summary>
		/// Height of the laid-out row, set by Measure and cleared to 0 by Reset; read through
		/// ActiveHeight.
		/// </summary>
		protected float _activeHeight;
        private IGrid parent;
        private VerticalMargins _margins;
        /// <summary>
        /// Shared fallback for MarginsResolved, so reading margins during layout never allocates or
        /// stores a per-row instance.
        /// </summary>
        private static VerticalMargins DefaultMargins = new VerticalMargins();
		#endregion //Member Variables

		#region Constructor
		public GridRow(Report report, Grid grid)
			: base(report)
		{
			_grid = grid;
			// A row sizes to its content unless a Fixed, Relative or Max height is set; only Auto
			// height leads Measure into the Layout state.
			_height = AutoHeight.Instance;
			_cells = new GridCellCollection();
		}
		#endregion //Constructor

		#region Properties


		public float ActiveHeight
		{
			get { return _activeHeight; }
		}


		public GridCellCollection Cells
		{
			get { return _cells; }
		}


		public Grid Grid
		{
			get { return _grid; }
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


        public IGrid Parent
        {
            get { return this.parent; }
        }


        public VerticalMargins Margins
        {
            get
            {
                // Reading Margins creates and stores an instance; layout code uses MarginsResolved
                // instead, which leaves the field null.
                if (this._margins == null)
                    this._margins = new VerticalMargins();
                return this._margins;
            }

            set
            {
                this._margins = value;
            }
        }

        internal VerticalMargins MarginsResolved
        {
            get
            {
                VerticalMargins margins = _margins != null
                    ? _margins
                    : GridRow.DefaultMargins;

                return margins;
            }

        }

		#endregion //Properties

		#region Methods

		#region M

		public IGridCell AddCell()
		{
			GridCell cell = new GridCell(_report, this);
			// The pattern is applied before the cell joins the collection, so the grid's row-cell
			// formatting is the starting point and any later change made through the returned cell
			// overrides it.
			ApplyPattern(cell);
			_cells.Add(cell);
            cell.InitializeParent(this);
			return cell;
		}

		/// <summary>
		/// Widens each column's BoundsManager entry to the smallest and largest width this row
		/// needs, never shrinking a value an earlier row set. The walk goes by column: a column
		/// still covered by a row-spanning cell from above (SkipCounter &gt; 0), or any column
		/// after this row's cells run out, reuses the entry's cell; otherwise the next cell of this
		/// row is taken. A reused entry with no cell ends the walk and leaves later columns
		/// untouched.
		/// </summary>
		public void AdjustBounds(Composition composition, IGraphics graphics, BoundsManager boundsManager)
        {
			GridColumnCollection columns = _grid.Columns;
			int cellCounter = 0;
			int numCells = _cells.Count;
			int index = 0;
			int numColumns = columns.Count;
			while (index < numColumns)
			{
				GridCell cell = null;
				GridColumn column = columns[index];
				BoundsManager.Entry entry = boundsManager[index];
				int colSpan = 1;
				int skipCount = 1;

				if (entry.SkipCounter > 0 || cellCounter >= numCells)
				{
					cell = entry.Cell;
					if (cell == null)
						break;
					colSpan = cell.ColSpan;
					skipCount = entry.SkipCounter;
				}
				else
				{
					if (cellCounter >= numCells)
						break;
					cell = _cells[cellCounter];
					colSpan = cell.ColSpan;
					skipCount = cell.RowSpan;
					cellCounter += 1;
				}

				// Single column: Fixed gives min = max = value, Relative scales the scene width
				// less margins by its percentage and applies any constraint, Max takes the scene
				// width less margins, and Auto asks the cell for its bounds. Margins are then
				// added to both, so Fixed 100 with margins 5 and 5 records min = max = 110.
				if (colSpan == 1)
				{
					float min = 0;
					float max = 0;
					float cMargins = column.MarginsResolved.Left + column.MarginsResolved.Right;
					switch (column.Width.Type)
					{
						case WidthType.Fixed:
							min = ((FixedWidth)column.Width).Value;
							max = min;
							break;
						case WidthType.Relative:
							RelativeWidth rw = (RelativeWidth)column.Width;
							max = composition.Scene.Width - cMargins;
							max *= rw.Value / 100;
							if (rw.Constraint != null)
							{
								min = rw.Constraint.Apply(min);
								max = rw.Constraint.Apply(max);
							}
							break;
						case WidthType.Max:
							max = composition.Scene.Width - cMargins;
							break;
						case WidthType.Auto:
							Bounds bounds = cell.GetBounds(composition, graphics);
							min = bounds.Min;
							max = bounds.Max;
							break;
					}

					min += cMargins;
					max += cMargins;

					// The cell and its row count are what the SkipCounter and Cell checks at the
					// top of the walk read.
					entry.SkipCounter = skipCount;
					entry.Cell = cell;
					if (entry.Min < min)
						entry.Min = min;
					if (entry.Max < max)
						entry.Max = max;
					index += 1;
				}
				else
				{
					// Spanning cell: the first pass sums the width the spanned non-auto columns
					// claim (a Max column counts the full scene width) and counts the auto
					// columns. The span's outer margins go into autoLength only when the first or
					// last spanned column is auto.
					float fixedLength = 0;
					float autoLength = 0;
					float autoLengthPerColumn = 0;
					int col = 0;
					int spanIndex = index;
					int autoMarginCount = 0;
					while (col < colSpan && spanIndex < numColumns)
					{
						column = columns[spanIndex];
						float cMargins = column.MarginsResolved.Left + column.MarginsResolved.Right;
						switch (column.Width.Type)
						{
							case WidthType.Fixed:
								fixedLength += ((FixedWidth)column.Width).Value + cMargins;
								break;
							case WidthType.Relative:
								RelativeWidth rw = (RelativeWidth)column.Width;
								float value = (composition.Scene.Width - cMargins) * rw.Value / 100;
								if (rw.Constraint != null)
									value = rw.Constraint.Apply(value);
								fixedLength += value + cMargins;
								break;
							case WidthType.Max:
								fixedLength += composition.Scene.Width;
								break;
							case WidthType.Auto:
								autoMarginCount += 1;
								if (col == 0)
									autoLength += column.MarginsResolved.Left;
								if (col == colSpan - 1)
									autoLength += column.MarginsResolved.Right;
								break;
						}
						spanIndex += 1;
						col += 1;
					}
					if (autoMarginCount > 0)
					{
						Bounds bounds = cell.GetBounds(composition, graphics);
						// The part of the cell's maximum width that the non-auto columns do not
						// cover is split evenly among the auto columns and clamped at zero.
						// Example: a Fixed 100 column with margins 5 and 5 (fixedLength 110),
						// spanned with a last Auto column with margins 5 and 5 (autoLength 5), and
						// a cell max of 200 give (200 + 5 − 110) / 1 = 95.
						autoLengthPerColumn = (bounds.Max + autoLength - fixedLength) / autoMarginCount;
					}
					if (autoLengthPerColumn < 0)
						autoLengthPerColumn = 0;

					col = 0;
					while (col < colSpan && index < numColumns)
					{
						column = columns[index];
						entry = boundsManager[index];
						float min = 0;
						float max = 0;
						float cMargins = column.MarginsResolved.Left + column.MarginsResolved.Right;
						switch (column.Width.Type)
						{
							case WidthType.Fixed:
								min = ((FixedWidth)column.Width).Value;
								max = min;
								break;
							case WidthType.Relative:
								RelativeWidth rw = (RelativeWidth)column.Width;
								max = composition.Scene.Width - cMargins;
								max *= rw.Value / 100;
								if (rw.Constraint != null)
								{
									min = rw.Constraint.Apply(min);
									max = rw.Constraint.Apply(max);
								}
								break;
							case WidthType.Max:
								max = composition.Scene.Width - cMargins;
								break;
							case WidthType.Auto:
								// An auto column gets the shared length less its own margins,
								// which are added back below, so in the example above the entry's
								// max becomes 95.
								max = autoLengthPerColumn - cMargins;
								break;
						}

						min += cMargins;
						max += cMargins;

						entry.SkipCounter = skipCount;
						entry.Cell = cell;
						if (entry.Min < min)
							entry.Min = min;
						if (entry.Max < max)
							entry.Max = max;

						index += 1;
						col += 1;
					}
				}
			}
		}


		public void InitializeParent(IGrid parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");

			this.parent = parent;
		}


		/// <summary>
		/// Lays the row out in the composition and returns Ok, BreakBefore or ContentBreak. _state
		/// persists between calls, so a call made after BreakBefore or ContentBreak resumes in the
		/// FreshBreak state. Normal mode measures cells and may break; Flush and MasterFlush skip
		/// the offset check and force the row out. spanManager carries row-spanning cells between
		/// rows and may be null.
		/// </summary>
		public MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode, SpanManager spanManager)
		{
			float height = 0f;
			// Target height before the state machine runs: Fixed uses its value, Relative takes a
			// percentage of the remaining height less vertical margins and applies any constraint,
			// Max uses that remaining height in full, and Auto stays 0; negatives are clamped to 0
			// below.
			switch (_height.Type)
			{
				case HeightType.Fixed:
					height = ((FixedHeight)_height).Value;
					break;
				case HeightType.Relative:
					RelativeHeight rh = (RelativeHeight)_height;
					height = composition.ResidualHeight - MarginsResolved.Top - MarginsResolved.Bottom;
					height *= rh.Value / 100;
					if (rh.Constraint != null)
						height = rh.Constraint.Apply(height);
					break;
				case HeightType.Max:
					height = composition.ResidualHeight - MarginsResolved.Top - MarginsResolved.Bottom;
					break;
			}

			if (height < 0)
				height = 0;
			while (true)
				switch (_state)
				{
					// The next call starts again from Start, including the offset check.
					case MeasureState.End:
						_state = MeasureState.Start;
						return MeasureResult.Ok;
					case MeasureState.Start:
						_freshBreak = false;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;
							case MeasureMode.MasterFlush:
							case MeasureMode.Flush:
								_state = MeasureState.Create;
								break;
						}
						break;
					// Same as Start, but records that the row already broke once; Layout and Flush
					// then force the row out instead of requesting a second BreakBefore.
					case MeasureState.FreshBreak:
						_freshBreak = true;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;
							case MeasureMode.MasterFlush:
							case MeasureMode.Flush:
								_state = MeasureState.Create;
								break;
						}
						break;
					case MeasureState.CheckOffset:
						// Space needed up front is the vertical margins plus, for non-Auto
						// heights, the target height; an Auto row checks only that its margins
						// fit. Example: margins 4 and 4 with Fixed 20 need 28, so a residual
						// height of 25 returns BreakBefore.
						float offset = MarginsResolved.Top + MarginsResolved.Bottom;
						if (_height.Type != HeightType.Auto)
							offset += height;
						if (composition.ResidualHeight < offset)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						_state = MeasureState.Create;
						break;
					case MeasureState.Create:
						// Each path out of Layout and Flush calls RestoreScene to undo these scene
						// moves. Moving Top past ActiveHeight and the top margin places the row
						// below what is already laid out.
						composition.SaveScene();

						composition.Scene.Top += composition.ActiveHeight + MarginsResolved.Top;
						composition.Scene.Height = composition.ResidualHeight - MarginsResolved.Top - MarginsResolved.Bottom;

						// Only an Auto-height row in Normal mode goes through Layout, where cells
						// may break; fixed-size rows and both flush modes go straight to Flush.
						if (mode == MeasureMode.Normal && _height.Type == HeightType.Auto)
							_state = MeasureState.Layout;
						else
							_state = MeasureState.Flush;
						break;
					case MeasureState.Layout:
						// start marks where this row's areas begin in Content, so a break removes
						// exactly what the row added.
						int start = composition.Content.Count;
						bool breakBefore = false;
						bool contentBreak = false;
						bool measuredAllEmptyCells = true;
						int cellCounter = 0;
						int numCells = _cells.Count;
						GridColumnCollection columns = _grid.Columns;
						int columnIndex = 0;
						int numColumns = columns.Count;
						SpanManager.Entry[] newEntries = new SpanManager.Entry[numColumns];
						while (!breakBefore && columnIndex < numColumns)
						{
							GridColumn column = null;
							SpanManager.Entry entry = null;
							GridCell cell = null;
							Area area = null;

							if (spanManager != null)
								entry = spanManager[columnIndex];
							int colSpan = 1;
							int skipCount = 1;
							bool skipCell = false;
							bool spanned = false;

							// A column still covered from a row above, or any column after this
							// row's cells run out, takes the span entry's cell. An unmeasured
							// carried cell with no fresh break and SkipCounter 1 flags a content
							// break. A carried cell is laid out again only if it is unmeasured or
							// the span manager is on a fresh break, and BreakAhead is not set;
							// otherwise its earlier area is reused.
							if (entry != null)
							{
								if (entry.SkipCounter > 0 || cellCounter >= numCells)
								{
									cell = entry.Cell;
									if (cell == null)
										break;
									colSpan = cell.ColSpan;
									skipCount = entry.SkipCounter;
									spanned = true;
									if (cell.Measured == false && !spanManager.FreshBreak && entry.SkipCounter == 1)
										contentBreak = true;
									if (!((cell.Measured == false || spanManager.FreshBreak) && !spanManager.BreakAhead))
									{
										skipCell = true;
										area = entry.Area;
									}
								}
							}

							if (!spanned && cellCounter >= numCells)
								break;
							if (!spanned)
							{
								cell = _cells[cellCounter];
								colSpan = cell.ColSpan;
								skipCount = cell.RowSpan;
								cellCounter += 1;
							}

							entry = null;
							float colWidth = 0f;
							// A cell's width is the active widths of its spanned columns plus the
							// margins between them, while Scene.Left moves past the first column's
							// left margin. Example: two 100-wide columns with margins 5 each give
							// 100 + 5 + 5 + 100 = 210. Every spanned column gets its own entry,
							// and the first is kept in entry to receive the area.
							for (int col = 0; col < colSpan && columnIndex < numColumns; columnIndex += 1, col += 1)
							{
								column = columns[columnIndex];

								if (entry == null)
								{
									entry = new SpanManager.Entry(skipCount, cell, null);
									newEntries[columnIndex] = entry;
								}
								else
									newEntries[columnIndex] = new SpanManager.Entry(skipCount, cell, null);

								if (col == 0)
									composition.Scene.Left += column.MarginsResolved.Left;

								colWidth += column.ActiveWidth;
								if (col < colSpan - 1)
									colWidth += column.MarginsResolved.Right;
								if (col > 0)
									colWidth += column.MarginsResolved.Left;
							}

							if (!skipCell)
							{
								// An unmeasured cell is measured at the spanned width and its area
								// is taken as the last item in Content. An already measured cell
								// gets a placeholder area carrying its borders, paddings and
								// background, so the row still has a box for it.
								if (!cell.Measured)
								{
									cell.ActiveWidth = colWidth;
									switch (cell.Measure(composition, graphics, MeasureMode.Normal))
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
										area = composition.Content[composition.Content.Count - 1];
										if (!area.Empty)
											measuredAllEmptyCells = false;
									}
								}
								else
								{
									area = new Area();
									area.Left = composition.Scene.Left;
									area.Top = composition.Scene.Top;
									area.Width = cell.ActiveWidth;
									area.Borders = cell.BordersResolved;
									area.Paddings = cell.Paddings;
									area.Background = cell.Background;
									composition.Content.Add(area);
									area.Parent = composition;
								} // if !cell.Measured
							} // if !skipCell
							if (entry != null)
								entry.Area = area;
							// column now holds the last spanned column, so this steps past the
							// cell and that column's right margin.
							composition.Scene.Left += cell.ActiveWidth + column.MarginsResolved.Right;
						} // while !breakBefore && columnIndex < numColumns
						// KeepSolid turns a content break into a break before the whole row,
						// unless the row is already on a fresh break. A content break where every
						// cell was empty is also turned into a break before.
						if (!_freshBreak && _keepSolid && contentBreak)
							breakBefore = true;
						if (measuredAllEmptyCells && contentBreak)
							breakBefore = true;                        

						if ( breakBefore )
						{
							// Rollback: cells and _activeHeight are reset and this row's areas are
							// removed. On the first failure the row asks for a break; after a
							// fresh break it rebuilds the scene and switches to Flush to force the
							// row out.
							Reset();
							composition.Content.RemoveRange(start, composition.Content.Count - start);
							composition.RestoreScene();
							if (!_freshBreak)
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.BreakBefore;
							}

							composition.SaveScene();
							composition.Scene.Top += composition.ActiveHeight + MarginsResolved.Top;
							composition.Scene.Height = composition.ResidualHeight - MarginsResolved.Top - MarginsResolved.Bottom;
							_state = MeasureState.Flush;
						} 
						else
						{                    
							// A row of only empty cells is dropped. With a span manager the new
							// entries are published, null slots keeping entries from rows above,
							// and area heights and _activeHeight are not changed here. Without
							// one, each cell area is stretched to the lowest bottom and realigned,
							// and that span becomes _activeHeight.
							if ( measuredAllEmptyCells	) 
								composition.Content.RemoveRange( start, composition.Content.Count - start );
							else if (spanManager != null)
							{
								columnIndex = 0;
								foreach (SpanManager.Entry tempEntry in newEntries)
								{
									if (tempEntry != null)
										spanManager[columnIndex] = tempEntry;
									columnIndex += 1;
								}
							}
							else
							{
								float offsetEnd = composition.Scene.Top;
								foreach (SpanManager.Entry entry in newEntries)
									if (entry != null && entry.Cell != null && entry.Area != null)
									{
										Area area = entry.Area;
										float newOffset = area.Top + area.Height;										
										if (offsetEnd < newOffset)
											offsetEnd = newOffset;
									}

								foreach (SpanManager.Entry entry in newEntries)
									if (entry != null && entry.Cell != null && entry.Area != null)
									{
										GridCell cell = entry.Cell;
										Area area = entry.Area;
										area.Height = offsetEnd - area.Top;
										if (area is Composition)
										{
											area.ResetScene();
											Composition col = (Composition)area;
											Composition.AlignHorizontal(col, cell.AlignmentResolved, Layout.Vertical);
											Composition.AlignVertical(col, cell.AlignmentResolved, Layout.Vertical);
										}
									}
								_activeHeight = offsetEnd - composition.Scene.Top;
							}
							composition.RestoreScene();

							// The state is set to FreshBreak so the call that continues after a
							// content break resumes there.
							if (contentBreak)
							{
								_state = MeasureState.FreshBreak;
								return MeasureResult.ContentBreak;
							}

							_state = MeasureState.End;
						}
						break;
					case MeasureState.Flush:
						{
							// Forced layout: the same column walk as Layout, but cell content
							// never triggers a break. Under MasterFlush every carried cell reuses
							// its earlier area.
							int start1 = composition.Content.Count;
							bool measuredAllEmptyCells1 = true;
							float height1 = 0f;
							int cellCounter1 = 0;
							int numCells1 = _cells.Count;
							GridColumnCollection columns1 = _grid.Columns;
							int columnIndex1 = 0;
							int numColumns1 = columns1.Count;
							SpanManager.Entry[] newEntries1 = new SpanManager.Entry[numColumns1];
							while (columnIndex1 < numColumns1)
							{
								GridColumn column1 = null;
								SpanManager.Entry entry1 = null;
								GridCell cell1 = null;
								Area area1 = null;

								if (spanManager != null)
									entry1 = spanManager[columnIndex1];
								int colSpan1 = 1;
								int skipCount1 = 1;
								bool skipCell1 = false;
								bool spanned1 = false;

								if (entry1 != null)
								{
									if (entry1.SkipCounter > 0 || cellCounter1 >= numCells1)
									{
										cell1 = entry1.Cell;
										if (cell1 == null)
											break;
										colSpan1 = cell1.ColSpan;
										skipCount1 = entry1.SkipCounter;
										spanned1 = true;
										if (!(mode != MeasureMode.MasterFlush && ((cell1.Measured == false || spanManager.FreshBreak) && !spanManager.BreakAhead)))
										{
											skipCell1 = true;
											area1 = entry1.Area;
										}
									}
								}

								if (!spanned1 && cellCounter1 >= numCells1)
									break;
								if (!spanned1)
								{
									cell1 = _cells[cellCounter1];
									colSpan1 = cell1.ColSpan;
									skipCount1 = cell1.RowSpan;
									cellCounter1 += 1;
								}

								entry1 = null;
								float colWidth1 = 0f;
								for (int col = 0; col < colSpan1 && columnIndex1 < numColumns1; columnIndex1 += 1, col += 1)
								{
									column1 = columns1[columnIndex1];

									if (entry1 == null)
									{
										entry1 = new SpanManager.Entry(skipCount1, cell1, null);
										newEntries1[columnIndex1] = entry1;
									}
									else
										newEntries1[columnIndex1] = new SpanManager.Entry(skipCount1, cell1, null);

									if (col == 0)
										composition.Scene.Left += column1.MarginsResolved.Left;

									colWidth1 += column1.ActiveWidth;
									if (col < colSpan1 - 1)
										colWidth1 += column1.MarginsResolved.Right;
									if (col > 0)
										colWidth1 += column1.MarginsResolved.Left;
								}

								if (!skipCell1)
								{
									bool emptyArea1 = true;
									if (!cell1.Measured)
									{
										cell1.ActiveWidth = colWidth1;
										int tempStart = composition.Content.Count;
										// Single-row cells, and all cells under MasterFlush, are
										// measured with MasterFlush; row-spanning cells in a plain
										// Flush are measured with Normal.
										if (mode == MeasureMode.MasterFlush || cell1.RowSpan == 1)
											cell1.Measure(composition, graphics, MeasureMode.MasterFlush);
										else
											cell1.Measure(composition, graphics, MeasureMode.Normal);
										int tempEnd = composition.Content.Count;
										if (tempStart < tempEnd)
										{
											area1 = composition.Content[composition.Content.Count - 1];
											if (!area1.Empty)
											{
                                                // Only single-row cells set the row height, so a
                                                // tall row-spanning cell does not stretch this row.
                                                if (cell1.RowSpan == 1)
                                                {
                                                    float tmpHeight = area1.Height;
                                                    if (height1 < tmpHeight)
                                                        height1 = tmpHeight;
                                                }
												measuredAllEmptyCells1 = false;
											}
											emptyArea1 = false;
										}
									}

									// Already measured cells, and cells that added no content, get
									// a placeholder area of the cell's width.
									if (emptyArea1)
									{
										area1 = new Area();
										area1.Left = composition.Scene.Left;
										area1.Top = composition.Scene.Top;
										area1.Width = cell1.ActiveWidth;
										area1.Borders = cell1.BordersResolved;
										area1.Paddings = cell1.Paddings;
										area1.Background = cell1.Background;
										composition.Content.Add(area1);
										area1.Parent = composition;
									}
								} // if !skipCell
								if (entry1 != null)
									entry1.Area = area1;
								composition.Scene.Left += cell1.ActiveWidth + column1.MarginsResolved.Right;
							}

							// Outside MasterFlush a row of only empty cells is rolled back. On the
							// first attempt it asks for a break; after a fresh break it falls
							// through to End and returns Ok with nothing added.
							if (mode != MeasureMode.MasterFlush && measuredAllEmptyCells1)
							{
								Reset();
								composition.Content.RemoveRange(start1, composition.Content.Count - start1);
								composition.RestoreScene();
								if (!_freshBreak)
								{
									_state = MeasureState.FreshBreak;
									return MeasureResult.BreakBefore;
								}
							}
							else
							{
								if (spanManager != null)
								{
									columnIndex1 = 0;
									foreach (SpanManager.Entry tempEntry1 in newEntries1)
									{
										if (tempEntry1 != null)
											spanManager[columnIndex1] = tempEntry1;
										columnIndex1 += 1;
									}
								}

								// A non-Auto height overrides the tallest single-row cell.
								if (_height.Type != HeightType.Auto)
									height1 = height;

								float offsetEnd = composition.Scene.Top + height1;
								// Under MasterFlush the row also grows to the bottom of areas
								// whose entries have SkipCounter 1, in Auto rows or for
								// row-spanning cells in fixed-height rows, and height1 is
								// recomputed from that.
								if (mode == MeasureMode.MasterFlush)
								{
									foreach (SpanManager.Entry entry1 in newEntries1)
									if (entry1 != null && entry1.Cell != null && entry1.Area != null)
									{
										if (_height.Type == HeightType.Auto || (_height.Type != HeightType.Auto && entry1.Cell.RowSpan > 1))
										if (entry1.SkipCounter == 1)
										{
											Area area = entry1.Area;
											float newOffset = area.Top + area.Height;
											if (offsetEnd < newOffset)
												offsetEnd = newOffset;
										}
									}
                                    height1 = offsetEnd - composition.Scene.Top;
								}
								foreach (SpanManager.Entry entry1 in newEntries1)
								if (entry1 != null && entry1.Cell != null && entry1.Area != null)
								{
									// Areas are stretched to offsetEnd and realigned for
									// single-row cells, and under MasterFlush also for entries
									// with SkipCounter 1.
									if ((mode == MeasureMode.MasterFlush && entry1.SkipCounter == 1) || entry1.Cell.RowSpan == 1)
									{
										GridCell cell = entry1.Cell;
										Area area = entry1.Area;
										area.Height = offsetEnd - area.Top;
										if (area is Composition)
										{
											area.ResetScene();
											Composition col = (Composition)area;
											Composition.AlignHorizontal(col, cell.AlignmentResolved, Layout.Vertical);
											Composition.AlignVertical(col, cell.AlignmentResolved, Layout.Vertical);
										}
									}
								}
								// Only MasterFlush advances the composition's ActiveHeight, by the
								// row height plus its margins; other modes leave it unchanged
								// here.
								if (mode == MeasureMode.MasterFlush)
									composition.ActiveHeight += height1 + MarginsResolved.Top + MarginsResolved.Bottom;
								_activeHeight = height1;
								composition.RestoreScene();
							}
							_state = MeasureState.End;
						}
						break;
				}
		}


		/// <summary>
		/// Measures without a span manager, so Layout equalizes cell heights itself and no span
		/// entries are read or written.
		/// </summary>
		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode)
		{
			return Measure(composition, graphics, mode, null);
		}


		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			foreach (GridCell cell in _cells)
				cell.Process(visitor);
			visitor.Exit(this);
		}


		/// <summary>
		/// Measure calls this when it rolls back a row, clearing each cell and the row height
		/// before the base reset.
		/// </summary>
		public override void Reset()
		{
			foreach (GridCell cell in _cells)
				cell.Reset();
			_activeHeight = 0;
			base.Reset();
		}

		#endregion //M

		#region P

		public override ElementType Type
		{
			get { return ElementType.GridRow; }
		}

		#endregion //P

		#region Private M
		/// <summary>
		/// Hook used by AddCell; when the grid has no pattern, new cells keep their own defaults.
		/// </summary>
		protected virtual void ApplyPattern(IGridCell cell)
		{
			if (_grid.Pattern != null)
				_grid.Pattern.Row.Cell.Apply(cell);
		}

		#endregion //Private M

		#endregion //Methods
	}
}
