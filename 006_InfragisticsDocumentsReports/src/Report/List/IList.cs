/*
 * Declares a list whose entries come from AddItem, each an IListItem whose Parent leads back here.
 * Bullets, StartNumber and the Single Interval are list-wide settings, next to the usual size and
 * decoration properties. ApplyPattern takes a ListPattern, Measure returns a Size, and Parent is
 * typed as Object.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using System;

namespace Infragistics.Documents.Reports.Report.List
{
    public interface IList
    {
        Bullets Bullets { get; set; }
        Int32 StartNumber { get; set; }
        Single Interval { get; set; }
        Width Width { get; set; }
        Height Height { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        Boolean KeepSolid { get; set; }
        IListItem AddItem();
        void ApplyPattern(ListPattern pattern);
        Size Measure();
        Object Parent { get; }
    }
}
