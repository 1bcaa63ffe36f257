/*
 * Implements IGraphics on top of System.Drawing by wrapping the supplied GDI+ surface in a
 * GdiNativeGraphics and turning each drawing call into a Path that is filled, stroked or used as a
 * clip. Shape calls share one pattern: a primitive builds its own path and paints it at once,
 * unless StartShape has already opened a path; in that case it only appends, and EndShape paints
 * the whole path with the mode chosen at StartShape. Text is drawn at a tracked position (_posX,
 * _posY). Underline and strikeout are not drawn with the glyphs: each is recorded as a start point
 * and drawn as a line later, when the position jumps, the font, brush or indirect brush bounds
 * change, or Flush runs. The Pen, Brush and Font setters convert library objects into native ones,
 * and SaveState and RestoreState keep a stack of these settings alongside the native graphics
 * state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <include file='Graphics.cs.xml' path='doc/type[@name="Graphics.Graphics"]/doc/*'/>
	public class Graphics : IGraphics
	{
		/// <summary>
		/// Backend that does all actual drawing, measuring, clipping and transform work; every
		/// native pen, brush and font is created through its Factory.
		/// </summary>
		NativeGraphics _nativeGraphics;
		/// <summary>
		/// Snapshots pushed by SaveState and SaveClip and popped by RestoreState and RestoreClip,
		/// each push made together with a native SaveState call.
		/// </summary>
		Stack<State> _states;
		/// <summary>
		/// Width cache of the current font, the same dictionary object stored in _fcw for that
		/// font; null while no font is set. Widths are stored without character spacing.
		/// </summary>
		Dictionary<char,float> _cw;
		/// <summary>
		/// Per-font width caches keyed by the Font object, so switching back to an earlier font
		/// reuses its measurements; cleared only by Flush.
		/// </summary>
		Dictionary<Font,Dictionary<char,float>> _fcw;
		Font _font;
		Brush _brush;
		/// <summary>
		/// Set when the brush is an IndirectBrush; its native brush is then built only once the
		/// bounds of the area to paint are known.
		/// </summary>
		IndirectBrush _indirectBrush;
		Pen _pen;
		INativeFont _nativeFont;
		/// <summary>
		/// Native brush used for fills and text; while _indirectBrush is set, this holds the brush
		/// from the last bounding, or null before the first one.
		/// </summary>
		INativeBrush _nativeBrush;
		INativePen _nativePen;
		/// <summary>
		/// Path being built; non-null only between StartShape and EndShape, or during a single
		/// primitive call that created it.
		/// </summary>
		Path _path;
		/// <summary>
		/// Paint mode of _path, taken from whichever call created the path; primitives appended
		/// later do not change it.
		/// </summary>
		PaintMode _paintMode;
		/// <summary>
		/// Metrics copied from the native font by the Font setter, used for text height and for
		/// placing decoration lines.
		/// </summary>
		float _fontSize;
		float _fontAscent;
		float _fontDescent;
		float _fontHeight;
		/// <summary>
		/// These flags are read only by DrawString, to decide whether it calls AddHyperlinkArea.
		/// </summary>
		bool _hyperlinkStarted;
		bool _hyperlinkPaused;
		/// <summary>
		/// True while an underline run is open; the run starts at (_underlineX, _underlineY) and
		/// ends at the current _posX when EndUnderline draws it.
		/// </summary>
		bool _underlineStarted;
		bool _strikeoutStarted;
		float _underlineX;
		float _underlineY;
		float _strikeoutX;
		float _strikeoutY;
		/// <summary>
		/// Current text position in points; DrawString advances _posX by the string width, and
		/// DrawSpacing by a given amount.
		/// </summary>
		float _posX;
		float _posY;
		/// <summary>
		/// Extra advance that GetCharWidth adds after every character, so it is part of every
		/// measured string width.
		/// </summary>
		float _charSpacing;
		/// <summary>
		/// Selects FillMode.Alternate (true, the default) or Winding for paths painted afterwards.
		/// </summary>
		bool _alternateFill;
		/// <summary>
		/// Remembered from StartShape; only EndShape reads it, to intersect with the existing clip
		/// instead of replacing it.
		/// </summary>
		bool _clipToBounds;

		// private state object
		class State
		{
			/// <summary>
			/// Snapshot of the settings PopState restores: font, brush, pen, transform, character
			/// spacing and fill rule. The text position, hyperlink flags and open decoration runs
			/// are not saved.
			/// </summary>
			Font _font;
			Brush _brush;
			Pen _pen;
			Matrix _matrix;
			float _charSpacing;
			bool _alternateFill;

			#region Properties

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
				set { _font = value; }
			}

			public Matrix Matrix
			{
				get { return _matrix; }
				set { _matrix = value; }
			}

			public Pen Pen
			{
				get { return _pen; }
				set { _pen = value; }
			}

			#endregion // Properties
		} // State

		#region Constructors

		/// <include file='Graphics.cs.xml' path='//class[@name="Graphics"]/constructor[@name="Constructor1"]/*' />
		public Graphics(System.Drawing.Graphics graphics)
			: this(graphics, Quality.High)
		{
		}

		/// <include file='Graphics.cs.xml' path='//class[@name="Graphics"]/constructor[@name="Constructor2"]/*' />
		public Graphics(System.Drawing.Graphics graphics, Quality quality)
		{
			if (graphics == null)
				throw new ArgumentNullException("graphics");

			_nativeGraphics = new GdiNativeGraphics(graphics);

			// All coordinates, sizes and font metrics this class handles are then in points, 1/72
			// inch.
			graphics.PageUnit = System.Drawing.GraphicsUnit.Point;

			// A Quality value outside these three cases leaves the surface's existing rendering
			// settings untouched.
			switch (quality)
			{
				case Quality.High:
					graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
					graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
					break;

				case Quality.Medium:
					graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.AssumeLinear;
					graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
					break;

				case Quality.Low:
					graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
					graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
					graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
					break;
			}

			// Starts from a white page. Font, brush and pen start null, so text, fills and strokes
			// do nothing until they are set.
			graphics.Clear(System.Drawing.Color.White);

			_states = new Stack<State>();
			_fcw = new Dictionary<Font, Dictionary<char, float>>();
			_alternateFill = true;
		}
		#endregion // Constructors

		#region Properties

		#region Public

		/// <include file='Graphics.cs.xml' path='//property[@name="AlternateFill"]/value/*' />
		public bool AlternateFill { get { return _alternateFill; } set { _alternateFill = value; } }

		/// <include file='Graphics.cs.xml' path='//property[@name="Brush"]/value/*' />
		public Brush Brush
		{
			get
			{
				return _brush;
			}
			set
			{
				// Assigning the current brush again does nothing, so open decoration runs are not
				// split.
				if (_brush == value)
					return;

				// Open underline and strikeout runs are drawn up to the current position before
				// _brush changes, because EndUnderline and EndStrikeout take their colour from the
				// brush in force. They restart at the same point so the rest of the run uses the
				// new colour.
				if (_underlineStarted)
				{
					EndUnderline();
					StartUnderline();
				}

				if (_strikeoutStarted)
				{
					EndStrikeout();
					StartStrikeout();
				}

				// Both native fields are cleared first, so only the field that matches the new
				// brush is assigned, and neither is assigned for null.
				_nativeBrush = null;
				_indirectBrush = null;
				_brush = value;

				if (_brush != null)
				{
					// An IndirectBrush gets no native brush here. BoundIndirectBrush creates one
					// for each painted area, so text and fills are skipped until a non-empty area
					// has been bound.
					if (_brush is IndirectBrush)
						_indirectBrush = (IndirectBrush)_brush;
					else
						_nativeBrush = _nativeGraphics.Factory.CreateBrush(_brush);
				}
			}
		} // Brush


		/// <include file='Graphics.cs.xml' path='//property[@name="CharSpacing"]/value/*' />
		public float CharSpacing
		{
			get
			{
				return _charSpacing;
			}
			set
			{
				// Changing the spacing does not invalidate the width caches, because GetCharWidth
				// adds the current spacing to the cached width on every call.
				_charSpacing = value;
			}
		}


		/// <include file='Graphics.cs.xml' path='//property[@name="Font"]/value/*' />
		public Font Font
		{
			get
			{
				return _font;
			}
			set
			{
				// Open runs are ended while the old font is still in _font, so EndUnderline reads
				// the old style and size. Unlike in the Brush setter, they reopen only if the new
				// font asks for them.
				if (_font == value)
					return;

				if (_underlineStarted)
				{
					EndUnderline();
				}

				if (_strikeoutStarted)
				{
					EndStrikeout();
				}

				_font = value;

				if (_font != null)
				{
					// The metrics are copied into fields so text placement and decoration offsets
					// do not query the native font each time.
					_nativeFont = _nativeGraphics.Factory.CreateFont(_font);

					_fontSize = _nativeFont.SizeInPoints;
					_fontAscent = _nativeFont.Ascent;
					_fontDescent = _nativeFont.Descent;
					_fontHeight = _nativeFont.Height;

					// Single and double styles both open one run, and EndUnderline checks the
					// double flag when drawing. The run starts at the current _posX, with a Y
					// derived from the new font's ascent and size.
					if ((_font.Style & FontStyle.Underline) == FontStyle.Underline ||
						(_font.Style & FontStyle.DoubleUnderline) == FontStyle.DoubleUnderline)
					{
						StartUnderline();
					}

					if ((_font.Style & FontStyle.Strikeout) == FontStyle.Strikeout ||
						(_font.Style & FontStyle.DoubleStrikeout) == FontStyle.DoubleStrikeout)
					{
						StartStrikeout();
					}

					// Each Font object gets its own cache dictionary, created with room for 256
					// entries on first use.
					if (_fcw.ContainsKey(_font))
					{
						_cw = _fcw[_font];
					}
					else
					{
						_cw = new Dictionary<char, float>(256);
						_fcw.Add(_font, _cw);
					}
				}
				else
				{
					// With no font, GetCharWidth returns 0 and DrawString only moves the position.
					_nativeFont = null;
					_cw = null;
				}
			}
		} // Font


		/// <include file='Graphics.cs.xml' path='//property[@name="FontMetrics"]/value/*' />
		public FontMetrics FontMetrics { get { return new FontMetrics(_fontAscent, _fontDescent, _fontHeight); } }


		/// <include file='Graphics.cs.xml' path='//property[@name="HyperlinkPaused"]/value/*' />
		public bool HyperlinkPaused { get { return _hyperlinkPaused; } }


		/// <include file='Graphics.cs.xml' path='//property[@name="HyperlinkStarted"]/value/*' />
		public bool HyperlinkStarted { get { return _hyperlinkStarted; } }


		/// <include file='Graphics.cs.xml' path='//property[@name="Pen"]/value/*' />
		public Pen Pen
		{
			get
			{
				return _pen;
			}
			set
			{
				// A null pen leaves _nativePen null, which makes every stroke step skip drawing.
				if (_pen == value)
					return;

				_pen = value;

				if (_pen != null)
					_nativePen = _nativeGraphics.Factory.CreatePen(_pen);
				else
					_nativePen = null;
			}
		} // Pen


		/// <include file='Graphics.cs.xml' path='//property[@name="TextPosition"]/value/*' />
		public Point TextPosition
		{
			get
			{
				return new Point(_posX, _posY);
			}
			set
			{
				// The move goes through SetTextPosition, so open decoration runs are drawn up to
				// the old position and reopened at the new one.
				if (value == null)
					throw new System.ArgumentNullException();

				SetTextPosition(value.X, value.Y);
			}
		}


		/// <include file='Graphics.cs.xml' path='//property[@name="Transformation"]/value/*' />
		public Matrix Transformation { get { return _nativeGraphics.CreateTransform(); } }

		#endregion // Public

		#endregion // Properties

		#region Methods

		#region Public

		/// <summary>
		/// Creates the native brush for an IndirectBrush from the bounds of the area about to be
		/// painted, so the brush is fitted to each shape or string separately.
		/// </summary>
		private void BoundIndirectBrush(Rectangle rectangle)
		{
			// An empty or negative area leaves the previous native brush in place, possibly null,
			// so the paint that follows either uses that brush or is skipped.
			if (rectangle.Width <= 0 || rectangle.Height <= 0)
				return;

			// Open decoration runs are drawn and restarted before the native brush is replaced, in
			// the same way as in the Brush setter.
			if (_underlineStarted)
			{
				EndUnderline();
				StartUnderline();
			}

			if (_strikeoutStarted)
			{
				EndStrikeout();
				StartStrikeout();
			}

			// SetBounds returns the brush to convert; each call creates a new native brush.
			_nativeBrush = _nativeGraphics.Factory.CreateBrush(_indirectBrush.SetBounds(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height));
		} // BoundIndirectBrush


		/// <summary>
		/// Draws the pending strikeout run from its start point to the current text position and
		/// closes the run.
		/// </summary>
		private void EndStrikeout()
		{
			if (_strikeoutStarted)
			{
				_strikeoutStarted = false;

				// Positions are compared in hundredths of a point, truncated, and a run of 0.01
				// point or less is dropped. Example: a start of 10.004 gives 1000 and a _posX of
				// 10.02 gives 1002; the difference is 2, so the line is drawn.
				int x0 = (int)(_strikeoutX * 100);
				int x1 = (int)(_posX * 100);

				if (Math.Abs(x0 - x1) > 1)
				{
					// The temporary pen is assigned through the Pen property so DrawLine strokes
					// with it; the saved pen is assigned back afterwards.
					Pen savedPen = _pen;
					// The line is a tenth of the font size thick, 1.2 for 12 pt. It takes the
					// brush colour when the brush is solid and is black otherwise.
					float lineWidth = _fontSize / 10;
					Color lineColor = Colors.Black;

					if (_brush != null && _brush.Type == BrushType.Solid)
						lineColor = ((SolidColorBrush)_brush).Color;

					// A double strikeout uses two lines of half thickness. For 12 pt with the run
					// at Y, they are 0.6 thick, at Y - 0.6 and at Y + 0.9.
					if ((_font.Style & FontStyle.DoubleStrikeout) == FontStyle.DoubleStrikeout)
					{
						lineWidth = lineWidth / 2;
						Pen = new Pen(lineColor, lineWidth);
						// The lines stop at _posX minus the character spacing, because the
						// measured width includes the spacing after the last character.
						DrawLine(_strikeoutX, _strikeoutY - lineWidth, _posX - _charSpacing, _strikeoutY - lineWidth);
						DrawLine(_strikeoutX, _strikeoutY + lineWidth * 1.5f, _posX - _charSpacing, _strikeoutY + lineWidth * 1.5f);
					}
					else
					{
						Pen = new Pen(lineColor, lineWidth);
						DrawLine(_strikeoutX, _strikeoutY, _posX - _charSpacing, _strikeoutY);
					}

					Pen = savedPen;
				}

				// The start point is reset once the run is closed, whether or not a line was
				// drawn.
				_strikeoutX = 0;
				_strikeoutY = 0;
			}
		}


		/// <summary>
		/// Draws the pending underline run from its start point to the current text position and
		/// closes the run, using the same 0.01 point threshold and line colour as EndStrikeout.
		/// </summary>
		private void EndUnderline()
		{
			if (_underlineStarted)
			{
				_underlineStarted = false;

				int x0 = (int)(_underlineX * 100);
				int x1 = (int)(_posX * 100);

				if (Math.Abs(x0 - x1) > 1)
				{
					Pen savedPen = _pen;
					float lineWidth = _fontSize / 10;
					Color lineColor = Colors.Black;

					if (_brush != null && _brush.Type == BrushType.Solid)
						lineColor = ((SolidColorBrush)_brush).Color;

					// A double underline uses two half-thickness lines. For 12 pt with the run at
					// Y, they are 0.6 thick, at Y - 1.2 and at Y + 0.3.
					if ((_font.Style & FontStyle.DoubleUnderline) == FontStyle.DoubleUnderline)
					{
						lineWidth = lineWidth / 2;
						Pen = new Pen(lineColor, lineWidth);
						DrawLine(_underlineX, _underlineY - lineWidth * 2, _posX - _charSpacing, _underlineY - lineWidth * 2);
						DrawLine(_underlineX, _underlineY + lineWidth / 2, _posX - _charSpacing, _underlineY + lineWidth / 2);
					}
					else
					{
						Pen = new Pen(lineColor, lineWidth);
						// The single line ends at _posX minus the spacing, for the same reason as
						// the strikeout.
						DrawLine(_underlineX, _underlineY, _posX - _charSpacing, _underlineY);
					}

					Pen = savedPen;
				}

				_underlineX = 0;
				_underlineY = 0;
			}
		}


		/// <summary>
		/// Restores through the public setters, so the native font, brush and pen are rebuilt and
		/// open decoration runs react as they would to any assignment. Objects equal to the current
		/// ones are skipped by the setters.
		/// </summary>
		private void PopState()
		{
			State state = _states.Pop();

			Font = state.Font;
			Brush = state.Brush;
			Pen = state.Pen;

			// The saved matrix is set back directly, discarding any transform calls made since the
			// push.
			_nativeGraphics.SetTransform(state.Matrix);

			_charSpacing = state.CharSpacing;
			_alternateFill = state.AlternateFill;
		}


		private void PushState()
		{
			State state = new State();

			state.Font = _font;
			state.Brush = _brush;
			state.Pen = _pen;
			// CreateTransform yields a matrix of the current transform to store. The font, brush
			// and pen are stored as the objects currently assigned.
			state.Matrix = _nativeGraphics.CreateTransform();
			state.CharSpacing = _charSpacing;
			state.AlternateFill = _alternateFill;

			_states.Push(state);
		}


		/// <summary>
		/// Moves only when X or Y differs by more than 0.01 point after truncating to hundredths.
		/// Example: from (10.00, 20.00) to (10.005, 20.00) both X values give 1000, so the position
		/// stays where it was.
		/// </summary>
		private void SetTextPosition(float x, float y)
		{
			int x0 = (int)(_posX * 100);
			int x1 = (int)(x * 100);
			int y0 = (int)(_posY * 100);
			int y1 = (int)(y * 100);

			if (Math.Abs(x0 - x1) > 1 || Math.Abs(y0 - y1) > 1)
			{
				bool underlineStarted = false;
				bool strikeoutStarted = false;

				// Runs are ended at the old position and reopened at the new one, so a decoration
				// line never spans a jump in the text position.
				if (_underlineStarted)
				{
					underlineStarted = true;
					EndUnderline();
				}

				if (_strikeoutStarted)
				{
					strikeoutStarted = true;
					EndStrikeout();
				}

				_posX = x;
				_posY = y;

				if (underlineStarted)
					StartUnderline();

				if (strikeoutStarted)
					StartStrikeout();
			}
		}


		/// <summary>
		/// Opens a strikeout run at the current position, a third of the font size above the
		/// baseline at _posY + ascent; a run that is already open is kept. For 12 pt with ascent
		/// 10.8 at y = 0, the line sits at 6.8.
		/// </summary>
		private void StartStrikeout()
		{
			if (!_strikeoutStarted)
			{
				_strikeoutStarted = true;

				_strikeoutX = _posX;
				_strikeoutY = _posY + _fontAscent - _fontSize / 3;
			}
		}


		/// <summary>
		/// Opens an underline run a sixth of the font size below the baseline; a run that is
		/// already open is kept. For 12 pt with ascent 10.8 at y = 0, the line sits at 12.8.
		/// </summary>
		private void StartUnderline()
		{
			if (!_underlineStarted)
			{
				_underlineStarted = true;

				_underlineX = _posX;
				_underlineY = _posY + _fontAscent + _fontSize / 6;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="AddHyperlinkArea"]/doc/*' />
		public void AddHyperlinkArea(float x, float y, float width, float height)
		{

		}


		/// <include file='Graphics.cs.xml' path='//method[@name="GetCharWidth" and count(parameter)=1 and parameter[@name="ch"]]/doc/*' />
		public float GetCharWidth(char ch)
		{
			// Returns 0 without a font. Otherwise each character is measured once per font by
			// MeasureString on the single character, and the width is cached without spacing; the
			// current _charSpacing is added on every return. Example: a cached 6.0 with spacing
			// 0.5 returns 6.5.
			if (_nativeFont == null)
				return 0;

			// _cw is non-null here because the Font setter assigns it together with _nativeFont.
			if (_cw.ContainsKey(ch))
				return _cw[ch] + _charSpacing;

			float charWidth = _nativeGraphics.MeasureString(ch.ToString(), _nativeFont);

			_cw.Add(ch, charWidth);

			return charWidth + _charSpacing;
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="ClipArc"]/doc/*' />
		public void ClipArc(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			// Each Clip method passes its geometry to the matching Draw method with
			// PaintMode.Clip, so a path painted by itself replaces the current clip.
			DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Clip);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="ClipBeziers"]/doc/*' />
		public void ClipBeziers(params Point[] points)
		{
			DrawBeziers(points, PaintMode.Clip);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="ClipChord"]/doc/*' />
		public void ClipChord(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Clip);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="ClipClosedCurve"]/doc/*' />
		public void ClipClosedCurve(Point[] points, float tension)
		{
			DrawClosedCurve(points, tension, PaintMode.Clip);
		}



		/// <include file='Graphics.cs.xml' path='//method[@name="ClipEllipse"]/doc/*' />
		public void ClipEllipse(float x, float y, float width, float height)
		{
			DrawEllipse(x, y, width, height, PaintMode.Clip);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="ClipPie"]/doc/*' />
		public void ClipPie(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Clip);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="ClipPolygon"]/doc/*' />
		public void ClipPolygon(Point[] points)
		{
			DrawPolygon(points, PaintMode.Clip);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="ClipRectangle"]/doc/*' />
		public void ClipRectangle(float x, float y, float width, float height)
		{
			DrawRectangle(x, y, width, height, PaintMode.Clip);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="ClipRoundedRect"]/doc/*' />
		public void ClipRoundedRect(float x, float y, float width, float height, float ew, float eh)
		{
			DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Clip);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="ClosePath"]/doc/*' />
		public void ClosePath()
		{
			// Path-building calls do nothing when no shape is open; they only extend a path
			// started by StartShape.
			if (_path != null)
				_path.ClosePath();
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="CurveTo"]/doc/*' />
		public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
		{
			if (_path != null)
				_path.CurveTo(x1, y1, x2, y2, x3, y3);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawArc" and count(parameter)=6 and parameter[@name="startAngle"] and parameter[@name="endAngle"]]/doc/*' />
		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawArc" and count(parameter)=7]/doc/*' />
		public void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			// Empty bounds draw nothing.
			if (width <= 0 || height <= 0)
				return;

			// endAngle is raised by whole turns until it is no longer below startAngle. Example:
			// 300 to 30 becomes 300 to 390, a 90 degree arc across 0.
			while (endAngle < startAngle)
				endAngle += 360;

			// Equal angles stop here, so a full turn has to be requested as, for example, 0 to
			// 360.
			if (startAngle == endAngle)
				return;

			// If a shape is already open, the arc is appended to it and EndShape does the
			// painting; otherwise this call owns the path and paints it below.
			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				_paintMode = mode;

				pathCreated = true;
			}

			// The ellipse is given by its bounding box, from which the radii and centre follow.
			float rx = width / 2;
			float ry = height / 2;
			float centerX = x + rx;
			float centerY = y + ry;

			// In fill and clip modes the outline starts at the centre, and a straight line joins
			// the first arc point, so the closed result is a pie-shaped region.
			if (mode != PaintMode.Stroke)
				_path.MoveTo(centerX, centerY);

			float sa, ea;

			bool first = true;
			// The arc is split into pieces of at most 90 degrees, each drawn as one cubic Bezier.
			// Example: 0 to 200 gives the pieces 0-90, 90-180 and 180-200.
			for (; startAngle < endAngle; startAngle += 90)
			{
				if (endAngle - startAngle < 90)
				{
					sa = startAngle;
					ea = endAngle;
				}
				else
				{
					sa = startAngle;
					ea = sa + 90;
				}

				// Angles are converted from degrees to radians for the trigonometry.
				sa = sa * ((float)(Math.PI / 180));
				ea = ea * ((float)(Math.PI / 180));

				float ss = (float)Math.Sin(sa);
				float sc = (float)Math.Cos(sa);
				float es = (float)Math.Sin(ea);
				float ec = (float)Math.Cos(ea);
				// k equals 4/3 times the tangent of a quarter of the piece's angle, written with
				// the half-angle cosine and sine; for 90 degrees it is about 0.5523. Each control
				// point lies along the tangent at its end point, k radii away.
				float k = 4 * ((float)(1f - Math.Cos((ea - sa) / 2f))) / (float)Math.Sin((ea - sa) / 2f) / 3;

				// X and Y are scaled by rx and ry separately, stretching the unit-circle curve
				// onto the ellipse.
				float x0 = rx * sc + centerX;
				float y0 = ry * ss + centerY;
				float x1 = rx * (sc - k * ss) + centerX;
				float y1 = ry * (ss + k * sc) + centerY;
				float x2 = rx * (ec + k * es) + centerX;
				float y2 = ry * (es - k * ec) + centerY;
				float x3 = rx * ec + centerX;
				float y3 = ry * es + centerY;

				// Only the first piece places its start point; each later piece continues from the
				// previous end point.
				if (first)
				{
					first = false;
					// This tests the mode argument, not _paintMode, so a stroked arc appended to
					// an open shape starts a new subpath with MoveTo.
					if (mode == PaintMode.Stroke)
						_path.MoveTo(x0, y0);
					else
						_path.LineTo(x0, y0);
				}

				_path.CurveTo(x1, y1, x2, y2, x3, y3);
			}

			if (pathCreated)
			{
				// Closing happens only when this call created the path and the mode is not stroke:
				// a stroked arc stays open, while a filled one is closed back to the centre.
				if (_paintMode != PaintMode.Stroke)
					_path.ClosePath();

				// The fill rule is read from _alternateFill at paint time, not at the time the
				// path was started.
				if (_alternateFill)
					_path.Mode = FillMode.Alternate;
				else
					_path.Mode = FillMode.Winding;

				// Fill binds an indirect brush to the path bounds before filling, stroke needs a
				// native pen, and clip replaces the clip with the path. A missing pen or brush
				// makes that part skip silently.
				switch (_paintMode)
				{
					case PaintMode.Fill:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						break;

					case PaintMode.Stroke:
						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.FillStroke:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.Clip:
						_nativeGraphics.SetClip(_path);

						break;
				}

				// Clearing the path lets the next call create its own.
				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawBezier"]/doc/*' />
		public void DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
		{
			// When this call owns the path, it always strokes. Inside an open shape it adds a
			// separate subpath, because it begins with MoveTo.
			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				_paintMode = PaintMode.Stroke;

				pathCreated = true;
			}

			_path.MoveTo(x1, y1);
			_path.CurveTo(x2, y2, x3, y3, x4, y4);

			if (pathCreated)
			{
				if (_nativePen != null)
					_nativeGraphics.DrawPath(_nativePen, _path);

				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawBeziers" and count(parameter)=1 and parameter[@name="points"]]/doc/*' />
		public void DrawBeziers(params Point[] points)
		{
			DrawBeziers(points, PaintMode.Stroke);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawBeziers" and count(parameter)=2]/doc/*' />
		public void DrawBeziers(Point[] points, PaintMode mode)
		{
			if (points == null)
				throw new ArgumentNullException("points");

			int count = points.Length;

			// The first point starts the path and each further curve takes three points, so valid
			// counts are 4, 7, 10 and so on. Six points give 5 % 3 = 2 and throw.
			if (count < 4 || (count - 1) % 3 != 0)
				throw new ArgumentOutOfRangeException("points", "[4, ...] AND MOD 3");

			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				_paintMode = mode;

				pathCreated = true;
			}

			float x, y, x1, y1, x2, y2;
			x = points[0].X;
			y = points[0].Y;

			_path.MoveTo(x, y);
			// count - 2 is the loop limit so that i + 2 stays in range. With 7 points the limit is
			// 5, giving curves from points 1-3 and 4-6.
			count -= 2;

			for (int i = 1; i < count; i += 3)
			{
				x = points[i].X;
				y = points[i].Y;
				x1 = points[i + 1].X;
				y1 = points[i + 1].Y;
				x2 = points[i + 2].X;
				y2 = points[i + 2].Y;

				_path.CurveTo(x, y, x1, y1, x2, y2);
			}

			// The path is not closed here, even in fill or clip mode.
			if (pathCreated)
			{
				if (_alternateFill)
					_path.Mode = FillMode.Alternate;
				else
					_path.Mode = FillMode.Winding;

				switch (_paintMode)
				{
					case PaintMode.Fill:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						break;

					case PaintMode.Stroke:
						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.FillStroke:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.Clip:
						_nativeGraphics.SetClip(_path);

						break;
				}

				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawChord" and count(parameter)=6 and parameter[@name="startAngle"]]/doc/*' />
		public void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawChord" and count(parameter)=7 and parameter[@name="mode"]]/doc/*' />
		public void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			// Empty bounds draw nothing, and the angles are normalised exactly as in DrawArc.
			if (width <= 0 || height <= 0)
				return;

			while (endAngle < startAngle)
				endAngle += 360;

			if (startAngle == endAngle)
				return;

			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				_paintMode = mode;

				pathCreated = true;
			}

			float rx = width / 2;
			float ry = height / 2;
			float centerX = x + rx;
			float centerY = y + ry;
			float sa, ea;

			bool first = true;
			for (; startAngle < endAngle; startAngle += 90)
			{
				if (endAngle - startAngle < 90)
				{
					sa = startAngle;
					ea = endAngle;
				}
				else
				{
					sa = startAngle;
					ea = sa + 90;
				}

				sa = sa * ((float)(Math.PI / 180));
				ea = ea * ((float)(Math.PI / 180));

				float ss = (float)Math.Sin(sa);
				float sc = (float)Math.Cos(sa);
				float es = (float)Math.Sin(ea);
				float ec = (float)Math.Cos(ea);
				float k = 4 * ((float)(1f - Math.Cos((ea - sa) / 2f))) / (float)Math.Sin((ea - sa) / 2f) / 3;

				float x0 = rx * sc + centerX;
				float y0 = ry * ss + centerY;
				float x1 = rx * (sc - k * ss) + centerX;
				float y1 = ry * (ss + k * sc) + centerY;
				float x2 = rx * (ec + k * es) + centerX;
				float y2 = ry * (es - k * ec) + centerY;
				float x3 = rx * ec + centerX;
				float y3 = ry * es + centerY;

				if (first)
				{
					first = false;
					// Unlike in DrawArc, the outline starts on the arc itself. ClosePath after the
					// loop joins the last point straight back to the first, which forms the chord.
					_path.MoveTo(x0, y0);
				}

				_path.CurveTo(x1, y1, x2, y2, x3, y3);
			}

			// The chord is closed even when it is appended to a shape that is already open.
			_path.ClosePath();

			if (pathCreated)
			{
				if (_alternateFill)
					_path.Mode = FillMode.Alternate;
				else
					_path.Mode = FillMode.Winding;

				switch (_paintMode)
				{
					case PaintMode.Fill:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						break;

					case PaintMode.Stroke:
						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.FillStroke:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.Clip:
						_nativeGraphics.SetClip(_path);

						break;
				}

				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawClosedCurve" and count(parameter)=2]/doc/*' />
		public void DrawClosedCurve(Point[] points, float tension)
		{
			DrawClosedCurve(points, tension, PaintMode.Stroke);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawClosedCurve" and count(parameter)=3]/doc/*' />
		public void DrawClosedCurve(Point[] points, float tension, PaintMode mode)
		{
			if (points == null)
				throw new ArgumentNullException("points");

			// At least four points are required.
			if (points.Length < 4)
				throw new ArgumentOutOfRangeException("points", "[4, ...]");

			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				_paintMode = mode;

				pathCreated = true;
			}

			float x0, y0, x, y, x1, y1, x2, y2;
			float cx0, cy0, cx1, cy1;
			int count = points.Length;

			// Each point i gets one Bezier segment to its successor, wrapping around, so the last
			// segment ends back at point 0. With 4 points the segments are 0-1, 1-2, 2-3 and 3-0.
			for (int i = 0; i < count; i++)
			{
				if (i == 0)
				{
					// The predecessor of point 0 is the last point.
					x0 = points[count - 1].X;
					y0 = points[count - 1].Y;
				}
				else
				{
					x0 = points[i - 1].X;
					y0 = points[i - 1].Y;
				}

				x = points[i].X;
				y = points[i].Y;

				int i1 = i + 1;
				int i2 = i + 2;

				// Near the end the indexes wrap to the start. For i = count - 2, i2 becomes 0; for
				// i = count - 1, i1 and i2 become 0 and 1.
				if (i2 >= count)
					i2 = 0;

				if (i1 >= count)
				{
					i1 = 0;
					i2 = 1;
				}

				x1 = points[i1].X;
				y1 = points[i1].Y;
				x2 = points[i2].X;
				y2 = points[i2].Y;

				// Cardinal-spline rule: the tangent at a point is half the vector between its
				// neighbours, times tension. With tension 0 both control points sit on the end
				// points, giving straight lines.
				cx0 = x + ((x1 - x0) / 2) * tension;
				cy0 = y + ((y1 - y0) / 2) * tension;
				cx1 = x1 - ((x2 - x) / 2) * tension;
				cy1 = y1 - ((y2 - y) / 2) * tension;

				// Only the first segment moves; the rest continue from the previous end point.
				if (i == 0)
					_path.MoveTo(x, y);

				_path.CurveTo(cx0, cy0, cx1, cy1, x1, y1);
			}

			// No ClosePath is added, because the last segment already returns to the first point.
			if (pathCreated)
			{
				if (_alternateFill)
					_path.Mode = FillMode.Alternate;
				else
					_path.Mode = FillMode.Winding;

				switch (_paintMode)
				{
					case PaintMode.Fill:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						break;

					case PaintMode.Stroke:
						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.FillStroke:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.Clip:
						_nativeGraphics.SetClip(_path);

						break;
				}

				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawCurve"]/doc/*' />
		public void DrawCurve(Point[] points, float tension)
		{
			if (points == null)
				throw new ArgumentNullException("points");

			if (points.Length < 4)
				throw new ArgumentOutOfRangeException("points", "[4, ...]");

			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				// Open curves are only stroked, and no fill rule is set for them.
				_paintMode = PaintMode.Stroke;

				pathCreated = true;
			}

			float x0, y0, x, y;

			x0 = points[0].X;
			y0 = points[0].Y;
			x = points[1].X;
			y = points[1].Y;

			float x1 = points[2].X;
			float y1 = points[2].Y;
			float cx0, cy0, cx1, cy1;
			float x2, y2;

			// First segment, from point 0 to point 1: its start tangent uses only the vector from
			// point 0 to point 1, since point 0 has no predecessor.
			cx0 = x0 + ((x - x0) / 2) * tension;
			cy0 = y0 + ((y - y0) / 2) * tension;
			cx1 = x - ((x1 - x0) / 2) * tension;
			cy1 = y - ((y1 - y0) / 2) * tension;

			_path.MoveTo(x0, y0);
			_path.CurveTo(cx0, cy0, cx1, cy1, x, y);

			// Middle segments run from point i to i + 1 for i = 1 to n - 3 and use both
			// neighbours; with 4 points that is only segment 1-2.
			int count = points.Length - 2;

			for (int i = 1; i < count; i++)
			{
				x0 = points[i -1].X;
				y0 = points[i - 1].Y;
				x = points[i].X;
				y = points[i].Y;
				x1 = points[i + 1].X;
				y1 = points[i + 1].Y;
				x2 = points[i + 2].X;
				y2 = points[i + 2].Y;

				cx0 = x + ((x1 - x0) / 2) * tension;
				cy0 = y + ((y1 - y0) / 2) * tension;
				cx1 = x1 - ((x2 - x) / 2) * tension;
				cy1 = y1 - ((y2 - y) / 2) * tension;

				_path.CurveTo(cx0, cy0, cx1, cy1, x1, y1);
			}

			// count is n again. The last segment runs from point n - 2 to n - 1, and its end
			// tangent uses only the vector between those two points, since the last point has no
			// successor.
			count += 2;

			x0 = points[count - 3].X;
			y0 = points[count - 3].Y;
			x = points[count - 2].X;
			y = points[count - 2].Y;
			x1 = points[count - 1].X;
			y1 = points[count - 1].Y;

			cx0 = x + ((x1 - x0) / 2) * tension;
			cy0 = y + ((y1 - y0) / 2) * tension;
			cx1 = x1 - ((x1 - x) / 2) * tension;
			cy1 = y1 - ((y1 - y) / 2) * tension;

			_path.CurveTo(cx0, cy0, cx1, cy1, x1, y1);

			if (pathCreated)
			{
				if (_nativePen != null)
					_nativeGraphics.DrawPath(_nativePen, _path);

				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawEllipse" and count(parameter)=4]/doc/*' />
		public void DrawEllipse(float x, float y, float width, float height)
		{
			DrawEllipse(x, y, width, height, PaintMode.Stroke);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawEllipse" and count(parameter)=5]/doc/*' />
		public void DrawEllipse(float x, float y, float width, float height, PaintMode mode)
		{
			// Empty bounds draw nothing.
			if (width <= 0 || height <= 0)
				return;

			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				_paintMode = mode;

				pathCreated = true;
			}

			float rx = width / 2;
			float ry = height / 2;
			float centerX = x + rx;
			float centerY = y + ry;
			// A full 0 to 360 turn in four 90 degree Bezier pieces, starting at the rightmost
			// point of the box, at angle 0.
			float sa = 0;
			float ea = 360;
			float s, e;

			bool first = true;
			for (; sa < ea; sa += 90)
			{
				if (ea - sa < 90)
				{
					s = sa;
					e = ea;
				}
				else
				{
					s = sa;
					e = s + 90;
				}

				s = s * ((float)(Math.PI / 180));
				e = e * ((float)(Math.PI / 180));

				float ss = (float)Math.Sin(s);
				float sc = (float)Math.Cos(s);
				float es = (float)Math.Sin(e);
				float ec = (float)Math.Cos(e);
				float k = 4 * ((float)(1f - Math.Cos((e - s) / 2f))) / (float)Math.Sin((e - s) / 2f) / 3;

				float x0 = rx * sc + centerX;
				float y0 = ry * ss + centerY;
				float x1 = rx * (sc - k * ss) + centerX;
				float y1 = ry * (ss + k * sc) + centerY;
				float x2 = rx * (ec + k * es) + centerX;
				float y2 = ry * (es - k * ec) + centerY;
				float x3 = rx * ec + centerX;
				float y3 = ry * es + centerY;

				if (first)
				{
					first = false;
					_path.MoveTo(x0, y0);
				}

				_path.CurveTo(x1, y1, x2, y2, x3, y3);
			}

			// The ellipse is closed even when it is appended to a shape that is already open.
			_path.ClosePath();

			if (pathCreated)
			{
				if (_alternateFill)
					_path.Mode = FillMode.Alternate;
				else
					_path.Mode = FillMode.Winding;

				switch (_paintMode)
				{
					case PaintMode.Fill:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						break;

					case PaintMode.Stroke:
						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.FillStroke:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.Clip:
						_nativeGraphics.SetClip(_path);

						break;
				}

				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawImage" and count(parameter)=5]/doc/*' />
		public void DrawImage(Image image, float x, float y, float width, float height)
		{
			// Overloads without a transparent colour pass null, and overloads without alpha pass
			// 1, the top of the allowed range.
			DrawImage(image, x, y, width, height, null, 1f);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawImage" and count(parameter)=6 and parameter[@name="transparentColor"]]/doc/*' />
		public void DrawImage(Image image, float x, float y, float width, float height, Color transparentColor)
		{
			DrawImage(image, x, y, width, height, transparentColor, 1f);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawImage" and count(parameter)=6 and parameter[@name="alpha"]]/doc/*' />
		public void DrawImage(Image image, float x, float y, float width, float height, float alpha)
		{
			DrawImage(image, x, y, width, height, null, alpha);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawImage" and count(parameter)=7]/doc/*' />
		public void DrawImage(Image image, float x, float y, float width, float height, Color transparentColor, float alpha)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			// alpha outside 0 to 1 throws, and alpha 0 draws nothing.
			if (alpha  < 0f || alpha > 1f)
				throw new ArgumentOutOfRangeException("alpha", "[0.0, 1.0]");

			if (alpha == 0f)
				return;

			// Widths and heights below half a point, including zero and negative ones, are raised
			// to 0.5, so such an image is drawn 0.5 point in that direction.
			if (width < 0.5f) width = 0.5f;
			if (height < 0.5f) height = 0.5f;

			_nativeGraphics.DrawImage(image, x, y, width, height, transparentColor, alpha);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawLine"]/doc/*' />
		public void DrawLine(float x1, float y1, float x2, float y2)
		{
			// When this call owns the path, it strokes a single segment with the current pen.
			// Inside an open shape it adds a separate subpath.
			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				_paintMode = PaintMode.Stroke;

				pathCreated = true;
			}

			_path.MoveTo(x1, y1);
			_path.LineTo(x2, y2);

			if (pathCreated)
			{
				if (_nativePen != null)
					_nativeGraphics.DrawPath(_nativePen, _path);

				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawLines"]/doc/*' />
		public void DrawLines(Point[] points)
		{
			if (points == null)
				throw new ArgumentNullException("points");

			// Needs at least two points; the polyline is left open and is only stroked.
			if (points.Length < 2)
				throw new ArgumentOutOfRangeException("points", "[2, ...]");

			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				_paintMode = PaintMode.Stroke;

				pathCreated = true;
			}

			_path.MoveTo(points[0].X, points[0].Y);

			int count = points.Length;

			for (int i = 1; i < count; i++)
				_path.LineTo(points[i].X, points[i].Y);

			if (pathCreated)
			{
				if (_nativePen != null)
					_nativeGraphics.DrawPath(_nativePen, _path);

				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawPie" and count(parameter)=6 and parameter[@name="startAngle"]]/doc/*' />
		public void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawPie" and count(parameter)=7 and parameter[@name="mode"]]/doc/*' />
		public void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
		{
			// Empty bounds draw nothing, and the angles are normalised exactly as in DrawArc.
			if (width <= 0 || height <= 0)
				return;

			while (endAngle < startAngle)
				endAngle += 360;

			if (startAngle == endAngle)
				return;

			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				_paintMode = mode;

				pathCreated = true;
			}

			float rx = width / 2;
			float ry = height / 2;
			float centerX = x + rx;
			float centerY = y + ry;
			float sa, ea;

			// In every mode the outline starts at the centre and runs straight to the first arc
			// point. After the arc, ClosePath draws the second radius back to the centre.
			_path.MoveTo(centerX, centerY);

			bool first = true;
			for (; startAngle < endAngle; startAngle += 90)
			{
				if (endAngle - startAngle < 90)
				{
					sa = startAngle;
					ea = endAngle;
				}
				else
				{
					sa = startAngle;
					ea = sa + 90;
				}

				sa = sa * ((float)(Math.PI / 180));
				ea = ea * ((float)(Math.PI / 180));

				float ss = (float)Math.Sin(sa);
				float sc = (float)Math.Cos(sa);
				float es = (float)Math.Sin(ea);
				float ec = (float)Math.Cos(ea);
				float k = 4 * ((float)(1f - Math.Cos((ea - sa) / 2f))) / (float)Math.Sin((ea - sa) / 2f) / 3;

				float x0 = rx * sc + centerX;
				float y0 = ry * ss + centerY;
				float x1 = rx * (sc - k * ss) + centerX;
				float y1 = ry * (ss + k * sc) + centerY;
				float x2 = rx * (ec + k * es) + centerX;
				float y2 = ry * (es - k * ec) + centerY;
				float x3 = rx * ec + centerX;
				float y3 = ry * es + centerY;

				if (first)
				{
					first = false;
					_path.LineTo(x0, y0);
				}

				_path.CurveTo(x1, y1, x2, y2, x3, y3);
			}

			_path.ClosePath();

			if (pathCreated)
			{
				if (_alternateFill)
					_path.Mode = FillMode.Alternate;
				else
					_path.Mode = FillMode.Winding;

				switch (_paintMode)
				{
					case PaintMode.Fill:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						break;

					case PaintMode.Stroke:
						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.FillStroke:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.Clip:
						_nativeGraphics.SetClip(_path);

						break;
				}

				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawPolygon" and count(parameter)=1]/doc/*' />
		public void DrawPolygon(Point[] points)
		{
			DrawPolygon(points, PaintMode.Stroke);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawPolygon" and count(parameter)=2]/doc/*' />
		public void DrawPolygon(Point[] points, PaintMode mode)
		{
			if (points == null)
				throw new ArgumentNullException("points");

			// Three or more points are joined by lines and closed back to the first point.
			if (points.Length < 3)
				throw new ArgumentOutOfRangeException("points", "[3, ...]");

			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				_paintMode = mode;

				pathCreated = true;
			}

			_path.MoveTo(points[0].X, points[0].Y);

			int count = points.Length;

			for (int i = 1; i < count; i++)
				_path.LineTo(points[i].X, points[i].Y);

			_path.ClosePath();

			if (pathCreated)
			{
				if (_alternateFill)
					_path.Mode = FillMode.Alternate;
				else
					_path.Mode = FillMode.Winding;

				switch (_paintMode)
				{
					case PaintMode.Fill:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						break;

					case PaintMode.Stroke:
						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.FillStroke:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.Clip:
						_nativeGraphics.SetClip(_path);

						break;
				}

				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawRectangle" and count(parameter)=4]/doc/*' />
		public void DrawRectangle(float x, float y, float width, float height)
		{
			DrawRectangle(x, y, width, height, PaintMode.Stroke);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawRectangle" and count(parameter)=5]/doc/*' />
		public void DrawRectangle(float x, float y, float width, float height, PaintMode mode)
		{
			if (width <= 0 || height <= 0)
				return;

			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				_paintMode = mode;

				pathCreated = true;
			}

			float x0 = x;
			float y0 = y;
			float x1 = x0 + width;
			float y1 = y0 + height;

			// The outline is traced from (x, y) along the top edge, down the right side, back
			// along the bottom, and then closed.
			_path.MoveTo(x0, y0);
			_path.LineTo(x1, y0);
			_path.LineTo(x1, y1);
			_path.LineTo(x0, y1);
			_path.ClosePath();

			if (pathCreated)
			{
				if (_alternateFill)
					_path.Mode = FillMode.Alternate;
				else
					_path.Mode = FillMode.Winding;

				switch (_paintMode)
				{
					case PaintMode.Fill:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						break;

					case PaintMode.Stroke:
						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.FillStroke:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.Clip:
						_nativeGraphics.SetClip(_path);

						break;
				}

				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawRoundedRect" and count(parameter)=6]/doc/*' />
		public void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh)
		{
			DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Stroke);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawRoundedRect" and count(parameter)=7]/doc/*' />
		public void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh, PaintMode mode)
		{
			// Empty bounds or negative corner sizes draw nothing; ew and eh of 0 are allowed and
			// give square corners.
			if (width <= 0 || height <= 0 || ew < 0 || eh < 0)
				return;

			bool pathCreated = false;

			if (_path == null)
			{
				_path = new Path();
				_paintMode = mode;

				pathCreated = true;
			}

			// ew and eh are the full width and height of the corner ellipse, so the corner radii
			// are half of them.
			float rx = ew / 2;
			float ry = eh / 2;

			// Eight points mark where the straight edges meet the corners, clockwise from the top
			// edge. For x = 0, y = 0, 100 by 50, ew = 20 and eh = 10 they are (10,0), (90,0),
			// (100,5), (100,45), (90,50), (10,50), (0,45) and (0,5).
			float x0 = x + rx;
			float y0 = y;
			float x1 = x + width - rx;
			float y1 = y;
			float x2 = x + width;
			float y2 = y + ry;
			float x3 = x + width;
			float y3 = y + height - ry;
			float x4 = x + width - rx;
			float y4 = y + height;
			float x5 = x + rx;
			float y5 = y + height;
			float x6 = x;
			float y6 = y + height - ry;
			float x7 = x;
			float y7 = y + ry;

			// Each corner's control points come from the quarter-circle Bezier formula with k
			// about 0.5523; y is negated and the result is shifted to the corner centre. In the
			// example, the top-right corner is centred at (90,5) and runs from (90,0) to (100,5),
			// with controls at (95.52,0) and (100,2.24).
			float sa = 0 * ((float)(Math.PI / 180));
			float ea = 90 * ((float)(Math.PI / 180));
			float ss = (float)Math.Sin(sa);
			float sc = (float)Math.Cos(sa);
			float es = (float)Math.Sin(ea);
			float ec = (float)Math.Cos(ea);
			float k = 4 * ((float)(1f - Math.Cos((ea - sa) / 2f))) / (float)Math.Sin((ea - sa) / 2f) / 3;
			float cx0 = rx * (ec + k * es);
			float cy0 = -ry * (es - k * ec);
			float cx1 = rx * (sc - k * ss);
			float cy1 = -ry * (ss + k * sc);
			cx0 = cx0 + x1;
			cy0 = cy0 + y2;
			cx1 = cx1 + x1;
			cy1 = cy1 + y2;

			// The other three corners repeat this with the quadrants 270-360, 180-270 and 90-180,
			// centred at (x4, y3), (x5, y6) and (x0, y7).
			sa = 270 * ((float)(Math.PI / 180));
			ea = 360 * ((float)(Math.PI / 180));
			ss = (float)Math.Sin(sa);
			sc = (float)Math.Cos(sa);
			es = (float)Math.Sin(ea);
			ec = (float)Math.Cos(ea);
			k = 4 * ((float)(1f - Math.Cos((ea - sa) / 2f))) / (float)Math.Sin((ea - sa) / 2f) / 3;
			float cx2 = rx * (ec + k * es);
			float cy2 = -ry * (es - k * ec);
			float cx3 = rx * (sc - k * ss);
			float cy3 = -ry * (ss + k * sc);
			cx2 = cx2 + x4;
			cy2 = cy2 + y3;
			cx3 = cx3 + x4;
			cy3 = cy3 + y3;

			sa = 180 * ((float)(Math.PI / 180));
			ea = 270 * ((float)(Math.PI / 180));
			ss = (float)Math.Sin(sa);
			sc = (float)Math.Cos(sa);
			es = (float)Math.Sin(ea);
			ec = (float)Math.Cos(ea);
			k = 4 * ((float)(1f - Math.Cos((ea - sa) / 2f))) / (float)Math.Sin((ea - sa) / 2f) / 3;
			float cx4 = rx * (ec + k * es);
			float cy4 = -ry * (es - k * ec);
			float cx5 = rx * (sc - k * ss);
			float cy5 = -ry * (ss + k * sc);
			cx4 = cx4 + x5;
			cy4 = cy4 + y6;
			cx5 = cx5 + x5;
			cy5 = cy5 + y6;

			sa = 90 * ((float)(Math.PI / 180));
			ea = 180 * ((float)(Math.PI / 180));
			ss = (float)Math.Sin(sa);
			sc = (float)Math.Cos(sa);
			es = (float)Math.Sin(ea);
			ec = (float)Math.Cos(ea);
			k = 4 * ((float)(1f - Math.Cos((ea - sa) / 2f))) / (float)Math.Sin((ea - sa) / 2f) / 3;
			float cx6 = rx * (ec + k * es);
			float cy6 = -ry * (es - k * ec);
			float cx7 = rx * (sc - k * ss);
			float cy7 = -ry * (ss + k * sc);
			cx6 = cx6 + x0;
			cy6 = cy6 + y7;
			cx7 = cx7 + x0;
			cy7 = cy7 + y7;

			// Straight edges and corners alternate around the outline, which ends back at the
			// first point before closing.
			_path.MoveTo(x0, y0);
			_path.LineTo(x1, y1);
			_path.CurveTo(cx0, cy0, cx1, cy1, x2, y2);
			_path.LineTo(x3, y3);
			_path.CurveTo(cx2, cy2, cx3, cy3, x4, y4);
			_path.LineTo(x5, y5);
			_path.CurveTo(cx4, cy4, cx5, cy5, x6, y6);
			_path.LineTo(x7, y7);
			_path.CurveTo(cx6, cy6, cx7, cy7, x0, y0);
			_path.ClosePath();

			if (pathCreated)
			{
				if (_alternateFill)
					_path.Mode = FillMode.Alternate;
				else
					_path.Mode = FillMode.Winding;

				switch (_paintMode)
				{
					case PaintMode.Fill:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						break;

					case PaintMode.Stroke:
						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.FillStroke:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.Clip:
						_nativeGraphics.SetClip(_path);

						break;
				}

				_path = null;
			}
		}

		public void DrawSpacing(float width)
		{
			// Moves the text position without drawing and without going through SetTextPosition,
			// so an open underline or strikeout extends over the gap.
			_posX += width;
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawString" and count(parameter)=1 and parameter[@name="text"]]/doc/*' />
		public void DrawString(string text)
		{
			// Continues at the current text position, so consecutive calls lay text end to end.
			DrawString(_posX, _posY, text);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="DrawString" and count(parameter)=3]/doc/*' />
		public void DrawString(float x, float y, string text)
		{
			if (text == null)
				throw new ArgumentNullException("text");

			// Moving first lets a jump end the decoration runs at the old position; a move of 0.01
			// point or less is ignored and the runs continue.
			SetTextPosition(x, y);

			// Without a font only the position changes.
			if (_nativeFont == null)
				return;

			// The width is the per-character sum from GetCharWidth, including the spacing after
			// each character.
			float stringWidth = GetStringWidth(text);

			// The position advances before drawing, so open decoration runs end after this text
			// when they are next closed.
			_posX = x + stringWidth;
			_posY = y;

			if (_hyperlinkStarted && !_hyperlinkPaused)
			{
				// With negative spacing the width grows by the size of the spacing. Example: four
				// 6-point characters at spacing -0.5 measure 22, and the area becomes 22.5. The
				// adjusted width is also used for the brush bounds below.
				if (_charSpacing < 0)
					stringWidth -= _charSpacing;

				AddHyperlinkArea(x, y, stringWidth, _fontHeight);
			}

			if (_indirectBrush != null)
			{
				// Italic text gets bounds wider by 15 % of the font height, 2.1 for a 14-point
				// line height.
				if (_nativeFont.Italic)
					BoundIndirectBrush(new Rectangle(x, y, stringWidth + _fontHeight * 0.15f, _fontHeight));
				else
					BoundIndirectBrush(new Rectangle(x, y, stringWidth, _fontHeight));
			}

			// With no brush, or with an indirect brush that has not been bound to a non-empty
			// area, nothing is drawn, although the position has already advanced.
			if (_nativeBrush == null)
				return;

            if (_charSpacing == 0)
			{
				// Without spacing the whole string is drawn in one call. Control characters below
				// 32 become spaces, matching how they were measured.
				char[] sourceLetters = text.ToCharArray();
				int sourceLettersCount = sourceLetters.Length;

                for (int i = 0; i < sourceLettersCount; i++)
				{
					if (sourceLetters[i] < 32)
						sourceLetters[i] = ' ';
				}

				_nativeGraphics.DrawString(new string(sourceLetters), _nativeFont, _nativeBrush, x, y);
			}
			else
			{
				// With spacing each character is drawn on its own, and x advances by its cached
				// width plus the spacing, so the glyphs sit where GetStringWidth counted them.
				int length = text.Length;

				for (int i = 0; i < length; i++)
				{
					char ch = text[i];

					if (ch < 32)
						ch = ' ';

					_nativeGraphics.DrawString(ch.ToString(), _nativeFont, _nativeBrush, x, y);

					x += GetCharWidth(ch);
				}
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="EndHyperlink"]/doc/*' />
		public void EndHyperlink()
		{
			// Clears only the started flag; a paused flag keeps its value.
			_hyperlinkStarted = false;
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="EndShape"]/doc/*' />
		public void EndShape()
		{
			// Paints the path opened by StartShape with its stored mode and the current fill rule;
			// with no open shape, nothing happens.
			if (_path != null)
			{
				if (_alternateFill)
					_path.Mode = FillMode.Alternate;
				else
					_path.Mode = FillMode.Winding;

				switch (_paintMode)
				{
					case PaintMode.Fill:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						break;

					case PaintMode.Stroke:
						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.FillStroke:
						if (_indirectBrush != null)
							BoundIndirectBrush(_path.GetBounds());

						if (_nativeBrush != null)
							_nativeGraphics.FillPath(_nativeBrush, _path);

						if (_nativePen != null)
							_nativeGraphics.DrawPath(_nativePen, _path);

						break;

					case PaintMode.Clip:
						// _clipToBounds takes effect only here: true intersects the shape with the
						// existing clip, and false replaces the clip.
						if (_clipToBounds)
							_nativeGraphics.IntersectClip(_path);
						else
							_nativeGraphics.SetClip(_path);

						break;
				}

				// The path is not closed here; closing comes from ClosePath or from the primitives
				// that were appended.
				_path = null;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="FillArc"]/doc/*' />
		public void FillArc(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			// Each Fill method calls its Draw counterpart with PaintMode.Fill. A filled arc is
			// closed through the centre, like a pie.
			DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Fill);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="FillBeziers"]/doc/*' />
		public void FillBeziers(params Point[] points)
		{
			DrawBeziers(points, PaintMode.Fill);
		}



		/// <include file='Graphics.cs.xml' path='//method[@name="FillChord"]/doc/*' />
		public void FillChord(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Fill);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="FillClosedCurve"]/doc/*' />
		public void FillClosedCurve(Point[] points, float tension)
		{
			DrawClosedCurve(points, tension, PaintMode.Fill);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="FillEllipse"]/doc/*' />
		public void FillEllipse(float x, float y, float width, float height)
		{
			DrawEllipse(x, y, width, height, PaintMode.Fill);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="FillPie"]/doc/*' />
		public void FillPie(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Fill);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="FillPolygon"]/doc/*' />
		public void FillPolygon(Point[] points)
		{
			DrawPolygon(points, PaintMode.Fill);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="FillRectangle"]/doc/*' />
		public void FillRectangle(float x, float y, float width, float height)
		{
			DrawRectangle(x, y, width, height, PaintMode.Fill);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="FillRoundedRect"]/doc/*' />
		public void FillRoundedRect(float x, float y, float width, float height, float ew, float eh)
		{
			DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Fill);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="Flush"]/doc/*' />
		public void Flush()
		{
			// Pending decoration runs are drawn first, while the font and brush are still set,
			// because drawing them reads the style, size and colour.
			if (_underlineStarted)
				EndUnderline();

			if (_strikeoutStarted)
				EndStrikeout();

			// Pen, brush and font are cleared through their setters, which drops the native
			// objects; text and shapes draw nothing until these are set again.
			Pen = null;
			Brush = null;
			Font = null;

			// All width caches are discarded; _cw was already set to null by the Font assignment.
			_fcw.Clear();

			_nativeGraphics.Flush();
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="LineTo"]/doc/*' />
		public void LineTo(float x, float y)
		{
			if (_path != null)
				_path.LineTo(x, y);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="MoveTo"]/doc/*' />
		public void MoveTo(float x, float y)
		{
			if (_path != null)
				_path.MoveTo(x, y);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="PauseHyperlink"]/doc/*' />
		public void PauseHyperlink()
		{
			// While paused, DrawString skips hyperlink areas, but the link stays started.
			_hyperlinkPaused = true;
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="RestoreClip"]/doc/*' />
		public void RestoreClip()
		{
			// The managed settings are popped only if a snapshot exists, but the native state is
			// restored every time, so each call needs a matching SaveClip or SaveState.
			if (_states.Count > 0)
				PopState();

			_nativeGraphics.RestoreState();
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="RestoreState"]/doc/*' />
		public void RestoreState()
		{
			// Same steps as RestoreClip: font, brush, pen, transform, spacing and fill rule come
			// back from the stack, and the rest from the native state.
			if (_states.Count > 0)
				PopState();

			_nativeGraphics.RestoreState();
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="ResumeHyperlink"]/doc/*' />
		public void ResumeHyperlink()
		{
			_hyperlinkPaused = false;
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="Rotate"]/doc/*' />
		public void Rotate(float centerX, float centerY, float angle)
		{
			// Each transform helper builds a fresh one-step matrix and hands it to Transform,
			// which passes it on to the native graphics.
			Matrix matrix = new Matrix();
			matrix.RotateAt(angle, new Point(centerX, centerY), MatrixOrder.Prepend);

			Transform(matrix);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="SaveClip"]/doc/*' />
		public void SaveClip(float x, float y, float width, float height)
		{
			// The managed snapshot is pushed first, then the native state is saved, then the clip
			// is set to the rectangle, so RestoreClip returns to the clip in force before this
			// call.
			PushState();

			_nativeGraphics.SaveState();
			_nativeGraphics.SetClip(x, y, width, height);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="SaveState"]/doc/*' />
		public void SaveState()
		{
			PushState();

			_nativeGraphics.SaveState();
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="Scale"]/doc/*' />
		public void Scale(float scaleX, float scaleY)
		{
			// Scaling is relative to the origin of the current coordinate system, through the same
			// Transform path as Rotate.
			Matrix matrix = new Matrix();
			matrix.Scale(scaleX, scaleY, MatrixOrder.Prepend);

			Transform(matrix);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="Shear"]/doc/*' />
		public void Shear(float shearX, float shearY)
		{
			Matrix matrix = new Matrix();
			matrix.Shear(shearX, shearY, MatrixOrder.Prepend);

			Transform(matrix);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="Skew"]/doc/*' />
		public void Skew(float skewX, float skewY)
		{
			Matrix matrix = new Matrix();
			matrix.Skew(skewX, skewY, MatrixOrder.Prepend);

			Transform(matrix);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="StartHyperlink" and count(parameter)=1]/doc/*' />
		public void StartHyperlink(string reference)
		{
			// A null reference leaves the hyperlink state unchanged.
			if (reference != null)
				_hyperlinkStarted = true;
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="StartHyperlink" and count(parameter)=3]/doc/*' />
		public void StartHyperlink(int pageIndex, float x, float y)
		{
			// The page index and target point are not stored; only the started flag is set.
			_hyperlinkStarted = true;
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="StartShape" and count(parameter)=1 and parameter[@name="mode"]]/doc/*' />
		public void StartShape(PaintMode mode)
		{
			// When the shape is used for clipping, this overload replaces the clip instead of
			// intersecting with it.
			StartShape(mode, false);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="StartShape" and count(parameter)=2 and parameter[@name="clipToBounds"]]/doc/*' />
		public void StartShape(PaintMode mode, bool clipToBounds)
		{
			// If a shape is already open it is kept, with its mode and clipToBounds, and the later
			// call is ignored.
			if (_path == null)
			{
				_path = new Path();
				_paintMode = mode;
				_clipToBounds = clipToBounds;
			}
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="GetStringWidth" and count(parameter)=1 and parameter[@name="text"]]/doc/*' />
		public float GetStringWidth(string text)
		{
			float width = 0;
			int length = text.Length;

			for (int i = 0; i < length; i++)
			{
				char ch = text[i];

				// Control characters are measured as spaces, matching DrawString.
				if (ch < 32)
					ch = ' ';

				// Each character adds its cached width plus spacing, so the result includes the
				// spacing after the last character.
				width += GetCharWidth(ch);
			}

			return width;
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="Transform" and count(parameter)=1]/doc/*' />
		public void Transform(Matrix matrix)
		{
			// A null matrix throws; any other matrix goes straight to the native graphics.
			if (matrix == null)
				throw new ArgumentNullException("matrix");

			_nativeGraphics.Transform(matrix);
		}


		/// <include file='Graphics.cs.xml' path='//method[@name="Translate"]/doc/*' />
		public void Translate(float offsetX, float offsetY)
		{
			Matrix matrix = new Matrix();
			matrix.Translate(offsetX, offsetY, MatrixOrder.Prepend);

			Transform(matrix);
		}

		#endregion // Public

		#endregion // Methods
	} // Graphics
}
