/*
 * Numeric atom holding a float, written through the writer's float overload.
 */
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Real : Number
    {
        private float _value;

        public Real(float value)
        {
            _value = value;
        }

        public override void Write(Writer writer)
        {
            writer.Write(_value);
        }
    }
}
