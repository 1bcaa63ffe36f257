/*
 * Turns one path string into a reports Graphics Image object.
 */
namespace Infragistics.Documents.Reports.Report {
    using Graphics;

    public interface IImageLoader {
        Infragistics.Documents.Reports.Graphics.Image Load(string path);
    }
}
