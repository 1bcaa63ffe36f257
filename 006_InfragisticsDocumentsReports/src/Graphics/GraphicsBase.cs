/*
 * Keeps the drawing state shared by the concrete graphics and derives text widths from it. Setting
 * Font calls the subclass's LoadFont, which passes the face's metrics to SetFontMetrics; this
 * caches ascent, descent, height and a bold factor scaled to the font size. GetCharWidth then
 * scales the subclass's GlyphWidth by size and bold factor and adds char spacing, and
 * GetStringWidth sums those widths. Each shape overload reduces to an abstract PaintMode method,
 * choosing Stroke, Fill or Clip by its name. Translate, Scale, Rotate, Shear and Skew all go
 * through the virtual Transform, so an override of it sees every change.
 */
namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// What the PDF and the measuring graphics share: brush, pen, char spacing, transformation,
	/// text position, hyperlink state and the metrics of the current font, text measured by glyph
	/// widths, and the shape overloads that pass on to the PaintMode forms.
	/// </summary>
	internal abstract class GraphicsBase
	{
		/// <summary>
		/// Current font. GetCharWidth returns 0 while it is null.
		/// </summary>
		protected Font _font;
		protected Brush _brush;
		protected Pen _pen;
		protected Matrix _matrix;
		/// <summary>
		/// Added after every character that GetCharWidth measures, in the same units as the font
		/// size.
		/// </summary>
		protected float _charSpacing;
		protected bool _alternateFill;
		/// <summary>
		/// Ascent, descent and height, already scaled to the font size by SetFontMetrics.
		/// </summary>
		protected float _fontAscent;
		protected float _fontDescent;
		protected float _fontHeight;
		/// <summary>
		/// Width multiplier for synthetic bold. It stays 1 until SetFontMetrics sees a bold request
		/// served by a face that is not bold, and then becomes 1.15.
		/// </summary>
		protected float _boldFactor;
		/// <summary>
		/// Current text position used by DrawString(text); DrawSpacing moves its X.
		/// </summary>
		protected float _posX;
		protected float _posY;
		/// <summary>
		/// Starting or ending a hyperlink clears the paused flag.
		/// </summary>
		protected bool _hyperlinkStarted;
		protected bool _hyperlinkPaused;

		protected GraphicsBase()
		{
			// The bold factor starts at 1 so widths are unscaled until a font is loaded, and
			// alternate fill starts on.
			_matrix = new Matrix();
			_alternateFill = true;
			_boldFactor = 1f;
		}

		public bool AlternateFill
		{
			get { return _alternateFill; }
			set { _alternateFill = value; }
		}

		public Brush Brush
		{
			get { return _brush; }
			set { _brush = value; }
		}

		public float CharSpacing
		{
			get { return _charSpacing; }
			set { _charSpacing = value; }
		}

		public Font Font
		{
			get { return _font; }
			set
			{
				_font = value;
				// Reloading on every set keeps the cached metrics and bold factor in step with the
				// font; a null font is passed to LoadFont as well.
				LoadFont();
			}
		}

		public FontMetrics FontMetrics
		{
			// Built fresh from the cached values, so it reflects the font as of the last LoadFont.
			get { return new FontMetrics(_fontAscent, _fontDescent, _fontHeight); }
		}

		public bool HyperlinkPaused
		{
			get { return _hyperlinkPaused; }
		}

		public bool HyperlinkStarted
		{
			get { return _hyperlinkStarted; }
		}

		public Pen Pen
		{
			get { return _pen; }
			set { _pen = value; }
		}

		public Point TextPosition
		{
			get { return new Point(_posX, _posY); }
			set
			{
				_posX = value.X;
				_posY = value.Y;
			}
		}

		public Matrix Transformation
		{
			// Returns a clone, so changing the returned matrix leaves this graphics unchanged;
			// Transform is the way to change it.
			get { return _matrix.Clone(); }
		}

		/// <summary>
		/// Finds the face of the Font just set (null clears it) and calls SetFontMetrics.
		/// </summary>
		protected abstract void LoadFont();

		/// <summary>
		/// Width of the glyph in thousandths of the font size, from the face LoadFont found.
		/// </summary>
		protected abstract float GlyphWidth(char ch);

		/// <summary>
		/// Scales the face's metrics to the font size. A bold request served by a face that is not
		/// bold is drawn emboldened and so measured 15 percent wider.
		/// </summary>
		protected void SetFontMetrics(float ascent, float descent, float height, FontStyle faceStyle)
		{
			// Metrics arrive per unit of size: ascent 0.9 at size 12 gives 10.8.
			_fontAscent = _font.Size * ascent;
			_fontDescent = _font.Size * descent;
			_fontHeight = _font.Size * height;
			bool bold = (_font.Style & FontStyle.Bold) == FontStyle.Bold;
			bool faceBold = (faceStyle & FontStyle.Bold) == FontStyle.Bold;
			// Bold requested from a regular face gives 1.15. A bold face, or no bold request,
			// gives 1.
			_boldFactor = bold && !faceBold ? 1.15f : 1f;
		}

		public float GetCharWidth(char ch)
		{
			if (_font == null)
				return 0f;
			// Example: size 10, glyph width 500, bold factor 1.15 and spacing 0.5 give 10 * 1.15 *
			// 500 / 1000 + 0.5 = 6.25.
			return (_font.Size * _boldFactor * GlyphWidth(ch) / 1000f) + _charSpacing;
		}

		public float GetStringWidth(string text)
		{
			float width = 0f;
			for (int i = 0; i < text.Length; i++)
				width += GetCharWidth(text[i] < ' ' ? ' ' : text[i]);
			return width;
		}

		public void DrawSpacing(float width)
		{
			// Only moves the text position; nothing is drawn.
			_posX += width;
		}

		public void DrawString(string text)
		{
			// Draws at the current text position.
			DrawString(_posX, _posY, text);
		}

		public abstract void DrawString(float x, float y, string text);

		#region Hyperlinks

		public virtual void StartHyperlink(string reference)
		{
			_hyperlinkStarted = true;
			_hyperlinkPaused = false;
		}

		public virtual void StartHyperlink(int pageIndex, float x, float y)
		{
			_hyperlinkStarted = true;
			_hyperlinkPaused = false;
		}

		public void PauseHyperlink()
		{
			// Pause and Resume only flip the flag; neither checks that a hyperlink was started.
			_hyperlinkPaused = true;
		}

		public void ResumeHyperlink()
		{
			_hyperlinkPaused = false;
		}

		public virtual void EndHyperlink()
		{
			_hyperlinkStarted = false;
			_hyperlinkPaused = false;
		}

		#endregion

		#region Images

		public void DrawImage(Image image, float x, float y, float width, float height)
		{
			// A null transparent color and alpha 1 ask for no color key and full opacity.
			DrawImage(image, x, y, width, height, null, 1f);
		}

		public void DrawImage(Image image, float x, float y, float width, float height, Color transparentColor)
		{
			DrawImage(image, x, y, width, height, transparentColor, 1f);
		}

		public void DrawImage(Image image, float x, float y, float width, float height, float alpha)
		{
			DrawImage(image, x, y, width, height, null, alpha);
		}

		public abstract void DrawImage(Image image, float x, float y, float width, float height, Color transparentColor, float alpha);

		#endregion

		#region Shapes

		public abstract void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode);
		public abstract void DrawBeziers(Point[] points, PaintMode mode);
		public abstract void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode);
		public abstract void DrawClosedCurve(Point[] points, float tension, PaintMode mode);
		public abstract void DrawEllipse(float x, float y, float width, float height, PaintMode mode);
		public abstract void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode);
		public abstract void DrawPolygon(Point[] points, PaintMode mode);
		public abstract void DrawRectangle(float x, float y, float width, float height, PaintMode mode);
		public abstract void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh, PaintMode mode);
		public abstract void StartShape(PaintMode mode, bool clipToBounds);

		/// <summary>
		/// Starts a shape without clipping to its bounds.
		/// </summary>
		public void StartShape(PaintMode mode) { StartShape(mode, false); }

		/// <summary>
		/// These overloads without a mode pass PaintMode.Stroke; the Fill and Clip groups below
		/// pass Fill and Clip to the same abstract methods.
		/// </summary>
		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle) { DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Stroke); }
		public void DrawBeziers(params Point[] points) { DrawBeziers(points, PaintMode.Stroke); }
		public void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle) { DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Stroke); }
		public void DrawClosedCurve(Point[] points, float tension) { DrawClosedCurve(points, tension, PaintMode.Stroke); }
		public void DrawEllipse(float x, float y, float width, float height) { DrawEllipse(x, y, width, height, PaintMode.Stroke); }
		public void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle) { DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Stroke); }
		public void DrawPolygon(Point[] points) { DrawPolygon(points, PaintMode.Stroke); }
		public void DrawRectangle(float x, float y, float width, float height) { DrawRectangle(x, y, width, height, PaintMode.Stroke); }
		public void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh) { DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Stroke); }

		public void FillArc(float x, float y, float width, float height, float startAngle, float endAngle) { DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Fill); }
		public void FillBeziers(params Point[] points) { DrawBeziers(points, PaintMode.Fill); }
		public void FillChord(float x, float y, float width, float height, float startAngle, float endAngle) { DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Fill); }
		public void FillClosedCurve(Point[] points, float tension) { DrawClosedCurve(points, tension, PaintMode.Fill); }
		public void FillEllipse(float x, float y, float width, float height) { DrawEllipse(x, y, width, height, PaintMode.Fill); }
		public void FillPie(float x, float y, float width, float height, float startAngle, float endAngle) { DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Fill); }
		public void FillPolygon(Point[] points) { DrawPolygon(points, PaintMode.Fill); }
		public void FillRectangle(float x, float y, float width, float height) { DrawRectangle(x, y, width, height, PaintMode.Fill); }
		public void FillRoundedRect(float x, float y, float width, float height, float ew, float eh) { DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Fill); }

		public void ClipArc(float x, float y, float width, float height, float startAngle, float endAngle) { DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Clip); }
		public void ClipBeziers(params Point[] points) { DrawBeziers(points, PaintMode.Clip); }
		public void ClipChord(float x, float y, float width, float height, float startAngle, float endAngle) { DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Clip); }
		public void ClipClosedCurve(Point[] points, float tension) { DrawClosedCurve(points, tension, PaintMode.Clip); }
		public void ClipEllipse(float x, float y, float width, float height) { DrawEllipse(x, y, width, height, PaintMode.Clip); }
		public void ClipPie(float x, float y, float width, float height, float startAngle, float endAngle) { DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Clip); }
		public void ClipPolygon(Point[] points) { DrawPolygon(points, PaintMode.Clip); }
		public void ClipRectangle(float x, float y, float width, float height) { DrawRectangle(x, y, width, height, PaintMode.Clip); }
		public void ClipRoundedRect(float x, float y, float width, float height, float ew, float eh) { DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Clip); }

		#endregion

		#region State

		public abstract void SaveState();
		public abstract void RestoreState();

		/// <summary>
		/// Saves the graphics state and clips to the rectangle; RestoreClip brings both back.
		/// </summary>
		public void SaveClip(float x, float y, float width, float height)
		{
			// Saving before clipping lets RestoreClip, which only calls RestoreState, drop the
			// clip again. Each SaveClip needs its own RestoreClip, and a SaveState made in between
			// would be restored first.
			SaveState();
			DrawRectangle(x, y, width, height, PaintMode.Clip);
		}

		public void RestoreClip()
		{
			RestoreState();
		}

		public virtual void Transform(Matrix matrix)
		{
			// Prepend makes the new matrix act on coordinates before the existing one.
			// Translate(10, 0) followed by Scale(2, 2) maps the point (1, 0) first to (2, 0) and
			// then to (12, 0).
			_matrix.Multiply(matrix, MatrixOrder.Prepend);
		}

		public void Translate(float offsetX, float offsetY)
		{
			Transform(new Matrix(1f, 0f, 0f, 1f, offsetX, offsetY));
		}

		public void Scale(float scaleX, float scaleY)
		{
			Transform(new Matrix(scaleX, 0f, 0f, scaleY, 0f, 0f));
		}

		public void Rotate(float centerX, float centerY, float angle)
		{
			Matrix matrix = new Matrix();
			// Rotates about the given center rather than the origin, and is prepended like the
			// other helpers.
			matrix.RotateAt(angle, new Point(centerX, centerY));
			Transform(matrix);
		}

		public void Shear(float shearX, float shearY)
		{
			Matrix matrix = new Matrix();
			// Shear and Skew each build a matrix through the Matrix method of the same name and
			// prepend it through Transform.
			matrix.Shear(shearX, shearY);
			Transform(matrix);
		}

		public void Skew(float skewX, float skewY)
		{
			Matrix matrix = new Matrix();
			matrix.Skew(skewX, skewY);
			Transform(matrix);
		}

		#endregion
	}
}
