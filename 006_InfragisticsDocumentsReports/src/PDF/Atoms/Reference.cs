/*
 * Writes an indirect reference to a PDF object as its id, then generation 0 and R, for example 12
 * 0 R.
 */
using Infragistics.Documents.Reports.Utils;
using System;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Reference : IAtom
    {
        private IObject _value;

        public Reference(IObject value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            _value = value;
        }

        public void Write(Writer writer)
        {
            writer.Write(_value.Id);
            writer.Write(" 0 R");
        }
    }
}
