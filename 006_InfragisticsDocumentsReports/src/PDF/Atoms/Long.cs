/*
 * Numeric atom holding a 64-bit integer, written through the writer's long overload.
 */
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Long : Number
    {
        private long _value;

        public Long(long value)
        {
            _value = value;
        }

        public override void Write(Writer writer)
        {
            writer.Write(_value);
        }
    }
}
