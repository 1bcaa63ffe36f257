/*
 * One index level from IIndex.AddLevel, holding a Style and Indents.
 */
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.Index
{
    public interface IIndexLevel
    {
        Style Style { get; set; }
        Indents Indents { get; set; }
    }
}
