/*
 * Metafile element with Width but, unlike IImage, no Height setter; Measure returns its Size.
 */
namespace Infragistics.Documents.Reports.Report {
    using Infragistics.Documents.Reports.Graphics;

    public interface IMetafile {
        Width Width { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        Size Measure();
    }
}
