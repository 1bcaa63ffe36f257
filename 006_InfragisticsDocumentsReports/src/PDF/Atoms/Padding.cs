/*
 * Writes a character count times, each as its low byte; a count of zero or less writes nothing.
 */
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Padding : IAtom
    {
        private char _ch;
        private int _count;

        public Padding(char ch, int count)
        {
            _ch = ch;
            _count = count;
        }

        public void Write(Writer writer)
        {
            for (int i = 0; i < _count; i++)
            {
                writer.Write((byte)_ch);
            }
        }
    }
}
