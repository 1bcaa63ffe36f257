/*
 * Document manager for a theme package that is only read. It registers the theme relationship and
 * theme part managers on top of the workbook document manager's setup, and it refuses to save. The
 * font collections passed in go to the base class, which stores them on its ThemePartInfo.
 */
using System;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using System.Diagnostics.CodeAnalysis;


namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX
{
    internal class ExcelThemeDocumentManager : ExcelWorkbookDocumentManager
    {
        #region Constructor
        public ExcelThemeDocumentManager(Workbook workbook, WorkbookLoadManagerExcel2007.FontCollection majorFonts,
            WorkbookLoadManagerExcel2007.FontCollection minorFonts, IPackageFactory packageFactory, Stream stream, bool isLoading, ST_ConformanceClass? conformance)
            : base(workbook, majorFonts, minorFonts, packageFactory, stream, isLoading, conformance)
        {

        }
        #endregion Constructor

        #region Methods

        #region Public Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            // The base setup runs first, and the two theme part-manager prototypes are registered
            // after it.
            base.Initialize();

            //Relationships
            base.RegisterPartManagerPrototype(XLSX.PartManagers.ObjectModelThemeManagerPartManager.Instance, true);

            // Part
            base.RegisterPartManagerPrototype(XLSX.PartManagers.ObjectModelThemePartManager.ThemeManagerInstance, true);

        }

        #endregion Public Methods

        #region Protected Methods
        [SuppressMessage("Microsoft.Design", "CA1025:ReplaceRepetitiveArgumentsWithParamsArray")]
        protected override WorkItem SaveCore()
        {
            // Saving always throws NotSupportedException, so this manager is only useful for
            // loading.
            throw new NotSupportedException();
        }
        #endregion Protected Methods
        #endregion Methods

    }
}
