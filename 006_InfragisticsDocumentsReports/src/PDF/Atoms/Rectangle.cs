/*
 * Writes a rectangle as a PDF array of two corners, turning a position plus a size into the
 * opposite corner.
 */
using Infragistics.Documents.Reports.Utils;
using System;

namespace Infragistics.Documents.Reports.PDF.Atoms
{
    internal class Rectangle : IAtom
    {
        private Graphics.Rectangle _bounds;

        public Rectangle(float x, float y, float width, float height)
        {
            _bounds = new Graphics.Rectangle(x, y, width, height);
        }

        public Rectangle(Graphics.Rectangle bounds)
        {
            // The bounds object is kept by reference, so later changes to it show up when the
            // rectangle is written.
            if (bounds == null)
            {
                throw new ArgumentNullException("bounds");
            }

            _bounds = bounds;
        }

        public void Write(Writer writer)
        {
            writer.Write("[ ");
            writer.Write(_bounds.X);
            writer.Write(" ");
            writer.Write(_bounds.Y);
            writer.Write(" ");
            // For example, x 10, y 20, width 100 and height 50 write [ 10 20 110 70 ].
            writer.Write(_bounds.X + _bounds.Width);
            writer.Write(" ");
            writer.Write(_bounds.Y + _bounds.Height);
            writer.Write(" ]");
        }
    }
}
