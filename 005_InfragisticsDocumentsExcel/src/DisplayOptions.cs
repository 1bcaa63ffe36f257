/*
 * Per-worksheet view settings: a zoom level for each view, the grid line color, display flags,
 * pane settings and the selection. The constructor and ResetCore both pass through
 * ResetDisplayValues, so a fresh object and a reset one hold the same defaults. Pane settings and
 * the selection are created only when first read, and the ShouldSerialize and Has checks treat a
 * never-created object as empty. InitializeFrom copies another options object field by field. When
 * that source is custom view options, its current-view zoom is then applied to whichever view is
 * current here.
 */
using System;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// How a worksheet is displayed: panes, grid lines, headers, the view and its selection.
	/// </summary>
	public abstract class DisplayOptions : DisplayOptionsBase
	{
		/// <summary>
		/// Palette index the grid line color falls back to while no explicit color is set;
		/// ResetDisplayValues restores it.
		/// </summary>
		internal const int DefaultGridlineColorIndex = 64;

		#region Member Variables

		/// <summary>
		/// Zoom defaults restored by ResetDisplayValues; each lies inside the 10 to 400 range that
		/// VerifyMagnification accepts.
		/// </summary>
		internal const int DefaultMagnificationInNormalView = 100;
		internal const int DefaultMagnificationInPageBreakView = 60;
		internal const int DefaultMagnificationInPageLayoutView = 100;

		private int _magnificationInNormalView = DefaultMagnificationInNormalView;
		private int _magnificationInPageBreakView = DefaultMagnificationInPageBreakView;
		private int _magnificationInPageLayoutView = DefaultMagnificationInPageLayoutView;

		private readonly Worksheet _worksheet;
		/// <summary>
		/// Null until the property is first read; ResetDisplayValues and OnCurrentFormatChanged
		/// skip these while they are null.
		/// </summary>
		private FrozenPaneSettings _frozenPaneSettings;
		private UnfrozenPaneSettings _unfrozenPaneSettings;
		private WorksheetSelection _selection;
		private WorksheetView _view;
		/// <summary>
		/// Color.Empty means no explicit color, so GridlineColor reads the palette at
		/// _gridlineColorIndex instead.
		/// </summary>
		private Color _gridlineColor = Color.Empty;
		private int _gridlineColorIndex = DefaultGridlineColorIndex;

		#endregion // Member Variables

		internal DisplayOptions(Worksheet worksheet)
			: base(worksheet)
		{
			_worksheet = worksheet;
			// Both pane settings fields are still null here, so only the plain values are set.
			this.ResetDisplayValues();
		}

		private void ResetDisplayValues()
		{
			_view = WorksheetView.Normal;
			_gridlineColor = Color.Empty;
			_gridlineColorIndex = DefaultGridlineColorIndex;
			this.PanesAreFrozen = false;
			this.ShowFormulasInCells = false;
			this.ShowGridlines = true;
			this.ShowOutlineSymbols = true;
			this.ShowRowAndColumnHeaders = true;
			this.ShowRulerInPageLayoutView = true;
			this.ShowWhitespaceInPageLayoutView = true;
			this.ShowZeroValues = true;
			this.OrderColumnsRightToLeft = false;
			this.UseAutomaticGridlineColor = true;
			this.ShowExpansionIndicatorBelowGroupedRows = ExcelDefaultableBoolean.Default;
			this.ShowExpansionIndicatorToRightOfGroupedColumns = ExcelDefaultableBoolean.Default;
			this.ActivePane = PaneLocation.TopLeft;
			_magnificationInNormalView = DefaultMagnificationInNormalView;
			_magnificationInPageBreakView = DefaultMagnificationInPageBreakView;
			_magnificationInPageLayoutView = DefaultMagnificationInPageLayoutView;
			// Dropped rather than cleared; the Selection getter builds a new empty one on next
			// use.
			_selection = null;
			// Existing pane settings are reset in place, so instances already handed out stay
			// attached to this object.
			if (_frozenPaneSettings != null)
				_frozenPaneSettings.Reset();
			if (_unfrozenPaneSettings != null)
				_unfrozenPaneSettings.Reset();
		}

		#region Properties

		internal Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		/// <summary>The settings used while <see cref="PanesAreFrozen"/> is true.</summary>
		public FrozenPaneSettings FrozenPaneSettings
		{
			get
			{
				if (_frozenPaneSettings == null)
					_frozenPaneSettings = new FrozenPaneSettings(this);
				return _frozenPaneSettings;
			}
		}

		/// <summary>The settings used while <see cref="PanesAreFrozen"/> is false.</summary>
		public UnfrozenPaneSettings UnfrozenPaneSettings
		{
			get
			{
				if (_unfrozenPaneSettings == null)
					_unfrozenPaneSettings = new UnfrozenPaneSettings(this);
				return _unfrozenPaneSettings;
			}
		}

		/// <summary>The color of the worksheet's tab.</summary>
		public WorkbookColorInfo TabColorInfo
		{
			// Kept on the worksheet itself; this property only forwards to it.
			get { return _worksheet.TabColorInfo; }
			set { _worksheet.TabColorInfo = value; }
		}

		/// <summary>Whether the frozen pane settings apply.</summary>
		public bool PanesAreFrozen { get; set; }

		/// <summary>The view of the worksheet.</summary>
		public WorksheetView View
		{
			get { return _view; }
			set
			{
				Utilities.VerifyEnumValue(value);
				_view = value;
			}
		}

		/// <summary>The color of the grid lines (used when <see cref="UseAutomaticGridlineColor"/> is false).</summary>
		public Color GridlineColor
		{
			get
			{
				// With no explicit color and the default index 64, this returns the palette color
				// at absolute index 64.
				if (_gridlineColor.IsEmpty)
					return _worksheet.Workbook.Palette.GetColorAtAbsoluteIndex(_gridlineColorIndex);
				return _gridlineColor;
			}
			set
			{
				_gridlineColor = value;
				// Assigning Color.Empty only clears the explicit color; UseAutomaticGridlineColor
				// and the stored index keep their values.
				if (!value.IsEmpty)
				{
					this.UseAutomaticGridlineColor = false;
					// The matching palette index is stored as well, so the index stays in step
					// with the explicit color.
					_gridlineColorIndex = _worksheet.Workbook.Palette.FindIndex(new WorkbookColorInfo(value), ColorableItem.WorksheetGrid);
				}
			}
		}

		internal int GridlineColorIndex
		{
			get { return _gridlineColorIndex; }
			set
			{
				_gridlineColorIndex = value;
				// Clearing the explicit color makes the getter use this index from now on.
				_gridlineColor = Color.Empty;
			}
		}

		public bool OrderColumnsRightToLeft { get; set; }
		public bool ShowFormulasInCells { get; set; }
		public bool ShowGridlines { get; set; }
		public bool ShowOutlineSymbols { get; set; }
		public bool ShowRowAndColumnHeaders { get; set; }
		public bool ShowRulerInPageLayoutView { get; set; }
		public bool ShowWhitespaceInPageLayoutView { get; set; }
		public bool ShowZeroValues { get; set; }
		public bool UseAutomaticGridlineColor { get; set; }

		/// <summary>Whether the buttons of grouped rows are below the groups.</summary>
		public ExcelDefaultableBoolean ShowExpansionIndicatorBelowGroupedRows { get; set; }

		/// <summary>Whether the buttons of grouped columns are right of the groups.</summary>
		public ExcelDefaultableBoolean ShowExpansionIndicatorToRightOfGroupedColumns { get; set; }

		internal bool ShowExpansionIndicatorBelowGroupedRowsResolved
		{
			// Both Default and True resolve to true; only an explicit False hides the indicator.
			get { return this.ShowExpansionIndicatorBelowGroupedRows != ExcelDefaultableBoolean.False; }
		}

		internal bool ShowExpansionIndicatorToRightOfGroupedColumnsResolved
		{
			get { return this.ShowExpansionIndicatorToRightOfGroupedColumns != ExcelDefaultableBoolean.False; }
		}

		// The pane holding the active cell.
		internal PaneLocation ActivePane { get; set; }

		internal WorksheetSelection Selection
		{
			get
			{
				if (_selection == null)
					_selection = new WorksheetSelection();
				return _selection;
			}
		}

		internal bool HasSelection
		{
			// Checks the field directly, so asking does not create a selection.
			get { return _selection != null && _selection.PaneSelections.Count > 0; }
		}

		internal bool ShouldSerializeFrozenPaneSettings()
		{
			// False when the settings were never requested, or when they hold nothing to write.
			return _frozenPaneSettings != null && _frozenPaneSettings.ShouldSerialize();
		}

		internal bool ShouldSerializeUnfrozenPaneSettings()
		{
			return _unfrozenPaneSettings != null && _unfrozenPaneSettings.ShouldSerialize();
		}

		/// <summary>The zoom of the normal view, 10 to 400.</summary>
		public int MagnificationInNormalView
		{
			get { return _magnificationInNormalView; }
			// Public setters throw on values outside 10 to 400 rather than adjusting them.
			set { _magnificationInNormalView = VerifyMagnification(value); }
		}

		/// <summary>The zoom of the page break preview, 10 to 400.</summary>
		public int MagnificationInPageBreakView
		{
			get { return _magnificationInPageBreakView; }
			set { _magnificationInPageBreakView = VerifyMagnification(value); }
		}

		/// <summary>The zoom of the page layout view, 10 to 400.</summary>
		public int MagnificationInPageLayoutView
		{
			get { return _magnificationInPageLayoutView; }
			set { _magnificationInPageLayoutView = VerifyMagnification(value); }
		}

		// The zoom of the current view.
		internal int CurrentMagnificationLevel
		{
			get
			{
				// Any view other than page break preview and page layout reads the normal view
				// zoom.
				switch (this.View)
				{
					case WorksheetView.PageBreakPreview:
						return _magnificationInPageBreakView;
					case WorksheetView.PageLayout:
						return _magnificationInPageLayoutView;
					default:
						return _magnificationInNormalView;
				}
			}
			set
			{
				// A zero is ignored and leaves the stored zoom unchanged.
				if (value == 0)
					return;
				int magnification = value;
				// Unlike the public setters, this path does not call VerifyMagnification; the
				// value goes through EnsureMagnificationIsValid by reference before being stored.
				Utilities.EnsureMagnificationIsValid(ref magnification);

				// The value lands in the field of the current View, so setting View first decides
				// which zoom is changed.
				switch (this.View)
				{
					case WorksheetView.PageBreakPreview:
						_magnificationInPageBreakView = magnification;
						break;
					case WorksheetView.PageLayout:
						_magnificationInPageLayoutView = magnification;
						break;
					default:
						_magnificationInNormalView = magnification;
						break;
				}
			}
		}

		private static int VerifyMagnification(int value)
		{
			// For example, 9 and 401 throw, while 10 and 400 are accepted.
			if (value < 10 || 400 < value)
				throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_MagnificationLevel"));
			return value;
		}

		#endregion // Properties

		#region Methods

		// Makes sure the active pane has a selection.
		internal void VerifySelectionInfo()
		{
			// Reading Selection creates it when missing. A default pane selection is added only
			// for ActivePane, so ActivePane must already hold the pane wanted.
			if (this.Selection.GetSelection(this.ActivePane) == null)
				this.Selection.PaneSelections.Add(WorksheetPaneSelection.CreateDefault(this.ActivePane));
		}

		protected override void ResetCore()
		{
			// The base state is reset first, then this class's own defaults.
			base.ResetCore();
			this.ResetDisplayValues();
		}

		internal override void InitializeFrom(DisplayOptionsBase displayOptions)
		{
			// The base part is copied first. If the source is not a DisplayOptions, only that base
			// part is copied.
			base.InitializeFrom(displayOptions);

			DisplayOptions other = displayOptions as DisplayOptions;
			if (other == null)
				return;

			// The fields are copied directly, bypassing the setters, so View and the zoom values
			// are not checked again.
			_view = other._view;
			_gridlineColor = other._gridlineColor;
			_gridlineColorIndex = other._gridlineColorIndex;
			this.PanesAreFrozen = other.PanesAreFrozen;
			this.OrderColumnsRightToLeft = other.OrderColumnsRightToLeft;
			this.ShowFormulasInCells = other.ShowFormulasInCells;
			this.ShowGridlines = other.ShowGridlines;
			this.ShowOutlineSymbols = other.ShowOutlineSymbols;
			this.ShowRowAndColumnHeaders = other.ShowRowAndColumnHeaders;
			this.ShowRulerInPageLayoutView = other.ShowRulerInPageLayoutView;
			this.ShowWhitespaceInPageLayoutView = other.ShowWhitespaceInPageLayoutView;
			this.ShowZeroValues = other.ShowZeroValues;
			this.UseAutomaticGridlineColor = other.UseAutomaticGridlineColor;
			this.ShowExpansionIndicatorBelowGroupedRows = other.ShowExpansionIndicatorBelowGroupedRows;
			this.ShowExpansionIndicatorToRightOfGroupedColumns = other.ShowExpansionIndicatorToRightOfGroupedColumns;
			this.ActivePane = other.ActivePane;
			_magnificationInNormalView = other._magnificationInNormalView;
			_magnificationInPageBreakView = other._magnificationInPageBreakView;
			_magnificationInPageLayoutView = other._magnificationInPageLayoutView;

			CustomViewDisplayOptions customView = displayOptions as CustomViewDisplayOptions;
			// This runs after View has been copied, so the custom view's current zoom overrides
			// the just-copied zoom of that same view. It is skipped when the target is itself
			// custom view options.
			if (customView != null && !(this is CustomViewDisplayOptions))
				this.CurrentMagnificationLevel = customView.MagnificationInCurrentView;

			// Reading FrozenPaneSettings and UnfrozenPaneSettings on both objects creates any
			// missing instance, so both exist afterwards.
			this.FrozenPaneSettings.InitializeFrom(other.FrozenPaneSettings);
			this.UnfrozenPaneSettings.InitializeFrom(other.UnfrozenPaneSettings);
			// When the source has no selection, the selection already held here is kept as it is.
			if (other.HasSelection)
				this.Selection.InitializeFrom(other.Selection);
		}

		internal override void OnCurrentFormatChanged()
		{
			base.OnCurrentFormatChanged();
			// The change reaches only pane settings that already exist; none are created here.
			if (_frozenPaneSettings != null)
				_frozenPaneSettings.OnCurrentFormatChanged();
			if (_unfrozenPaneSettings != null)
				_unfrozenPaneSettings.OnCurrentFormatChanged();
		}

		#endregion // Methods
	}
}
