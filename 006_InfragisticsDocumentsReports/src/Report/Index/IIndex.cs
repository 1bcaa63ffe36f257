/*
 * An index with get-only Alphabet settings and levels added through AddLevel.
 */
namespace Infragistics.Documents.Reports.Report.Index
{
    public interface IIndex
    {
        IAlphabet Alphabet { get; }
        IIndexLevel AddLevel();
    }
}
