using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
    /// <summary>
    /// Represents embedded files document features.
    /// </summary>
    internal class EmbeddedFiles : Object
    {
        /// <summary>
        /// The attachments.
        /// </summary>
        private AttachmentCollection _attachments;

        /// <summary>
        /// Initializes a new instance of the EmbeddedFiles class.
        /// </summary>
        /// <param name="attachments">The attachments.</param>
        public EmbeddedFiles(AttachmentCollection attachments)
        {
            if (attachments == null)
            {
                throw new System.ArgumentNullException("attachments");
            }

            _attachments = attachments;
        }


        /// <summary>
        /// Notifies that the object has been added to the document.
        /// </summary>
        public override void AddNotify()
        {
            // Every attachment is registered with the document so each gets an object id before
            // the name tree refers to its file specification.
            foreach (Attachment attachment in _attachments)
            {
                _document.Add(attachment);
            }
        }

        /// <summary>
        /// Writes the atom contents to the PDF.
        /// </summary>
        /// <param name="writer">The PDF writer.</param>
        public override void Write(Writer writer)
        {
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write(ReportConstants.LineBreak);
            Dictionary d = new Dictionary();
            d.WrapBound = WrapBounds.Zoom;
            Array a = new Array();
            a.WrapBound = WrapBounds.Indent;
            // The Names array alternates key and value: each resource name is followed by a
            // reference to its file specification.
            foreach (Attachment attachment in _attachments)
            {
                // Name tree keys must be in sorted order; they follow the collection order, which
                // is sorted only if attachments are added by increasing index.
                a.Add(new String(attachment.ResourceName));
                a.Add(new Reference(attachment.FileSpecification));
            }
            d.Add(new Name("Names"), a);
            d.Write(writer);
            writer.Write(ReportConstants.LineBreak);
            writer.Write("endobj");
            writer.Write(ReportConstants.LineBreak);
        }
    } // EmbeddedFiles
}
