/*
 * Forwards its arguments to the XPS Image constructor, pairing the graphics image with its index,
 * relation id and transparent color.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.XPS
{
	internal class ImageFactory
	{
		public static Image Create(int index, int relationId, Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Graphics.Color transparentColor)
		{
			return new Image(index, relationId, image, transparentColor);
		}
	}
}
