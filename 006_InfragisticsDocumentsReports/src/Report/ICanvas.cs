/*
 * A canvas is itself an IGraphics, so drawing calls go to it directly. It also carries box
 * settings and an untyped Parent.
 */
namespace Infragistics.Documents.Reports.Report {
    using Infragistics.Documents.Reports.Report.Shapes;
    using Graphics;

    public interface ICanvas : IGraphics {
        Width Width { get; set; }
        Height Height { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        object Parent { get; }
    }
}
