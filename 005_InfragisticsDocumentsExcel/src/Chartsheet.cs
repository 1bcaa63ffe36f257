using System;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Imaging;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Represents a sheet containing a chart object.
    /// </summary>
    public class Chartsheet : Sheet, IWorksheetShapeOwner, ISheetProvider, ISheetBackground
    {
        #region Variables

        #region private variables
        private readonly WorksheetShapeCollection _shapes;
        private ExcelImage imageBackground;

        private ChartsheetDisplayOptions _displayOptions;
        private ChartsheetPrintOptions printOptions;
        private readonly ChartsheetProtection _protection;
        private object _legacyDrawingHFInfo;
        #endregion //private variables
        #endregion  // Variables

        #region Constructor

        /// <summary>
        /// Protection and the shape collection are created before the default chart is added,
        /// because adding a chart calls back into OnShapeAdded on this sheet.
        /// </summary>
        internal Chartsheet(string name, Workbook workbook, ushort sheetId)
            : base(name, workbook, sheetId)
        {
            _protection = new ChartsheetProtection(this);
            _shapes = new WorksheetShapeCollection(this);

            // Don't add the default chart when loading a workbook. This occurred when the workbook had a chartsheet which did not 
            // have a chart. The previous code still worked correctly, but performance was awful since thousands of charts were loaded.
            if (!workbook.IsLoading)
                _shapes.AddChart(ChartType.ColumnClustered, new Rectangle(0, 0, 13650, 9915), null);
        }
        #endregion Constructor

        #region Public Action Methods

        #region Protect Overloads

        /// <summary>
        /// Protects the workbook, using the specified options.
        /// </summary>
        /// <param name="password">The password, if any, used to protect the workbook. Specify <b>null</b> to indicate no password is required to unprotect the workbook.</param>
        /// <param name="allowEditObjects">Optional. Specifies whether objects can be edited by users. If <b>null</b>, <b>true</b> is used.</param>
        /// <param name="allowEditContents">Optional. Specifies whether cell contents can be edited by users. If <b>null</b>, <b>true</b> is used.</param>
        public void Protect(string password, bool? allowEditObjects = null, bool? allowEditContents = null)
        {
            this.Protection.Protect(password, allowEditObjects, allowEditContents);
        }

        /// <summary>
        /// Protects the workbook, using the specified options.
        /// </summary>
        /// <param name="password">The password, if any, used to protect the workbook. Specify <b>null</b> to indicate no password is required to unprotect the workbook.</param>
        /// <param name="allowEditObjects">Optional. Specifies whether objects can be edited by users. If <b>null</b>, <b>true</b> is used.</param>
        /// <param name="allowEditContents">Optional. Specifies whether cell contents can be edited by users. If <b>null</b>, <b>true</b> is used.</param>
        public void Protect(System.Security.SecureString password, bool? allowEditObjects = null, bool? allowEditContents = null)
        {
            this.Protection.Protect(password, allowEditObjects, allowEditContents);
        }
        #endregion  // Protect Overloads

        #endregion  // Public Action Methods

        #region Base Class Overrides Fixed

        #region CreateCustomViewDisplayOptions

        internal override DisplayOptionsBase CreateCustomViewDisplayOptions(CustomView owner)
        {
            return new CustomViewChartDisplayOptions(this, owner);
        }
        #endregion  // CreateCustomViewDisplayOptions

        #region CreateCustomViewPrintOptions

        internal override PrintOptionsBase CreateCustomViewPrintOptions()
        {
            return new ChartsheetPrintOptions(this, true);
        }
        #endregion CreateCustomViewPrintOptions

        #region DisplayOptionsInternal

        internal override DisplayOptionsBase DisplayOptionsInternal { get { return this.DisplayOptions; } }
        #endregion //DisplayOptionsInternal

        #region OnCurrentFormatChanged

        internal override void OnCurrentFormatChanged(WorkbookFormat oldFormat)
        {
            if (_displayOptions != null)
                _displayOptions.OnCurrentFormatChanged();

            base.OnCurrentFormatChanged(oldFormat);
        }
        #endregion //OnCurrentFormatChanged

        #region PrintOptionsBase

        internal override PrintOptionsBase PrintOptionsBase { get { return this.PrintOptions; } }
        #endregion //PrintOptionsBase

        #region ShapesInternal

        internal override WorksheetShapeCollection ShapesInternal { get { return _shapes; } }
        #endregion //ShapesInternal

        #region SheetProtection

        internal override SheetProtection SheetProtection { get { return this.Protection; } }
        #endregion // SheetProtection

        #region Type

        /// <summary>
        /// Gets the type of the Sheet.
        /// </summary>
        public override SheetType Type
        {
            get { return SheetType.Chartsheet; }
        }
        #endregion Type

        #endregion  // Base Class Overrides Fixed

        #region Public Properties

        #region Chart

        /// <summary>
        /// Gets the Chartsheet's first Worksheet chart.
        /// </summary>
        public WorksheetChart Chart
        {
            get
            {
                // A sheet loaded without a chart has an empty collection, so this returns null
                // instead of throwing.
                if (_shapes.Count == 0)
                    return null;

                // The cast assumes the only shape is a chart; OnShapeAdded keeps that true outside
                // loading.
                return (WorksheetChart)_shapes[0];
            }
        }
        #endregion //Chart

        #region DisplayOptions

        /// <summary>
        /// Gets an object that represents the display options for the Chartsheet.
        /// </summary>
        public ChartsheetDisplayOptions DisplayOptions
        {
            get
            {
                if (_displayOptions == null)
                    _displayOptions = new ChartsheetDisplayOptions(this);

                return _displayOptions;
            }
        }
        #endregion // DisplayOptions

        #region ImageBackground

        /// <summary>
        /// Gets or sets an image that will be tiled into the background of the Chart.
        /// </summary>
        public Bitmap ImageBackground
        {
            get { return Utilities.InternalBitmapToPublicBitmap(this.imageBackground); }
            set
            {
                // Reassigning the image that converts to the same current value does nothing, so
                // the preferred format is kept.
                if (value != Utilities.InternalBitmapToPublicBitmap(this.imageBackground))
                {
                    this.imageBackground = Utilities.InternalBitmapFromPublicBitmap(value);
                    // A new image clears the preferred save format, because the old format
                    // belonged to the previous image.
                    this.PreferredImageBackgroundFormat = null;
                }
            }
        }
        #endregion ImageBackground
        
        #region PreferredImageBackgroundFormat

        internal ImageFormat PreferredImageBackgroundFormat { get; set; }
        #endregion  // PreferredImageBackgroundFormat

        #region PrintOptions

        /// <summary>
        /// Gets an object that represents the print options for the Chartsheet.
        /// </summary>
        public ChartsheetPrintOptions PrintOptions
        {
            get
            {
                if (this.printOptions == null)
                    this.printOptions = new ChartsheetPrintOptions(this, false);

                return this.printOptions;
            }
        }
        #endregion // PrintOptions

        #region Protection

        /// <summary>
        /// Returns the protection manager that controls protection for this Worksheet.
        /// </summary>
        /// <seealso cref="Infragistics.Documents.Excel.Charts.ChartsheetProtection"/>
        public ChartsheetProtection Protection
        {
            get { return _protection; }
        }
        #endregion //Protection

        #endregion Public Properties

        #region Internal Properties

        #region LegacyDrawingHFInfo
        internal object LegacyDrawingHFInfo
        {
            get { return _legacyDrawingHFInfo; }
            set { _legacyDrawingHFInfo = value; }
        }
        #endregion //LegacyDrawingHFInfo
        
        #endregion //Internal Properties

        #region Public Methods

        #region Protect

        /// <summary>
        /// Protects the workbook, using the specified options.
        /// </summary>
        /// <param name="allowEditObjects">Optional. Specifies whether objects can be edited by users. If <b>null</b>, <b>true</b> is used.</param>
        /// <param name="allowEditContents">Optional. Specifies whether cell contents can be edited by users. If <b>null</b>, <b>true</b> is used.</param>
        public void Protect(bool? allowEditObjects = null, bool? allowEditContents = null)
        {
            // Protects without a password; any user can unprotect the sheet.
            this.Protection.Protect(null, allowEditObjects, allowEditContents);
        }
        #endregion  // Protect

        #endregion //Public Methods

        #region IWorksheetShapeOwner Members

        bool IWorksheetShapeOwner.AreChildrenTopMost
        {
            get { return true; }
        }

        WorksheetShapeCollection IWorksheetShapeOwner.Shapes
        {
            get { return _shapes; }
        }

        void IWorksheetShapeOwner.OnChildShapeBoundsChanged(WorksheetShape childShape, WorksheetCellAddress oldTopLeftCell, WorksheetCellAddress oldBottomRightCell, bool isNotifyOnly)
        {
            throw new NotImplementedException(); // shouldn't be called
        }

        void IWorksheetShapeOwner.OnShapeAdded(WorksheetShape shape)
        {
            // Outside loading, any shape other than the one at index 0 is rejected, which keeps a
            // single chart per sheet. During load several shapes are accepted unchecked.
            if (!this.Workbook.IsLoading && _shapes[0] != shape)
                throw new InvalidOperationException(); // there should only ever be one chart object
        }

        void IWorksheetShapeOwner.OnShapeRemoved(WorksheetShape shape)
        {
            // Removing any shape always throws, so the chart cannot be taken off a chartsheet.
            throw new InvalidOperationException(); // there should only ever be one chart object
        }

        #endregion

        #region ISheetProvider Members

        Sheet ISheetProvider.Sheet
        {
            get { return this; }
        }

        /// <summary>
        /// Reads and writes the internal image directly, bypassing the conversion and the
        /// preferred-format reset done in ImageBackground.
        /// </summary>
        ExcelImage ISheetBackground.SheetBackground
        {
            get
            {
                return imageBackground;
            }
            set
            {
                imageBackground = value;
            }
        }
        #endregion //ISheetProvider Members
    }
}
