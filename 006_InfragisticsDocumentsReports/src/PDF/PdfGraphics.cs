/*
 * Turns the report's drawing calls for one page into PDF content commands, keeping the font,
 * brush, pen, matrix, character spacing and hyperlink fields inherited from GraphicsBase in step
 * with what the operators have written. Before writing, each call selects the operator it needs
 * through the semaphore. Fonts, images, patterns, alpha states, link actions and annotations come
 * from the page or its document rather than being built here. A shape method either owns a fresh
 * path and paints it at once, or adds its segments to the path StartShape opened, which EndShape
 * or Flush then paints.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF.Operators;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Draws one PDF page: every call becomes content stream commands through the path, text,
	/// image and state operators, which a semaphore keeps from interleaving. The page space is
	/// flipped once at the start, so coordinates are points from the top left corner, y down.
	/// Shapes build a Path and paint it by PaintMode; text is placed at its top left corner.
	/// </summary>
	internal class PdfGraphics : GraphicsBase, IPdfGraphics
	{
		/// <summary>
		/// The page whose content stream the semaphore writes to; it also supplies fonts, images,
		/// patterns, alpha states and link annotations.
		/// </summary>
		private readonly PdfPage _page;
		/// <summary>
		/// Built over the page's stream; every write by an operator is preceded by selecting that
		/// operator here.
		/// </summary>
		private readonly Semaphore _semaphore;
		private readonly StateOperator _stateOperator;
		private readonly PathOperator _pathOperator;
		private readonly TextOperator _textOperator;
		private readonly ImageOperator _imageOperator;

		/// <summary>
		/// Mirrors the PDF q/Q nesting: SaveState pushes one State per q and RestoreState pops one
		/// per Q, so the report-side fields and the PDF graphics state come back together.
		/// </summary>
		private Stack<State> _states;
		/// <summary>
		/// Null when no font is set, and DrawString then writes nothing.
		/// </summary>
		private PDF.Font _pdfFont;
		/// <summary>
		/// Non-null while a shape is being built, either opened by StartShape or owned by a single
		/// shape method.
		/// </summary>
		private Path _path;
		private PaintMode _paintMode;
		private bool _clipToBounds;
		/// <summary>
		/// The action every link area points to while a hyperlink is running; EndHyperlink clears
		/// it.
		/// </summary>
		private Action _hyperlinkAction;

		/// <summary>
		/// Snapshot of the report-side drawing fields taken by SaveState; the matrix is stored as a
		/// clone, so later Transform calls do not alter the saved one.
		/// </summary>
		private class State
		{
			public Graphics.Font Font;
			public Brush Brush;
			public Pen Pen;
			public Matrix Matrix;
			public float CharSpacing;
			public bool AlternateFill;
		}

		public PdfGraphics(PdfPage page)
		{
			if (page == null)
				throw new ArgumentNullException("page");

			_page = page;
			_semaphore = new Semaphore(page.Stream);
			_stateOperator = new StateOperator();
			_pathOperator = new PathOperator();
			_textOperator = new TextOperator();
			_imageOperator = new ImageOperator();
			_states = new Stack<State>();

			// PDF user space has its origin at the bottom left; the report draws from the top left.
			_semaphore.Select(_stateOperator);
			// The matrix maps y to Height - y: on an 842 point page, y 0 lands at 842 (the top
			// edge) and y 842 at 0.
			_stateOperator.Transform(new Matrix(1f, 0f, 0f, -1f, 0f, page.Height));
		}

		#region Properties

		public IPdfPage Page
		{
			get { return _page; }
		}

		/// <summary>
		/// With no preferences, the font is neither embedded nor subset, but CID rendering stays
		/// on. The PDF font then receives the current name, size and style, and its metrics are
		/// passed to GraphicsBase, which string widths and text placement rely on.
		/// </summary>
		protected override void LoadFont()
		{
			_pdfFont = null;
			if (_font == null)
				return;

			FontPreferences preferences = _font.Preferences;
			bool embed = preferences != null && preferences.Embed;
			bool subset = preferences != null && preferences.Subset;
			bool cid = preferences == null || preferences.EnableCIDFontRendering;
			_pdfFont = _page.GetFont(_font, embed, subset, cid);
			_pdfFont.Name = _font.Name;
			_pdfFont.Size = _font.Size;
			_pdfFont.Style = _font.Style;
			SetFontMetrics(_pdfFont.Ascent, _pdfFont.Descent, _pdfFont.Height, _pdfFont.InternalStyle);
		}

		/// <summary>
		/// Called by GraphicsBase while measuring; it depends on LoadFont having set _pdfFont.
		/// </summary>
		protected override float GlyphWidth(char ch)
		{
			return _pdfFont.GlyphWidth(ch);
		}

		#endregion

		#region Hyperlinks

		public override void StartHyperlink(string reference)
		{
			if (reference == null)
				throw new ArgumentNullException("reference");

			// The URI action is kept until EndHyperlink, so every area drawn in the meantime links
			// to it.
			_hyperlinkAction = _page.Document.GetURI(reference);
			base.StartHyperlink(reference);
		}

		public override void StartHyperlink(int pageIndex, float x, float y)
		{
			// The target page must already exist. The report's top-down y becomes target.Height -
			// y for the destination: y 100 on an 842 point page becomes 742.
			PdfPage target = _page.Document.Pages[pageIndex];
			_hyperlinkAction = new GotoAction(new Atoms.Destination(target, x, target.Height - y));
			// Registered with the document before any annotation refers to it.
			_page.Document.Add(_hyperlinkAction);
			base.StartHyperlink(pageIndex, x, y);
		}

		public override void EndHyperlink()
		{
			base.EndHyperlink();
			_hyperlinkAction = null;
		}

		/// <summary>
		/// Adds a link area over the rectangle, taken through the current transformation into the
		/// page's bottom-up space.
		/// </summary>
		public void AddHyperlinkArea(float x, float y, float width, float height)
		{
			// Nothing is recorded outside an active, unpaused hyperlink, or before its action
			// exists.
			if (!_hyperlinkStarted || _hyperlinkPaused || _hyperlinkAction == null)
				return;

			// Only two opposite corners are mapped through the report-side matrix, which does not
			// include the page flip, so the results are still top-down.
			float x1 = _matrix.M11 * x + _matrix.M21 * y + _matrix.OffsetX;
			float y1 = _matrix.M12 * x + _matrix.M22 * y + _matrix.OffsetY;
			float x2 = _matrix.M11 * (x + width) + _matrix.M21 * (y + height) + _matrix.OffsetX;
			float y2 = _matrix.M12 * (x + width) + _matrix.M22 * (y + height) + _matrix.OffsetY;
			float left = Math.Min(x1, x2);
			float top = Math.Min(y1, y2);
			// The height then flips the box to bottom-up. Example: with an identity matrix, x 10,
			// y 20, 100 x 30 on an 842 page gives left 10, bottom 842 - 50 = 792, width 100,
			// height 30.
			Rectangle rectangle = new Rectangle(left, _page.Height - Math.Max(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1));
			_page.AddAnnot(rectangle, _hyperlinkAction);
		}

		#endregion

		#region Text

		/// <summary>
		/// y is the top of the line, so the baseline goes at y plus the ascent. The width is
		/// measured first because the link area, the decoration lines and the next position all use
		/// it.
		/// </summary>
		public override void DrawString(float x, float y, string text)
		{
			if (text == null)
				throw new ArgumentNullException("text");

			if (_pdfFont == null)
				return;

			float width = GetStringWidth(text);
			if (!_textOperator.Active)
			{
				// BT starts with an identity text matrix, so each text object sets its matrix and
				// font again.
				_textOperator.ForceApplyMatrix();
				_textOperator.ForceApplyFont();
			}
			_semaphore.Select(_textOperator);
			SetTextBrush();
			_textOperator.SetFont(_pdfFont);
			_textOperator.SetCharSpacing(_charSpacing);
			// Example: y 100 with an ascent of 9 puts the baseline at 109 in top-down space.
			_textOperator.SetPosition(x, y + _fontAscent);
			_textOperator.OutText(text);

			AddHyperlinkArea(x, y, width, _fontHeight);

			// The underline sits 0.1 of the font size below the baseline and the strikeout 0.3
			// above it: with a 10 point font and a baseline at 109, they fall at 110 and 106.
			if ((_font.Style & (FontStyle.Underline | FontStyle.DoubleUnderline)) != 0)
				DrawTextLine(x, y + _fontAscent + _font.Size * 0.1f, width);
			if ((_font.Style & (FontStyle.Strikeout | FontStyle.DoubleStrikeout)) != 0)
				DrawTextLine(x, y + _fontAscent - _font.Size * 0.3f, width);

			// The position is left at the end of the text, for calls that continue the line.
			_posX = x + width;
			_posY = y;
		}

		/// <summary>
		/// Strokes in the brush colour, or black for a non-solid brush, with a width of size / 18
		/// but at least 0.5 (1 for an 18 point font). The pen is swapped only for this call; inside
		/// an open StartShape path, DrawLine adds to that path instead of painting.
		/// </summary>
		private void DrawTextLine(float x, float y, float width)
		{
			Color color = _brush is SolidColorBrush ? ((SolidColorBrush)_brush).Color : Colors.Black;
			Pen saved = _pen;
			_pen = new Pen(color, Math.Max(_font.Size / 18f, 0.5f));
			DrawLine(x, y, x + width, y);
			_pen = saved;
		}

		/// <summary>
		/// A non-solid brush becomes a page pattern, and a null brush gives black text.
		/// </summary>
		private void SetTextBrush()
		{
			if (_brush is SolidColorBrush)
			{
				Color color = ((SolidColorBrush)_brush).Color;
				_textOperator.SetFillColor(color.R / 255f, color.G / 255f, color.B / 255f);
			}
			else if (_brush != null)
			{
				_textOperator.SetFillPattern(_page.GetPattern(_brush));
			}
			else
			{
				_textOperator.SetFillColor(0f, 0f, 0f);
			}
		}

		#endregion

		#region Images

		/// <summary>
		/// An alpha outside 0..1 throws, and 0 draws nothing. Below 1, an ExtGState with equal
		/// stroke and fill alpha is applied between Save and Restore, so it ends with the image.
		/// </summary>
		public override void DrawImage(Graphics.Image image, float x, float y, float width, float height, Color transparentColor, float alpha)
		{
			if (image == null)
				throw new ArgumentNullException("image");
			if (alpha < 0f || alpha > 1f)
				throw new ArgumentOutOfRangeException("alpha", "[0.0, 1.0]");
			if (alpha == 0f)
				return;

			PDF.Image pdfImage = _page.GetImage(image);
			if (transparentColor != null)
				pdfImage.TransparentColor = transparentColor;

			_semaphore.Select(_stateOperator);
			_stateOperator.Save();
			if (alpha < 1f)
				_stateOperator.Apply(_page.GetExtGState(alpha, alpha));

			_semaphore.Select(_imageOperator);
			_imageOperator.SetPosition(x, y);
			_imageOperator.SetSize(width, height);
			_imageOperator.OutImage(pdfImage);

			_semaphore.Select(_stateOperator);
			_stateOperator.Restore();

			// The link area is recorded after Restore and uses the report-side matrix, not the PDF
			// state.
			AddHyperlinkArea(x, y, width, height);
		}

		#endregion

		#region Paths

		/// <summary>
		/// Inside StartShape the segments join the open shape; otherwise a new path is started and
		/// painted by the given mode when the shape method finishes.
		/// </summary>
		private bool BeginShape(PaintMode mode)
		{
			if (_path != null)
				return false;

			// An owned path records its mode, which the matching EndShape(own, close) paints with.
			_path = new Path();
			_paintMode = mode;
			return true;
		}

		/// <summary>
		/// Paints only when the caller owns the path. close adds a closing segment unless the mode
		/// is Stroke, so stroked arcs and Bezier chains stay open while filled ones are closed.
		/// </summary>
		private void EndShape(bool own, bool close)
		{
			if (!own)
				return;

			if (close && _paintMode != PaintMode.Stroke)
				_path.ClosePath();

			PaintPath(_path, _paintMode);
			_path = null;
		}

		/// <summary>
		/// Fill needs a brush and stroke needs a pen; a part whose tool is null is left out, and a
		/// path with nothing to fill, stroke or clip is not written at all. Colours go out as 0..1
		/// components, so R 255 becomes 1.
		/// </summary>
		private void PaintPath(Path path, PaintMode mode)
		{
			bool fill = (mode == PaintMode.Fill || mode == PaintMode.FillStroke) && _brush != null;
			bool stroke = (mode == PaintMode.Stroke || mode == PaintMode.FillStroke) && _pen != null;
			bool clip = mode == PaintMode.Clip;

			if (!fill && !stroke && !clip)
				return;

			_semaphore.Select(_pathOperator);

			if (fill)
			{
				if (_brush is SolidColorBrush)
				{
					Color color = ((SolidColorBrush)_brush).Color;
					_pathOperator.SetFillColor(color.R / 255f, color.G / 255f, color.B / 255f);
				}
				else
				{
					_pathOperator.SetFillPattern(_page.GetPattern(_brush));
				}
			}

			if (stroke)
			{
				_pathOperator.SetStrokeColor(_pen.Color.R / 255f, _pen.Color.G / 255f, _pen.Color.B / 255f);
				_pathOperator.SetLineWidth(_pen.Width);
				// PDF codes: cap 0 is butt, 1 round, 2 square; join 0 is miter, 1 round, 2 bevel.
				_pathOperator.SetLineCap(_pen.Cap == LineCap.Round ? 1 : _pen.Cap == LineCap.Square ? 2 : 0);
				_pathOperator.SetLineJoin(_pen.Join == LineJoin.Round ? 1 : _pen.Join == LineJoin.Bevel ? 2 : 0);
				_pathOperator.SetLineMiterLimit(_pen.MiterLimit);
				// Dash lengths are multiples of the pen width, so a pattern of {3, 1} with width 2
				// writes {6, 2}.
				float[] pattern = _pen.GetStylePattern();
				float[] scaled = new float[pattern.Length];
				for (int i = 0; i < pattern.Length; i++)
					scaled[i] = pattern[i] * _pen.Width;
				_pathOperator.SetLinePattern(scaled);
			}

			// Only solid brushes carry a fill alpha. An alpha byte of 128 gives about 0.5 and
			// applies an ExtGState with no Save first, so it stays in effect until the enclosing
			// RestoreState.
			float fillAlpha = fill && _brush is SolidColorBrush ? ((SolidColorBrush)_brush).Color.A / 255f : 1f;
			float strokeAlpha = stroke ? _pen.Color.A / 255f : 1f;
			if (fillAlpha < 1f || strokeAlpha < 1f)
			{
				_semaphore.Select(_stateOperator);
				_stateOperator.Apply(_page.GetExtGState(strokeAlpha, fillAlpha));
				_semaphore.Select(_pathOperator);
			}

			// Each command goes into the operator's own path through Clone before OutPath writes
			// it.
			foreach (IPathCommand command in path.Commands)
				_pathOperator.Path.Commands.Add(command.Clone());

			_pathOperator.Fill = fill;
			_pathOperator.Stroke = stroke;
			_pathOperator.Clip = clip;
			_pathOperator.Alternate = _alternateFill;
			_pathOperator.OutPath();

			// A painted shape inside a hyperlink becomes a link area over the path's bounds;
			// clipping paths never do.
			if (!clip && _hyperlinkStarted)
			{
				Rectangle bounds = path.GetBounds();
				AddHyperlinkArea(bounds.X, bounds.Y, bounds.Width, bounds.Height);
			}
		}

		/// <summary>
		/// Opens a path that later shape calls and MoveTo, LineTo and CurveTo extend. A second
		/// StartShape while one is open is ignored, and the first mode is kept.
		/// </summary>
		public override void StartShape(PaintMode mode, bool clipToBounds)
		{
			if (_path != null)
				return;

			_path = new Path();
			_paintMode = mode;
			_clipToBounds = clipToBounds;
		}

		public void EndShape()
		{
			if (_path == null)
				return;

			// The field is cleared before painting, so a repeated EndShape or Flush with nothing
			// open does nothing.
			Path path = _path;
			_path = null;
			PaintPath(path, _paintMode);
		}

		/// <summary>
		/// Segment calls like this one are ignored unless StartShape has opened a path.
		/// </summary>
		public void MoveTo(float x, float y)
		{
			if (_path != null)
				_path.MoveTo(x, y);
		}

		public void LineTo(float x, float y)
		{
			if (_path != null)
				_path.LineTo(x, y);
		}

		public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
		{
			if (_path != null)
				_path.CurveTo(x1, y1, x2, y2, x3, y3);
		}

		public void ClosePath()
		{
			if (_path != null)
				_path.ClosePath();
		}

		public void DrawLine(float x1, float y1, float x2, float y2)
		{
			bool own = BeginShape(PaintMode.Stroke);
			_path.MoveTo(x1, y1);
			_path.LineTo(x2, y2);
			EndShape(own, false);
		}

		/// <summary>
		/// Fewer than two points draw nothing; the points are joined in order and the line is not
		/// closed.
		/// </summary>
		public void DrawLines(Point[] points)
		{
			if (points == null || points.Length < 2)
				return;

			bool own = BeginShape(PaintMode.Stroke);
			_path.MoveTo(points[0].X, points[0].Y);
			for (int i = 1; i < points.Length; i++)
				_path.LineTo(points[i].X, points[i].Y);
			EndShape(own, false);
		}

		public void DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
		{
			bool own = BeginShape(PaintMode.Stroke);
			_path.MoveTo(x1, y1);
			_path.CurveTo(x2, y2, x3, y3, x4, y4);
			EndShape(own, false);
		}

		/// <summary>
		/// The first point starts the path, and each following group of three points makes one
		/// cubic segment. With 6 points, points 1 to 3 form one curve and points 4 and 5 are left
		/// out.
		/// </summary>
		public override void DrawBeziers(Point[] points, PaintMode mode)
		{
			if (points == null || points.Length < 4)
				return;

			bool own = BeginShape(mode);
			_path.MoveTo(points[0].X, points[0].Y);
			for (int i = 1; i + 2 < points.Length; i += 3)
				_path.CurveTo(points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y, points[i + 2].X, points[i + 2].Y);
			EndShape(own, true);
		}

		/// <summary>
		/// A filled arc is closed through the centre, as a pie.
		/// </summary>
		public override void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			if (width <= 0f || height <= 0f || startAngle == endAngle)
				return;

			bool own = BeginShape(mode);
			// Fill and clip start at the centre, so the arc closes through it.
			if (mode != PaintMode.Stroke)
			{
				_path.MoveTo(x + width / 2f, y + height / 2f);
				ShapeBuilder.AddArc(_path, x, y, width, height, startAngle, endAngle, false);
			}
			else
			{
				ShapeBuilder.AddArc(_path, x, y, width, height, startAngle, endAngle, true);
			}
			EndShape(own, true);
		}

		public override void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			if (width <= 0f || height <= 0f)
				return;

			bool own = BeginShape(mode);
			// A chord closes the arc with a straight line between its two ends.
			ShapeBuilder.AddArc(_path, x, y, width, height, startAngle, endAngle, true);
			_path.ClosePath();
			EndShape(own, false);
		}

		public override void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			if (width <= 0f || height <= 0f)
				return;

			bool own = BeginShape(mode);
			// The pie starts at the centre: a box at 0, 0 of 100 x 50 gives (50, 25). It then
			// follows the arc and closes back there.
			_path.MoveTo(x + width / 2f, y + height / 2f);
			ShapeBuilder.AddArc(_path, x, y, width, height, startAngle, endAngle, false);
			_path.ClosePath();
			EndShape(own, false);
		}

		public override void DrawEllipse(float x, float y, float width, float height, PaintMode mode)
		{
			if (width <= 0f || height <= 0f)
				return;

			bool own = BeginShape(mode);
			// A full 0 to 360 degree arc inside the given box.
			ShapeBuilder.AddArc(_path, x, y, width, height, 0f, 360f, true);
			_path.ClosePath();
			EndShape(own, false);
		}

		public override void DrawClosedCurve(Point[] points, float tension, PaintMode mode)
		{
			if (points == null || points.Length < 2)
				return;

			bool own = BeginShape(mode);
			ShapeBuilder.AddCurve(_path, points, tension, true);
			EndShape(own, false);
		}

		public void DrawCurve(Point[] points, float tension)
		{
			if (points == null || points.Length < 2)
				return;

			bool own = BeginShape(PaintMode.Stroke);
			ShapeBuilder.AddCurve(_path, points, tension, false);
			EndShape(own, false);
		}

		public override void DrawPolygon(Point[] points, PaintMode mode)
		{
			if (points == null || points.Length < 2)
				return;

			bool own = BeginShape(mode);
			_path.MoveTo(points[0].X, points[0].Y);
			for (int i = 1; i < points.Length; i++)
				_path.LineTo(points[i].X, points[i].Y);
			_path.ClosePath();
			EndShape(own, false);
		}

		public override void DrawRectangle(float x, float y, float width, float height, PaintMode mode)
		{
			bool own = BeginShape(mode);
			// The corners are walked from (x, y) along the top edge, down the right edge, then
			// back.
			_path.MoveTo(x, y);
			_path.LineTo(x + width, y);
			_path.LineTo(x + width, y + height);
			_path.LineTo(x, y + height);
			_path.ClosePath();
			EndShape(own, false);
		}

		public override void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh, PaintMode mode)
		{
			bool own = BeginShape(mode);
			ShapeBuilder.AddRoundedRect(_path, x, y, width, height, ew, eh);
			EndShape(own, false);
		}

		#endregion

		#region State

		/// <summary>
		/// The report-side fields and a PDF q are saved together, so each RestoreState undoes
		/// exactly one of each.
		/// </summary>
		public override void SaveState()
		{
			State state = new State();
			state.Font = _font;
			state.Brush = _brush;
			state.Pen = _pen;
			state.Matrix = _matrix.Clone();
			state.CharSpacing = _charSpacing;
			state.AlternateFill = _alternateFill;
			_states.Push(state);

			_semaphore.Select(_stateOperator);
			_stateOperator.Save();
		}

		public override void RestoreState()
		{
			// An unbalanced RestoreState does nothing, so no Q is ever written without a matching
			// q.
			if (_states.Count == 0)
				return;

			State state = _states.Pop();
			_semaphore.Select(_stateOperator);
			_stateOperator.Restore();

			_matrix = state.Matrix;
			_brush = state.Brush;
			_pen = state.Pen;
			_charSpacing = state.CharSpacing;
			_alternateFill = state.AlternateFill;
			Font = state.Font;
			// The text operator must repeat its font and matrix after Q dropped them.
			_textOperator.ForceApplyFont();
			_textOperator.ForceApplyMatrix();
		}

		public override void Transform(Matrix matrix)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");

			// The matrix goes both into the report-side _matrix used for link areas and into the
			// stream through the state operator; text then reapplies its matrix.
			base.Transform(matrix);
			_semaphore.Select(_stateOperator);
			_stateOperator.Transform(matrix);
			_textOperator.ForceApplyMatrix();
		}

		/// <summary>
		/// Closes the open operator, so every command is in the page content.
		/// </summary>
		public void Flush()
		{
			// An open StartShape path is painted before the operator is closed, so a shape that
			// was never ended still appears.
			EndShape();
			_semaphore.Select(null);
		}

		#endregion
	}
}
