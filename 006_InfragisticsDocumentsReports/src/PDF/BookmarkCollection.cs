/*
 * Ordered child list whose order fixes First, Last, Prev and Next.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
    internal class BookmarkCollection : List<Bookmark>
    {

    }
}
