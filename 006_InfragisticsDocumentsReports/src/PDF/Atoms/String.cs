/*
 * Writes text as a PDF string. If every character fits in one byte, the text is written as those
 * bytes; if any character is above 255, the whole text is written as UTF-16 big-endian after an FE
 * FF byte order mark. With an encryptor the bytes are encrypted and written as hex between angle
 * brackets; otherwise they are written as an escaped literal in parentheses.
 */
using Infragistics.Documents.Reports.Utils;
using System;
using System.IO;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class String : IAtom
    {
        private string _value;

        public String(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            _value = value;
        }

        public void Write(Writer writer)
        {
            Encryptor encryptor = writer.Encryptor;

            MemoryStream charsAsBytes = new MemoryStream();

            bool unicode = false;

            foreach (char ch in _value)
            {
                if (ch > 255)
                {
                    unicode = true;
                    break;
                }

                charsAsBytes.WriteByte((byte)ch);
            }

            if (unicode)
            {
                // A new stream replaces the old one, so the single-byte prefix already written is
                // discarded; for example, € (U+20AC) becomes FE FF 20 AC.
                charsAsBytes = new MemoryStream();

                charsAsBytes.WriteByte(0xFE);
                charsAsBytes.WriteByte(0xFF);

                foreach (char ch in _value)
                {
                    byte hi = (byte)(ch >> 8);
                    byte lo = (byte)(ch);

                    charsAsBytes.WriteByte(hi);
                    charsAsBytes.WriteByte(lo);
                }
            }

            if (encryptor != null)
                {
                    charsAsBytes.Position = 0;

                    charsAsBytes = Cipher.Encrypt(charsAsBytes, encryptor.Key, encryptor.Document.Cipher);

                    writer.Write("<");
                    writer.Format = StreamFormat.Hex;

                // Unicode is set only around the byte write and cleared afterwards, so later atoms
                // are written with it off.
                writer.Unicode = unicode;

                    charsAsBytes.Position = 0;

                    writer.Write(charsAsBytes);

                writer.Unicode = false;

                    writer.Format = StreamFormat.Default;
                    writer.Write(">");
                }
                else
                {
                    writer.Write("(");
                    writer.Format = StreamFormat.Escape;

                writer.Unicode = unicode;

                    charsAsBytes.Position = 0;

                    writer.Write(charsAsBytes);

                writer.Unicode = false;

                    writer.Format = StreamFormat.Default;
                    writer.Write(")");
                }
        }
    }
}
