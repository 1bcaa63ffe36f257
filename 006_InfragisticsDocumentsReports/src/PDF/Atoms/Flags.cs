/*
 * Numeric atom for an unsigned 64-bit flag set, written through the writer's ulong overload.
 */
using Infragistics.Documents.Reports.Utils;
using System;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Flags : Number
    {
        private ulong _value;

        public Flags(ulong value)
        {
            _value = value;
        }

        public override void Write(Writer writer)
        {
            writer.Write(_value);
        }
    }
}
