/*
 * Wraps another atom and records the writer's counter just before and just after writing it, so
 * callers can find where that atom landed in the output.
 */
using Infragistics.Documents.Reports.Utils;
using System;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Marker : IAtom
    {
        private IAtom _value;
        private int _start;
        private int _end;

        public Marker(IAtom value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            _value = value;
        }

        public int Start
        {
            get
            {
                return _start;
            }
        }

        public int End
        {
            get
            {
                return _end;
            }
        }

        public void Write(Writer writer)
        {
            // Start and End stay 0 until Write runs; for example, Start 100 and End 120 mean the
            // atom took 20 counter units.
            _start = writer.Counter;
            _value.Write(writer);
            _end = writer.Counter;
        }
    }
}
