/*
 * Carries the options for saving a workbook: the package factory from the base class, an internal
 * save filter and an internal flag about the open password. The filter decides which sheets, rows,
 * row counts and merged regions the save sees. GetFilter supplies a filter for the save path,
 * falling back to the default filter, which simply passes through the workbook's and worksheets'
 * own collections.
 */
using System.Collections.Generic;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Options that can be specified when saving a workbook.
    /// </summary>
    public class WorkbookSaveOptions : WorkbookOptionsBase
    {
        #region Member Variables

        private WorkbookSaveFilter _filter;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="WorkbookSaveOptions"/>
        /// </summary>
        public WorkbookSaveOptions(IPackageFactory packageFactory = null)
            :
            base(packageFactory)
        {
        }

        #endregion // Constructor
        internal WorkbookSaveFilter Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        internal bool IgnoreOpenPassword
        {
            get;
            set;
        }

		/// <summary>
		/// Null options and options without a filter both yield the shared default, so this never
		/// returns null.
		/// </summary>
		internal static WorkbookSaveFilter GetFilter(WorkbookSaveOptions options)
		{
			if (options != null)
				return options._filter ?? DefaultWorkbookSaveFilter.Instance;

			return DefaultWorkbookSaveFilter.Instance;
		}
    }

    internal abstract class WorkbookSaveFilter
    {
        public abstract int GetAllocatedRowCount(Worksheet worksheet);
        public abstract int GetMaxRowCount(Worksheet worksheet);
        public abstract IEnumerable<WorksheetRow> GetRows(Worksheet worksheet, bool forceRowAllocation);
        /// <summary>
        /// This is the only virtual member. A subclass that does not override it saves the
        /// worksheet's full collection of merged regions.
        /// </summary>
        public virtual IEnumerable<WorksheetMergedCellsRegion> GetMergedCells(Worksheet worksheet)
        {
            return worksheet.MergedCellsRegions;
        }
        public abstract IList<Sheet> GetSheets(Workbook workbook);
    }

	internal class DefaultWorkbookSaveFilter : WorkbookSaveFilter
	{
		/// <summary>
		/// This is a single shared instance; the private constructor prevents any other from being
		/// created.
		/// </summary>
		internal static readonly WorkbookSaveFilter Instance = new DefaultWorkbookSaveFilter();

		private DefaultWorkbookSaveFilter()
		{
		}

		public override int GetAllocatedRowCount(Worksheet worksheet)
		{
			return worksheet.Rows.Count;
		}

		public override int GetMaxRowCount(Worksheet worksheet)
		{
			return worksheet.Rows.MaxCount;
		}

		public override IEnumerable<WorksheetRow> GetRows(Worksheet worksheet, bool forceRowAllocation)
		{
			// When forceRowAllocation is true, rows come from GetAllItemsEnumerator instead of the
			// row collection's own enumeration.
			if (forceRowAllocation)
				return worksheet.Rows.GetAllItemsEnumerator();

			return worksheet.Rows;
		}

		public override IList<Sheet> GetSheets(Workbook workbook)
		{
			return workbook.Sheets;
		}
	}
}
