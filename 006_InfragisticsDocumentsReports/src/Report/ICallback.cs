/*
 * Callbacks that map a merge-code name to a string, receive a container, and handle a named
 * injector with its text, style and hyperlink.
 */
namespace Infragistics.Documents.Reports.Report {
    using Text;

    public interface ICallback {
        string OnMergeCode(string name);
        void OnContainer(IContainer container);
        void OnInjector(string name, IText text, Style style, Hyperlink hyperlink);
    }
}
