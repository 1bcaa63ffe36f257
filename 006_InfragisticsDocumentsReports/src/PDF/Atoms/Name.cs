/*
 * Writes a PDF name: a slash followed by the text, with an option to escape every character that
 * is not a letter, digit or underscore.
 */
using Infragistics.Documents.Reports.Utils;
using System;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Name : IAtom
    {
        private string _value;
        private bool _encode;

        public Name(string value)
            : this(value, true)
        {
        }

        public Name(string value, bool encode)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            _value = value;
            _encode = encode;
        }

        public void Write(Writer writer)
        {
            if (_encode)
            {
                CharBuffer buffer = new CharBuffer(25);

                foreach (char ch in _value)
                {
                    // Char.IsLetterOrDigit also accepts non-ASCII letters, and these are written
                    // as they are.
                    if (Char.IsLetterOrDigit(ch) || ch == '_')
                    {
                        buffer.Add(ch);
                    }
                    else
                    {
                        // Only the character's low byte is escaped, as # plus two hex digits; a
                        // space becomes #20, so My Font is written /My#20Font.
                        byte ni = (byte)ch;

                        buffer.Add('#');
                        buffer.Add(Defs.HexDigits[ni >> 4]);
                        buffer.Add(Defs.HexDigits[ni & 0x0F]);
                    }
                }

                writer.Write("/");

                if (buffer.Count > 0)
                {
                    writer.Write(buffer.ToString());
                }
                else
                {
                    // An empty encoded value is written as /NoName rather than a bare slash.
                    writer.Write("NoName");
                }
            }
            else
            {
                // Unencoded names are written exactly as given, so the caller must supply valid
                // name text.
                writer.Write("/");
                writer.Write(_value);
            }
        }
    }
}
