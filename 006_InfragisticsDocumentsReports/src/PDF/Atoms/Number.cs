/*
 * Common base for the numeric atoms; each subclass writes its own value type.
 */
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal abstract class Number : IAtom
    {
        public abstract void Write(Writer writer);
    }
}
