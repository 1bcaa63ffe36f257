/*
 * Holds the settings that callers pass into an export, such as format, cell limit, orientation,
 * footer texts, locale and colours. The widget-based export constructor reads the green, red and
 * neutral colours and the series colour list from it.
 */
namespace Infragistics.ReportPlus.DataLayer
    {
    public class RPExportOptionsObject
        {
        public RPExportOptionsObject ()
            {
            // The list starts empty rather than null, so callers can add series colours straight
            // away.
            SeriesColor = new CPList();
            }
        public string Format { get; set; }
        public int MaxCells { get; set; }
        public bool IsLandscape { get; set; }
        public string PoweredBy { get; set; }
        public string CreatedBy { get; set; }
        public string UserLanguage { get; set; }
        public string TimeZone { get; set; }
        public int IncludeVisualizationExcel { get; set; }
        public bool UseFormattedValuesForCsv { get; set; }
        public int BrandingColor { get; set; }
        public int BrandGreenColor { get; set; }
        public int BrandRedColor { get; set; }
        public int NeutralColor { get; set; }
        public CPList SeriesColor { get; set; }
        }
    }
