/*
 * An abstract base whose subclasses report their kind through the internal Type property.
 */
using System;


namespace Infragistics.Documents.Reports.Report
{
    public abstract class Width
    {
        internal abstract WidthType Type { get; }
    }
}
