/*
 * Writes a PDF explicit destination that opens a page at a given left and top position.
 */
using Infragistics.Documents.Reports.Utils;
using System;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Destination : IAtom
    {
        private PdfPage _page;
        private float _left;
        private float _top;

        public Destination(PdfPage page, float left, float top)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            _page = page;
            _left = left;
            _top = top;
        }

        public void Write(Writer writer)
        {
            writer.Write("[ ");
            {
                // The page is written as an indirect reference: its id, then 0 R.
                Reference reference = new Reference(_page);
                reference.Write(writer);
            }
            writer.Write(" /XYZ ");
            writer.Write(_left);
            writer.Write(" ");
            writer.Write(_top);
            writer.Write(" ");
            // A zoom of 0 tells the viewer to keep its current zoom.
            writer.Write(0); // zoom
            writer.Write(" ]");
        }
    }
}
