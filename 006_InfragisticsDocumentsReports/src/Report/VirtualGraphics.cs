/*
 * Measures text for the layout without producing any output. The font cache is handed in by the
 * caller and filled lazily by LoadFont, so every instance sharing that dictionary parses a given
 * face only once. Of the drawing state, only the matrix and the text position are tracked;
 * brushes, pens, paths and images are ignored.
 */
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
	internal class VirtualGraphics : GraphicsBase, IGraphics
	{
		/// <summary>
		/// Owned by the caller and shared; entries are only added here.
		/// </summary>
		private readonly Dictionary<TTF.FontHashKey, TTF.Font> _ttFonts;
		/// <summary>
		/// One saved matrix per SaveState; nothing else of the state is kept.
		/// </summary>
		private readonly Stack<Matrix> _states;
		private TTF.Font _ttFont;

		public VirtualGraphics(Dictionary<TTF.FontHashKey, TTF.Font> ttFonts)
		{
			if (ttFonts == null)
				throw new ArgumentNullException("ttFonts");

			_ttFonts = ttFonts;
			_states = new Stack<Matrix>();
		}

		protected override void LoadFont()
		{
			if (_font == null)
			{
				_ttFont = null;
				return;
			}

			// The key holds only the name and style, so all sizes of the same face share one
			// cached entry.
			TTF.FontHashKey key = new TTF.FontHashKey(_font.Name, _font.Style);
			if (!_ttFonts.TryGetValue(key, out _ttFont))
			{
				_ttFont = TTF.FontFactory.CreateFont(_font);
				_ttFonts.Add(key, _ttFont);
			}

			// The metrics are passed to GraphicsBase, which measures string widths with them and
			// with GlyphWidth.
			SetFontMetrics(_ttFont.Ascent, _ttFont.Descent, _ttFont.Height, _ttFont.Style);
		}

		protected override float GlyphWidth(char ch)
		{
			return _ttFont.GlyphWidth(ch);
		}

		public override void DrawString(float x, float y, string text)
		{
			if (text == null)
				throw new ArgumentNullException("text");
			// Only the end position moves: x 20 and a string 55 points wide leave _posX at 75.
			_posX = x + GetStringWidth(text);
			_posY = y;
		}

		public override void SaveState()
		{
			_states.Push(_matrix.Clone());
		}

		public override void RestoreState()
		{
			// Extra RestoreState calls leave the matrix unchanged.
			if (_states.Count > 0)
				_matrix = _states.Pop();
		}

		// Drawing leaves no trace while measuring.
		public void AddHyperlinkArea(float x, float y, float width, float height) { }
		public void Flush() { }
		public void ClosePath() { }
		public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3) { }
		public override void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode) { }
		public void DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4) { }
		public override void DrawBeziers(Point[] points, PaintMode mode) { }
		public override void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode) { }
		public override void DrawClosedCurve(Point[] points, float tension, PaintMode mode) { }
		public void DrawCurve(Point[] points, float tension) { }
		public override void DrawEllipse(float x, float y, float width, float height, PaintMode mode) { }
		public override void DrawImage(Graphics.Image image, float x, float y, float width, float height, Color transparentColor, float alpha) { }
		public void DrawLine(float x1, float y1, float x2, float y2) { }
		public void DrawLines(Point[] points) { }
		public override void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode) { }
		public override void DrawPolygon(Point[] points, PaintMode mode) { }
		public override void DrawRectangle(float x, float y, float width, float height, PaintMode mode) { }
		public override void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh, PaintMode mode) { }
		public void EndShape() { }
		public void LineTo(float x, float y) { }
		public void MoveTo(float x, float y) { }
		public override void StartShape(PaintMode mode, bool clipToBounds) { }
	}
}
