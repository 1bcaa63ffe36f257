using System;
using System.IO;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Base of the native graphics factories. Default is the SkiaSharp factory. Bitmaps are built
	/// through the factory's bitmap writer; native brushes are cached on the brush while the
	/// factory accepts them.
	/// </summary>
	internal abstract class NativeGraphicsFactory : INativeGraphicsFactory
	{
		public static INativeGraphicsFactory Default
		{
			get { return SkiaNativeGraphicsFactory.Instance; }
		}

		public virtual INativeBitmap CreateBitmap(Image image, bool supportsAlpha, Func<byte, byte, byte, byte, int> convertColor)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			int width = image.Width;
			int height = image.Height;
			byte[] data = image.Data;
			byte[] alpha = supportsAlpha ? image.AlphaChannel : null;

			INativeBitmapWriter writer = CreateBitmapWriter(width, height, supportsAlpha);
			int index = 0;
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					byte a = alpha != null ? alpha[y * width + x] : (byte)255;
					writer.SetPixel(x, y, convertColor(a, data[index], data[index + 1], data[index + 2]));
					index += 3;
				}
			}
			return writer.Close();
		}

		public abstract INativeBitmapWriter CreateBitmapWriter(int width, int height, bool supportsAlpha);

		public INativeBrush CreateBrush(Brush brush)
		{
			if (brush == null)
				throw new ArgumentNullException("brush");

			INativeBrush nativeBrush = brush.CachedNativeBrush;
			if (nativeBrush == null || !IsValidBrush(nativeBrush))
			{
				nativeBrush = CreateNativeBrush(brush);
				brush.CachedNativeBrush = nativeBrush;
			}
			return nativeBrush;
		}

		public abstract INativeFont CreateFont(Font font);

		public abstract INativeGraphics CreateGraphics(INativeBitmap bitmap);

		public abstract INativeImage CreateImage(Stream stream, bool enablePixelTransparency);

		public abstract INativePen CreatePen(Pen pen);

		public abstract MemoryStream GetFontData(Font font);

		protected abstract INativeBrush CreateNativeBrush(Brush brush);

		/// <summary>
		/// Whether a brush cached on a model brush was made by this factory.
		/// </summary>
		protected abstract bool IsValidBrush(INativeBrush brush);
	}
}
