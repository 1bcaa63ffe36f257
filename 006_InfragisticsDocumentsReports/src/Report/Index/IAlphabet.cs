/*
 * Alphabet settings of an index, reached through IIndex.Alphabet: a Style, an AlphabetAlignment
 * and Indents.
 */
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.Index
{
    public interface IAlphabet
    {
        Style Style { get; set; }
        AlphabetAlignment Alignment { get; set; }
        Indents Indents { get; set; }
    }
}
