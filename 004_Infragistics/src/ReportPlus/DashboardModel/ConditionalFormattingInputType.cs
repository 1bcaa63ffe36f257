/*
 * Kinds of conditional formatting input, numbered from zero with Percentage.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public enum ConditionalFormattingInputType
    {
        Percentage = 0,
        NumberValue,
        StringValue,
        DateValue,
        Field
    }
}
