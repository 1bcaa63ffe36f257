namespace Infragistics.Documents.Reports.PDF
{
	using System;
	using System.Collections.Generic;
    using System.IO;
	using Infragistics.Documents.Reports.PDF.Atoms;
    using Infragistics.Documents.Reports.Utils;

    /// <summary>
    /// Collects character-to-code pairs for one font reference and writes them as a compressed CMap
    /// stream object. Write builds the CMap program in a separate memory stream, compresses it with
    /// the document's compressor, and encrypts it when the writer has an encryptor. It then writes
    /// a dictionary holding the final Length, followed by the stream bytes. The CID branch uses the
    /// Identity-UCS names and a two-byte code space; the other branch derives the names from the
    /// font's resource name and bounds the code space by the encoding's index range, or 0 to 255
    /// when there is no encoding.
    /// </summary>
    internal class UnicodeMap : Object
	{
		/// <summary>
		/// Keyed by character, so adding the same character twice keeps only the last code.
		/// </summary>
		private IDictionary<char, int> _unicodeItems;
        private FontReference _fontReference;

		public UnicodeMap(FontReference fontReference)
		{
			_unicodeItems = new Dictionary<char, int>(256);
            _fontReference = fontReference;
		}

		public void Add(char ch, int code)
	    {
	        _unicodeItems[ch] = code;
	    }

        public override void Write(Writer writer)
        {
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte)'\n');

            MemoryStream stream = new MemoryStream();
            Writer w2 = new Writer(stream);

            w2.Write("/CIDInit /ProcSet findresource begin");
            w2.Write((byte)'\n');

            w2.Write("12 dict begin");
            w2.Write((byte)'\n');

            w2.Write("begincmap");
            w2.Write((byte)'\n');

			bool enableCIDFontRendering = _fontReference.Font.EnableCIDFontRendering;

			if (enableCIDFontRendering)
			{
				// The registry, CMap name and code space below all branch on the same flag, so CID
				// fonts get the fixed Identity-UCS values.
				w2.Write("/CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0 >> def");
			}
			else
			{
				w2.Write("/CIDSystemInfo <</Registry (" + _fontReference.Font.ResourceName() + "+0) /Ordering (UCS) /Supplement 0 >> def");
			}
            w2.Write((byte)'\n');

			if (enableCIDFontRendering)
			{
				w2.Write("/CMapName /Adobe-Identity-UCS def");
			}
			else
			{
				w2.Write("/CMapName /" + _fontReference.Font.ResourceName() + "+0 def");
			}
            w2.Write((byte)'\n');

            w2.Write("/CMapType 2 def");
            w2.Write((byte)'\n');

            Encoding encoding = _fontReference.Encoding;

	        if (enableCIDFontRendering)
	        {
		        w2.Write("1 begincodespacerange <0000> <FFFF> endcodespacerange");
	        }
	        else if (encoding != null)
            {                        
                 // Each index is cast to a byte, giving a one-byte code space. For example,
                 // FirstIndex 32 and LastIndex 255 give the bounds 0x20 and 0xFF.
                 w2.Write("1 begincodespacerange <" + Converter.ToHex((byte)encoding.FirstIndex) + "><" + Converter.ToHex((byte)encoding.LastIndex) + "> endcodespacerange");
            }
            else
            {
                w2.Write("1 begincodespacerange <" + Converter.ToHex((byte)0) + "><" + Converter.ToHex((byte)255) + "> endcodespacerange");
            }
            w2.Write((byte)'\n');

            // The count written before beginbfchar equals the number of entries that follow; an
            // empty map writes a count of 0 with no entries.
            int length = _unicodeItems.Count;

            w2.Write(length.ToString() + " beginbfchar");
            w2.Write((byte)'\n');

            IEnumerator<KeyValuePair<char, int>> emurator = _unicodeItems.GetEnumerator();

            while (emurator.MoveNext())
            {
                KeyValuePair<char, int> pair = emurator.Current;

                // The character is written as its high byte then its low byte; for example, 'é'
                // (U+00E9) splits into 0x00 and 0xE9.
                byte high = (byte)(pair.Key >> 8);
                byte low  = (byte)pair.Key;

            				if (enableCIDFontRendering)
				{
					// In CID mode the code is padded to four characters to match the two-byte code
					// space; otherwise it is written as Converter.ToHex returns it.
					w2.Write("<" + Converter.ToHex(pair.Value).PadLeft(4, '0') + "><" + Converter.ToHex(high) + Converter.ToHex(low) + ">");
				}
				else
				{
					w2.Write("<" + Converter.ToHex(pair.Value) + "><" + Converter.ToHex(high) + Converter.ToHex(low) + ">");
				}
                w2.Write((byte)'\n');
            }

            w2.Write("endbfchar");
            w2.Write((byte)'\n');
            w2.Write("endcmap");
            w2.Write((byte)'\n');

            w2.Write("CMapName currentdict /CMap defineresource pop");
            w2.Write((byte)'\n');
            w2.Write("end");
            w2.Write((byte)'\n');
            w2.Write("end");

            Dictionary dictionary = new Dictionary();
            dictionary.WrapBound = 1;

            // The stream is rewound before compressing so Deflate reads the whole program; the
            // variable then refers to the compressed result.
            stream.Position = 0;
            stream          = _document.Compressor.Deflate(stream);

            // Encryption follows compression, and Length is read afterwards, so it counts the
            // bytes actually written after "stream".
            Encryptor encryptor = writer.Encryptor;

            if (encryptor != null)
            {
                stream.Position = 0;
                stream          = Cipher.Encrypt(stream, encryptor.Key, encryptor.Document.Cipher);
            }

            dictionary.Add(new Name("Length"), new Atoms.Long(stream.Length));
            dictionary.Add(new Name("Filter"), new Name("FlateDecode"));
            dictionary.Write(writer);

            writer.Write((byte)'\n');
            writer.Write("stream");
            // The stream keyword ends with CR LF before the data, and CR LF also precedes
            // endstream.
            writer.Write((byte)'\r');
            writer.Write((byte)'\n');
            writer.WriteUnchecked(stream.ToArray());
            writer.Write((byte)'\r');
            writer.Write((byte)'\n');
            writer.Write("endstream");
            writer.Write((byte)'\n');
            writer.Write("endobj");
            writer.Write((byte)'\n');
        }
	}
}
