/*
 * Image element settings: transparent color, alpha, a keep-ratio flag and box properties, with
 * Measure and an untyped Parent.
 */
namespace Infragistics.Documents.Reports.Report {
    using Graphics;

    public interface IImage {
        Color TransparentColor { get; set; }
        float Alpha { get; set; }
        bool KeepRatio { get; set; }
        Width Width { get; set; }
        Height Height { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        /// <summary>
        /// Sets the transparent color from text instead of a Color value.
        /// </summary>
        void SetTransparentColor(string value);
        Size Measure();
        object Parent { get; }
    }
}
