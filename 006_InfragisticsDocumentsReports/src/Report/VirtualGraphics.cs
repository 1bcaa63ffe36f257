using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// The graphics the layout measures with before anything is drawn: text is measured from the
	/// TrueType fonts (parsed once per name and style into the report's shared cache), the
	/// text position and hyperlink state are kept, and drawing does nothing.
	/// </summary>
	internal class VirtualGraphics : IGraphics
	{
		private readonly Dictionary<TTF.FontHashKey, TTF.Font> _ttFonts;
		private readonly Stack<Matrix> _states;
		private Font _font;
		private TTF.Font _ttFont;
		private Brush _brush;
		private Pen _pen;
		private Matrix _matrix;
		private float _fontSize;
		private float _fontAscent;
		private float _fontDescent;
		private float _fontHeight;
		private float _boldFactor;
		private float _charSpacing;
		private float _posX;
		private float _posY;
		private bool _alternateFill;
		private bool _hyperlinkStarted;
		private bool _hyperlinkPaused;

		public VirtualGraphics(Dictionary<TTF.FontHashKey, TTF.Font> ttFonts)
		{
			if (ttFonts == null)
				throw new ArgumentNullException("ttFonts");

			_ttFonts = ttFonts;
			_states = new Stack<Matrix>();
			_matrix = new Matrix();
			_boldFactor = 1f;
			_alternateFill = true;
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
				if (_font == null)
				{
					_ttFont = null;
					return;
				}

				TTF.FontHashKey key = new TTF.FontHashKey(_font.Name, _font.Style);
				if (!_ttFonts.TryGetValue(key, out _ttFont))
				{
					_ttFont = TTF.FontFactory.CreateFont(_font);
					_ttFonts.Add(key, _ttFont);
				}

				_fontSize = _font.Size;
				_fontAscent = _fontSize * _ttFont.Ascent;
				_fontDescent = _fontSize * _ttFont.Descent;
				_fontHeight = _fontSize * _ttFont.Height;
				// A bold request served by a face that is not bold is drawn emboldened and so
				// measured 15 percent wider, as the output graphics do.
				bool bold = (_font.Style & FontStyle.Bold) == FontStyle.Bold;
				bool faceBold = (_ttFont.Style & FontStyle.Bold) == FontStyle.Bold;
				_boldFactor = bold && !faceBold ? 1.15f : 1f;
			}
		}

		public FontMetrics FontMetrics
		{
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
			get { return _matrix.Clone(); }
		}

		public float GetCharWidth(char ch)
		{
			if (_ttFont == null)
				return 0f;
			return (_fontSize * _boldFactor * _ttFont.GlyphWidth(ch) / 1000f) + _charSpacing;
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
			_posX += width;
		}

		public void DrawString(string text)
		{
			DrawString(_posX, _posY, text);
		}

		public void DrawString(float x, float y, string text)
		{
			if (text == null)
				throw new ArgumentNullException("text");
			_posX = x + GetStringWidth(text);
			_posY = y;
		}

		public void StartHyperlink(string reference)
		{
			_hyperlinkStarted = true;
			_hyperlinkPaused = false;
		}

		public void StartHyperlink(int pageIndex, float x, float y)
		{
			_hyperlinkStarted = true;
			_hyperlinkPaused = false;
		}

		public void PauseHyperlink()
		{
			_hyperlinkPaused = true;
		}

		public void ResumeHyperlink()
		{
			_hyperlinkPaused = false;
		}

		public void EndHyperlink()
		{
			_hyperlinkStarted = false;
			_hyperlinkPaused = false;
		}

		public void AddHyperlinkArea(float x, float y, float width, float height) { }

		public void SaveState()
		{
			_states.Push(_matrix.Clone());
		}

		public void RestoreState()
		{
			if (_states.Count > 0)
				_matrix = _states.Pop();
		}

		public void SaveClip(float x, float y, float width, float height)
		{
			SaveState();
		}

		public void RestoreClip()
		{
			RestoreState();
		}

		public void Transform(Matrix matrix)
		{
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
			matrix.RotateAt(angle, new Point(centerX, centerY));
			Transform(matrix);
		}

		public void Shear(float shearX, float shearY)
		{
			Matrix matrix = new Matrix();
			matrix.Shear(shearX, shearY);
			Transform(matrix);
		}

		public void Skew(float skewX, float skewY)
		{
			Matrix matrix = new Matrix();
			matrix.Skew(skewX, skewY);
			Transform(matrix);
		}

		public void Flush() { }

		// Drawing leaves no trace while measuring.
		public void ClipArc(float x, float y, float width, float height, float startAngle, float endAngle) { }
		public void ClipBeziers(params Point[] points) { }
		public void ClipChord(float x, float y, float width, float height, float startAngle, float endAngle) { }
		public void ClipClosedCurve(Point[] points, float tension) { }
		public void ClipEllipse(float x, float y, float width, float height) { }
		public void ClipPie(float x, float y, float width, float height, float startAngle, float endAngle) { }
		public void ClipPolygon(Point[] points) { }
		public void ClipRectangle(float x, float y, float width, float height) { }
		public void ClipRoundedRect(float x, float y, float width, float height, float ew, float eh) { }
		public void ClosePath() { }
		public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3) { }
		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle) { }
		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode) { }
		public void DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4) { }
		public void DrawBeziers(params Point[] points) { }
		public void DrawBeziers(Point[] points, PaintMode mode) { }
		public void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle) { }
		public void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode) { }
		public void DrawClosedCurve(Point[] points, float tension) { }
		public void DrawClosedCurve(Point[] points, float tension, PaintMode mode) { }
		public void DrawCurve(Point[] points, float tension) { }
		public void DrawEllipse(float x, float y, float width, float height) { }
		public void DrawEllipse(float x, float y, float width, float height, PaintMode mode) { }
		public void DrawImage(Graphics.Image image, float x, float y, float width, float height) { }
		public void DrawImage(Graphics.Image image, float x, float y, float width, float height, Color transparentColor) { }
		public void DrawImage(Graphics.Image image, float x, float y, float width, float height, float alpha) { }
		public void DrawImage(Graphics.Image image, float x, float y, float width, float height, Color transparentColor, float alpha) { }
		public void DrawLine(float x1, float y1, float x2, float y2) { }
		public void DrawLines(Point[] points) { }
		public void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle) { }
		public void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode) { }
		public void DrawPolygon(Point[] points) { }
		public void DrawPolygon(Point[] points, PaintMode mode) { }
		public void DrawRectangle(float x, float y, float width, float height) { }
		public void DrawRectangle(float x, float y, float width, float height, PaintMode mode) { }
		public void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh) { }
		public void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh, PaintMode mode) { }
		public void EndShape() { }
		public void FillArc(float x, float y, float width, float height, float startAngle, float endAngle) { }
		public void FillBeziers(params Point[] points) { }
		public void FillChord(float x, float y, float width, float height, float startAngle, float endAngle) { }
		public void FillClosedCurve(Point[] points, float tension) { }
		public void FillEllipse(float x, float y, float width, float height) { }
		public void FillPie(float x, float y, float width, float height, float startAngle, float endAngle) { }
		public void FillPolygon(Point[] points) { }
		public void FillRectangle(float x, float y, float width, float height) { }
		public void FillRoundedRect(float x, float y, float width, float height, float ew, float eh) { }
		public void LineTo(float x, float y) { }
		public void MoveTo(float x, float y) { }
		public void StartShape(PaintMode mode) { }
		public void StartShape(PaintMode mode, bool clipToBounds) { }
	}
}
