using System.Drawing;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Represents the options that specify how a workbook is displayed.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The <b>WorkbookWindowOptions</b> class specifies how, when a <see cref="Workbook"/> is displayed, its window is sized and positioned, 
    /// and whether it is displayed in its minimized state. The <see cref="Workbook"/> object's <see cref="Workbook.WindowOptions"/> property 
    /// provides access to a <b>WorkbookWindowOptions</b> object containing the options for that <see cref="Workbook"/> object's window.
    /// </para>
    /// </remarks>
    public class WorkbookWindowOptions : WindowOptions
    {
        /// <summary>
        /// Default window bounds in twips. Reset assigns the same rectangle, so change both
        /// together.
        /// </summary>
        private Rectangle boundsInTwips = new Rectangle(1000, 1000, 15000, 10000);
        private int firstVisibleTabIndex;
        private bool minimized;
        private int selectedSheetIndex;

        #region Constructor

        internal WorkbookWindowOptions(Workbook workbook)
            : base(workbook)
        {
        }

        #endregion // Constructor

        #region Base Class Overrides

        /// <summary>
        /// A null selected sheet is accepted only while the workbook has no sheets.
        /// </summary>
        internal override bool AllowNullSelectedSheet
        {
            get { return this.Workbook.Sheets.Count == 0; }
        }

        internal override DisplayOptionsBase GetDisplayOptionsForSheet(Sheet sheet)
        {
            return sheet.DisplayOptionsInternal;
        }

        /// <summary>
        /// Resets all the <see cref="WindowOptions"/> to their default value.
        /// </summary>
        public override void Reset()
        {
            this.boundsInTwips = new Rectangle(1000, 1000, 15000, 10000);
            this.firstVisibleTabIndex = 0;
            this.minimized = false;
            this.selectedSheetIndex = 0;

            base.Reset();
        }

        internal override void ResetSelection()
        {
            // Leaves at most one tab selected, the current selected sheet; when no sheet is
            // selected, every tab is cleared.
            foreach (Sheet sheet in this.Workbook.Sheets)
                sheet.IsTabSelected = sheet == this.SelectedSheet;
        }

        #endregion //Base Class Overrides

        #region Public methods

        /// <summary>
        /// Returns and sets the position of the workbook in twips when the workbook is opened.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The <b>BoundsInTwips</b> property determines the position of the top left corner and the dimensions of the workbook. The workbook is partially
        /// or entirely off-screen if <b>BoundsInTwips</b> lies outside the available area. By default it will initially be set to partially visible 
        /// at the top left hand corner of the screen.
        /// </para>
        /// </remarks>
        public Rectangle BoundsInTwips
        {
            get { return this.boundsInTwips; }
            set
            {
                // An equal value returns early, so validation runs only when the bounds actually
                // change.
                if (this.boundsInTwips != value)
                {
                    // Zero width or height is accepted and only negative sizes throw. The position
                    // is not checked, so the window may open off-screen.
                    if (value.Width < 0 || value.Height < 0)
                        throw new System.ArgumentException(Utilities.GetString("LE_ArgumentException_WidthHeightWindowBounds"), "value");

                    this.boundsInTwips = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the zero-based index of the leftmost sheet tab visible when the workbook is opened using the <see cref="WorkbookWindowOptions" />.
        /// </summary>
        public int FirstVisibleTabIndex
        {
            get { return this.firstVisibleTabIndex; }

            set
            {
                if (this.firstVisibleTabIndex != value)
                {
                    // Only negative values are rejected; no upper bound against the sheet count is
                    // applied here.
                    if (value < 0)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_FirstVisibleTabIndex"));

                    this.firstVisibleTabIndex = value;
                }
            }
        }

        /// <summary>
        /// Returns or sets whether the Microsoft Excel workbook is minimized when it is opened.
        /// </summary>
        public bool Minimized
        {
            get { return this.minimized; }

            set
            {
                if (value != this.minimized)
                    this.minimized = value;
            }
        }

        internal int SelectedSheetIndex
        {
            get { return this.selectedSheetIndex; }

            set
            {
                this.selectedSheetIndex = value;
            }
        }

        #endregion // Public methods
    }
}
