/*
 * Writes a type 2 PDF pattern whose paint comes from a separate Shading object. AddNotify adds
 * that shading to the document so that it becomes its own object. Write then emits the pattern
 * dictionary with the inherited matrix and a reference to the shading.
 */
using System;
using Infragistics.Documents.Reports.PDF.Atoms;
namespace Infragistics.Documents.Reports.PDF
{
    class ShadingPattern : Pattern
    {
        private Shading _shading;

        public ShadingPattern(int index, Shading shading)
            : base(index)
        {
            // A shading is required because Write always references it.
            if (shading == null) { throw new ArgumentNullException("shading"); }

            _shading = shading;
        }

        public override void AddNotify()
        {
            _document.Add(_shading);
        }

        public override void Write(Writer writer)
        {
            writer.Write(_id); writer.Write(" 0 obj"); writer.Write((byte)'\n'); 
            {
                Infragistics.Documents.Reports.PDF.Atoms.Dictionary dictionary = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
                dictionary.WrapBound = 1;

                dictionary.Add(new Name("Type"), new Name("Pattern"));
                dictionary.Add(new Name("PatternType"), new Integer(2));
                {
                    Infragistics.Documents.Reports.PDF.Atoms.Array array = new Infragistics.Documents.Reports.PDF.Atoms.Array();
                    // Matrix entries go in PDF order a, b, c, d, e, f: the four linear terms, then
                    // the X and Y offsets.
                    array.Add(new Real(_matrix.M11));
                    array.Add(new Real(_matrix.M12));
                    array.Add(new Real(_matrix.M21));
                    array.Add(new Real(_matrix.M22));
                    array.Add(new Real(_matrix.OffsetX));
                    array.Add(new Real(_matrix.OffsetY));
                    dictionary.Add(new Name("Matrix"), array);
                }


                dictionary.Add(new Name("Shading"), new Reference(_shading));

                dictionary.Write(writer);
                writer.Write((byte)'\n');
            }
            writer.Write("endobj"); writer.Write((byte)'\n');
        }
    }
}
