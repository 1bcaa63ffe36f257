/*
 * PDF boolean atom that writes its stored value through the writer's bool overload.
 */
using Infragistics.Documents.Reports.Utils;
using System;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Boolean : IAtom
    {
        private bool _value;

        public Boolean(bool value)
        {
            _value = value;
        }

        public void Write(Writer writer)
        {
            writer.Write(_value);
        }
    }
}
