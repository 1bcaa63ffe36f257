/*
 * Provides the per-sheet display settings and the window settings that a custom view stores.
 * CustomViewDisplayOptions copies a sheet's display options: it turns the magnification of the
 * sheet's active view into one MagnificationInCurrentView value and keeps only the pane selections
 * for the active pane. When the source is another custom view's options, it carries that
 * magnification across instead. CustomViewWindowOptions holds the window bounds and the bar flags.
 * It looks up a sheet's options through its CustomView without creating them, so a sheet with no
 * saved options yields null.
 */
namespace Infragistics.Documents.Excel
{
    using System;
    using System.Drawing;

    public class CustomViewDisplayOptions : DisplayOptions
    {
        internal readonly CustomView Owner;
        /// <summary>
        /// Defaults to 100, which is also the value ResetCore restores; the setter keeps any new
        /// value between 10 and 400.
        /// </summary>
        private int magnificationInCurrentView = 100;

        internal CustomViewDisplayOptions(Worksheet worksheet, CustomView owner) : base(worksheet)
        {
            this.Owner = owner;
        }

        internal override void InitializeFrom(DisplayOptionsBase displayOptions)
        {
            // The base copy runs first, so HasSelection and Selection below refer to the selection
            // just copied from the source.
            base.InitializeFrom(displayOptions);
            WorksheetDisplayOptions options = displayOptions as WorksheetDisplayOptions;
            if (options != null)
            {
                // Takes the magnification of whichever view the sheet currently shows. For
                // example, a sheet in PageLayout view at 75 gives 75 here. Any other View value
                // leaves the field as it was.
                switch (options.View)
                {
                    case WorksheetView.Normal:
                        this.magnificationInCurrentView = options.MagnificationInNormalView;
                        break;

                    case WorksheetView.PageBreakPreview:
                        this.magnificationInCurrentView = options.MagnificationInPageBreakView;
                        break;

                    case WorksheetView.PageLayout:
                        this.magnificationInCurrentView = options.MagnificationInPageLayoutView;
                        break;
                }
                if (base.HasSelection)
                {
                    // Walks backwards so that RemoveAt does not shift the indexes still to be
                    // visited. Only selections whose Location equals the active pane survive; with
                    // panes 0 to 3 and pane 2 active, just the selection for pane 2 remains.
                    for (int i = base.Selection.PaneSelections.Count - 1; i >= 0; i--)
                    {
                        WorksheetPaneSelection selection = base.Selection.PaneSelections[i];
                        if (selection.Location != base.ActivePane)
                        {
                            base.Selection.PaneSelections.RemoveAt(i);
                        }
                    }
                }
            }
            else
            {
                // A source that is neither type contributes nothing beyond the base copy.
                CustomViewDisplayOptions options2 = displayOptions as CustomViewDisplayOptions;
                if (options2 != null)
                {
                    this.magnificationInCurrentView = options2.magnificationInCurrentView;
                }
            }
        }

        internal override bool IsSheetOptions
        {
            get
            {
                return false;
            }
        }

        protected override void ResetCore()
        {
            base.ResetCore();
            this.magnificationInCurrentView = 100;
        }

        public int MagnificationInCurrentView
        {
            get
            {
                return this.magnificationInCurrentView;
            }
            set
            {
                // Setting the current value returns early without a range check. Any other value
                // below 10 or above 400 throws before the field changes, so 5 throws while 400 is
                // accepted.
                if (this.magnificationInCurrentView != value)
                {
                    if ((value < 10) || (400 < value))
                    {
                        throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_MagnificationLevel"));
                    }
                    this.magnificationInCurrentView = value;
                }
            }
        }

        internal bool ShowAutoFilter { get; set; }
    }

    public class CustomViewWindowOptions : WindowOptions
    {
        private CustomView customView;
        private int selectedWorksheetTabId;
        /// <summary>
        /// Left 10, top 50, width 600, height 400. New instances start with these bounds and Reset
        /// restores them.
        /// </summary>
        internal static readonly Rectangle defaultBoundsInPixels = new Rectangle(10, 50, 600, 400);
        private Rectangle boundsInPixels = defaultBoundsInPixels;
        private bool maximized = true;
        private bool showFormulaBar = true;
        private bool showStatusBar = true;

        internal CustomViewWindowOptions(CustomView customView) : base(customView.Workbook)
        {
            this.customView = customView;
        }

        internal override bool AllowNullSelectedSheet
        {
            get
            {
                return true;
            }
        }

        internal override DisplayOptionsBase GetDisplayOptionsForSheet(Sheet sheet)
        {
            // Passes false, so asking the window for a sheet's options never creates them; a sheet
            // with no saved options yields null.
            return this.customView.GetSheetDisplayOptions(sheet, false);
        }

        public override void Reset()
        {
            // Restores the default bounds, along with the maximized, formula bar and status bar
            // defaults.
            this.boundsInPixels = defaultBoundsInPixels;
            this.maximized = true;
            this.showFormulaBar = true;
            this.showStatusBar = true;
            base.Reset();
        }

        public Rectangle BoundsInPixels
        {
            get
            {
                return this.boundsInPixels;
            }
            set
            {
                // An equal value skips the checks entirely. Otherwise, left and top must fit a
                // signed 16-bit range (-32768 to 32767), and width and height an unsigned one (0
                // to 65535). For example, a width of 70000 or a left of 40000 throws, and the
                // stored bounds stay unchanged.
                if (this.boundsInPixels != value)
                {
                    if (((value.Left < short.MinValue) || (short.MaxValue < value.Left)) || ((value.Top < short.MinValue) || (short.MaxValue < value.Top)))
                    {
                        throw new ArgumentException(Utilities.GetString("LE_ArgumentException_TopLeftWindowBounds"), "value");
                    }
                    if (((value.Width < 0) || (ushort.MaxValue < value.Width)) || ((value.Height < 0) || (ushort.MaxValue < value.Height)))
                    {
                        throw new ArgumentException(Utilities.GetString("LE_ArgumentException_WidthHeightWindowBounds"), "value");
                    }
                    this.boundsInPixels = value;
                }
            }
        }

        public bool Maximized
        {
            get
            {
                return this.maximized;
            }
            set
            {
                if (value != this.maximized)
                {
                    this.maximized = value;
                }
            }
        }

        public bool ShowFormulaBar
        {
            get
            {
                return this.showFormulaBar;
            }
            set
            {
                if (value != this.showFormulaBar)
                {
                    this.showFormulaBar = value;
                }
            }
        }

        public bool ShowStatusBar
        {
            get
            {
                return this.showStatusBar;
            }
            set
            {
                if (value != this.showStatusBar)
                {
                    this.showStatusBar = value;
                }
            }
        }

        internal int SelectedWorksheetTabId
        {
            get
            {
                return this.selectedWorksheetTabId;
            }
            // No range check is made, and the value is stored exactly as given.
            set
            {
                this.selectedWorksheetTabId = value;
            }
        }
    }
}
