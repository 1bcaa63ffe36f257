/*
 * Lighter image handle than IImage: transparency, alpha, a Stretch flag and margins, with no size,
 * borders or Measure.
 */
namespace Infragistics.Documents.Reports.Report {
    using Graphics;

    public interface IQuickImage {
        Color TransparentColor { get; set; }
        float Alpha { get; set; }
        bool Stretch { get; set; }
        Margins Margins { get; set; }
        void SetTransparentColor(string value);
        object Parent { get; }
    }
}
