using System.Collections.Generic;

namespace Infragistics.Documents.Reports.PDF
{
    /// <summary>
    /// Represents embedded file attachment collection.
    /// </summary>
    internal class AttachmentCollection : List<Attachment>
    {
        /// <summary>
        /// Initializes a new instance of the AttachmentCollection class.
        /// </summary>
        public AttachmentCollection()
        {
            /* do nothing */
        }
    } // AttachmentCollection
}
