/*
 * Numeric atom holding a 32-bit integer, written through the writer's int overload.
 */
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Integer : Number
    {
        private int _value;

        public Integer(int value)
        {
            _value = value;
        }

        public override void Write(Writer writer)
        {
            writer.Write(_value);
        }
    }
}
