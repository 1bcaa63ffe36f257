/*
 * Gives sort settings their owner's culture, region, workbook and worksheet, plus a callback for
 * reporting changes.
 */
using System.Globalization;
using Infragistics.Documents.Excel.Sorting;

namespace Infragistics.Documents.Excel
{
    internal interface ISortSettingsOwner : IWorkbookProvider, IWorksheetProvider
    {
        void OnSortSettingsModified();

        CultureInfo Culture { get; }

        WorksheetRegion SortRegion { get; }
    }
}
