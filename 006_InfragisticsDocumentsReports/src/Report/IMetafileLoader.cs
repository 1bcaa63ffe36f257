/*
 * Turns one path string into a reports Graphics Metafile object.
 */
namespace Infragistics.Documents.Reports.Report {
    using Graphics;

    public interface IMetafileLoader {
        Infragistics.Documents.Reports.Graphics.Metafile Load(string path);
    }
}
