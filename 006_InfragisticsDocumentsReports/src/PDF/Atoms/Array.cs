/*
 * Serializes a list of atoms as a PDF array, writing each element through its own Write and
 * separating elements with a space or, after every WrapBound elements, a newline.
 */
namespace Infragistics.Documents.Reports.PDF.Atoms
{
    using System.Collections.Generic;
	using System;

	internal class Array : List<IAtom>, IAtom
	{
		private int _wrapBound;

		public int WrapBound
		{
            get
            {
                return _wrapBound;
            }

            set
            {
                _wrapBound = value;
            }
        }

		public void Write(Writer writer)
		{
			int count = Count;

			// With a bound of 1, a newline follows the opening bracket and the closing bracket
			// gets no leading space, so three atoms A, B, C come out as "[", then A, B and C each
			// on its own line, with "]" directly after C.
			if (_wrapBound == 1)
			{
				writer.Write("[");
				writer.Write((byte)'\n');
			}
			else
			{
				writer.Write("[ ");
			}

			for (int i = 0; i < count; i++)
			{
				IAtom atom = this[i];
				atom.Write(writer);

				// A bound of zero or less means no wrapping. With a bound of 16, a newline follows
				// elements 16, 32 and so on, except after the last element.
				if (_wrapBound > 0)
				{
					if (i < count - 1)
					{
						if ((i + 1) % _wrapBound == 0)
						{
							writer.Write((byte)'\n');
						}
						else
						{ 
							writer.Write(" ");
						}
					}
				}
				else
				{
					if (i < count - 1)
					{
						writer.Write(" ");
					}
				}
			}

			if (_wrapBound == 1)
			{
				writer.Write("]");
			}
			else
			{
				writer.Write(" ]");
			}
		}
	}
}
