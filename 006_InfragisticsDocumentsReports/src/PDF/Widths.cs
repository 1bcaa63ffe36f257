/*
 * Gathers integer widths and writes them as an array object, sixteen values per line. When solid
 * is false, six widths of 500 are inserted before stored index 26, so that value lands at array
 * position 32.
 */
namespace Infragistics.Documents.Reports.PDF
{
    using System.Collections.Generic;
    using Infragistics.Documents.Reports.PDF.Atoms;

    internal class Widths : Object
	{
		private List<int> _content;

		private bool _solid;

		public Widths(bool solid)
		{
            _content = new List<int>(256);
			_solid   = solid;
		}

		public void Add(int value)
		{
            _content.Add(value);
        }

        public override void Write(Writer writer)
        {
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte)'\n');

            Array array = new Array();
            // A bound of 16 makes the array put a newline after every sixteenth element.
            array.WrapBound = 16;

            int length = _content.Count;

            if (_solid)
            {
                for (int i = 0; i < length; i++)
                {
                    array.Add(new Integer(_content[i]));
                }
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    // Lists of 26 values or fewer never reach index 26 and are written without the
                    // inserted block.
                    if (i == 26)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            array.Add(new Integer(500));
                        }
                    }
                    array.Add(new Integer(_content[i]));
                }
            }
            array.Write(writer);

            writer.Write((byte)'\n');
            writer.Write("endobj");
            writer.Write((byte)'\n');
        }
	}
}
