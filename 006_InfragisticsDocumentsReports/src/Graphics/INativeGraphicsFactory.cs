using System;
using System.IO;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Creates the objects of a native graphics library: images, bitmaps, fonts, brushes, pens and
	/// drawing surfaces.
	/// </summary>
	internal interface INativeGraphicsFactory
	{
		/// <summary>
		/// Builds a bitmap from the image's RGB data and alpha channel; convertColor maps each pixel
		/// (a, r, g, b) to the ARGB value written.
		/// </summary>
		INativeBitmap CreateBitmap(Image image, bool supportsAlpha, Func<byte, byte, byte, byte, int> convertColor);

		INativeBitmapWriter CreateBitmapWriter(int width, int height, bool supportsAlpha);

		INativeBrush CreateBrush(Brush brush);

		INativeFont CreateFont(Font font);

		INativeGraphics CreateGraphics(INativeBitmap bitmap);

		INativeImage CreateImage(Stream stream, bool enablePixelTransparency);

		INativePen CreatePen(Pen pen);

		/// <summary>
		/// The font file of an installed font, or null when there is none.
		/// </summary>
		MemoryStream GetFontData(Font font);
	}
}
