/*
 * Holds PDF stream content in memory until it is written, with an optional spill to a FileBuffer.
 * Attach moves the bytes out as a length-prefixed block and keeps only a marker, and Detach reads
 * them back. Write merges the stream's own dictionary entries into the dictionary it is given,
 * deflates the bytes, encrypts them when the writer has an encryptor, and emits the dictionary and
 * the data. The content is released afterward.
 */
using System;
using System.IO;
using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
    class Stream : Object
    {
        private MemoryStream _content;
        private Dictionary _dictionary;

        /// <summary>
        /// Non-null only while the content lives in the file buffer; it locates the block for
        /// Detach.
        /// </summary>
        private IMarker _marker;
        
        public Stream()
        {
            _content = new MemoryStream();
            _dictionary = new Dictionary();
        }

        public MemoryStream Content
        {
            get { return _content; }
        }
        public Dictionary Dictionary
        {
            get { return _dictionary; }
        }

        public void Attach(FileBuffer fb)
        {
            if (fb != null)
            {
                // A stream that is already attached is not attached again, and a null buffer
                // leaves the content in memory.
                if (_marker == null)
                {
                    IWriter writer = fb.GetWriter();

                    byte[] content = _content.ToArray();

                    // The length prefix is written first so that Detach knows how many bytes to
                    // read back.
                    writer.WriteInt(content.Length);
                    writer.WriteBlock(content);

                    _content = null;

                    _marker = writer.Close();
                }
            }
        }
        public void Detach()
        {
            if (_marker != null)
            {
                IReader reader = _marker.FileBuffer.GetReader(_marker);

                int length = reader.ReadInt();
                byte[] content = reader.ReadBlock(length);

                _content = new MemoryStream(content);
                
                _marker = null;
            }
        }

        public void Write(Writer writer, Dictionary dictionary)
        {
            foreach (Dictionary.Entry entry in _dictionary)
            {
                dictionary.Add(entry);
            }

            _content.Position = 0;
            // Compression happens at write time with the document's compressor, so the stream's
            // Document must be set beforehand.
            _content = _document.Compressor.Deflate(_content);

            Encryptor encryptor = writer.Encryptor;

            if (encryptor != null)
            {
                _content.Position = 0;
                _content = Cipher.Encrypt(_content, encryptor.Key, encryptor.Document.Cipher);
            }

            // Length is taken after deflating and any encryption, so it counts the bytes actually
            // written.
            dictionary.Add(new Name("Length"), new Long(_content.Length));
            dictionary.Add(new Name("Filter"), new Name("FlateDecode"));

            dictionary.Write(writer);
            writer.Write((byte)'\n');

            writer.Write("stream"); writer.Write((byte)'\r'); writer.Write((byte)'\n');
            writer.WriteUnchecked(_content.ToArray());
            writer.Write((byte)'\r'); writer.Write((byte)'\n');
            writer.Write("endstream");

            // Content is released once written; the Content property returns null from here on.
            _content = null;
        }
        public override void Write(Writer writer)
        {
            writer.Write(_id); writer.Write(" 0 obj"); writer.Write((byte)'\n'); 
            {
                Dictionary dictionary = new Dictionary();
                dictionary.WrapBound = 1;
                Write(writer, dictionary);
                writer.Write((byte)'\n');
            }
            writer.Write("endobj"); writer.Write((byte)'\n');
        }
    }
}
