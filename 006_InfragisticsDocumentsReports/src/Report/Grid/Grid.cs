/*
 * Lays out a table of columns and rows, with optional header, footer and divider bands, onto
 * report compositions. AddColumn and AddRow apply the current pattern to each new item before
 * adding it. The header, footer and divider exist only once their properties have been read.
 * GetBounds sums the per-column minimum and maximum widths that AdjustBounds collects, to report
 * how wide the grid can be, and Measure uses the same entries to share width among columns.
 * Measure is a resumable state machine: it places as many rows as fit, stores the next row index
 * in _marker, and returns a break result so the caller can call it again on fresh space. Reset
 * clears that progress.
 */
#region Using directives

using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

#endregion // Using directives

namespace Infragistics.Documents.Reports.Report.Grid
{
	/// <summary>
	/// Implements a grid element.
	/// </summary>
	internal class Grid : DecoratedBlock, IGrid
	{
		#region Fields

		/// <summary>
		/// Created on the first read of Header. HasHeader tests this field, so any read of Header
		/// turns the band on.
		/// </summary>
		private GridHeader _header;
		private GridFooter _footer;
		private GridDivider _divider;
		/// <summary>
		/// Column order matters: index C in Measure and AdjustBounds pairs each column with the
		/// BoundsManager and SpanManager entries at the same position.
		/// </summary>
		private GridColumnCollection _columns;
		private RowCollection _rows;
		private bool _keepSolid;
		private bool _stretch;
		/// <summary>
		/// Set by ApplyPattern. While it is non-null, AddColumn and AddRow apply its Column or Row
		/// part to each new item.
		/// </summary>
		private GridPattern _pattern;
		/// <summary>
		/// Tracks spans per column across rows. Measure's Create state builds it with one entry per
		/// column only when it is null, so spans carry over between Measure calls and across
		/// breaks. Reset sets it back to null.
		/// </summary>
		private SpanManager _spanManager;
		/// <summary>
		/// Counts grid pieces emitted by Measure. While it is zero no piece has been placed yet,
		/// which is the only time a non-repeating header is drawn.
		/// </summary>
		private int _bodyCounter;
		/// <summary>
		/// Index of the first row not yet placed. Layout and Flush start from it and store the next
		/// index when they finish, so a later Measure call resumes after a break.
		/// </summary>
		private int _marker;
		/// <summary>
		/// Set only through InitializeParent, which rejects null.
		/// </summary>
		private object parent;

		#endregion // Fields

		#region Initialization

		/// <summary>
		/// Header, footer, divider and pattern start as null; only the column and row collections
		/// are created here.
		/// </summary>
		public Grid( Report report )
			: base( report )
		{
			this._columns = new GridColumnCollection();
			this._rows = new RowCollection();
		}

		#endregion // Initialization

		#region Properties

		#region Columns

		public GridColumnCollection Columns
		{
			get { return this._columns; }
		}

		#endregion // Columns

		#region Divider

		public IGridDivider Divider
		{
			get
			{
				// Creating the band on demand means any read of Divider makes HasDivider true,
				// even before cells are added. Layout still skips a divider whose Cells collection
				// is empty.
				if ( this._divider == null )
				{
					this._divider = new GridDivider( this._report, this );
				}
				return this._divider;
			}
		}

		#endregion // Divider

		#region Footer

		public IGridFooter Footer
		{
			get
			{
				if ( this._footer == null )
				{
					this._footer = new GridFooter( this._report, this );
				}
				return this._footer;
			}
		}

		#endregion // Footer

		#region HasDivider

		/// <summary>
		/// Used inside this class instead of Divider, so that checking for the band does not create
		/// it.
		/// </summary>
		internal bool HasDivider
		{
			get { return this._divider != null; }
		}

		#endregion // HasDivider

		#region HasFooter

		internal bool HasFooter
		{
			get { return this._footer != null; }
		}

		#endregion // HasFooter

		#region HasHeader

		internal bool HasHeader
		{
			get { return this._header != null; }
		}

		#endregion // HasHeader

		#region Header

		public IGridHeader Header
		{
			get
			{
				if ( this._header == null )
				{
					this._header = new GridHeader( this._report, this );
				}
				return this._header;
			}
		}

		#endregion // Header

		#region KeepSolid

		/// <summary>
		/// When true, Measure's Layout does not split the grid in space that is not fresh. A break
		/// there resets every row placed in that call and asks for fresh space with BreakBefore.
		/// KeepWithNext batching is not used in this mode.
		/// </summary>
		public bool KeepSolid
		{
			get { return this._keepSolid; }
			set { this._keepSolid = value; }
		}

		#endregion // KeepSolid

		#region Parent

		public object Parent
		{
			get { return this.parent; }
		}

		#endregion // Parent

		#region Pattern

		public GridPattern Pattern
		{
			get { return this._pattern; }
		}

		#endregion // Pattern

		#region Rows

		public RowCollection Rows
		{
			get { return this._rows; }
		}

		#endregion // Rows

		#region Stretch

		/// <summary>
		/// When true, Measure keeps the body at its full reserved height and stretches the open
		/// cell areas down to its bottom. When false, unused body height is cut off.
		/// </summary>
		public bool Stretch
		{
			get { return this._stretch; }
			set { this._stretch = value; }
		}

		#endregion // Stretch

		#region Type

		public override ElementType Type { get { return ElementType.Grid; } }

		#endregion // Type

		#endregion // Properties

		#region Methods

		#region AdjustBounds

		/// <summary>
		/// Feeds the header, footer and divider cells, and then each row, into boundsManager so
		/// that it holds minimum and maximum widths per column. Bands without cells are skipped.
		/// boundsManager.Reset follows each band and boundsManager.Next follows each row. GetBounds
		/// and Measure then read one entry per column.
		/// </summary>
		private void AdjustBounds(
			Composition composition,
			Graphics.IGraphics graphics,
			BoundsManager boundsManager
			)
		{
			if ( this.HasHeader && this._header.Cells.Count > 0 )
			{
				this._header.AdjustBounds( composition, graphics, boundsManager );
				boundsManager.Reset();
			}

			if ( this.HasFooter && this._footer.Cells.Count > 0 )
			{
				this._footer.AdjustBounds( composition, graphics, boundsManager );
				boundsManager.Reset();
			}

			if ( this.HasDivider && this._divider.Cells.Count > 0 )
			{
				this._divider.AdjustBounds( composition, graphics, boundsManager );
				boundsManager.Reset();
			}

			foreach ( GridRow row in this._rows )
			{
				row.AdjustBounds( composition, graphics, boundsManager );
				boundsManager.Next();
			}
		}

		#endregion // AdjustBounds

		#region AddColumn

		/// <summary>
		/// The pattern is applied before the column is added and returned, so settings made on the
		/// returned column afterwards take precedence.
		/// </summary>
		public IGridColumn AddColumn()
		{
			GridColumn column = new GridColumn( this._report, this );

			if ( this._pattern != null )
			{
				this._pattern.Column.Apply( column );
			}

			this._columns.Add( column );
			column.InitializeParent( this );

			return column;
		}

		#endregion // AddColumn

		#region AddRow

		/// <summary>
		/// Mirrors AddColumn: the pattern's Row part is applied first, then the row is added and
		/// given this grid as its parent.
		/// </summary>
		public IGridRow AddRow()
		{
			GridRow row = new GridRow( this._report, this );

			if ( this._pattern != null )
			{
				this._pattern.Row.Apply( row );
			}

			this._rows.Add( row );
			row.InitializeParent( this );

			return row;
		}

		#endregion // AddRow

		#region ApplyPattern

		/// <summary>
		/// Stores the pattern for later AddColumn and AddRow calls and applies it to the grid now.
		/// Passing null only clears the stored pattern; nothing is applied.
		/// </summary>
		public void ApplyPattern( GridPattern pattern )
		{
			this._pattern = pattern;

			if ( this._pattern != null )
			{
				this._pattern.Apply( this );
			}
		}

		#endregion // ApplyPattern

		#region InitializeParent

		public void InitializeParent( object parent )
		{
			if ( parent == null )
			{
				throw new ArgumentNullException( "parent" );
			}

			this.parent = parent;
		}

		#endregion // InitializeParent

		#region GetBounds

		/// <summary>
		/// A fresh BoundsManager sized to the column count is used, so each query starts with no
		/// earlier entries.
		/// </summary>
		public override Bounds GetBounds( Projection.Composition composition, Graphics.IGraphics graphics )
		{
			return this.GetBounds( composition, graphics, new BoundsManager( this._columns.Count ) );
		}

		/// <summary>
		/// Returns the grid's minimum and maximum widths, margins included, chosen by width type.
		/// Fixed uses the value for both. Relative takes a percentage of the scene width less
		/// margins as the maximum and leaves the minimum at 0 before any constraint. Max uses the
		/// full available width. Auto sums the column entries and adds paddings and half of each
		/// side border's pen width. Example: Relative 50 on a 500-wide scene with margins of 10 and
		/// 10 gives a maximum of (500-20)*0.5 = 240, returned as 260 once the margins are added
		/// back.
		/// </summary>
		private Bounds GetBounds(
			Composition composition,
			Graphics.IGraphics graphics,
			BoundsManager boundsManager
			)
		{
			float cellWidth = 0;
			float cellMaxWidth = 0;
			float horizontalMargin = this._margins == null
				? 0
				: this._margins.Left + this._margins.Right
			;

			switch ( this._width.Type )
			{
				case WidthType.Fixed:
					cellWidth = ( (FixedWidth)this._width ).Value;
					cellMaxWidth = cellWidth;
					break;
				case WidthType.Relative:
					RelativeWidth relativeWidth = (RelativeWidth)this._width;
					cellMaxWidth = composition.Scene.Width - horizontalMargin;
					cellMaxWidth *= relativeWidth.Value / 100;
					if ( relativeWidth.Constraint != null )
					{
						// The constraint is also applied to the zero minimum, so a constraint can
						// raise the minimum above 0.
						cellWidth = relativeWidth.Constraint.Apply( cellWidth );
						cellMaxWidth = relativeWidth.Constraint.Apply( cellMaxWidth );
					}
					break;
				case WidthType.Max:
					cellMaxWidth = composition.Scene.Width - horizontalMargin;
					break;
				case WidthType.Auto:
					// Only Auto fills boundsManager here. The other width types leave it empty for
					// the caller.
					this.AdjustBounds( composition, graphics, boundsManager );
					for ( int C = 0, E = this._columns.Count; C < E; C++ )
					{
						BoundsManager.Entry entry = boundsManager[ C ];
						cellWidth += entry.Min;
						cellMaxWidth += entry.Max;
					}
					if ( this._paddings != null )
					{
						horizontalMargin += this._paddings.Left + this._paddings.Right;
					}
					if ( this.BordersResolved.HasLeft && this.BordersResolved.Left.Pen != null )
					{
						horizontalMargin += this.BordersResolved.Left.Pen.Width / 2;
					}
					if ( this.BordersResolved.HasRight && this.BordersResolved.Right.Pen != null )
					{
						horizontalMargin += this.BordersResolved.Right.Pen.Width / 2;
					}
					break;
				default:
					break;
			}

			return new Bounds(
				cellWidth + horizontalMargin,
				cellMaxWidth + horizontalMargin
			);
		}

		#endregion // GetBounds

		#region Measure

		/// <summary>
		/// Places the grid into composition. It returns Ok when every remaining row is placed,
		/// BreakBefore when nothing could be placed here, and ContentBreak when a piece was cut and
		/// the rest must continue on fresh space. Width and height are worked out first. Then the
		/// inherited _state steps through Start or FreshBreak, CheckOffset, Create, Layout or
		/// Flush, and End. The state is left at FreshBreak before any break is returned, so the
		/// next call resumes from the row stored in _marker.
		/// </summary>
		public override MeasureResult Measure(
			Composition composition,
			Graphics.IGraphics graphics,
			MeasureMode mode )
		{
			// scenes

			Composition bodyComposition = null;
			// These compositions live only for this call. Every path into Layout or Flush passes
			// through Create first, and Create builds them.
			Composition headerComposition = null;
			Composition footerComposition = null;
			Composition dividerComposition = null;
			Composition gridComposition = null;

			// get width

			BoundsManager boundsManager = new BoundsManager( this._columns.Count );
			float width = 0;

			// Every non-Auto case still runs AdjustBounds, because Create needs the per-column
			// entries to share out the width. Auto gets those entries through GetBounds.
			switch ( this._width.Type )
			{
				case WidthType.Fixed:
					width = ( (FixedWidth)this._width ).Value;
					this.AdjustBounds( composition, graphics, boundsManager );
					break;
				case WidthType.Relative:
					RelativeWidth relativeWidthConstraint = (RelativeWidth)this._width;
					width = composition.Scene.Width;
					if ( this._margins != null )
					{
						width -= this._margins.Left + this._margins.Right;
					}
					// Example: a scene width of 600, margins of 20 and 20, and Relative 50 give
					// (600-40)*0.5 = 280, before any constraint is applied.
					width *= relativeWidthConstraint.Value / 100;
					if ( relativeWidthConstraint.Constraint != null )
					{
						width = relativeWidthConstraint.Constraint.Apply( width );
					}
					this.AdjustBounds( composition, graphics, boundsManager );
					break;
				case WidthType.Max:
					width = composition.Scene.Width;
					if ( this._margins != null )
					{
						width -= this._margins.Left + this._margins.Right;
					}
					this.AdjustBounds( composition, graphics, boundsManager );
					break;
				case WidthType.Auto:
					// GetBounds adds the margins in, so they are taken out again after fitting to
					// the scene width.
					width = this.GetBounds( composition, graphics, boundsManager ).Fit( composition.Scene.Width );
					if ( this._margins != null )
					{
						width -= this._margins.Left + this._margins.Right;
					}
					break;
				default:
					break;
			}

			// Wide margins can push the width below zero, so it is clamped at zero.
			if ( width < 0 )
			{
				width = 0;
			}

			// get height

			float height = 65535;

			// When the height type is Auto and the mode is MasterFlush, none of these cases
			// changes height, so the value set above is kept.
			switch ( this._height.Type )
			{
				case HeightType.Fixed:
					height = ( (FixedHeight)this._height ).Value;
					break;
				case HeightType.Relative:
					RelativeHeight relativeHeight = (RelativeHeight)this._height;
					height = composition.ResidualHeight;
					if ( this._margins != null )
					{
						height -= this._margins.Top + this._margins.Bottom;
					}
					height *= relativeHeight.Value / 100;
					if ( relativeHeight.Constraint != null )
					{
						height = relativeHeight.Constraint.Apply( height );
					}
					break;
				case HeightType.Max:
					height = composition.ResidualHeight;
					if ( this._margins != null )
					{
						height -= this._margins.Top + this._margins.Bottom;
					}
					break;
				case HeightType.Auto:
					if ( mode != MeasureMode.MasterFlush )
					{
						height = composition.ResidualHeight;
						if ( this._margins != null )
						{
							height -= this._margins.Top + this._margins.Bottom;
						}
					}
					break;
				default:
					break;
			}

			// Subtracting margins can make the height negative, so it is clamped at zero.
			if ( height < 0 )
			{
				height = 0;
			}

			// measure

			while ( this._state != MeasureState.End )
			{
				switch ( this._state )
				{
					// Start and FreshBreak differ only in _freshBreak, which tells Layout whether
					// the grid sits at the top of fresh space. Normal mode checks for room first.
					// Flush ends at once when no residual height is left. MasterFlush goes
					// straight to Create.
					case MeasureState.Start:
						this._freshBreak = false;
						switch ( mode )
						{
							case MeasureMode.Normal:
								this._state = MeasureState.CheckOffset;
								break;
							case MeasureMode.Flush:
								if ( composition.ResidualHeight > 0 )
								{
									this._state = MeasureState.Create;
								}
								else
								{
									this._state = MeasureState.End;
								}
								break;
							case MeasureMode.MasterFlush:
								this._state = MeasureState.Create;
								break;
							default:
								break;
						}
						break;

					case MeasureState.FreshBreak:
						this._freshBreak = true;
						switch ( mode )
						{
							case MeasureMode.Normal:
								this._state = MeasureState.CheckOffset;
								break;
							case MeasureMode.Flush:
								if ( composition.ResidualHeight > 0 )
								{
									this._state = MeasureState.Create;
								}
								else
								{
									this._state = MeasureState.End;
								}
								break;
							case MeasureMode.MasterFlush:
								this._state = MeasureState.Create;
								break;
							default:
								break;
						}
						break;

					// The needed room is the margins, plus the full height when the height type is
					// not Auto. Example: margins of 5 and 5 with a fixed height of 100 need 110.
					// With a residual of 80, the state becomes FreshBreak and BreakBefore is
					// returned, so the next call starts with _freshBreak set.
					case MeasureState.CheckOffset:
						float neededHeight = this._margins == null
							? 0
							: this._margins.Top + this._margins.Bottom
							;
						if ( this._height.Type != HeightType.Auto )
						{
							neededHeight += height;
						}
						if ( composition.ResidualHeight < neededHeight )
						{
							this._state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						this._state = MeasureState.Create;
						break;

					// Builds the composition for this piece of the grid, sized to the width and
					// height computed above and carrying the grid's borders, margins, paddings and
					// background.
					case MeasureState.Create:
						gridComposition = new Composition();
						gridComposition.Parent = composition;
						gridComposition.Left = composition.Scene.Left;
						gridComposition.Top = composition.Scene.Top;
						gridComposition.Width = width;
						gridComposition.Height = height;
						gridComposition.Borders = this.BordersResolved;
						gridComposition.Margins = this._margins;
						gridComposition.Paddings = this._paddings;
						gridComposition.Background = this._background;
						// Without a panel, the grid goes below the content already placed in
						// composition and is shifted by its margins. Inside a panel, its position
						// and rotation come from the panel's attached Left, Top and Angle values,
						// and margins are not added.
						if ( this._panel == null )
						{
							if ( this._margins != null )
							{
								gridComposition.Left += this._margins.Left;
								gridComposition.Top += composition.ActiveHeight + this._margins.Top;
							}
							else
							{
								gridComposition.Top += composition.ActiveHeight;
							}
						}
						else
						{
							PropertyCollection properties = this._panel.AttachedProperties[ this ];
							gridComposition.Left += properties.GetValue( "Left", 0f );
							gridComposition.Top += properties.GetValue( "Top", 0f );
							gridComposition.RotationAngle = properties.GetValue( "Angle", 0f );
						}
						gridComposition.ResetScene();

						// Created only once, so spans still running from the previous piece are
						// kept.
						if ( this._spanManager == null )
						{
							this._spanManager = new SpanManager( this._columns.Count );
						}
						// Fixed columns get their own width. The other columns share what is left
						// in proportion to their maximum entries. Example: scene width 400, a
						// Fixed column whose entry maximum is 100, and two other columns with
						// maximums of 50 and 150. The remaining width is 300, so the shares are
						// 300*50/200 = 75 and 300*150/200 = 225, each less that column's left and
						// right margins.
						float fixedWidth = 0;
						float absoluteWidth = 0;
						int C = 0;
						foreach ( GridColumn column in this._columns )
						{
							BoundsManager.Entry entry = boundsManager[ C ];
							switch ( column.Width.Type )
							{
								case WidthType.Fixed:
									fixedWidth += entry.Max;
									break;
								case WidthType.Relative:
								case WidthType.Max:
								case WidthType.Auto:
									absoluteWidth += entry.Max;
									break;
								default:
									break;
							}
							C++;
						}
						float remainingWidth = gridComposition.Scene.Width - fixedWidth;
						if ( remainingWidth < 0 )
						{
							remainingWidth = 0;
						}
						C = 0;
						foreach ( GridColumn column in this._columns )
						{
							BoundsManager.Entry entry = boundsManager[ C ];
							switch ( column.Width.Type )
							{
								case WidthType.Fixed:
									column.ActiveWidth = ( (FixedWidth)column.Width ).Value;
									break;
								case WidthType.Relative:
								case WidthType.Max:
								case WidthType.Auto:
									// If no non-Fixed column reports a positive maximum, those
									// columns keep whatever ActiveWidth they already had.
									if ( absoluteWidth > 0 )
									{
										column.ActiveWidth = ( entry.Max * remainingWidth / absoluteWidth )
											- column.MarginsResolved.Left - column.MarginsResolved.Right
										;
									}
									break;
								default:
									break;
							}
							C++;
						}

						// The body starts with the full grid scene. The header, footer and divider
						// heights are subtracted from it below.
						bodyComposition = new Composition();
						bodyComposition.Parent = gridComposition;
						bodyComposition.Left = gridComposition.Scene.Left;
						bodyComposition.Top = gridComposition.Scene.Top;
						bodyComposition.Width = gridComposition.Scene.Width;
						bodyComposition.Height = gridComposition.Scene.Height;

						// Only Normal mode with Auto height lays rows out one by one with breaks.
						// Every other combination flushes all remaining rows into this single
						// piece.
						if ( mode == MeasureMode.Normal
							&& this._height.Type == HeightType.Auto )
						{
							this._state = MeasureState.Layout;
						}
						else
						{
							this._state = MeasureState.Flush;
						}

						// The header is measured in MasterFlush mode on a Fake composition only to
						// learn its height, and that height is taken from the body. It appears on
						// every piece when it repeats, otherwise only while no piece has yet been
						// emitted.
						if ( this.HasHeader && this._header.Cells.Count > 0 )
						{
							if ( this._header.Repeat || this._bodyCounter == 0 )
							{
								headerComposition = new Composition();
								headerComposition.Parent = gridComposition;
								headerComposition.Fake = true;
								headerComposition.Left = gridComposition.Scene.Left;
								headerComposition.Top = gridComposition.Scene.Top;
								headerComposition.Width = gridComposition.Scene.Width;
								headerComposition.Height = gridComposition.Scene.Height;
								headerComposition.ResetScene();
								this._header.Reset();
								this._header.Measure( headerComposition, graphics, MeasureMode.MasterFlush );
								headerComposition.Height = this._header.ActiveHeight
									+ this._header.MarginsResolved.Top + this._header.MarginsResolved.Bottom
									;
								bodyComposition.Height -= headerComposition.Height;
							}
						}

						if ( this.HasFooter && this._footer.Cells.Count > 0 )
						{
							// A repeating footer is reserved here. A non-repeating one is reserved
							// here only in Flush; Layout reserves it when it reaches the last row.
							if ( this._footer.Repeat || this._state == MeasureState.Flush )
							{
								footerComposition = new Composition();
								footerComposition.Parent = gridComposition;
								footerComposition.Fake = true;
								footerComposition.Left = gridComposition.Scene.Left;
								footerComposition.Top = gridComposition.Scene.Top;
								footerComposition.Width = gridComposition.Scene.Width;
								footerComposition.Height = gridComposition.Scene.Height;
								footerComposition.ResetScene();
								this._footer.Reset();
								this._footer.Measure( footerComposition, graphics, MeasureMode.MasterFlush );
								footerComposition.Height = this._footer.ActiveHeight
									+ this._footer.MarginsResolved.Top + this._footer.MarginsResolved.Bottom
									;
								bodyComposition.Height -= footerComposition.Height;
							}
						}

						// Divider space is reserved only in Layout, because only a piece that
						// breaks shows the divider. If no break happens and Stretch is on, the
						// space is given back to the body later.
						if ( this.HasDivider && this._divider.Cells.Count > 0 && this._state == MeasureState.Layout )
						{
							dividerComposition = new Composition();
							dividerComposition.Parent = gridComposition;
							dividerComposition.Fake = true;
							dividerComposition.Left = gridComposition.Scene.Left;
							dividerComposition.Top = gridComposition.Scene.Top;
							dividerComposition.Width = gridComposition.Scene.Width;
							dividerComposition.Height = gridComposition.Scene.Height;
							dividerComposition.ResetScene();
							this._divider.Reset();
							this._divider.Measure( dividerComposition, graphics, MeasureMode.MasterFlush );
							dividerComposition.Height = this._divider.ActiveHeight
								+ this._divider.MarginsResolved.Top + this._divider.MarginsResolved.Bottom
								;
							bodyComposition.Height -= dividerComposition.Height;
						}

						// Runs after all reservations, so the body's scene follows its reduced
						// height.
						bodyComposition.ResetScene();

						break;

					// Measures rows from _marker into bodyComposition until one breaks or all are
					// placed. R is the current row. gridBreak ends the loop and makes this call
					// return ContentBreak. hasHeight records that a broken row has an explicit
					// height.
					case MeasureState.Layout:
						bool gridBreak = false;
						bool hasHeight = false;
						int R = this._marker;
						int rowCount = this._rows.Count;
						int S = 0;
						int columnCount = this._columns.Count;
						// Marks the span state so that Rollback can return to it if this piece is
						// given up.
						this._spanManager.Mark();
						if ( this._keepSolid )
						{
							while ( gridBreak == false && R < rowCount )
							{
								GridRow gridRow = this._rows[ R ];
								// A non-repeating footer is reserved only on reaching the last
								// row. It shrinks both the body height and its scene height, and
								// each is clamped at zero.
								if ( R == rowCount - 1
									&& this.HasFooter && this._footer.Cells.Count > 0
									&& !this._footer.Repeat )
								{
									footerComposition = new Projection.Composition();
									footerComposition.Parent = gridComposition;
									footerComposition.Fake = true;
									footerComposition.Left = gridComposition.Scene.Left;
									footerComposition.Top = gridComposition.Scene.Top;
									footerComposition.Width = gridComposition.Scene.Width;
									footerComposition.Height = gridComposition.Scene.Height;
									footerComposition.ResetScene();
									this._footer.Reset();
									this._footer.Measure( footerComposition, graphics, MeasureMode.MasterFlush );
									footerComposition.Height = this._footer.ActiveHeight
										+ this._footer.MarginsResolved.Top + this._footer.MarginsResolved.Bottom
										;
									bodyComposition.Height -= footerComposition.Height;
									bodyComposition.Scene.Height -= footerComposition.Height;
									if ( bodyComposition.Height < 0 )
									{
										bodyComposition.Height = 0;
									}
									if ( bodyComposition.Scene.Height < 0 )
									{
										bodyComposition.Scene.Height = 0;
									}
								}
								MeasureResult rowResult = gridRow.Measure( bodyComposition, graphics, MeasureMode.Normal, this._spanManager );
								// The span manager's FreshBreak flag covers only the first row
								// measured after a break, so it is cleared after every row.
								_spanManager.FreshBreak = false;
								if ( rowResult == MeasureResult.BreakBefore || rowResult == MeasureResult.ContentBreak )
								{
									gridBreak = true;
									this._spanManager.BreakAhead = false;
									// In KeepSolid mode, a break outside fresh space resets every
									// row measured in this call, rolls the spans back and asks to
									// start over on fresh space. gridComposition has not been
									// added to composition yet, so nothing of this piece is kept.
									if ( !this._freshBreak )
									{
										for ( int r = this._marker; r <= R; r++ )
										{
											gridRow = this._rows[ r ];
											gridRow.Reset();
										}
										this._spanManager.Rollback();
										this._spanManager.FreshBreak = true;
										this._state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									}
									else if ( this._marker == R && rowResult == MeasureResult.BreakBefore )
									{
										// there's nothing we can do if a height
										// of a fresh-break row is too big
										this._spanManager.Rollback();
										this._spanManager.FreshBreak = true;
										this._state = MeasureState.FreshBreak;
										return MeasureResult.BreakBefore;
									} // else do nothing
									// If no column has a span with SkipCounter 1 whose cell is
									// still unmeasured, the broken row is stepped past and the
									// loop goes on with BreakAhead set, rather than ending the
									// piece at this row.
									if ( rowResult == MeasureResult.ContentBreak )
									{
										S = 0;
										bool hasSolidSpan = false;
										while ( hasSolidSpan == false && S < columnCount )
										{
											SpanManager.Entry spanner = this._spanManager[ S ];
											if ( spanner.SkipCounter == 1 )
											{
												GridCell spannedCell = spanner.Cell;
												if ( spannedCell != null && !spannedCell.Measured )
												{
													hasSolidSpan = true;
												}
											}
											S++;
										}
										if ( !hasSolidSpan )
										{
											R++;
											gridBreak = false;
											this._spanManager.BreakAhead = true;
											this._spanManager.Next();
										}
									}
									if ( gridRow.Height != null )
									{
										hasHeight = true;
									}
								}
								else if ( rowResult == MeasureResult.Ok )
								{
									// After a row fits, BreakAhead is set if any span still has
									// more than one row to go with an unmeasured cell.
									S = 0;
									bool hasEndingSpan = false;
									while ( hasEndingSpan == false && S < columnCount )
									{
										SpanManager.Entry spanner = this._spanManager[ S ];
										if ( spanner.SkipCounter > 1 )
										{
											GridCell spannedCell = spanner.Cell;
											if ( spannedCell != null && !spannedCell.Measured )
											{
												hasEndingSpan = true;
											}
										}
										S++;
									}
									if ( hasEndingSpan )
									{
										this._spanManager.BreakAhead = true;
									}
									R++;
									this._spanManager.Next();
								} // else: continue

								// Starts the row's bottom edge. For a row with a Height, and no
								// earlier explicit-height break, it begins below the used body
								// height plus the row's top margin and height. The cell-area loop
								// below can then push it lower.
								float rowBottom = 0;
								if ( !hasHeight && gridRow.Height != null )
								{
									rowBottom = bodyComposition.Scene.Top
										+ bodyComposition.ActiveHeight + gridRow.MarginsResolved.Top + gridRow.ActiveHeight
									;
								}

								// Cells of an Auto-height row, or of a broken explicit-height row,
								// all count toward the bottom. Otherwise only cells spanning
								// several rows can push it lower.
								bool needsHeight = gridRow.Height.Type == HeightType.Auto || hasHeight;

								S = 0;
								for ( ; S < columnCount; S++ )
								{
									SpanManager.Entry spanner = this._spanManager[ S ];
									if ( spanner.Cell != null && spanner.Area != null )
									{
										if ( needsHeight
											|| ( !needsHeight && spanner.Cell.RowSpan > 1 )
											)
										{
											// Areas of spans that are still continuing
											// (SkipCounter above 0) are skipped unless the piece
											// is breaking; in that case every area is closed off
											// at this row.
											if ( gridBreak || ( !gridBreak && spanner.SkipCounter == 0 ) )
											{
												Area area = spanner.Area;
												float areaBottom = area.Top + area.Height;
												if ( rowBottom < areaBottom )
												{
													rowBottom = areaBottom;
												}
											}
										}
									}
								}

								// Every counted area is stretched to rowBottom, so the cells of a
								// row share one bottom edge. Composition areas are then re-aligned
								// within their new height.
								S = 0;
								for ( ; S < columnCount; S++ )
								{
									SpanManager.Entry spanner = this._spanManager[ S ];
									if ( spanner.Cell != null && spanner.Area != null )
									{
										if ( gridBreak || ( !gridBreak && spanner.SkipCounter == 0 ) )
										{
											GridCell gridCell = spanner.Cell;
											Area area = spanner.Area;
											area.Height = rowBottom - area.Top;
											if ( area is Composition )
											{
												area.ResetScene();
												Composition projection = (Composition)area;
												Composition.AlignHorizontal( projection, gridCell.AlignmentResolved, Layout.Vertical );
												Composition.AlignVertical( projection, gridCell.AlignmentResolved, Layout.Vertical );
											}
										}
									}
								}

								// The body's used height becomes the row's bottom edge, measured
								// from the scene top, plus the row's bottom margin.
								bodyComposition.ActiveHeight = rowBottom
									- bodyComposition.Scene.Top
									+ gridRow.MarginsResolved.Bottom
								;
							} // while
						}
						else // has height
						{
							// The default path, used when KeepSolid is off. Rows with KeepWithNext
							// form batches. The local freshBreak starts as _freshBreak and turns
							// false once any row has been placed.
							bool freshBreak = this._freshBreak;
							// A value of -1 means no batch is open.
							int keepWithNextBatchStartIndex = -1;
							while ( gridBreak == false && R < rowCount )
							{
								GridRow gridRow = this._rows[ R ];
								if ( R == rowCount - 1
									&& this.HasFooter && this._footer.Cells.Count > 0
									&& !this._footer.Repeat )
								{
									footerComposition = new Projection.Composition();
									footerComposition.Parent = gridComposition;
									footerComposition.Fake = true;
									footerComposition.Left = gridComposition.Scene.Left;
									footerComposition.Top = gridComposition.Scene.Top;
									footerComposition.Width = gridComposition.Scene.Width;
									footerComposition.Height = gridComposition.Scene.Height;
									footerComposition.ResetScene();
									this._footer.Reset();
									this._footer.Measure( footerComposition, graphics, MeasureMode.MasterFlush );
									footerComposition.Height = this._footer.ActiveHeight
										+ this._footer.MarginsResolved.Top + this._footer.MarginsResolved.Bottom
										;
									bodyComposition.Height -= footerComposition.Height;
									bodyComposition.Scene.Height -= footerComposition.Height;
									if ( bodyComposition.Height < 0 )
									{
										bodyComposition.Height = 0;
									}
									if ( bodyComposition.Scene.Height < 0 )
									{
										bodyComposition.Scene.Height = 0;
									}
								}
								// if not a fresh break and this row starts a keep-with-next batch
								if ( !freshBreak && gridRow.KeepWithNext && keepWithNextBatchStartIndex == -1 )
								{
									// Marks on both the body and the span manager at the batch's
									// first row let a later break roll the whole batch back. No
									// batch is opened while still on fresh space.
									keepWithNextBatchStartIndex = R;
									bodyComposition.Mark();
									this._spanManager.Mark();
								}
								MeasureResult rowResult = gridRow.Measure( bodyComposition, graphics, MeasureMode.Normal, this._spanManager );
								_spanManager.FreshBreak = false;
								if ( rowResult != MeasureResult.Ok )
								{
									if ( freshBreak && rowResult == MeasureResult.BreakBefore )
									{
										// we can't wait for a clean break for any longer
										// so we lay it out, column by column, to the flush bottom 
										gridRow.Measure( bodyComposition, graphics, MeasureMode.Flush, this._spanManager );
										// Forcing the row ends any open batch. R moves past the
										// row so it is not measured again.
										keepWithNextBatchStartIndex = -1;
										R++;
										if ( R < rowCount )
										{
											// tell ourselves to break, so next time
											// we'll not get here and theoretically we
											// will get a clean break ahead of the row
											// that didn't fit even if shoved down
											gridBreak = true;
										} // else: no point, we'll let the grid layout break down
									}
									else
									{
										if ( this._marker == R && rowResult == MeasureResult.BreakBefore )
										{
											// there's nothing we can do if a height
											// of a fresh-break row is too big
											this._spanManager.Rollback();
											this._spanManager.FreshBreak = true;
											this._spanManager.BreakAhead = false;
											this._state = MeasureState.FreshBreak;
											return MeasureResult.BreakBefore;
										}
										bool rollbackDone = false;
										// A break inside an open batch undoes the batch when the
										// breaking row keeps with the next one or did not fit at
										// all. The body and spans roll back to the batch marks,
										// the batch's rows are reset and R returns to its first
										// row, so the whole batch moves to the next piece.
										if ( rowResult == MeasureResult.BreakBefore || rowResult == MeasureResult.ContentBreak )
										{
											if ( keepWithNextBatchStartIndex >= 0 && ( gridRow.KeepWithNext || rowResult == MeasureResult.BreakBefore ) )
											{
												bodyComposition.Rollback();
												this._spanManager.Rollback();
												rollbackDone = true;
												for ( int r = keepWithNextBatchStartIndex; r <= R; r++ )
												{
													gridRow = this._rows[ r ];
													gridRow.Reset();
												}
												R = keepWithNextBatchStartIndex;
												keepWithNextBatchStartIndex = -1;
											}
										}
										else
										{
											// Any other non-Ok result closes the open batch
											// without a rollback.
											keepWithNextBatchStartIndex = -1;
										}
										gridBreak = true;
										this._spanManager.BreakAhead = false;
										// Skipped after a rollback, because R then points at the
										// batch's first row rather than at the broken row.
										if ( !rollbackDone && rowResult == MeasureResult.ContentBreak )
										{
											S = 0;
											bool hasSolidSpan = false;
											while ( hasSolidSpan == false && S < columnCount )
											{
												SpanManager.Entry spanner = this._spanManager[ S ];
												if ( spanner.SkipCounter == 1 )
												{
													GridCell spannedCell = spanner.Cell;
													if ( spannedCell != null && !spannedCell.Measured )
													{
														hasSolidSpan = true;
													}
												}
												S++;
											}
											if ( !hasSolidSpan )
											{
												R++;
												freshBreak = false;
												gridBreak = false;
												this._spanManager.BreakAhead = true;
												this._spanManager.Next();
											}
										}
										if ( gridRow.Height != null )
										{
											hasHeight = true;
										}
									}
								}
								else
								{
									// Same span check as for a fitting row in KeepSolid mode.
									// Placing any row also clears the local freshBreak.
									S = 0;
									bool hasEndingSpan = false;
									while ( hasEndingSpan == false && S < columnCount )
									{
										SpanManager.Entry spanner = this._spanManager[ S ];
										if ( spanner.SkipCounter > 1 )
										{
											GridCell spannedCell = spanner.Cell;
											if ( spannedCell != null && !spannedCell.Measured )
											{
												hasEndingSpan = true;
											}
										}
										S++;
									}
									if ( hasEndingSpan )
									{
										this._spanManager.BreakAhead = true;
									}
									R++;
									freshBreak = false;
									this._spanManager.Next();
								} // else: continue

								// Example: with a scene top of 10, a used height of 40, a top
								// margin of 2 and a row height of 20, the start is 72. A cell area
								// ending at 80 raises it to 80, and ActiveHeight becomes 80-10
								// plus the bottom margin.
								float rowBottom = bodyComposition.Scene.Top;
								if ( !hasHeight && gridRow.Height != null )
								{
									rowBottom += bodyComposition.ActiveHeight + gridRow.ActiveHeight + gridRow.MarginsResolved.Top;
								}

								bool needsHeight = gridRow.Height.Type == HeightType.Auto || hasHeight;

								S = 0;
								for ( ; S < columnCount; S++ )
								{
									SpanManager.Entry spanner = this._spanManager[ S ];
									if ( spanner.Cell != null && spanner.Area != null )
									{
										if ( needsHeight
											|| ( !needsHeight && spanner.Cell.RowSpan > 1 )
											)
										{
											if ( gridBreak || ( !gridBreak && spanner.SkipCounter == 0 ) )
											{
												Area area = spanner.Area;
												float areaBottom = area.Top + area.Height;
												if( rowBottom < areaBottom )
												{
													rowBottom = areaBottom;
												}
											}
										}
									}
								}

								S = 0;
								for ( ; S < columnCount; S++ )
								{
									SpanManager.Entry spanner = this._spanManager[ S ];
									if ( spanner.Cell != null && spanner.Area != null )
									{
										if ( gridBreak || ( !gridBreak && spanner.SkipCounter == 0 ) )
										{
											GridCell gridCell = spanner.Cell;
											Area area = spanner.Area;
											area.Height = rowBottom - area.Top;
											if ( area is Composition )
											{
												area.ResetScene();
												Composition.AlignHorizontal( (Composition)area, gridCell.AlignmentResolved, Layout.Vertical );
												Composition.AlignVertical( (Composition)area, gridCell.AlignmentResolved, Layout.Vertical );
											}
										}
									}
								}

								bodyComposition.ActiveHeight = rowBottom
									- bodyComposition.Scene.Top
									+ gridRow.MarginsResolved.Bottom
								;
								// A row without KeepWithNext closes the batch, so a batch covers a
								// run of KeepWithNext rows plus the row that follows them.
								if ( !gridRow.KeepWithNext )
								{
									keepWithNextBatchStartIndex = -1;
								}
							} // while
						}

						// A piece is emitted only if at least one row put content into the body.
						// Otherwise only _marker and the state change below.
						bool bodyEmpty = bodyComposition.Content.Count == 0;

						if ( !bodyEmpty )
						{
							// yes, some rows did fit
							composition.Content.Add( gridComposition );
							// Counting the emitted piece stops a non-repeating header from
							// appearing on later pieces.
							this._bodyCounter++;

							// Parts are stacked top to bottom by adding each part's height to
							// gridComposition.ActiveHeight: header, body, inner divider, footer,
							// then outer divider.
							if ( headerComposition != null )
							{
								gridComposition.Content.Add( headerComposition );
								headerComposition.Parent = gridComposition;
								headerComposition.Top = gridComposition.Scene.Top + gridComposition.ActiveHeight;
								gridComposition.ActiveHeight += headerComposition.Height;
							}

							gridComposition.Content.Add( bodyComposition );
							bodyComposition.Parent = gridComposition;
							
							// Without Stretch, the unused body height is cut off.
							if ( !this._stretch )
							{
								if ( bodyComposition.ResidualHeight > 0 )
								{
									bodyComposition.Height -= bodyComposition.ResidualHeight;
								}
							}
							else
							{
								// an inner divider that wasn't drawn, because there was no reason to
								if ( dividerComposition != null && !gridBreak )
								{
									// Both Height and Scene.Height grow, so the stretch below
									// reaches the new bottom.
									bodyComposition.Height += dividerComposition.Height;
									bodyComposition.Scene.Height += dividerComposition.Height;
								}
								// stretch last cell of the columns that didn't grow
								float rowBottom = bodyComposition.Scene.Top + bodyComposition.Scene.Height;
								S = 0;
								for ( ; S < columnCount; S++ )
								{
									SpanManager.Entry spanner = this._spanManager[ S ];
									if ( spanner.Cell != null && spanner.Area != null )
									{
										if ( gridBreak || ( !gridBreak && spanner.SkipCounter == 0 ) )
										{
											GridCell gridCell = spanner.Cell;
											Area area = spanner.Area;

											area.Height = rowBottom - area.Top;

											if ( area is Composition )
											{
												area.ResetScene();
												Composition.AlignHorizontal( (Composition)area, gridCell.AlignmentResolved, Layout.Vertical );
												Composition.AlignVertical( (Composition)area, gridCell.AlignmentResolved, Layout.Vertical );
											}
										}
									}
								}
							}
							bodyComposition.Top = gridComposition.Scene.Top + gridComposition.ActiveHeight;
							gridComposition.ActiveHeight += bodyComposition.Height;
							bodyComposition.ResetScene();

							// An inner divider sits between the body and the footer, and only on a
							// piece that broke.
							if ( this.HasDivider && this._divider.Inner
								&& dividerComposition != null && gridBreak )
							{
								gridComposition.Content.Add( dividerComposition );
								dividerComposition.Parent = gridComposition;
								dividerComposition.Top = gridComposition.Scene.Top + gridComposition.ActiveHeight;
								gridComposition.ActiveHeight += dividerComposition.Height;
							}

							if ( footerComposition != null )
							{
								// A repeating footer is always shown. A non-repeating one reserved
								// at the last row is shown only when the piece did not break.
								if ( ( this.HasFooter && this._footer.Repeat ) || !gridBreak )
								{
									gridComposition.Content.Add( footerComposition );
									footerComposition.Parent = gridComposition;
									footerComposition.Top = gridComposition.Scene.Top + gridComposition.ActiveHeight;
									gridComposition.ActiveHeight += footerComposition.Height;
								}
							}

							// When no divider is marked Inner, the divider goes below the footer
							// on a broken piece.
							if ( !this.HasDivider || !this._divider.Inner )
							{
								if ( dividerComposition != null && gridBreak )
								{
									gridComposition.Content.Add( dividerComposition );
									dividerComposition.Parent = gridComposition;
									dividerComposition.Top = gridComposition.Scene.Top + gridComposition.ActiveHeight;
									gridComposition.ActiveHeight += dividerComposition.Height;
								}
							}

							// Trims the grid to the height its parts actually used.
							if ( gridComposition.ResidualHeight > 0 )
							{
								gridComposition.Height -= gridComposition.ResidualHeight;
							}
							// Inside a panel, the parent's used height is not advanced, because
							// the panel positions the grid itself.
							if ( this._panel == null )
							{
								composition.ActiveHeight += gridComposition.Height;
								if ( this._margins != null )
								{
									composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
								}
							}
						}

						// R is saved whether or not a piece was emitted. A break leaves the state
						// at FreshBreak and returns ContentBreak, so the next call resumes from R
						// with _freshBreak true.
						this._marker = R;
						if ( gridBreak )
						{
							this._spanManager.FreshBreak = true;
							this._spanManager.BreakAhead = false;
							this._state = MeasureState.FreshBreak;
							return MeasureResult.ContentBreak;
						}
						else
						{
							this._state = MeasureState.End;
						}
						break;

					// Measures every remaining row in MasterFlush mode into the one body without
					// checking for breaks, then always emits the piece.
					case MeasureState.Flush:
						int rowIndex = this._marker;
						for ( int flushRowCount = this._rows.Count; rowIndex < flushRowCount; rowIndex++ )
						{
							GridRow gridRow = this._rows[ rowIndex ];
							gridRow.Measure( bodyComposition, graphics, MeasureMode.MasterFlush, this._spanManager );
							this._spanManager.Next();
						}
						composition.Content.Add( gridComposition );
						this._bodyCounter++;
						if ( headerComposition != null )
						{
							gridComposition.Content.Add( headerComposition );
							headerComposition.Parent = gridComposition;
							headerComposition.Top = gridComposition.Scene.Top + gridComposition.ActiveHeight;
							gridComposition.ActiveHeight += headerComposition.Height;
						}
						// With Auto height the body is trimmed to what it used. Otherwise the body
						// takes what the grid has left after the header, less any footer.
						if ( this._height.Type == HeightType.Auto )
						{
							if ( bodyComposition.ResidualHeight > 0 )
							{
								bodyComposition.Height -= bodyComposition.ResidualHeight;
							}
						}
						else
						{
							if ( footerComposition != null )
							{
								bodyComposition.Height = gridComposition.ResidualHeight - footerComposition.Height;
							}
							else
							{
								bodyComposition.Height = gridComposition.ResidualHeight;
							}
						}
						// The body is added only when it has positive height.
						if ( bodyComposition.Height > 0 )
						{
							gridComposition.Content.Add( bodyComposition );
							bodyComposition.Parent = gridComposition;
							bodyComposition.Top = gridComposition.Scene.Top + gridComposition.ActiveHeight;
							gridComposition.ActiveHeight += bodyComposition.Height;
							bodyComposition.ResetScene();
						}
						if ( footerComposition != null )
						{
							gridComposition.Content.Add( footerComposition );
							footerComposition.Parent = gridComposition;
							footerComposition.Top = gridComposition.Scene.Top + gridComposition.ActiveHeight;
							gridComposition.ActiveHeight += footerComposition.Height;
						}
						if ( this._height.Type == HeightType.Auto && gridComposition.ResidualHeight > 0 )
						{
							gridComposition.Height -= gridComposition.ResidualHeight;
						}
						if ( this._panel == null )
						{
							composition.ActiveHeight += gridComposition.Height;
							if ( this._margins != null )
							{
								composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
							}
						}
						// rowIndex now equals the row count, so a later call has no rows left to
						// place.
						this._marker = rowIndex;
						this._state = MeasureState.End;
						break;

					default:
						break;
				}
			}

			// Reached only through End, so every remaining row has been placed.
			return MeasureResult.Ok;
		}

		#endregion // Measure

		#region Process

		/// <summary>
		/// Visits the grid, then its columns, header, footer, divider and rows in that order, and
		/// calls Exit last. The HasX checks keep the visit from creating bands that were never
		/// used.
		/// </summary>
		public override void Process( Visitor visitor )
		{
			visitor.Process( this );
			foreach ( GridColumn column in this._columns )
			{
				column.Process( visitor );
			}
			if ( this.HasHeader )
			{
				this._header.Process( visitor );
			}
			if ( this.HasFooter )
			{
				this._footer.Process( visitor );
			}
			if ( this.HasDivider )
			{
				this._divider.Process( visitor );
			}
			foreach ( GridRow row in this._rows )
			{
				row.Process( visitor );
			}
			visitor.Exit( this );
		}

		#endregion // Process

		#region Reset

		/// <summary>
		/// Clears layout progress so the next Measure starts from the first row, with a new span
		/// manager and the header counted as not yet shown. base.Reset is called last.
		/// </summary>
		public override void Reset()
		{
			foreach ( GridColumn column in this._columns )
			{
				column.Reset();
			}
			foreach ( GridRow row in this._rows )
			{
				row.Reset();
			}
			this._spanManager = null;
			this._bodyCounter = 0;
			this._marker = 0;
			base.Reset();
		}

		#endregion // Reset

		#endregion // Methods
	}
} // namespace Infragistics.Documents.Reports.Report.Grid
