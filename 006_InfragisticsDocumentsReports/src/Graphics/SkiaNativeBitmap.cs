/*
 * Backs the native image types with SkiaSharp. NativeGraphicsFactory.CreateBitmap feeds converted
 * pixels through SkiaNativeBitmapWriterSafe.SetPixel, and Close wraps the filled SKBitmap in a
 * SkiaNativeBitmap. That class flattens pixels into row-major RGB and alpha arrays in the same
 * layout CreateBitmap reads, exchanges pixels as 32-bit ARGB ints, and encodes them to JPEG or
 * PNG. The font, brush and pen wrappers turn library settings into SKFont metrics and SKPaint fill
 * and stroke settings.
 */
using System;
using System.IO;
using SkiaSharp;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// A SkiaSharp bitmap: decoded images and the bitmaps that converters build.
	/// </summary>
	internal class SkiaNativeBitmap : INativeBitmap
	{
		internal readonly SKBitmap Bitmap;
		private readonly bool _enablePixelTransparency;

		internal SkiaNativeBitmap(SKBitmap bitmap, bool enablePixelTransparency)
		{
			// A null bitmap, which is what a failed decode gives, is reported as a decoding error.
			if (bitmap == null)
				throw new ArgumentException("The image could not be decoded.");

			Bitmap = bitmap;
			_enablePixelTransparency = enablePixelTransparency;
		}

		public byte[] AlphaChannel
		{
			get
			{
				// Without pixel transparency the result is null even if the bitmap holds alpha,
				// and CreateBitmap then uses 255 for every pixel.
				if (!_enablePixelTransparency)
					return null;

				int width = Bitmap.Width;
				int height = Bitmap.Height;
				// The index y * width + x matches the one CreateBitmap reads, one byte per pixel.
				byte[] alpha = new byte[width * height];
				for (int y = 0; y < height; y++)
					for (int x = 0; x < width; x++)
						alpha[y * width + x] = Bitmap.GetPixel(x, y).Alpha;
				return alpha;
			}
		}

		public int Height
		{
			get { return Bitmap.Height; }
		}

		public int Width
		{
			get { return Bitmap.Width; }
		}

		public byte[] GetRgbData()
		{
			int width = Bitmap.Width;
			int height = Bitmap.Height;
			// Three bytes per pixel in row-major order; for a 2 x 2 bitmap this is 12 bytes, and
			// pixel (1, 1) sits at indexes 9 to 11.
			byte[] data = new byte[width * height * 3];
			int index = 0;
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					SKColor color = Bitmap.GetPixel(x, y);
					data[index++] = color.Red;
					data[index++] = color.Green;
					data[index++] = color.Blue;
				}
			}
			return data;
		}

		public INativeBitmap ToBitmap()
		{
			// The same object is returned, not a copy, so SetPixel changes are visible through it.
			return this;
		}

		public int GetPixel(int x, int y)
		{
			// SKColor packs a pixel as a 0xAARRGGBB uint; the cast keeps the bits, so opaque white
			// (0xFFFFFFFF) comes out as -1.
			return (int)(uint)Bitmap.GetPixel(x, y);
		}

		public void SetPixel(int x, int y, int argb)
		{
			Bitmap.SetPixel(x, y, new SKColor((uint)argb));
		}

		public void SaveAsJpeg(Stream stream, int quality)
		{
			Save(Bitmap, stream, SKEncodedImageFormat.Jpeg, quality);
		}

		public void SaveAsPng(Stream stream, Color transparentColor)
		{
			SKBitmap bitmap = Bitmap;
			if (transparentColor != null)
			{
				// Pixels of the transparent color lose their alpha; the others are kept as they are.
				bitmap = Bitmap.Copy(SKColorType.Bgra8888);
				SKColor key = new SKColor(transparentColor.R, transparentColor.G, transparentColor.B);
				for (int y = 0; y < bitmap.Height; y++)
					for (int x = 0; x < bitmap.Width; x++)
						if (bitmap.GetPixel(x, y).WithAlpha(255) == key)
							bitmap.SetPixel(x, y, SKColors.Transparent);
			}
			Save(bitmap, stream, SKEncodedImageFormat.Png, 100);
		}

		private static void Save(SKBitmap bitmap, Stream stream, SKEncodedImageFormat format, int quality)
		{
			// Both Skia objects are disposed after writing; the caller's stream stays open and is
			// positioned after the encoded bytes.
			using (SKImage image = SKImage.FromBitmap(bitmap))
			using (SKData data = image.Encode(format, quality))
			{
				data.SaveTo(stream);
			}
		}
	}

	/// <summary>
	/// Writes the pixels of a new SkiaSharp bitmap one by one.
	/// </summary>
	internal class SkiaNativeBitmapWriterSafe : INativeBitmapWriter
	{
		private readonly SKBitmap _bitmap;
		private readonly bool _supportsAlpha;

		internal SkiaNativeBitmapWriterSafe(SKBitmap bitmap, bool supportsAlpha)
		{
			_bitmap = bitmap;
			_supportsAlpha = supportsAlpha;
		}

		public void SetPixel(int x, int y, int argb)
		{
			uint value = (uint)argb;
			// Without alpha the top byte is forced opaque, so 0x00112233 is stored as 0xFF112233
			// and the alpha from convertColor is ignored.
			if (!_supportsAlpha)
				value |= 0xFF000000;
			_bitmap.SetPixel(x, y, new SKColor(value));
		}

		public INativeBitmap Close()
		{
			// The writer's bitmap is wrapped, not copied, and supportsAlpha decides whether the
			// result exposes an AlphaChannel.
			return new SkiaNativeBitmap(_bitmap, _supportsAlpha);
		}
	}

	/// <summary>
	/// A SkiaSharp font with its metrics in points.
	/// </summary>
	internal class SkiaNativeFont : INativeFont
	{
		internal readonly SKFont Font;

		internal SkiaNativeFont(SKFont font)
		{
			Font = font;
		}

		public float Ascent
		{
			// Skia measures ascent as negative (above the baseline), so it is negated to a
			// positive distance; descent is already positive.
			get { return -Font.Metrics.Ascent; }
		}

		public float Descent
		{
			get { return Font.Metrics.Descent; }
		}

		public float Height
		{
			get { return Font.Spacing; }
		}

		public bool Italic
		{
			// A font with no typeface counts as not italic.
			get { return Font.Typeface != null && Font.Typeface.IsItalic; }
		}

		public float SizeInPoints
		{
			get { return Font.Size; }
		}
	}

	/// <summary>
	/// A SkiaSharp paint that fills with a brush; solid and hatch brushes give their colors,
	/// gradients their first color; other brushes paint black.
	/// </summary>
	internal class SkiaBrush : INativeBrush
	{
		internal readonly SKPaint Paint;

		internal SkiaBrush(Brush brush)
		{
			Paint = new SKPaint();
			Paint.IsAntialias = true;
			Paint.Style = SKPaintStyle.Fill;

			if (brush is SolidColorBrush)
			{
				Paint.Color = ToSkia(((SolidColorBrush)brush).Color);
			}
			else if (brush is HatchBrush)
			{
				Paint.Color = ToSkia(((HatchBrush)brush).ForeColor);
			}
			else if (brush is LinearGradientBrush && ((LinearGradientBrush)brush).Blend.Count > 0)
			{
				Paint.Color = ToSkia(((LinearGradientBrush)brush).Blend[0].Color);
			}
			else if (brush is RadialGradientBrush && ((RadialGradientBrush)brush).Blend.Count > 0)
			{
				Paint.Color = ToSkia(((RadialGradientBrush)brush).Blend[0].Color);
			}
			else
			{
				Paint.Color = SKColors.Black;
			}
		}

		internal static SKColor ToSkia(Color color)
		{
			// SKColor takes red, green, blue and then alpha.
			return new SKColor(color.R, color.G, color.B, color.A);
		}
	}

	/// <summary>
	/// A SkiaSharp paint that strokes with a pen.
	/// </summary>
	internal class SkiaPen : INativePen
	{
		internal readonly SKPaint Paint;

		internal SkiaPen(Pen pen)
		{
			Paint = new SKPaint();
			Paint.IsAntialias = true;
			Paint.Style = SKPaintStyle.Stroke;
			Paint.Color = SkiaBrush.ToSkia(pen.Color);
			Paint.StrokeWidth = pen.Width;
			Paint.StrokeMiter = pen.MiterLimit;
			// Flat has no case of its own and falls to Butt; likewise Miter is the join for any
			// value other than Round or Bevel.
			Paint.StrokeCap = pen.Cap == LineCap.Round ? SKStrokeCap.Round : pen.Cap == LineCap.Square ? SKStrokeCap.Square : SKStrokeCap.Butt;
			Paint.StrokeJoin = pen.Join == LineJoin.Round ? SKStrokeJoin.Round : pen.Join == LineJoin.Bevel ? SKStrokeJoin.Bevel : SKStrokeJoin.Miter;
			// Dash lengths scale with the pen width, with a floor of 1: width 0.5 gives Dash {3,
			// 1}, and width 2 gives {6, 2}. Styles without a case get no path effect and are drawn
			// solid.
			float w = Math.Max(pen.Width, 1f);
			switch (pen.Style)
			{
				case DashStyle.Dash: Paint.PathEffect = SKPathEffect.CreateDash(new float[] { 3 * w, w }, 0); break;
				case DashStyle.Dot: Paint.PathEffect = SKPathEffect.CreateDash(new float[] { w, w }, 0); break;
				case DashStyle.DashDot: Paint.PathEffect = SKPathEffect.CreateDash(new float[] { 3 * w, w, w, w }, 0); break;
				case DashStyle.DashDotDot: Paint.PathEffect = SKPathEffect.CreateDash(new float[] { 3 * w, w, w, w, w, w }, 0); break;
			}
		}
	}
}
