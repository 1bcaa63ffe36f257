#pragma warning disable 108, 114, 108114

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Represents the results of evaluating the conditional formatting on 
    /// a cell. <see cref="Worksheet.GetCellConditionalFormat"/>
    /// </summary>
    public class CellConditionalFormat
    {
        private WorksheetCellFormatData _format;
        private CellDataBarInfo _dataBarInfo;
        private CellIconInfo _iconInfo;
        private bool _hasConditionalFormatting;

        internal static CellConditionalFormat NoConditionalFormatting = new CellConditionalFormat();

        private CellConditionalFormat()
        {
            _hasConditionalFormatting = false;
        }
        /// <summary>
        /// Any instance built here reports HasConditionFormatting as true, even when all three
        /// parts are null.
        /// </summary>
        internal CellConditionalFormat(WorksheetCellFormatData format, CellDataBarInfo dataBarInfo, CellIconInfo iconInfo)
        {
            _hasConditionalFormatting = true;
            _format = format;
            _dataBarInfo = dataBarInfo;
            _iconInfo = iconInfo;
        }

        /// <summary>
        /// Returns the <see cref="IWorksheetCellFormat"/> used to format
        /// the cell based upon the conditional formatting. This will return
        /// <b>null</b> if the cell is not conditionally formatted.
        /// </summary>
        public IWorksheetCellFormat CellFormat
        {
            get { return _format; }
        }

        internal WorksheetCellFormatData CellFormatInternal
        {
            get { return _format; }
        }

        /// <summary>
        /// Returns the information for how to layout the data bar
        /// inside of the cell. This will return <b>null</b> if the
        /// conditional formatting is not a data bar.
        /// </summary>
        public CellDataBarInfo DataBarInfo
        {
            get { return _dataBarInfo; }
        }

        /// <summary>
        /// Returns the information for the icon that falls within the 
        /// provided value. This may return <b>null</b> when the cell value
        /// is to be displayed without rendering an icon.
        /// </summary>
        public CellIconInfo IconInfo
        {
            get { return _iconInfo; }
        }

        /// <summary>
        /// Indicates if the cell has any conditional formatting
        /// </summary>
        public bool HasConditionFormatting
        {
            get { return _hasConditionalFormatting; }
        }
    }
}
