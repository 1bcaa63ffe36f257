/*
 * A flow column returned by IFlow.AddColumn, with width, alignment and decoration settings; Parent
 * is typed IFlow, so it leads back to the flow without a cast.
 */
using Infragistics.Documents.Reports.Report.Flow;

namespace Infragistics.Documents.Reports.Report.Flow
{
    public interface IFlowColumn
    {
        ContentAlignment Alignment { get; set; }
        Width Width { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        IFlow Parent { get; }
    }
}
