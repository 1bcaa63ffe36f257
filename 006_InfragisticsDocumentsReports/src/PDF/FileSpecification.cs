using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
    /// <summary>
    /// Represents a file specification.
    /// </summary>
    internal class FileSpecification : Object
    {
        /// <summary>
        /// The attachment.
        /// </summary>
        private Attachment _attachment;


        /// <summary>
        /// Initializes a new instance of the FileSpecification class.
        /// </summary>
        /// <param name="attachment">The attachment.</param>
        public FileSpecification(Attachment attachment)
        {
            if (attachment == null)
            {
                throw new System.ArgumentNullException("attachment");
            }

            _attachment = attachment;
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
            d.Add(new Name("Type"), new Name("Filespec"));
            // The attachment name is written as given; the constructor of Attachment rejects a
            // null name, so F is always present.
            d.Add(new Name("F"), new String(_attachment.Name));
            if (!string.IsNullOrEmpty(_attachment.Description))
            {
                d.Add(new Name("Desc"), new String(_attachment.Description));
            }
            Dictionary p = new Dictionary();
            // EF maps the F key to the embedded file stream, which links this specification to the
            // attachment object.
            p.Add(new Name("F"), new Reference(_attachment));
            d.Add(new Name("EF"), p);
            d.Write(writer);
            writer.Write(ReportConstants.LineBreak);
            writer.Write("endobj");
            writer.Write(ReportConstants.LineBreak);
        }
    } // FileSpecification
}
