using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
    /// <summary>
    /// Represents an AcroForm signature field.
    /// </summary>
    internal class SignatureField : Object
    {
        /// <summary>
        /// The signature.
        /// </summary>
        private Signature _signature;

        /// <summary>
        /// Initializes a new instance of the SignatureField class.
        /// </summary>
        /// <param name="signature">The signature.</param>
        public SignatureField(Signature signature)
        {
            _signature = signature;
        }


        /// <summary>
        /// Notifies that the object has been added to the document.
        /// </summary>
        public override void AddNotify()
        {
            // Adding the signature here gives it an object id before the field writes its
            // reference as V.
            _document.Add(_signature);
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
            d.Add(new Name("FT"), new Name("Sig"));
            d.Add(new Name("T"), new String("Signature"));
            // A zero rectangle makes the field invisible, so it needs no appearance on the page.
            d.Add(new Name("Rect"), new Rectangle(0, 0, 0, 0));
            // The field is tied to the first page, so the document must hold at least one page
            // before it is written.
            d.Add(new Name("P"), new Reference(_document.Pages[0]));
            d.Add(new Name("V"), new Reference(_signature));
            // Field flag 1 makes the field read-only.
            d.Add(new Name("Ff"), new Integer(1));
            d.Write(writer);
            writer.Write(ReportConstants.LineBreak);
            writer.Write("endobj");
            writer.Write(ReportConstants.LineBreak);
        }
    } // SignatureField
}
