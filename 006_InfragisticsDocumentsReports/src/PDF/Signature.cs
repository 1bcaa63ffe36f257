using System.Security.Cryptography.X509Certificates;
using Infragistics.Documents.Reports.PDF.Atoms;
using System.Security.Cryptography.Pkcs;

namespace Infragistics.Documents.Reports.PDF
{
    /// <summary>
    /// Represents an AcroForm signature object.
    /// </summary>
    /// <remarks>
    /// Only Adobe.PPKLite + adbe.pkcs7.detached is currently supported.
    /// </remarks>
    internal class Signature : Object
    {
        /// <summary>
        /// The signing certificate.
        /// </summary>
        private X509Certificate2 _certificate;
        /// <summary>
        /// The signature reason.
        /// </summary>
        private string _reason;
        /// <summary>
        /// The signature location.
        /// </summary>
        private string _location;
        /// <summary>
        /// The signature contact info.
        /// </summary>
        private string _contactInfo;
        
        /// <summary>
        /// The signature atom (placeholder).
        /// </summary>
        private Marker _contents;
        /// <summary>
        /// The byte range (placeholder).
        /// </summary>
        private Marker _byteRange;


        /// <summary>
        /// Initializes a new instance of the Signature class.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        /// <param name="reason">The signing reason.</param>
        /// <param name="location">The signing location.</param>
        /// <param name="contactInfo">The signing contact info.</param>
        public Signature(
            X509Certificate2 certificate,
            string reason,
            string location,
            string contactInfo)
        {
            _certificate = certificate;
            _location = location;
            _contactInfo = contactInfo;
            _reason = reason;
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

            //-------------------------------------------------------------------------
            // The placeholder size is estimated from a signature computed over
            // dummy content.

            var content = new System.Security.Cryptography.Pkcs.ContentInfo(new byte[1]);
            // The second argument makes the signature detached, so the encoded CMS carries only
            // the signature and not the signed bytes.
            var signedCms = new System.Security.Cryptography.Pkcs.SignedCms(content, true);
            var cmsSigner = new CmsSigner(this._certificate);

            // Signing one dummy byte with the same certificate gives the size of a real signature,
            // whose length barely depends on the content.
            signedCms.ComputeSignature(cmsSigner);

            // Each signature byte takes two hex digits, plus two for the enclosing angle brackets;
            // a 1500-byte signature reserves 3002 characters.
            _contents = new Marker(new Padding(' ', signedCms.Encode().Length * 2 + 2));
            // Fifty characters leave room for four integers with brackets and spaces, which covers
            // offsets of up to about ten digits each.
            _byteRange = new Marker(new Padding(' ', 50));

            //-------------------------------------------------------------------------

            d.Add(new Name("Type"), new Name("Sig"));
            d.Add(new Name("Filter"), new Name("Adobe.PPKLite", false));
            d.Add(new Name("SubFilter"), new Name("adbe.pkcs7.detached", false));
            d.Add(new Name("Contents"), _contents);
            d.Add(new Name("ByteRange"), _byteRange);
            // The signing time is taken when the dictionary is written, not when Apply signs it
            // later.
            d.Add(new Name("M"), new Date(System.DateTime.Now));
            if (!string.IsNullOrEmpty(_reason))
            {
                d.Add(new Name("Reason"), new String(_reason));
            }
            if (!string.IsNullOrEmpty(_location))
            {
                d.Add(new Name("Location"), new String(_location));
            }
            if (!string.IsNullOrEmpty(_contactInfo))
            {
                d.Add(new Name("ContactInfo"), new String(_contactInfo));
            }
            d.Write(writer);
            writer.Write(ReportConstants.LineBreak);
            writer.Write("endobj");
            writer.Write(ReportConstants.LineBreak);
        }

        /// <summary>
        /// Applies the signature.
        /// </summary>
        /// <param name="writer">The PDF writer.</param>
        public void Apply(Writer writer)
        {
            // Apply must run after the whole file is written, because the second chunk's length
            // depends on the final stream length.
            Array a = new Array();
            // 1st chunk start
            a.Add(new Integer(0));
            // 1st chunk length
            a.Add(new Integer(_contents.Start));
            // 2nd chunk start
            a.Add(new Integer(_contents.End));
            // 2nd chunk length
            a.Add(new Integer((int)writer.Stream.Length - _contents.End));
            // The byte range is written into its reserved padding before the hash input is read,
            // because the signature covers those bytes too.
            writer.Stream.Position = _byteRange.Start;
            a.Write(writer);

            // The signed buffer is the whole file minus the Contents placeholder: for a 10000-byte
            // file with Contents at 4000..7002, that is 4000 + 2998 = 6998 bytes.
            var buff = new byte[(int)writer.Stream.Length - _contents.End + _contents.Start];
            writer.Stream.Position = 0;
            writer.Stream.Read(buff, 0, _contents.Start);
            writer.Stream.Position = _contents.End;
            writer.Stream.Read(buff, _contents.Start, (int)writer.Stream.Length - _contents.End);

            var content = new ContentInfo(buff);
            var signedCms = new SignedCms(content, true);
            var cmsSigner = new CmsSigner(this._certificate);

            signedCms.ComputeSignature(cmsSigner);
            var s = new Literal(signedCms.Encode());
            // The real signature is written over the placeholder; it must not be longer than the
            // space reserved when Write ran.
            writer.Stream.Position = _contents.Start;
            s.Write(writer);
        }
    } // Signature
}
