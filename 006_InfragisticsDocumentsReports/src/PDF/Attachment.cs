using System;
using System.IO;
using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
    /// <summary>
    /// Represents the native document attachment.
    /// </summary>
    internal class Attachment : Object
    {
        /// <summary>
        /// The index of the attachment.
        /// </summary>
        private int _index;
        /// <summary>
        /// The name of the attachment.
        /// </summary>
        private string _name;
        /// <summary>
        /// The MIME type of the attached object.
        /// </summary>
        private string _mimeType;
        /// <summary>
        /// The description of the attachment.
        /// </summary>
        private string _description;
        /// <summary>
        /// The embedded file stream.
        /// </summary>
        private System.IO.Stream _content;
        /// <summary>
        /// The file specification.
        /// </summary>
        private FileSpecification _fs;


        /// <summary>
        /// Initializes a new instance of the Attachment class.
        /// </summary>
        /// <param name="index">The index of the attachment.</param>
        /// <param name="name">The file name of the attached file.</param>
        /// <param name="mimeType">The MIME type of the attached file.</param>
        /// <param name="description">The description of the attachment.</param>
        /// <param name="content">The embedded file stream.</param>
        public Attachment(int index, string name, string mimeType, string description, System.IO.Stream content)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            _index = index;
            _name = name;
            _mimeType = mimeType;
            _description = description;
            _content = content;
            _fs = new FileSpecification(this);
        }


        /// <summary>
        /// Gets the description of the attachment.
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
        }

        /// <summary>
        /// Gets the file specification object.
        /// </summary>
        public FileSpecification FileSpecification
        {
            get
            {
                return _fs;
            }
        }

        /// <summary>
        /// Gets the name of the attachment.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Gets the resource name.
        /// </summary>
        public string ResourceName
        {
            get
            {
                // The index is zero-padded to four digits, so index 7 gives "Attachment0007";
                // names sort in index order only while indexes stay below 10000.
                return "Attachment" + _index.ToString("d4");
            }
        }


        /// <summary>
        /// Notifies that the attachment has been added to the document.
        /// </summary>
        public override void AddNotify()
        {
            // The file specification is registered with the document here so it receives an object
            // id before any reference to it is written.
            _document.Add(_fs);
        }

        /// <summary>
        /// Writes the attachment content to the PDF.
        /// </summary>
        /// <param name="writer">The PDF writer.</param>
        public override void Write(Writer writer)
        {
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write(ReportConstants.LineBreak);
            Dictionary d = new Dictionary();
            d.WrapBound = WrapBounds.Zoom;
            d.Add(new Name("Type"), new Name("EmbeddedFile"));
            if (!string.IsNullOrEmpty(_mimeType))
            {
                d.Add(new Name("Subtype"), new Name(_mimeType));
            }
            // The stream is rewound before its length is read and before deflating, because the
            // caller may hand it over at any position.
            _content.Position = 0;
            Dictionary p = new Dictionary();
            // Size records the uncompressed byte count; a stream longer than int.MaxValue
            // overflows this cast.
            p.Add(new Name("Size"), new Integer((int)_content.Length));
            d.Add(new Name("Params"), p);
            // Compression must happen before encryption, since FlateDecode is applied by the
            // reader only after the stream is decrypted.
            MemoryStream ms = _document.Compressor.Deflate(_content);
            Encryptor enc = writer.Encryptor;
            if (enc != null)
            {
                // The deflated stream is rewound so that the cipher reads it from its first byte.
                ms.Position = 0;
                ms = Cipher.Encrypt(ms, enc.Key, enc.Document.Cipher);
            }
            // The source stream is released after one write, so Write can run only once per
            // attachment; a second call throws on the null stream.
            _content = null;
            // Length is taken from the final compressed and possibly encrypted bytes, which is the
            // count actually written between the stream keywords.
            d.Add(new Name("Length"), new Long(ms.Length));
            d.Add(new Name("Filter"), new Name("FlateDecode"));
            d.Write(writer);
            writer.Write(ReportConstants.LineBreak);
            writer.Write("stream");
            writer.Write(ReportConstants.Return);
            writer.Write(ReportConstants.LineBreak);
            writer.WriteUnchecked(ms.ToArray());
            writer.Write(ReportConstants.Return);
            writer.Write(ReportConstants.LineBreak);
            writer.Write("endstream");
            writer.Write(ReportConstants.LineBreak);
            writer.Write("endobj");
            writer.Write(ReportConstants.LineBreak);
        }
    } // Attachment
}
