/*
 * A quick list item with KeepSolid and KeepWithNext flags; Parent returns its IQuickList.
 */
namespace Infragistics.Documents.Reports.Report.QuickList
{
    public interface IQuickListItem
    {
        bool KeepSolid { get; set; }
        bool KeepWithNext { get; set; }
        IQuickList Parent { get; }
    }
}
