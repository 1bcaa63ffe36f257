/*
 * Maps each report element to its own collection of attached properties, using a plain dictionary
 * keyed by element.
 */
using Infragistics.Documents.Reports.Report.IO.XML;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report
{
    internal class AttachedProperties : Dictionary<Element, PropertyCollection>
    {
        public AttachedProperties() : base()
        {
        }
    }
}
