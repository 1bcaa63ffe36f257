/*
 * Plain holder for a theme's major and minor font collections and its format scheme.
 * ExcelWorkbookDocumentManager creates one and fills in the fonts, while FormatScheme stays null
 * until assigned.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX
{
    internal class ThemePartInfo
    {
        #region Properties

        #region Public Properties

        public WorkbookLoadManagerExcel2007.FontCollection MajorFonts { get; set; }

        public WorkbookLoadManagerExcel2007.FontCollection MinorFonts { get; set; }

        public CT_StyleMatrix FormatScheme { get; set; }
        #endregion Public Properties
        #endregion Properties
    }
}
