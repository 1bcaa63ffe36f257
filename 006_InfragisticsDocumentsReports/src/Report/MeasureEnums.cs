/*
 * Internal measuring enums; Default aliases Normal (0) and Master aliases Flush (1), so each pair
 * compares equal.
 */
namespace Infragistics.Documents.Reports.Report
{
    internal enum MeasureMode { Normal, Flush, MasterFlush, MasterBreak, Default = Normal, Master = Flush }
    internal enum MeasureResult { Ok, BreakBefore, ContentBreak, PageBreak }
    internal enum MeasureState { Start, FreshBreak, CheckOffset, Create, Layout, Flush, End }
}
