/*
 * Implements the native surface on a SkiaSharp SKCanvas. Each call converts library types (Path,
 * Matrix) to Skia types and forwards to the canvas. Paths are rebuilt into a new SKPath on every
 * draw, fill and clip call. Clips and transforms live in the canvas save and restore stack, so
 * only RestoreState after a SaveState undoes a clip.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// A SkiaSharp canvas as the native drawing surface of Graphics.
	/// </summary>
	internal class SkiaGraphics : NativeGraphics
	{
		private readonly SKCanvas _canvas;

		internal SkiaGraphics(SKCanvas canvas)
		{
			if (canvas == null)
				throw new ArgumentNullException("canvas");
			_canvas = canvas;
		}

		public override INativeGraphicsFactory Factory
		{
			get { return SkiaNativeGraphicsFactory.Instance; }
		}

		internal static SKPath ToSkia(Path path)
		{
			SKPath skPath = new SKPath();
			// Any fill mode other than Winding becomes EvenOdd.
			skPath.FillType = path.Mode == FillMode.Winding ? SKPathFillType.Winding : SKPathFillType.EvenOdd;
			foreach (IPathCommand command in path.Commands)
			{
				// A command whose type is none of these four cases adds nothing to the path.
				switch (command.Type)
				{
					case CommandType.MoveTo:
						skPath.MoveTo(((MoveToCommand)command).X, ((MoveToCommand)command).Y);
						break;
					case CommandType.LineTo:
						skPath.LineTo(((LineToCommand)command).X, ((LineToCommand)command).Y);
						break;
					case CommandType.CurveTo:
						CurveToCommand curve = (CurveToCommand)command;
						skPath.CubicTo(curve.X1, curve.Y1, curve.X2, curve.Y2, curve.X3, curve.Y3);
						break;
					case CommandType.ClosePath:
						skPath.Close();
						break;
				}
			}
			return skPath;
		}

		public override Matrix CreateTransform()
		{
			SKMatrix m = _canvas.TotalMatrix;
			// ScaleX, SkewY, SkewX and ScaleY are the Skia fields that ToSkia(Matrix) fills from
			// M11, M12, M21 and M22, so the two conversions mirror each other; TotalMatrix
			// includes every concatenated transform.
			return new Matrix(m.ScaleX, m.SkewY, m.SkewX, m.ScaleY, m.TransX, m.TransY);
		}

		public override void DrawImage(Image image, float x, float y, float width, float height, Color transparentColor, float alpha)
		{
			SKBitmap bitmap = ((SkiaNativeBitmap)image.ToNative().ToBitmap()).Bitmap;
			using (SKPaint paint = new SKPaint())
			{
				// alpha is taken as 0 to 1 and becomes the paint's alpha byte, which fades the
				// bitmap; for example 0.5 gives 127 after truncation. The bitmap is stretched to
				// fill the destination rectangle.
				paint.Color = SKColors.Black.WithAlpha((byte)(alpha * 255));
				_canvas.DrawBitmap(bitmap, new SKRect(x, y, x + width, y + height), paint);
			}
		}

		public override void DrawPath(INativePen pen, Path path)
		{
			_canvas.DrawPath(ToSkia(path), ((SkiaPen)pen).Paint);
		}

		public override void DrawString(string text, INativeFont font, INativeBrush brush, float x, float y)
		{
			SKFont skFont = ((SkiaNativeFont)font).Font;
			// y is the top of the line; Skia draws at the baseline.
			_canvas.DrawText(text, x, y - skFont.Metrics.Ascent, skFont, ((SkiaBrush)brush).Paint);
		}

		public override void FillPath(INativeBrush brush, Path path)
		{
			_canvas.DrawPath(ToSkia(path), ((SkiaBrush)brush).Paint);
		}

		public override void Flush()
		{
			_canvas.Flush();
		}

		public override void IntersectClip(Path path)
		{
			_canvas.ClipPath(ToSkia(path), SKClipOperation.Intersect, true);
		}

		public override float MeasureString(string text, INativeFont font)
		{
			return ((SkiaNativeFont)font).Font.MeasureText(text);
		}

		public override void RestoreState()
		{
			_canvas.Restore();
		}

		public override void SaveState()
		{
			_canvas.Save();
		}

		public override void SetClip(Path path)
		{
			// A canvas clip can only shrink; the state saved by SaveState brings the wider one back.
			_canvas.ClipPath(ToSkia(path), SKClipOperation.Intersect, true);
		}

		public override void SetClip(float x, float y, float width, float height)
		{
			// ClipRect also intersects with the existing clip.
			_canvas.ClipRect(new SKRect(x, y, x + width, y + height));
		}

		public override void SetTransform(Matrix matrix)
		{
			_canvas.SetMatrix(ToSkia(matrix));
		}

		public override void Transform(Matrix matrix)
		{
			_canvas.Concat(ToSkia(matrix));
		}

		private static SKMatrix ToSkia(Matrix m)
		{
			// The bottom row 0, 0, 1 keeps the matrix affine with no perspective.
			return new SKMatrix(m.M11, m.M21, m.OffsetX, m.M12, m.M22, m.OffsetY, 0, 0, 1);
		}
	}
}
