/*
 * A simple list: AddItem takes a string and returns an IQuickListItem, while Font, Brush, Numbered
 * and Interval are list-wide settings.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.QuickList
{
    public interface IQuickList
    {
        Font Font { get; set; }
        Brush Brush { get; set; }
        Margins Margins { get; set; }
        bool Numbered { get; set; }
        float Interval { get; set; }
        bool KeepSolid { get; set; }
        IQuickListItem AddItem(string text);
        object Parent { get; }
    }
}
