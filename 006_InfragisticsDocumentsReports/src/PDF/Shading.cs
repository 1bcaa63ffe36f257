/*
 * Abstract base for shading objects, with no members of its own.
 */
using System;

namespace Infragistics.Documents.Reports.PDF
{
    abstract class Shading : Object
    {
        protected Shading()
        { }
    }
}
