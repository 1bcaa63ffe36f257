/*
 * Contract for a fixed chart line that can be serialized and cloned; it reports its line type
 * through a method and carries a nullable color, formatting, identifier, style, thickness and
 * title.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public interface IFixedLine : IDashboardModelObject
    {
        DashboardChartLineType GetLineType();

        int? Color { get; set; }
        NumberFormattingSpec Formatting { get; set; }
        string Identifier { get; set; }
        DashboardChartLineStyle LineStyle { get; set; }
        double Thickness { get; set; }
        string Title { get; set; }
    }
}
