/*
 * Draws an image into the operator's buffered content by writing a placement matrix built from the
 * stored size and position, then a Do naming the image resource. OutImage reads only the stored
 * values, so SetPosition and SetSize must come first, and nothing is written while the operator is
 * inactive.
 */
namespace Infragistics.Documents.Reports.PDF.Operators
{
	using System;

    internal class ImageOperator : Operator
	{
        private float _xPos;
        private float _yPos;
        private float _width;
        private float _height;

		public void OutImage(Image image)
		{
			if (image == null)
			{
                throw new ArgumentNullException("image");
			}

			// The matrix (w, 0, 0, -h, x, y+h) flips the y-axis and moves the origin to y+h. For
			// example, width 100 and height 50 at (10, 20) give the operands 100 0 0 -50 10 70
			// before cm.
			if (_active)
			{
                _writer.Write(_width);
                _writer.Write(" ");
                _writer.Write("0 0 ");
                _writer.Write(-_height);
                _writer.Write(" ");
                _writer.Write(_xPos);
                _writer.Write(" ");
                _writer.Write(_yPos + _height);
                _writer.Write(" ");
                _writer.Write("cm ");

                _writer.Write("/");
                _writer.Write(image.ResourceName());
                _writer.Write(" Do");
                _writer.Write((byte)'\n');

				_empty = false;
			}
		}

		public void SetPosition(float x, float y)
		{
            _xPos = x;
            _yPos = y;
		}

		public void SetSize(float width, float height)
		{
            _width  = width;
			_height = height;
		}
	}
}
