/*
 * A typed List<FontReference> with no members of its own.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
    internal class FontReferenceCollection : List<FontReference>
    {

    }
}
