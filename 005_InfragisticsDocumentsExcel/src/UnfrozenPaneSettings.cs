/*
 * Stores the split sizes, in twips, and the first visible row and column of a pane layout without
 * frozen rows or columns. Setters check values against the sheet's limits before storing them.
 * Width and height changes also clear a cached zoom snapshot, so UpdateExtentsForZoomChange always
 * rescales from the extents in place before the first zoom change instead of compounding rounding.
 * Copying, resetting, format changes and the serialization check all handle the four values
 * together.
 */
using System;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Provides info about a pane that does not have frozen rows or columns.
    /// </summary>
    public class UnfrozenPaneSettings : PaneSettingsBase
    {
        #region Private Vars

        private int leftPaneWidth;
        private int topPaneHeight;
        private int firstColumnInLeftPane;
        private int firstRowInTopPane;
        /// <summary>
        /// Holds the zoom, width and height captured at the first zoom change after the sizes were
        /// last set. Null means there is no snapshot.
        /// </summary>
        private Tuple<int, int, int> cachedZoomExtents;

        #endregion Private Vars

        #region Internal Constructor

        internal UnfrozenPaneSettings(DisplayOptions displayOptions)
            : base(displayOptions)
        {
        }

        #endregion Internal Constructor

        #region Internal Properties

        /// <summary>
        /// A horizontal split exists only when the top pane height is positive, so zero means there
        /// is no split.
        /// </summary>
        internal override bool HasHorizontalSplit
        {
            get
            {
                return this.topPaneHeight > 0;
            }
        }

        internal override bool HasVerticalSplit
        {
            get { return this.leftPaneWidth > 0; }
        }

        #endregion Internal Properties

        #region Public Properties

        /// <summary>
        /// Gets or sets the leftmost visible column in the right pane.
        /// </summary>
        public int FirstColumnInLeftPane
        {
            get { return this.firstColumnInLeftPane; }
            set
            {
                // Setting the value already stored skips validation, so that value is never
                // checked again.
                if (this.firstColumnInLeftPane != value)
                {
                    Utilities.VerifyColumnIndex(this.DisplayOptions.Worksheet, value, "value");
                    this.firstColumnInLeftPane = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the topmost visible row in the bottom pane. 
        /// </summary>
        public int FirstRowInTopPane
        {
            get { return this.firstRowInTopPane; }
            set
            {
                if (this.firstRowInTopPane != value)
                {
                    Utilities.VerifyRowIndex(this.DisplayOptions.Worksheet, value, "value");
                    this.firstRowInTopPane = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the left pane in twips.
        /// </summary>
        public int LeftPaneWidth
        {
            get { return this.leftPaneWidth; }
            set
            {
                if (this.leftPaneWidth != value)
                {
                    // The valid range is 0 through MaxExtent inclusive, so a value equal to
                    // MaxExtent is accepted.
                    if (value < 0 || this.MaxExtent < value)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_LeftPaneWidth", new object[] { (ushort)0, this.MaxExtent }));

                    // Goes through SetWidthOrHeight, which discards the zoom snapshot so the next
                    // zoom change scales from this new width.
                    this.SetWidthOrHeight(ref this.leftPaneWidth, value);
                }
            }
        }

        internal int MaxExtent
        {
            get
            {
                // When the display options, sheet or workbook is missing, the limit falls back to
                // the Excel 97-2003 format, so a detached pane gets the smaller limit.
                Sheet sheet = this.DisplayOptions == null ? null : this.DisplayOptions.Sheet;
                Workbook workbook = sheet == null ? null : sheet.Workbook;
                WorkbookFormat deserializedFormat = workbook == null ? WorkbookFormat.Excel97To2003 : workbook.CurrentFormat;
                return this.GetMaxExtent(deserializedFormat);
            }
        }

        private int GetMaxExtent(WorkbookFormat format)
        {
            // Formats accepted by Is2003Format are limited to 65535 twips, and every other format
            // allows int.MaxValue.
            if (!Utilities.Is2003Format(format))
                return int.MaxValue;
            return ushort.MaxValue;
        }

        /// <summary>
        /// Gets or sets the height of the top pane in twips.
        /// </summary>
        public int TopPaneHeight
        {
            get { return this.topPaneHeight; }
            set
            {
                if (this.topPaneHeight != value)
                {
                    if (value < 0 || this.MaxExtent < value)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_TopPaneHeight", new object[] { (ushort)0, this.MaxExtent }));

                    this.SetWidthOrHeight(ref this.topPaneHeight, value);
                }
            }
        }

        private void SetWidthOrHeight(ref int member, int newValue)
        {
            // Clearing the cache keeps UpdateExtentsForZoomChange from scaling from extents that
            // no longer match the current size.
            this.cachedZoomExtents = null;
            member = newValue;
        }
        #endregion Public Properties

        #region Internal Methods

        internal override void InitializeFrom(PaneSettingsBase paneSettings)
        {
            base.InitializeFrom(paneSettings);

            // The cast throws if the source is a different pane settings type. The zoom snapshot
            // is cleared rather than copied.
            UnfrozenPaneSettings other = (UnfrozenPaneSettings)paneSettings;
            this.leftPaneWidth = other.leftPaneWidth;
            this.topPaneHeight = other.topPaneHeight;
            this.firstColumnInLeftPane = other.firstColumnInLeftPane;
            this.firstRowInTopPane = other.firstRowInTopPane;
            this.cachedZoomExtents = null;
        }

        internal override void OnCurrentFormatChanged()
        {
            // Clamps by writing the fields directly, so no range exception is thrown and the zoom
            // snapshot is left alone. For example, a width of 70000 becomes 65535 after switching
            // to a 2003 format.
            if (this.LeftPaneWidth > this.MaxExtent)
                this.leftPaneWidth = this.MaxExtent;

            if (this.TopPaneHeight > this.MaxExtent)
                this.topPaneHeight = this.MaxExtent;

            base.OnCurrentFormatChanged();
        }

        protected internal override void ResetCore()
        {
            base.ResetCore();
            this.leftPaneWidth = 0;
            this.topPaneHeight = 0;
            this.firstColumnInLeftPane = 0;
            this.firstRowInTopPane = 0;

            this.cachedZoomExtents = null;
        }

        /// <summary>
        /// Needs serializing when the base requires it or when any of the four values differs from
        /// its reset value of zero.
        /// </summary>
        internal override bool ShouldSerialize()
        {
            return
                base.ShouldSerialize() ||
                this.leftPaneWidth != 0 ||
                this.topPaneHeight != 0 ||
                this.firstColumnInLeftPane != 0 ||
                this.firstRowInTopPane != 0;
        }

        internal void UpdateExtentsForZoomChange(int oldZoom, int newZoom)
        {
            // Without a snapshot, the current sizes are taken as measured at oldZoom.
            int cachedZoom = oldZoom;
            int cachedWidth = this.leftPaneWidth;
            int cachedHeight = this.topPaneHeight;
            Tuple<int, int, int> cached = this.cachedZoomExtents;
            if (cached == null)
            {
                // The extents should be relative to the current zoom scale. If they are not set now,
                // that means just that the initial split pane position has been determined from the 
                // Window2 and SELECTION records.
                //
                cached = Tuple.Create(oldZoom, cachedWidth, cachedHeight);
            }
            else
            {
                // With a snapshot, scaling starts from the stored zoom and sizes. A width of 1001
                // at zoom 100 becomes 330 at zoom 33, and going back to 100 gives 1001 again
                // rather than the 1000 that 330 would give.
                cachedZoom = cached.Item1;
                cachedWidth = cached.Item2;
                cachedHeight = cached.Item3;
            }

            // For example, a height of 1000 at zoom 100 becomes 1500 at zoom 150. Results are
            // capped at 65535 so the setters do not reject them under a 2003 format.
            int newHeight = (int)Math.Min((double)ushort.MaxValue, MathUtilities.MidpointRoundingAwayFromZero((double)cachedHeight / cachedZoom * newZoom));
            int newWidth = (int)Math.Min((double)ushort.MaxValue, MathUtilities.MidpointRoundingAwayFromZero((double)cachedWidth / cachedZoom * newZoom));

            // Both setters clear the snapshot, so it is put back right after them. Without that
            // step, later zoom changes would compound rounding.
            this.TopPaneHeight = newHeight;
            this.LeftPaneWidth = newWidth;

            // Keep the Cached Zoom extents
            this.cachedZoomExtents = cached;
        }

        #endregion Internal Methods
    }
}
