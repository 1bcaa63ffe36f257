/*
 * Maps one path string to another through its single Resolve method.
 */
namespace Infragistics.Documents.Reports.Report {
    public interface IPathResolver {
        string Resolve(string path);
    }
}
