/*
 * Abstract base for Excel document managers tied to a Workbook. It keeps the workbook and a
 * ThemePartInfo that carries the major and minor theme font collections. The constructor creates
 * ThemePartInfo and seeds it with the given fonts, and MajorFonts and MinorFonts read through it.
 * Because ThemePartInfo has a public setter, a later assignment replaces the font collections seen
 * through those properties.
 */
using Infragistics.Documents.OfficeOpenXml.Excel;
using System.IO;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Core.Packaging;
using System.ComponentModel.Design;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX
{
    /// <summary>
    /// <see cref="ExcelWorkbookDocumentManager"/>
    /// </summary>
    internal abstract class ExcelWorkbookDocumentManager : ExcelDocumentManager
    {
        private readonly Workbook _workbook;

        #region Constructor
        /// <summary>
        /// Creates an instance of <see cref="ExcelWorkbookDocumentManager"/>
        /// </summary>
        protected ExcelWorkbookDocumentManager(Workbook workbook, WorkbookLoadManagerExcel2007.FontCollection majorFonts, 
            WorkbookLoadManagerExcel2007.FontCollection minorFonts, IPackageFactory packageFactory, 
            Stream stream, bool isLoading, ST_ConformanceClass? conformance)
            : base(packageFactory, stream, isLoading, conformance)
        {
            this._workbook = workbook;

            // A new ThemePartInfo is created here, so ThemePartInfo is non-null unless it is later
            // set to null.
            this.ThemePartInfo = new ThemePartInfo();
            this.ThemePartInfo.MajorFonts = majorFonts;
            this.ThemePartInfo.MinorFonts = minorFonts;
        }
        #endregion Constructor

        #region Properties
        #region Public Properties

        public WorkbookLoadManagerExcel2007.FontCollection MajorFonts
        {
            get 
            {
                // Returns null rather than throwing when ThemePartInfo has been set to null.
                if (this.ThemePartInfo == null)
                {
                    return null;
                }
                return this.ThemePartInfo.MajorFonts;
            }           
        }

        public WorkbookLoadManagerExcel2007.FontCollection MinorFonts
        {
            get 
            {
                // Same null handling as MajorFonts.
                if (this.ThemePartInfo == null)
                {
                    return null;
                }
                return this.ThemePartInfo.MinorFonts;
            }
        }
        public Workbook Workbook
        {
            get { return _workbook; }
        }

        public ThemePartInfo ThemePartInfo { get; set; }

        #endregion Public Properties
        #endregion Properties
    }
}
