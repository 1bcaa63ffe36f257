/*
 * Writes raw bytes as a PDF hex string between angle brackets; the writer switches to Hex only for
 * the bytes and back to Default afterwards.
 */
using Infragistics.Documents.Reports.Utils;
using System;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Literal : IAtom
    {
        private byte[] _value;

        public Literal(byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            _value = value;
        }

        public void Write(Writer writer)
        {
            writer.Write("<");
            writer.Format = StreamFormat.Hex;

            writer.Write(_value);

            writer.Format = StreamFormat.Default;
            writer.Write(">");
        }
    }
}
