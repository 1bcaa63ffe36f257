using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
    /// <summary>
    /// Represents a special AcroForm dictionary 
    /// that contains entry point for form fields.
    /// </summary>
    internal class AcroForm : Object
    {
        /// <summary>
        /// The signature field.
        /// </summary>
        private SignatureField _sf;

        /// <summary>
        /// Initializes a new instance of the AcroForm class.
        /// </summary>
        /// <param name="signature">The signature.</param>
        public AcroForm(Signature signature)
        {
            _sf = new SignatureField(signature);
        }


        /// <summary>
        /// Notifies that the object has been added to the document.
        /// </summary>
        public override void AddNotify()
        {
            // Adding the field here cascades, because the field in turn adds its signature object
            // to the document.
            _document.Add(_sf);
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
            Array fields = new Array();
            fields.Add(new Reference(_sf));
            d.Add(new Name("Fields"), fields);
            // SigFlags 3 sets both bits: the document holds signatures, and it should only be
            // appended to so that existing signatures stay valid.
            d.Add(new Name("SigFlags"), new Integer(3));
            d.Write(writer);
            writer.Write(ReportConstants.LineBreak);
            writer.Write("endobj");
            writer.Write(ReportConstants.LineBreak);
        }
    } // AcroForm
}
