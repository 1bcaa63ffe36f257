/*
 * Plain list of compositions, kept in the order a page draws them.
 */
namespace Infragistics.Documents.Reports.Report.Projection
{
    using System.Collections.Generic;

    internal class CompositionCollection : System.Collections.Generic.List<Composition>
    {
    }
}
