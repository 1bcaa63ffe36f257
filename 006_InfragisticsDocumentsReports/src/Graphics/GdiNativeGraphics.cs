/*
 * Provides the Windows GDI+ backend. GdiNativeGraphics forwards the drawing, clipping, measuring
 * and transform calls of a NativeGraphics surface to a System.Drawing.Graphics, converting paths,
 * matrices, images, pens, fonts and brushes to their GDI+ forms on the way.
 * GdiNativeGraphicsFactory builds those GDI+ objects. Pens, fonts, brushes and images reach the
 * surface as interfaces and are cast to the GDI+ wrappers, so one made by another implementation
 * fails the cast. Saved states sit on a stack, so SaveState and RestoreState pair in last-in,
 * first-out order.
 */
using System;
using System.IO;
using System.Runtime.Versioning;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// A GDI+ surface (System.Drawing.Graphics) as the native drawing surface of Graphics; GDI+
	/// runs on Windows only.
	/// </summary>
	[SupportedOSPlatform("windows")]
	internal class GdiNativeGraphics : NativeGraphics
	{
		/// <summary>
		/// The GDI+ surface that every call is forwarded to. It is supplied by the caller, and the
		/// constructor's null check stops a null surface from failing later, on the first forward.
		/// </summary>
		private readonly System.Drawing.Graphics _graphics;
		/// <summary>
		/// Holds the states returned by Graphics.Save: SaveState pushes them and RestoreState pops
		/// them, so a restore undoes the most recent save first.
		/// </summary>
		private readonly System.Collections.Generic.Stack<System.Drawing.Drawing2D.GraphicsState> _states;

		internal GdiNativeGraphics(System.Drawing.Graphics graphics)
		{
			if (graphics == null)
				throw new ArgumentNullException("graphics");
			_graphics = graphics;
			_states = new System.Collections.Generic.Stack<System.Drawing.Drawing2D.GraphicsState>();
		}

		public override INativeGraphicsFactory Factory
		{
			get { return GdiNativeGraphicsFactory.Instance; }
		}

		public override Matrix CreateTransform()
		{
			return new Matrix(_graphics.Transform);
		}

		public override void DrawImage(Image image, float x, float y, float width, float height, Color transparentColor, float alpha)
		{
			System.Drawing.Image native = ((GdiNativeImage)image.ToNative(false, GdiNativeGraphicsFactory.Instance)).Image;
			System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
			// Setting the low and high color key to the same color makes only pixels of exactly
			// that color transparent. A null color leaves every pixel as it is.
			if (transparentColor != null)
				attributes.SetColorKey(transparentColor.ToNative(), transparentColor.ToNative());
			// A new ColorMatrix is the identity, and Matrix33 scales the alpha channel: alpha 0.5
			// halves each pixel's opacity and 1 leaves it unchanged.
			System.Drawing.Imaging.ColorMatrix matrix = new System.Drawing.Imaging.ColorMatrix();
			matrix.Matrix33 = alpha;
			attributes.SetColorMatrix(matrix);
			// GDI+ maps the source onto a parallelogram given by its upper-left, upper-right and
			// lower-left corners; these three make an axis-aligned rectangle at x, y of width by
			// height.
			System.Drawing.PointF[] corners = { new System.Drawing.PointF(x, y), new System.Drawing.PointF(x + width, y), new System.Drawing.PointF(x, y + height) };
			// The source rectangle spans the whole image in pixels, so a 200 by 100 pixel image is
			// stretched to fill width by height.
			_graphics.DrawImage(native, corners, new System.Drawing.RectangleF(0, 0, native.Width, native.Height), System.Drawing.GraphicsUnit.Pixel, attributes);
		}

		public override void DrawPath(INativePen pen, Path path)
		{
			_graphics.DrawPath(((GdiNativePen)pen).Pen, path.ToNative());
		}

		public override void DrawString(string text, INativeFont font, INativeBrush brush, float x, float y)
		{
			// GenericTypographic leaves out the padding of the default StringFormat. MeasureString
			// uses the same format, so measured and drawn text agree.
			_graphics.DrawString(text, ((GdiNativeFont)font).Font, ((GdiNativeBrush)brush).Brush, x, y, System.Drawing.StringFormat.GenericTypographic);
		}

		public override void FillPath(INativeBrush brush, Path path)
		{
			_graphics.FillPath(((GdiNativeBrush)brush).Brush, path.ToNative());
		}

		public override void Flush()
		{
			_graphics.Flush();
		}

		public override void IntersectClip(Path path)
		{
			_graphics.SetClip(path.ToNative(), System.Drawing.Drawing2D.CombineMode.Intersect);
		}

		public override float MeasureString(string text, INativeFont font)
		{
			// Only the width of the measured size is returned.
			return _graphics.MeasureString(text, ((GdiNativeFont)font).Font, System.Drawing.PointF.Empty, System.Drawing.StringFormat.GenericTypographic).Width;
		}

		public override void RestoreState()
		{
			// A restore with no saved state is ignored instead of throwing on an empty stack.
			if (_states.Count > 0)
				_graphics.Restore(_states.Pop());
		}

		public override void SaveState()
		{
			_states.Push(_graphics.Save());
		}

		public override void SetClip(Path path)
		{
			_graphics.SetClip(path.ToNative());
		}

		public override void SetClip(float x, float y, float width, float height)
		{
			_graphics.SetClip(new System.Drawing.RectangleF(x, y, width, height));
		}

		public override void SetTransform(Matrix matrix)
		{
			_graphics.Transform = matrix.ToNative();
		}

		public override void Transform(Matrix matrix)
		{
			// MultiplyTransform without an order prepends, so the given matrix acts on coordinates
			// before the current transform, the same order as GraphicsBase.Transform.
			_graphics.MultiplyTransform(matrix.ToNative());
		}
	}

	/// <summary>
	/// Creates GDI+ fonts, bitmaps, brushes, pens and surfaces (Windows only). Brushes are solid
	/// or hatched; gradients paint their first color.
	/// </summary>
	[SupportedOSPlatform("windows")]
	internal class GdiNativeGraphicsFactory : NativeGraphicsFactory
	{
		internal static readonly GdiNativeGraphicsFactory Instance = new GdiNativeGraphicsFactory();

		public override INativeBitmapWriter CreateBitmapWriter(int width, int height, bool supportsAlpha)
		{
			return new GdiNativeBitmapWriterSafe(new System.Drawing.Bitmap(width, height), supportsAlpha);
		}

		public override INativeFont CreateFont(Font font)
		{
			return GdiNativeFont.FromFont(font);
		}

		public override INativeGraphics CreateGraphics(INativeBitmap bitmap)
		{
			return new GdiNativeGraphics(System.Drawing.Graphics.FromImage(((GdiNativeBitmap)bitmap).Bitmap));
		}

		public override INativeImage CreateImage(Stream stream, bool enablePixelTransparency)
		{
			return new GdiNativeImage(System.Drawing.Image.FromStream(stream), enablePixelTransparency);
		}

		public override INativePen CreatePen(Pen pen)
		{
			System.Drawing.Pen native = new System.Drawing.Pen(pen.Color.ToNative(), pen.Width);
			// Enums are mapped by member name, so each style and join name must exist in the GDI+
			// enum; a name with no match makes Enum.Parse throw ArgumentException.
			native.DashStyle = (System.Drawing.Drawing2D.DashStyle)Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), pen.Style.ToString());
			native.LineJoin = (System.Drawing.Drawing2D.LineJoin)Enum.Parse(typeof(System.Drawing.Drawing2D.LineJoin), pen.Join.ToString());
			native.MiterLimit = pen.MiterLimit;
			return new GdiNativePen(native);
		}

		public override MemoryStream GetFontData(Font font)
		{
			return TTF.Font.GetData(font.ToNative());
		}

		protected override INativeBrush CreateNativeBrush(Brush brush)
		{
			if (brush is HatchBrush)
			{
				HatchBrush hatch = (HatchBrush)brush;
				// Uses the same name mapping as the pen, so the hatch style name must exist in the
				// GDI+ HatchStyle enum.
				System.Drawing.Drawing2D.HatchStyle style = (System.Drawing.Drawing2D.HatchStyle)Enum.Parse(typeof(System.Drawing.Drawing2D.HatchStyle), hatch.Style.ToString());
				return new GdiNativeBrush(new System.Drawing.Drawing2D.HatchBrush(style, hatch.ForeColor.ToNative(), hatch.BackColor.ToNative()));
			}

			// Black is kept for a gradient whose Blend is empty and for any brush type not tested
			// below.
			Color color = Colors.Black;
			if (brush is SolidColorBrush)
				color = ((SolidColorBrush)brush).Color;
			else if (brush is LinearGradientBrush && ((LinearGradientBrush)brush).Blend.Count > 0)
				color = ((LinearGradientBrush)brush).Blend[0].Color;
			else if (brush is RadialGradientBrush && ((RadialGradientBrush)brush).Blend.Count > 0)
				color = ((RadialGradientBrush)brush).Blend[0].Color;
			return new GdiNativeBrush(new System.Drawing.SolidBrush(color.ToNative()));
		}

		protected override bool IsValidBrush(INativeBrush brush)
		{
			// Accepts only brushes of the GDI+ wrapper type that CreateNativeBrush returns.
			return brush is GdiNativeBrush;
		}
	}
}
