/*
 * Builds a PDF Font with the given index from the stream of a graphics font.
 */
using Infragistics.Documents.Reports.TTF;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.PDF
{
	internal class FontFactory
	{
		public static Font CreateFont(int index, Graphics.Font font)
		{
			return new Font(index, font.ToStream());
		}

	}
}
