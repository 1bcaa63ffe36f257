/*
 * A typed List<IObject> with no members of its own.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
    internal class ObjectCollection : List<IObject>
    {
        
    }
}
