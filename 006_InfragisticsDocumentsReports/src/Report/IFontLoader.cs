/*
 * Turns one path string into a Font through a single Load method.
 */
namespace Infragistics.Documents.Reports.Report {
    using Graphics;

    public interface IFontLoader {
        Font Load(string path);
    }
}
