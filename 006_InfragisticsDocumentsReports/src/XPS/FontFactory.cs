/*
 * Wraps a graphics font's stream into an XPS Font with the given index and relation id.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.XPS
{
	internal class FontFactory
	{
		public static Font CreateFont(int index, int relationId, Infragistics.Documents.Reports.Graphics.Font font)
		{
			return new Font(index, relationId, font.ToStream());
		}
	}
}
