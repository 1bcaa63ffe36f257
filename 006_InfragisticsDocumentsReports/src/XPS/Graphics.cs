/*
 * Turns drawing, text and hyperlink calls into the XML of one XPS FixedPage, written through a
 * Writer onto the page's stream. Shapes are collected in a Path in user coordinates and written
 * either as a Path element with fill and stroke, or as a Clip attribute on a Canvas. Text is not
 * written at once: DrawString buffers runs in a TextState, and any call that changes brush, pen,
 * font, spacing, transform or state first calls FlushText to write the pending run as a Glyphs
 * element. SaveState and SaveClip open a Canvas and push a RealState snapshot, while transforms
 * and clips that cannot be attached to a fresh Canvas open their own Canvas marked by a
 * DummyState; PopState closes Canvases back to the nearest snapshot. Flush closes the remaining
 * elements and the FixedPage, then attaches the page.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.XPS
{
	internal class Graphics : IXpsGraphics
	{
        #region Private members

        /// <summary>
        /// Page that supplies fonts, images, hyperlink targets and the output stream, and receives
        /// the finished content in Flush.
        /// </summary>
        private XpsPage _page;

        private Writer _writer;
        /// <summary>
        /// Transformation accumulated from Rotate, Scale, Translate and similar calls; it is
        /// tracked only to map hyperlink areas, because the geometry is written untransformed and
        /// the transform is emitted as RenderTransform attributes.
        /// </summary>
        private Matrix _matrix;
        private TextState _textState;
		/// <summary>
		/// One entry per open Canvas that a later PopState must close: RealState for
		/// SaveState/SaveClip, DummyState for Canvases opened by Transform or ClipPath.
		/// </summary>
		private Stack<State> _states;
		/// <summary>
		/// True only while the Canvas just opened by PushState has no child element yet; only then
		/// can Transform, ClipPath and SaveClip put their attribute on it instead of opening
		/// another Canvas. Every method that writes a child element resets it.
		/// </summary>
		private bool _freshState;
		private Infragistics.Documents.Reports.Graphics.Font _font;
		private Brush _brush;
		/// <summary>
		/// Set only when the current brush is an IndirectBrush; such a brush is resolved against
		/// the bounds of each painted shape or text run in BoundIndirectBrush.
		/// </summary>
		private IndirectBrush _indirectBrush;
		private Pen _pen;
		/// <summary>
		/// Shape under construction; non-null between StartShape and EndShape, or briefly inside a
		/// single Draw call that created it.
		/// </summary>
		private Path _path;
		/// <summary>
		/// Mode in which _path will be painted when it is emitted; set by whoever created _path.
		/// </summary>
		private PaintMode _paintMode;

		private Infragistics.Documents.Reports.XPS.Font _xpsFont;
		/// <summary>
		/// Action attached to hyperlink areas while a hyperlink is open; cleared by EndHyperlink.
		/// </summary>
		private Action _xpsAction;

		private float _fontSize;
		private float _fontAscent;
		private float _fontDescent;
		private float _fontHeight;
		/// <summary>
		/// Horizontal stretch used to emulate bold when the font asked for bold has no bold glyphs;
		/// 1 when no emulation is needed.
		/// </summary>
		private float _boldFactor;
		/// <summary>
		/// Shear used to emulate italic the same way; 0 when no emulation is needed.
		/// </summary>
		private float _italicFactor;

		private bool _hyperlinkStarted;
		private bool _hyperlinkPaused;
		private bool _underlineStarted;
		private bool _strikeoutStarted;
		/// <summary>
		/// Start of the current underline run; fixed by StartUnderline and read by EndUnderline,
		/// which draws the line from here to _posX.
		/// </summary>
		private float _underlineX;
		private float _underlineY;
		private float _strikeoutX;
		private float _strikeoutY;

		/// <summary>
		/// Current text pen position; DrawString moves it to the end of each string and
		/// SetTextPosition moves it on a jump.
		/// </summary>
		private float _posX;
		private float _posY;
		private float _charSpacing;

		private bool _alternateFill;

		private bool _clipToBounds;

		#endregion // Private members

		#region Constructors

		/// <summary>
		/// Opens the FixedPage element at once, so all later output lands inside it until Flush
		/// closes it.
		/// </summary>
		public Graphics( XpsPage page )
		{
			if ( page == null )
				throw new ArgumentNullException( "page" );

			_page = page;
			_textState = new TextState();

			// Width and Height are converted from points to the pixel units of the FixedPage.
			_writer = WriterFactory.CreateWriter( _page.Stream );
			_writer.StartElementWithNamespace( "FixedPage", "http://schemas.microsoft.com/xps/2005/06" );
			_writer.SetAttribute( "Width", Converter.PointsToPixels( _page.Width ) );
			_writer.SetAttribute( "Height", Converter.PointsToPixels( _page.Height ) );
			_writer.SetAttribute( "xml:lang", "en-US" );

			_matrix = new Matrix();
			_states = new Stack<State>();
			_alternateFill = true;

			// _freshState is still false here, so Transform opens a Canvas carrying this scale and
			// pushes a DummyState; that Canvas stays open under everything drawn until PopState
			// closes it.
			Transform( new Matrix( 1.333f, 0f, 0f, 1.333f, 0f, 0f ) );
			// The scale lives only in the written Canvas; clearing _matrix keeps hyperlink areas
			// and later transforms in the caller's units.
			_matrix.Reset();
		}

		#endregion // Constructors

		#region Public properties

		public bool AlternateFill
		{
			get { return _alternateFill; }
			set { _alternateFill = value; }
		}

		public Brush Brush
		{
			get { return _brush; }
			// Changing the brush must not recolor text or decorations already under way, so
			// buffered text is written and open underline/strikeout runs are drawn up to here with
			// the old brush's color, then restarted from the current position.
			set
			{
				if ( _brush != value )
				{
					FlushText();

					if ( _underlineStarted )
					{
						EndUnderline();
						StartUnderline();
					}

					if ( _strikeoutStarted )
					{
						EndStrikeout();
						StartStrikeout();
					}

					_indirectBrush = null;

					_brush = value;

					if ( _brush != null && _brush is IndirectBrush )
						_indirectBrush = (IndirectBrush)_brush;
				}
			}
		}

		public float CharSpacing
		{
			get { return _charSpacing; }
			// Text is flushed first because FlushText reads _charSpacing when building the
			// per-glyph advances of the pending run.
			set
			{
				if ( _charSpacing != value )
				{
					FlushText();
					_charSpacing = value;
				}
			}
		}

		public Infragistics.Documents.Reports.Graphics.Font Font
		{
			get { return _font; }
			// Pending text and open decorations belong to the old font, so they are written with
			// its size and metrics before the switch.
			set
			{
				if ( _font != value )
				{
					FlushText();

					if ( _underlineStarted )
						EndUnderline();

					if ( _strikeoutStarted )
						EndStrikeout();

					_font = value;

					if ( _font != null )
					{
						// Metrics come from the page's font scaled by the point size; with size 10
						// and a unit ascent of 0.8, _fontAscent becomes 8.
						_xpsFont = _page.GetFont( _font );
						_fontSize = _font.Size;
						
						_fontAscent = _fontSize * _xpsFont.Ascent;
						_fontDescent = _fontSize * _xpsFont.Descent;
						_fontHeight = _fontSize * _xpsFont.Height;
				
						_xpsFont.Name = _font.Name;
						_xpsFont.Size = _fontSize;
						_xpsFont.Style = _font.Style;

						// Bold or italic that the font lacks natively is emulated at flush time:
						// for example a bold style on a font whose internal style has no bold
						// gives _boldFactor 1.15.
						bool bold = ( _xpsFont.Style & FontStyle.Bold ) == FontStyle.Bold;
						bool nativeBold = ( _xpsFont.InternalStyle & FontStyle.Bold ) == FontStyle.Bold;

						if ( bold && !nativeBold )
							_boldFactor = 1.15f;
						else
							_boldFactor = 1.0f;

						bool italic = ( _xpsFont.Style & FontStyle.Italic ) == FontStyle.Italic;
						bool nativeItalic = ( _xpsFont.InternalStyle & FontStyle.Italic ) == FontStyle.Italic;

						if ( italic && !nativeItalic )
							_italicFactor = 0.35f;
						else
							_italicFactor = 0f;

						// The new font's underline or strikeout style starts a fresh decoration
						// run at the current text position.
						if ( ( _font.Style & FontStyle.Underline ) == FontStyle.Underline || ( _font.Style & FontStyle.DoubleUnderline ) == FontStyle.DoubleUnderline )
							StartUnderline();

						if ( ( _font.Style & FontStyle.Strikeout ) == FontStyle.Strikeout || ( _font.Style & FontStyle.DoubleStrikeout ) == FontStyle.DoubleStrikeout )
							StartStrikeout();
					}
					else
						_xpsFont = null;
				}
			}
		}

		public FontMetrics FontMetrics
		{
			// Builds a new FontMetrics from the values cached by the Font setter; all three are 0
			// before any font has been set.
			get { return new FontMetrics( _fontAscent, _fontDescent, _fontHeight ); }
		}

		public bool HyperlinkPaused
		{
			get { return _hyperlinkPaused; }
		}

		public bool HyperlinkStarted
		{
			get { return _hyperlinkStarted; }
		}

		public IXpsPage Page
		{
			get { return _page; }
		}

		public Pen Pen
		{
			get { return _pen; }
			set
			{
				if ( _pen != value )
				{
					FlushText();
					_pen = value;
				}
			}
		}

		public Point TextPosition
		{
			get { return new Point( _posX, _posY ); }
			set
			{
				if ( value == null )
					throw new ArgumentNullException();

				SetTextPosition( value.X, value.Y );
			}
		}

		public Matrix Transformation
		{
			// A clone is returned, so changing the result does not alter the graphics state.
			get { return _matrix.Clone(); }
		}

		#endregion // Public properties
        #region Public methods

        /// <summary>
        /// Maps the rectangle to page coordinates using only the scale and offset terms of _matrix;
        /// rotation and shear terms are not applied. With M11 = 2 and OffsetX = 10, x = 5 becomes
        /// 20.
        /// </summary>
        public void AddHyperlinkArea( float x, float y, float width, float height )
		{
			// FlushText itself calls this method while it is flushing; its reentrancy guard turns
			// this inner call into a no-op.
			FlushText();

			float areaX = x * _matrix.M11 + _matrix.OffsetX;
			float areaY = y * _matrix.M22 + _matrix.OffsetY;
			float areaW = width * _matrix.M11;
			float areaH = height * _matrix.M22;
			_page.AddHyperlink( new Rectangle( areaX, areaY, areaW, areaH ), _xpsAction );
		}

		/// <summary>
		/// Every Clip method builds its shape through the matching Draw method in Clip mode, which
		/// ends in ClipPath instead of painting.
		/// </summary>
		public void ClipArc( float x, float y, float width, float height, float startAngle, float endAngle )
		{
			DrawArc( x, y, width, height, startAngle, endAngle, PaintMode.Clip );
		}

		public void ClipBeziers( Point[] points )
		{
			DrawBeziers( points, PaintMode.Clip );
		}

		public void ClipChord( float x, float y, float width, float height, float startAngle, float endAngle )
		{
			DrawChord( x, y, width, height, startAngle, endAngle, PaintMode.Clip );
		}

		public void ClipClosedCurve( Point[] points, float tension )
		{
			DrawClosedCurve( points, tension, PaintMode.Clip );
		}

		public void ClipEllipse( float x, float y, float width, float height )
		{
			DrawEllipse( x, y, width, height, PaintMode.Clip );
		}

		public void ClipPie( float x, float y, float width, float height, float startAngle, float endAngle )
		{
			DrawPie( x, y, width, height, startAngle, endAngle, PaintMode.Clip );
		}

		public void ClipPolygon( Point[] points )
		{
			DrawPolygon( points, PaintMode.Clip );
		}

		/// <summary>
		/// Common pattern of the shape methods: when no shape is open, a Path is created, painted
		/// in the given mode and discarded at the end; when StartShape has opened one, the figure
		/// is only appended, the mode argument is ignored and painting waits for EndShape.
		/// </summary>
		public void DrawPolygon(Point[] points, PaintMode mode)
		{
			if ( points == null )
				throw new ArgumentNullException( "points" );

			// A polygon needs at least three vertices; two would enclose no area.
			if ( points.Length < 3 )
				throw new ArgumentOutOfRangeException( "points", "[3, ...]" );

			FlushText();

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = mode;
				saveShape = true;
			}

			_path.MoveTo( points[0].X, points[0].Y );

			for ( int i = 1, l = points.Length; i < l; i++ )
				_path.LineTo( points[i].X, points[i].Y );

			// Closing the subpath joins the last vertex back to the first.
			_path.ClosePath();

			if( saveShape )
			{
				// AlternateFill selects even-odd filling; otherwise the nonzero winding rule is
				// used. The same choice is made wherever a path is emitted.
				if (_alternateFill)
				{
					_path.Mode = FillMode.Alternate;
				}
				else
				{
					_path.Mode = FillMode.Winding;
				}

				switch ( _paintMode )
				{
					case PaintMode.Fill:
						DrawPath( true, false );
						break;
					case PaintMode.Stroke:
						DrawPath( false, true );
						break;
					case PaintMode.FillStroke:
						DrawPath( true, true );
						break;
					case PaintMode.Clip:
						ClipPath();
						break;
				}

				_path = null;
			}
		}

		public void ClipRectangle( float x, float y, float width, float height )
		{
			DrawRectangle( x, y, width, height, PaintMode.Clip );
		}

		public void ClipRoundedRect( float x, float y, float width, float height, float ew, float eh )
		{
			DrawRoundedRect( x, y, width, height, ew, eh, PaintMode.Clip );
		}

		/// <summary>
		/// CurveTo, LineTo, MoveTo and ClosePath only extend a shape opened by StartShape; with no
		/// open shape they are ignored.
		/// </summary>
		public void ClosePath()
		{
			if ( _path != null )
				_path.ClosePath();
		}

		public void CurveTo( float x1, float y1, float x2, float y2, float x3, float y3 )
		{
			if ( _path != null )
				_path.CurveTo( x1, y1, x2, y2, x3, y3 );
		}

		public void DrawArc( float x, float y, float width, float height, float startAngle, float endAngle )
		{
			DrawArc( x, y, width, height, startAngle, endAngle, PaintMode.Stroke );
		}

		/// <summary>
		/// Approximates the elliptical arc inside the bounding box with cubic Bezier segments of at
		/// most 90 degrees each. Empty boxes and zero sweeps draw nothing.
		/// </summary>
		public void DrawArc( float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode )
		{
			if ( width <= 0f || height <= 0f )
				return;

			FlushText();

			// Brings the end angle past the start, so 300 to 30 becomes 300 to 390, a 90-degree
			// sweep through 0.
			while ( endAngle < startAngle )
				endAngle += 360f;

			if ( startAngle == endAngle )
				return;

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = mode;
				saveShape = true;
			}

			// Points are taken as (xc + xr cos t, yc + yr sin t); with the page's y axis pointing
			// down, increasing angles run clockwise on screen.
			float xr = width / 2f;
			float yr = height / 2f;
			float xc = x + xr;
			float yc = y + yr;

			// For filled or clipped arcs the figure starts at the center, so closing it later
			// yields a wedge; a stroked arc starts at the arc itself.
			if ( mode != PaintMode.Stroke )
				_path.MoveTo( xc, yc );

			float from, to, x0, y0, x1, y1, x2, y2, qx, qy;
			bool firstCurve = true;

			// Splits the sweep into steps: 0 to 135 gives a 0-90 segment, then 90-135, and the
			// loop ends at 180.
			while ( startAngle < endAngle )
			{
				if ( endAngle - startAngle < 90f )
				{
					from = startAngle;
					to = endAngle;
				}
				else
				{
					from = startAngle;
					to = from + 90f;
				}

				from = (float)( from * ( Math.PI / 180.0 ) );
				to = (float)( to * ( Math.PI / 180.0 ) );

				float sinFrom = (float)Math.Sin( from );
				float cosFrom = (float)Math.Cos( from );
				float sinTo = (float)Math.Sin( to );
				float cosTo = (float)Math.Cos( to );

				// Tangent length of the Bezier approximating a circular arc of angle t: 4/3 (1 -
				// cos(t/2)) / sin(t/2); for 90 degrees this is about 0.5523.
				float a = ( 4f * (float)( 1.0 - Math.Cos( ( to - from ) / 2f ) ) / (float)Math.Sin( ( to - from ) / 2f ) ) / 3f;

				x0 = xr * cosFrom + xc;
				y0 = yr * sinFrom + yc;

				// The first control point lies along the tangent at the start angle, the second
				// along the tangent at the end angle, each scaled by its own radius so the curve
				// follows the ellipse.
				x1 = xr * ( cosFrom - a * sinFrom ) + xc;
				y1 = yr * ( sinFrom + a * cosFrom ) + yc;

				x2 = xr * ( cosTo + a * sinTo ) + xc;
				y2 = yr * ( sinTo - a * cosTo ) + yc;

				qx = xr * cosTo + xc;
				qy = yr * sinTo + yc;

				if ( firstCurve )
				{
					firstCurve = false;

					// The choice here uses the mode argument, while the closing below uses
					// _paintMode, which differs when the arc is appended to a shape opened by
					// StartShape.
					if ( mode == PaintMode.Stroke )
						_path.MoveTo( x0, y0 );
					else
						_path.LineTo( x0, y0 );
				}

				_path.CurveTo( x1, y1, x2, y2, qx, qy );

				startAngle += 90f;
			}

			if ( saveShape )
			{
				if ( _paintMode != PaintMode.Stroke )
					_path.ClosePath();

				if (_alternateFill)
				{
					_path.Mode = FillMode.Alternate;
				}
				else
				{
					_path.Mode = FillMode.Winding;
				}
				switch ( _paintMode )
				{
					case PaintMode.Fill:
						DrawPath( true, false );
						break;
					case PaintMode.Stroke:
						DrawPath( false, true );
						break;
					case PaintMode.FillStroke:
						DrawPath( true, true );
						break;
					case PaintMode.Clip:
						ClipPath();
						break;
				}

				_path = null;
			}
		}

		/// <summary>
		/// A stand-alone Bezier is always stroked; MoveTo starts a new subpath, so inside an open
		/// shape it does not connect to the previous figure.
		/// </summary>
		public void DrawBezier( float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4 )
		{
			FlushText();

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = PaintMode.Stroke;
				saveShape = true;
			}

			_path.MoveTo( x1, y1 );
			_path.CurveTo( x2, y2, x3, y3, x4, y4 );

			if ( saveShape )
			{
				DrawPath( false, true );
				_path = null;
			}
		}

		public void DrawBeziers( Point[] points )
		{
			DrawBeziers( points, PaintMode.Stroke );
		}

		public void DrawBeziers( Point[] points, PaintMode mode )
		{
			if ( points == null )
				throw new ArgumentNullException( "points" );

			FlushText();

			int l = points.Length;

			// The first point is shared and every further curve takes three points, so the count
			// must be 3n + 1: 4, 7, 10 and so on.
			if ( l < 4 || ( l - 1 ) % 3 != 0 )
				throw new ArgumentOutOfRangeException( "points", "[4, ...] AND MOD 3" );

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = mode;
				saveShape = true;
			}

			float x = points[0].X;
			float y = points[0].Y;
			_path.MoveTo( x, y );

			// With 7 points l becomes 5 and the loop runs for i = 1 and i = 4, emitting curves
			// from points 1-3 and 4-6.
			l -= 2;

			for ( int i = 1; i < l; i += 3 )
			{
				float x1 = points[i].X;
				float y1 = points[i].Y;

				float x2 = points[i + 1].X;
				float y2 = points[i + 1].Y;

				float x3 = points[i + 2].X;
				float y3 = points[i + 2].Y;

				_path.CurveTo( x1, y1, x2, y2, x3, y3 );
			}

			if ( saveShape )
			{
				if ( _alternateFill )
				{
					_path.Mode = FillMode.Alternate;
				}
				else
				{
					_path.Mode = FillMode.Winding;
				}
				switch ( _paintMode )
				{
					case PaintMode.Fill:
						DrawPath( true, false );
						break;
					case PaintMode.Stroke:
						DrawPath( false, true );
						break;
					case PaintMode.FillStroke:
						DrawPath( true, true );
						break;
					case PaintMode.Clip:
						ClipPath();
						break;
				}

				_path = null;
			}
		}

		public void DrawChord( float x, float y, float width, float height, float startAngle, float endAngle )
		{
			DrawChord( x, y, width, height, startAngle, endAngle, PaintMode.Stroke );
		}

		/// <summary>
		/// Built like DrawArc, but the figure starts on the arc and is always closed, so a straight
		/// chord joins the two ends.
		/// </summary>
		public void DrawChord( float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode )
		{
			if ( width <= 0f || height <= 0f )
				return;

			FlushText();

			while ( endAngle < startAngle )
				endAngle += 360f;

			if ( startAngle == endAngle )
				return;

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = mode;
				saveShape = true;
			}

			float xr = width / 2f;
			float yr = height / 2f;
			float xc = x + xr;
			float yc = y + yr;

			float from, to, x0, y0, x1, y1, x2, y2, qx, qy;
			bool firstCurve = true;

			while ( startAngle < endAngle )
			{
				if ( endAngle - startAngle < 90f )
				{
					from = startAngle;
					to = endAngle;
				}
				else
				{
					from = startAngle;
					to = from + 90f;
				}

				from = (float)( from * ( Math.PI / 180.0 ) );
				to = (float)( to * ( Math.PI / 180.0 ) );

				float sinFrom = (float)Math.Sin( from );
				float cosFrom = (float)Math.Cos( from );
				float sinTo = (float)Math.Sin( to );
				float cosTo = (float)Math.Cos( to );

				float a = ( 4f * (float)( 1.0 - Math.Cos( ( to - from ) / 2f ) ) / (float)Math.Sin( ( to - from ) / 2f ) ) / 3f;

				x0 = xr * cosFrom + xc;
				y0 = yr * sinFrom + yc;

				x1 = xr * ( cosFrom - a * sinFrom ) + xc;
				y1 = yr * ( sinFrom + a * cosFrom ) + yc;

				x2 = xr * ( cosTo + a * sinTo ) + xc;
				y2 = yr * ( sinTo - a * cosTo ) + yc;

				qx = xr * cosTo + xc;
				qy = yr * sinTo + yc;

				if ( firstCurve )
				{
					firstCurve = false;
					_path.MoveTo( x0, y0 );
				}

				_path.CurveTo( x1, y1, x2, y2, qx, qy );

				startAngle += 90f;
			}

			_path.ClosePath();

			if ( saveShape )
			{
				if (_alternateFill)
				{
					_path.Mode = FillMode.Alternate;
				}
				else
				{
					_path.Mode = FillMode.Winding;
				}
				switch ( _paintMode )
				{
					case PaintMode.Fill:
						DrawPath( true, false );
						break;
					case PaintMode.Stroke:
						DrawPath( false, true );
						break;
					case PaintMode.FillStroke:
						DrawPath( true, true );
						break;
					case PaintMode.Clip:
						ClipPath();
						break;
				}

				_path = null;
			}
		}

		public void DrawClosedCurve( Point[] points, float tension )
		{
			DrawClosedCurve( points, tension, PaintMode.Stroke );
		}

		/// <summary>
		/// Writes a closed cardinal spline through all points: each point is joined to the next by
		/// a Bezier whose control points follow the neighbouring points, with indices wrapping
		/// around the array.
		/// </summary>
		public void DrawClosedCurve( Point[] points, float tension, PaintMode mode )
		{
			if ( points == null )
				throw new ArgumentNullException( "points" );

			if ( points.Length < 4 )
				throw new ArgumentOutOfRangeException( "points", "[4, ...]" );

			FlushText();

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = mode;
				saveShape = true;
			}

			float x0, y0, x1, y1, x2, y2, x3, y3, px, py, qx, qy;
			int l = points.Length;

			// For 4 points and i = 3 the segment runs from point 3 to point 0 with neighbours 2
			// and 1; for i = 2, k wraps to 0.
			for ( int i = 0; i < l; i++ )
			{
				if ( i == 0 )
				{
					x0 = points[l - 1].X;
					y0 = points[l - 1].Y;
				}
				else
				{
					x0 = points[i - 1].X;
					y0 = points[i - 1].Y;
				}

				x1 = points[i].X;
				y1 = points[i].Y;

				int j = i + 1;
				int k = i + 2;

				if ( k >= l )
					k = 0;

				if ( j >= l )
				{
					j = 0;
					k = 1;
				}

				x2 = points[j].X;
				y2 = points[j].Y;

				x3 = points[k].X;
				y3 = points[k].Y;

				// Control points: p1 + tension (p2 - p0)/2 and p2 - tension (p3 - p1)/2, so
				// tension 0 gives straight lines and larger values rounder curves.
				px = x1 + tension * ( ( x2 - x0 ) / 2f );
				py = y1 + tension * ( ( y2 - y0 ) / 2f );
				qx = x2 - tension * ( ( x3 - x1 ) / 2f );
				qy = y2 - tension * ( ( y3 - y1 ) / 2f );

				if ( i == 0 )
					_path.MoveTo( x1, y1 );

				// The last segment ends on the first point, so the outline meets itself without an
				// explicit ClosePath.
				_path.CurveTo( px, py, qx, qy, x2, y2 );
			}

			if ( saveShape )
			{
				if ( _alternateFill )
				{
					_path.Mode = FillMode.Alternate;
				}
				else
				{
					_path.Mode = FillMode.Winding;
				}
				switch ( _paintMode )
				{
					case PaintMode.Fill:
						DrawPath( true, false );
						break;
					case PaintMode.Stroke:
						DrawPath( false, true );
						break;
					case PaintMode.FillStroke:
						DrawPath( true, true );
						break;
					case PaintMode.Clip:
						ClipPath();
						break;
				}

				_path = null;
			}
		}

		/// <summary>
		/// Writes an open cardinal spline through the points, always stroked when it stands alone;
		/// the first and last segments have no outer neighbour and use the segment itself for the
		/// tangent instead.
		/// </summary>
		public void DrawCurve( Point[] points, float tension )
		{
			if ( points == null )
				throw new ArgumentNullException( "points" );

			if ( points.Length < 4 )
				throw new ArgumentOutOfRangeException( "points", "[4, ...]" );

			FlushText();

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = PaintMode.Stroke;
				saveShape = true;
			}

			float x0 = points[0].X;
			float y0 = points[0].Y;
			float x1 = points[1].X;
			float y1 = points[1].Y;
			float x2 = points[2].X;
			float y2 = points[2].Y;

			float x3, y3;
			float px = x0 + tension * ( ( x1 - x0 ) / 2f );
			float py = y0 + tension * ( ( y1 - y0 ) / 2f );
			float qx = x1 - tension * ( ( x2 - x0 ) / 2f );
			float qy = y1 - tension * ( ( y2 - y0 ) / 2f );

			_path.MoveTo( x0, y0 );
			_path.CurveTo( px, py, qx, qy, x1, y1 );

			// The loop covers the inner segments; with 4 points it runs once for the 1-2 segment,
			// between the first 0-1 segment and the last 2-3 segment.
			int l = points.Length - 2;

			for ( int i = 1; i < l; i++ )
			{
				x0 = points[i - 1].X;
				y0 = points[i - 1].Y;
				x1 = points[i].X;
				y1 = points[i].Y;
				x2 = points[i + 1].X;
				y2 = points[i + 1].Y;
				x3 = points[i + 2].X;
				y3 = points[i + 2].Y;

				px = x1 + tension * ( ( x2 - x0 ) / 2f );
				py = y1 + tension * ( ( y2 - y0 ) / 2f );
				qx = x2 - tension * ( ( x3 - x1 ) / 2f );
				qy = y2 - tension * ( ( y3 - y1 ) / 2f );

				_path.CurveTo( px, py, qx, qy, x2, y2 );
			}

			l += 2;
			x1 = points[l - 3].X;
			y1 = points[l - 3].Y;
			x2 = points[l - 2].X;
			y2 = points[l - 2].Y;
			x3 = points[l - 1].X;
			y3 = points[l - 1].Y;

			px = x2 + tension * ( ( x3 - x1 ) / 2f );
			py = y2 + tension * ( ( y3 - y1 ) / 2f );
			// At the open end the tangent is taken from the last two points only.
			qx = x3 - tension * ( ( x3 - x2 ) / 2f );
			qy = y3 - tension * ( ( y3 - y2 ) / 2f );

			_path.CurveTo( px, py, qx, qy, x3, y3 );

			if ( saveShape )
			{
				DrawPath( false, true );
				_path = null;
			}
		}

		public void DrawEllipse( float x, float y, float width, float height )
		{
			DrawEllipse( x, y, width, height, PaintMode.Stroke );
		}

		/// <summary>
		/// Builds the ellipse from four quarter-arc Beziers starting at the rightmost point, using
		/// the same construction as DrawArc.
		/// </summary>
		public void DrawEllipse( float x, float y, float width, float height, PaintMode mode )
		{
			if ( width <= 0f || height <= 0f )
				return;

			FlushText();

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = mode;
				saveShape = true;
			}

			float xr = width / 2f;
			float yr = height / 2f;
			float xc = x + xr;
			float yc = y + yr;

			float from = 0f;
			float to = 360f;

			float a, b, x0, y0, x1, y1, x2, y2, qx, qy;
			bool firstCurve = true;

			while ( from < to )
			{
				if ( to - from < 90f )
				{
					a = from;
					b = to;
				}
				else
				{
					a = from;
					b = a + 90f;
				}

				a = (float)( a * ( Math.PI / 180.0 ) );
				b = (float)( b * ( Math.PI / 180.0 ) );

				float sinFrom = (float)Math.Sin( a );
				float cosFrom = (float)Math.Cos( a );
				float sinTo = (float)Math.Sin( b );
				float cosTo = (float)Math.Cos( b );

				float c = ( 4f * (float)( 1.0 - Math.Cos( ( b - a ) / 2f ) ) / (float)Math.Sin( ( b - a ) / 2f ) ) / 3f;

				x0 = xr * cosFrom + xc;
				y0 = yr * sinFrom + yc;

				x1 = xr * ( cosFrom - c * sinFrom ) + xc;
				y1 = yr * ( sinFrom + c * cosFrom ) + yc;

				x2 = xr * ( cosTo + c * sinTo ) + xc;
				y2 = yr * ( sinTo - c * cosTo ) + yc;

				qx = xr * cosTo + xc;
				qy = yr * sinTo + yc;

				if ( firstCurve )
				{
					firstCurve = false;
					_path.MoveTo( x0, y0 );
				}

				_path.CurveTo( x1, y1, x2, y2, qx, qy );

				from += 90f;
			}

			_path.ClosePath();

			if ( saveShape )
			{
				if (_alternateFill)
				{
					_path.Mode = FillMode.Alternate;
				}
				else
				{
					_path.Mode = FillMode.Winding;
				}
				switch ( _paintMode )
				{
					case PaintMode.Fill:
						DrawPath( true, false );
						break;
					case PaintMode.Stroke:
						DrawPath( false, true );
						break;
					case PaintMode.FillStroke:
						DrawPath( true, true );
						break;
					case PaintMode.Clip:
						ClipPath();
						break;
				}

				_path = null;
			}
		}

		public void DrawImage( Infragistics.Documents.Reports.Graphics.Image image, float x, float y, float width, float height )
		{
			DrawImage( image, x, y, width, height, (Color)null, 1.0f );
		}

		public void DrawImage( Infragistics.Documents.Reports.Graphics.Image image, float x, float y, float width, float height, Color transparentColor )
		{
			DrawImage( image, x, y, width, height, transparentColor, 1.0f );
		}

		public void DrawImage( Infragistics.Documents.Reports.Graphics.Image image, float x, float y, float width, float height, float alpha )
		{
			DrawImage( image, x, y, width, height, null, alpha );
		}

		/// <summary>
		/// Writes the image directly as a rectangle Path filled with an ImageBrush, independent of
		/// any shape opened by StartShape.
		/// </summary>
		public void DrawImage( Infragistics.Documents.Reports.Graphics.Image image, float x, float y, float width, float height, Color transparentColor, float alpha )
		{
			if ( image == null)
				throw new ArgumentNullException("image");
			
			if ( alpha < 0f || alpha > 1f )
				throw new ArgumentOutOfRangeException( "alpha", "[0.0, 1.0]" );

			// A fully transparent image produces no output at all.
			if ( alpha == 0f )
				return;

			FlushText();

			Infragistics.Documents.Reports.XPS.Image xImage = _page.GetImage( image, transparentColor );

			_writer.StartElement( "Path" );
			// The Path is a child of the current Canvas, so attributes can no longer be added to
			// that Canvas.
			_freshState = false;

			Path path = new Path();

			// Very small sizes are raised to 0.5 so the rectangle and the scale below never
			// collapse to zero.
			if (width < 0.5f)
                width = 0.5f;
            if (height < 0.5f)
                height = 0.5f;

			path.MoveTo( x, y );
			path.LineTo( x + width, y );
			path.LineTo( x + width, y + height );
			path.LineTo( x, y + height );
			path.ClosePath();

			_writer.SetAttribute( "Data", Converter.ToString( path ) );

			_writer.StartElement( "Path.Fill" );
			_writer.StartElement( "ImageBrush" );
			
			_writer.SetAttribute( "ImageSource", xImage.ResourceName( true ) );
			_writer.SetAttribute( "TileMode", "None" );
			_writer.SetAttribute( "Opacity", Converter.ToString( alpha, 3 ) );

			// Viewbox and Viewport both cover the image at its own pixel size; only the Transform
			// below places and scales it.
			_writer.SetAttribute( "Viewbox", "0, 0, " + Converter.ToString( image.Width ) + ", " + Converter.ToString( image.Height ) );
			_writer.SetAttribute( "ViewboxUnits", "Absolute" );
			_writer.SetAttribute( "Viewport", "0, 0, " + Converter.ToString( image.Width ) + ", " + Converter.ToString( image.Height ) );
			_writer.SetAttribute( "ViewportUnits", "Absolute" );

			// Scales the image to the target box and moves it there: a 200x100 image drawn at
			// 50x25 at (10, 20) gives (0.25, 0, 0, 0.25, 10, 20).
			_writer.SetAttribute( "Transform", Converter.ToString( new Matrix( width / image.Width, 0f, 0f, height / image.Height, x, y ) ) );
			
			_writer.EndElement();
			_writer.EndElement();
			_writer.EndElement();
		}

		/// <summary>
		/// A stand-alone line is always stroked; inside an open shape it starts a new subpath.
		/// </summary>
		public void DrawLine( float x1, float y1, float x2, float y2 )
		{
			FlushText();

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = PaintMode.Stroke;
				saveShape = true;
			}

			_path.MoveTo( x1, y1 );
			_path.LineTo( x2, y2 );

			if ( saveShape )
			{
				DrawPath( false, true );
				_path = null;
			}
		}

		/// <summary>
		/// Connects the points in order as an open polyline; at least two points are required.
		/// </summary>
		public void DrawLines( Point[] points )
		{
			if ( points == null )
				throw new ArgumentNullException( "points" );

			if ( points.Length < 2 )
				throw new ArgumentOutOfRangeException( "points", "[2, ...]" );

			FlushText();

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = PaintMode.Stroke;
				saveShape = true;
			}

			_path.MoveTo( points[0].X, points[0].Y );

			for ( int i = 1, l = points.Length; i < l; i++ )
				_path.LineTo( points[i].X, points[i].Y );
			
			if ( saveShape )
			{
				DrawPath( false, true );
				_path = null;
			}
		}

		public void DrawPie( float x, float y, float width, float height, float startAngle, float endAngle )
		{
			DrawPie( x, y, width, height, startAngle, endAngle, PaintMode.Stroke );
		}

		/// <summary>
		/// A pie always starts at the center, runs a straight line to the arc start, follows the
		/// arc and closes back to the center, whatever the mode.
		/// </summary>
		public void DrawPie( float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode )
		{
			if ( width <= 0f || height <= 0f )
				return;

			FlushText();

			while ( endAngle < startAngle )
				endAngle += 360f;

			if ( startAngle == endAngle )
				return;

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = mode;
				saveShape = true;
			}

			float xr = width / 2f;
			float yr = height / 2f;
			float xc = x + xr;
			float yc = y + yr;

			_path.MoveTo( xc, yc );

			float from, to, x0, y0, x1, y1, x2, y2, qx, qy;
			bool firstCurve = true;

			while ( startAngle < endAngle )
			{
				if ( endAngle - startAngle < 90f )
				{
					from = startAngle;
					to = endAngle;
				}
				else
				{
					from = startAngle;
					to = from + 90;
				}

				from = (float)( from * ( Math.PI / 180.0 ) );
				to = (float)( to * ( Math.PI / 180.0 ) );

				float sinFrom = (float)Math.Sin( from );
				float cosFrom = (float)Math.Cos( from );
				float sinTo = (float)Math.Sin( to );
				float cosTo = (float)Math.Cos( to );

				float a = ( 4f * (float)( 1.0 - Math.Cos( ( to - from ) / 2f ) ) / (float)Math.Sin( ( to - from ) / 2f ) ) / 3f;

				x0 = xr * cosFrom + xc;
				y0 = yr * sinFrom + yc;

				x1 = xr * ( cosFrom - a * sinFrom ) + xc;
				y1 = yr * ( sinFrom + a * cosFrom ) + yc;

				x2 = xr * ( cosTo + a * sinTo ) + xc;
				y2 = yr * ( sinTo - a * cosTo ) + yc;

				qx = xr * cosTo + xc;
				qy = yr * sinTo + yc;

				if ( firstCurve )
				{
					firstCurve = false;
					_path.LineTo( x0, y0 );
				}

				_path.CurveTo( x1, y1, x2, y2, qx, qy );

				startAngle += 90f;
			}

			_path.ClosePath();

			if ( saveShape )
			{
				if ( _alternateFill )
				{
					_path.Mode = FillMode.Alternate;
				}
				else
				{
					_path.Mode = FillMode.Winding;
				}
				switch ( _paintMode )
				{
					case PaintMode.Fill:
						DrawPath( true, false );
						break;
					case PaintMode.Stroke:
						DrawPath( false, true );
						break;
					case PaintMode.FillStroke:
						DrawPath( true, true );
						break;
					case PaintMode.Clip:
						ClipPath();
						break;
				}

				_path = null;
			}
		}

		public void DrawPolygon( Point[] points )
		{
			DrawPolygon(points, PaintMode.Stroke);
        }

		public void DrawRectangle(float x, float y, float width, float height)
		{
			DrawRectangle(x, y, width, height, PaintMode.Stroke);
        }

		public void DrawRectangle( float x, float y, float width, float height, PaintMode mode )
		{
			if ( width <= 0f || height <= 0f )
				return;

			FlushText();

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = mode;
				saveShape = true;
			}

			float x1 = x;
			float y1 = y;
			float x2 = x1 + width;
			float y2 = y1 + height;

			_path.MoveTo( x1, y1 );
			_path.LineTo( x2, y1 );
			_path.LineTo( x2, y2 );
			_path.LineTo( x1, y2 );
			_path.ClosePath();

			if ( saveShape )
			{
				if (_alternateFill)
				{
					_path.Mode = FillMode.Alternate;
				}
				else
				{
					_path.Mode = FillMode.Winding;
				}
				switch ( _paintMode )
				{
					case PaintMode.Fill:
						DrawPath( true, false );
						break;
					case PaintMode.Stroke:
						DrawPath( false, true );
						break;
					case PaintMode.FillStroke:
						DrawPath( true, true );
						break;
					case PaintMode.Clip:
						ClipPath();
						break;
				}

				_path = null;
			}
		}

		public void DrawRoundedRect( float x, float y, float width, float height, float ew, float eh )
		{
			DrawRoundedRect( x, y, width, height, ew, eh, PaintMode.Stroke );
		}

		/// <summary>
		/// Draws a rectangle whose corners are quarter ellipses of size ew by eh. Points 1 to 8 are
		/// where the straight edges meet the corners, clockwise from the top edge's left end. Zero
		/// corner sizes give sharp corners; negative ones draw nothing.
		/// </summary>
		public void DrawRoundedRect( float x, float y, float width, float height, float ew, float eh, PaintMode mode )
		{
			if ( width <= 0f || height <= 0f || ew < 0f || eh < 0f )
				return;

			FlushText();

			bool saveShape = false;

			if ( _path == null )
			{
				_path = new Path();
				_paintMode = mode;
				saveShape = true;
			}

			float ew2 = ew / 2f;
			float eh2 = eh / 2f;

			float x1 = x + ew2;
			float y1 = y;
			float x2 = x + width - ew2;
			float y2 = y;
			float x3 = x + width;
			float y3 = y + eh2;
			float x4 = x + width;
			float y4 = y + height - eh2;
			float x5 = x + width - ew2;
			float y5 = y + height;
			float x6 = x + ew2;
			float y6 = y + height;
			float x7 = x;
			float y7 = y + height - eh2;
			float x8 = x;
			float y8 = y + eh2;

			float from, to, c00, s00;
			float c01, s01;
			float cu0, sv0;
			float cu1, sv1;
			float a, x12, y12;
			float x23, y23;
			float x34, y34;
			float x45, y45;
			float x56, y56;
			float x67, y67;
			float x78, y78;
			float x81, y81;

			// Each corner block computes the two Bezier control points for its quarter. Note
			// c00/c01 hold sines and s00/s01 cosines.
			from = 0.0f;
			to = 90.0f;
			from = (float)( from * ( Math.PI / 180.0 ) );
			to = (float)( to * ( Math.PI / 180.0 ) );
			c00 = (float)Math.Sin( from );
			s00 = (float)Math.Cos( from );
			c01 = (float)Math.Sin( to );
			s01 = (float)Math.Cos( to );
			a = ( 4f * (float)( 1.0 - Math.Cos( ( to - from ) / 2f ) ) / (float)Math.Sin( ( to - from ) / 2f ) ) / 3f;

			cu1 = ew2 * ( s01 + a * c01 );
			sv1 = -eh2 * ( c01 - a * s01 );

			cu0 = ew2 * ( s00 - a * c00 );
			sv0 = -eh2 * ( c00 + a * s00 );

			// For the top-right corner with ew = 20, the first control point is (x2 + 5.52, y) on
			// the top edge, and the second lies on the right edge at y3 - 0.5523 eh/2.
			x12 = cu1 + x2;
			y12 = sv1 + y3;

			x23 = cu0 + x2;
			y23 = sv0 + y3;

			from = 270.0f;
			to = 360.0f;
			from = (float)( from * ( Math.PI / 180.0 ) );
			to = (float)( to * ( Math.PI / 180.0 ) );
			c00 = (float)Math.Sin( from );
			s00 = (float)Math.Cos( from );
			c01 = (float)Math.Sin( to );
			s01 = (float)Math.Cos( to );
			a = ( 4f * (float)( 1.0 - Math.Cos( ( to - from ) / 2f ) ) / (float)Math.Sin( ( to - from ) / 2f ) ) / 3f;

			cu1 = ew2 * ( s01 + a * c01 );
			sv1 = -eh2 * ( c01 - a * s01 );

			cu0 = ew2 * ( s00 - a * c00 );
			sv0 = -eh2 * ( c00 + a * s00 );

			x34 = cu1 + x5;
			y34 = sv1 + y4;

			x45 = cu0 + x5;
			y45 = sv0 + y4;

			from = 180.0f;
			to = 270.0f;
			from = (float)( from * ( Math.PI / 180.0 ) );
			to = (float)( to * ( Math.PI / 180.0 ) );
			c00 = (float)Math.Sin( from );
			s00 = (float)Math.Cos( from );
			c01 = (float)Math.Sin( to );
			s01 = (float)Math.Cos( to );
			a = ( 4f * (float)( 1.0 - Math.Cos( ( to - from ) / 2f ) ) / (float)Math.Sin( ( to - from ) / 2f ) ) / 3f;

			cu1 = ew2 * ( s01 + a * c01 );
			sv1 = -eh2 * ( c01 - a * s01 );

			cu0 = ew2 * ( s00 - a * c00 );
			sv0 = -eh2 * ( c00 + a * s00 );

			x56 = cu1 + x6;
			y56 = sv1 + y7;

			x67 = cu0 + x6;
			y67 = sv0 + y7;

			from = 90.0f;
			to = 180.0f;
			from = (float)( from * ( Math.PI / 180.0 ) );
			to = (float)( to * ( Math.PI / 180.0 ) );
			c00 = (float)Math.Sin( from );
			s00 = (float)Math.Cos( from );
			c01 = (float)Math.Sin( to );
			s01 = (float)Math.Cos( to );
			a = ( 4f * (float)( 1.0 - Math.Cos( ( to - from ) / 2f ) ) / (float)Math.Sin( ( to - from ) / 2f ) ) / 3f;

			cu1 = ew2 * ( s01 + a * c01 );
			sv1 = -eh2 * ( c01 - a * s01 );

			cu0 = ew2 * ( s00 - a * c00 );
			sv0 = -eh2 * ( c00 + a * s00 );

			x78 = cu1 + x1;
			y78 = sv1 + y8;

			x81 = cu0 + x1;
			y81 = sv0 + y8;

			// Edges and corner curves alternate clockwise; the last curve returns to point 1.
			_path.MoveTo( x1, y1 );
			_path.LineTo( x2, y2 );
			_path.CurveTo( x12, y12, x23, y23, x3, y3 );
			_path.LineTo( x4, y4 );
			_path.CurveTo( x34, y34, x45, y45, x5, y5 );
			_path.LineTo( x6, y6 );
			_path.CurveTo( x56, y56, x67, y67, x7, y7 );
			_path.LineTo( x8, y8 );
			_path.CurveTo( x78, y78, x81, y81, x1, y1 );
			_path.ClosePath();

			if ( saveShape )
			{
				if (_alternateFill)
				{
					_path.Mode = FillMode.Alternate;
				}
				else
				{
					_path.Mode = FillMode.Winding;
				}
				switch ( _paintMode )
				{
					case PaintMode.Fill:
						DrawPath( true, false );
						break;
					case PaintMode.Stroke:
						DrawPath( false, true );
						break;
					case PaintMode.FillStroke:
						DrawPath( true, true );
						break;
					case PaintMode.Clip:
						ClipPath();
						break;
				}

				_path = null;
			}
		}

		/// <summary>
		/// Only moves the pen; the next DrawString then sees the gap and decides whether it
		/// continues the current text run.
		/// </summary>
		public void DrawSpacing( float width )
		{
			_posX += width;
		}

		public void DrawString( string text )
		{
			DrawString( _posX, _posY, text );
		}

		/// <summary>
		/// Adds text to the pending run instead of writing it at once. Without a font the text is
		/// dropped silently.
		/// </summary>
		public void DrawString( float x, float y, string text )
		{
			if ( text == null )
				throw new ArgumentNullException( "text" );

			if ( _xpsFont == null )
				return;

			// A jump of more than 0.01 ends open underline/strikeout runs at the old position and
			// restarts them here.
			SetTextPosition( x, y );

			// A string placed exactly one space width after the end of the pending run on the same
			// line joins it with an inserted space; any other position flushes the run and starts
			// a new one. For a run at X = 10 with width 30 and a space of 2.5, a string at 42.5
			// joins it.
			if ( _textState.Buffer.Count > 0 )
			{
				// Positions are compared in whole hundredths with a tolerance of 1, which absorbs
				// float rounding.
				int nx = (int)( x * 100 );
				int ox = (int)( ( _textState.X + _textState.Width + GetCharWidth( ' ' ) ) * 100 );
				int ny = (int)( y * 100 );
				int oy = (int)( _textState.Y * 100 );

				if ( Math.Abs( nx - ox ) <= 1 && Math.Abs( ny - oy ) <= 1 )
					_textState.Buffer.Add( ' ' );
				else
				{
					FlushText();
					_textState.X = x;
					_textState.Y = y;
				}
			}
			else
			{
				_textState.X = x;
				_textState.Y = y;
			}

			// Widths include the character spacing after every character, so the run's Width
			// reaches up to the new pen position.
			_posX = x + GetStringWidth( text );
			_posY = y;
			_textState.Buffer.Add( text );
			_textState.Width = _posX - _textState.X;
		}

		/// <summary>
		/// Pending text is flushed first so it still receives a hyperlink area before the action is
		/// cleared.
		/// </summary>
		public void EndHyperlink()
		{
			FlushText();

			_hyperlinkStarted = false;
			_xpsAction = null;
		}

		/// <summary>
		/// Writes the shape collected since StartShape, filled, stroked or clipped as StartShape
		/// asked; nothing happens when no shape is open.
		/// </summary>
		public void EndShape()
		{
			if ( _path != null )
			{
				if (_alternateFill)
				{
					_path.Mode = FillMode.Alternate;
				}
				else
				{
					_path.Mode = FillMode.Winding;
				}
				switch ( _paintMode )
				{
					case PaintMode.Fill:
						DrawPath( true, false );
						break;
					case PaintMode.Stroke:
						DrawPath( false, true );
						break;
					case PaintMode.FillStroke:
						DrawPath( true, true );
						break;
					case PaintMode.Clip:
						ClipPath();
						break;
				}

				_path = null;
			}
		}

		public void FillArc( float x, float y, float width, float height, float startAngle, float endAngle )
		{
			DrawArc( x, y, width, height, startAngle, endAngle, PaintMode.Fill );
		}

		public void FillBeziers( Point[] points )
		{
			DrawBeziers( points, PaintMode.Fill );
		}

		public void FillChord( float x, float y, float width, float height, float startAngle, float endAngle )
		{
			DrawChord( x, y, width, height, startAngle, endAngle, PaintMode.Fill );
		}

		public void FillClosedCurve( Point[] points, float tension )
		{
			DrawClosedCurve( points, tension, PaintMode.Fill );
		}

		public void FillEllipse( float x, float y, float width, float height )
		{
			DrawEllipse( x, y, width, height, PaintMode.Fill );
		}

		public void FillPie( float x, float y, float width, float height, float startAngle, float endAngle )
		{
			DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Fill);
        }

		public void FillPolygon( Point[] points )
		{
			DrawPolygon(points, PaintMode.Fill);
        }

		public void FillRectangle(float x, float y, float width, float height)
		{
			DrawRectangle(x, y, width, height, PaintMode.Fill);
        }

		public void FillRoundedRect( float x, float y, float width, float height, float ew, float eh )
		{
			DrawRoundedRect( x, y, width, height, ew, eh, PaintMode.Fill );
		}

		/// <summary>
		/// Ends the page. Decorations are drawn before pen, brush and font are cleared because
		/// EndUnderline and EndStrikeout read the brush color and font style.
		/// </summary>
		public void Flush()
		{
			FlushText();

			if ( _underlineStarted )
				EndUnderline();

			if ( _strikeoutStarted )
				EndStrikeout();

			Pen = null;
			Brush = null;
			Font = null;

			// Closes the open Canvases back to the nearest saved state, including the scaling
			// Canvas from the constructor when no RealState remains.
			PopState();

			// Closes the FixedPage element opened in the constructor.
			_writer.EndElement();

			_writer.Flush();
			_page.Attach();
		}

		/// <summary>
		/// Glyph widths are in thousandths of the em: size 12, glyph width 500 and bold factor 1.15
		/// give 6.9 plus the character spacing.
		/// </summary>
		public float GetCharWidth( char ch )
		{
			if ( _xpsFont != null )
				return ( _fontSize * _boldFactor * _xpsFont.GlyphWidth( ch ) / 1000f ) + _charSpacing;
			else
				return 0;
		}

		public float GetStringWidth( string text )
		{
			float width = 0;

			for ( int i = 0, l = text.Length; i < l; i++ )
			{
				char ch = text[i];
				// Control characters are measured as spaces, matching how FlushText writes them.
				if ( ch < ' ' )
					ch = ' ';

				width += GetCharWidth( ch );
			}

			return width;
		}

		public void LineTo( float x, float y )
		{
			if ( _path != null )
				_path.LineTo( x, y );
		}

		public void MoveTo( float x, float y )
		{
			if ( _path != null )
				_path.MoveTo( x, y );
		}

		/// <summary>
		/// Text written while the hyperlink is paused gets no hyperlink area; pending text is
		/// flushed first so it keeps the state it was drawn under.
		/// </summary>
		public void PauseHyperlink()
		{
			FlushText();
			_hyperlinkPaused = true;
		}

		/// <summary>
		/// Clips are saved as states, so restoring a clip pops state exactly like RestoreState.
		/// With no saved state nothing happens.
		/// </summary>
		public void RestoreClip()
		{
			if ( _states.Count > 0 )
			{
				FlushText();

				// Open decorations are drawn before the pop so their lines land inside the Canvas
				// being closed; PopState restarts them if the restored font calls for them.
				if ( _underlineStarted )
					EndUnderline();

				if ( _strikeoutStarted )
					EndStrikeout();

				PopState();
			}
		}

		public void RestoreState()
		{
			if ( _states.Count > 0 )
			{
				FlushText();

				if ( _underlineStarted )
					EndUnderline();

				if ( _strikeoutStarted )
					EndStrikeout();

				PopState();
			}
		}

		public void ResumeHyperlink()
		{
			FlushText();
			_hyperlinkPaused = false;
		}

		/// <summary>
		/// Each transform helper builds a single matrix and hands it to Transform, which combines
		/// it with the current one.
		/// </summary>
		public void Rotate( float centerX, float centerY, float angle )
		{
			Matrix matrix = new Matrix();
			matrix.RotateAt( angle, new Point( centerX, centerY ), MatrixOrder.Prepend );
			Transform( matrix );
		}

		/// <summary>
		/// The clip is a rectangle in current user coordinates; because PushState has just opened a
		/// Canvas with no children, Clip can be set directly on it. RestoreClip removes it.
		/// </summary>
		public void SaveClip( float x, float y, float width, float height )
		{
			FlushText();
			PushState();

			float x1 = x;
			float y1 = y;
			float x2 = x1 + width;
			float y2 = y1 + height;

			Path path = new Path();
			path.MoveTo( x1, y1 );
			path.LineTo( x2, y1 );
			path.LineTo( x2, y2 );
			path.LineTo( x1, y2 );
			path.ClosePath();

			_writer.SetAttribute( "Clip", Converter.ToString( path ) );
			_freshState = false;
		}

		public void SaveState()
		{
			FlushText();
			PushState();
		}

		public void Scale( float scaleX, float scaleY )
		{
			Matrix matrix = new Matrix();
			matrix.Scale( scaleX, scaleY, MatrixOrder.Prepend );
			Transform( matrix );
		}

		public void Shear( float shearX, float shearY )
		{
			Matrix matrix = new Matrix();
			matrix.Shear( shearX, shearY, MatrixOrder.Prepend );
			Transform( matrix );
		}

		public void Skew( float skewX, float skewY )
		{
			Matrix matrix = new Matrix();
			matrix.Skew( skewX, skewY, MatrixOrder.Prepend );
			Transform( matrix );
		}

		/// <summary>
		/// A null reference leaves the hyperlink state unchanged.
		/// </summary>
		public void StartHyperlink( string reference )
		{
			if ( reference != null )
			{
				FlushText();
				_hyperlinkStarted = true;
				_xpsAction = new URIAction( reference );
			}
		}

		/// <summary>
		/// The target is looked up on the document's page at pageIndex, so the link can point to
		/// another page.
		/// </summary>
		public void StartHyperlink( int pageIndex, float x, float y )
		{
			FlushText();

			XpsPage page = _page.Document.Pages[pageIndex];
			_hyperlinkStarted = true;
			_xpsAction = new GotoAction( page.GetTarget( x, y ) );
		}

		public void StartShape( PaintMode mode )
		{
			StartShape( mode, false );
		}

		/// <summary>
		/// Opens a composite shape that collects later figures until EndShape; a call while a shape
		/// is already open is ignored and keeps the first mode.
		/// </summary>
		public void StartShape( PaintMode mode, bool clipToBounds )
		{
			if ( _path == null )
			{
				FlushText();

				_path = new Path();
				_paintMode = mode;
				_clipToBounds = clipToBounds;
			}
		}

		/// <summary>
		/// Prepends the matrix to _matrix and emits it as a RenderTransform; only the new matrix is
		/// written, because nested Canvas transforms compose with their parents.
		/// </summary>
		public void Transform( Matrix matrix )
		{
			if ( matrix == null )
				throw new ArgumentNullException( "matrix" );

			FlushText();
			_matrix.Multiply( matrix, MatrixOrder.Prepend );

			// A Canvas that has no children yet can take the attribute; otherwise a new Canvas is
			// opened and a DummyState marks it, so the next RestoreState or RestoreClip also
			// closes it.
			if ( _freshState )
			{
				_writer.SetAttribute( "RenderTransform", matrix );
				_freshState = false;
			}
			else
			{
				_writer.StartElement( "Canvas" );
				_writer.SetAttribute( "RenderTransform", matrix );
				_states.Push( new DummyState() );
			}
		}

		public void Translate( float offsetX, float offsetY )
		{
			Matrix matrix = new Matrix();
			matrix.Translate( offsetX, offsetY, MatrixOrder.Prepend );
			Transform( matrix );
		}

        #endregion // Public methods

        #region Private methods (private members)

        /// <summary>
        /// Resolves the indirect brush against the painted bounds; an empty box gives null, which
        /// SaveBrush treats as no fill.
        /// </summary>
        private Brush BoundIndirectBrush( Rectangle rectangle )
		{
			if ( rectangle.Width <= 0 || rectangle.Height <= 0 )
				return null ;

			// Open underline and strikeout runs are ended and restarted here, the same step the
			// Brush setter takes.
			if ( _underlineStarted )
			{
				EndUnderline();
				StartUnderline();
			}
			
			if ( _strikeoutStarted )
			{
				EndStrikeout();
				StartStrikeout();
			}

			return _indirectBrush.SetBounds( rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height );
		}

		/// <summary>
		/// The clip covers everything drawn into the Canvas it is set on, until that Canvas is
		/// closed by PopState.
		/// </summary>
		private void ClipPath()
		{
			if ( _freshState )
			{
				_writer.SetAttribute( "Clip", Converter.ToString( _path ) );
				_freshState = false;
			}
			else
			{
				_writer.StartElement( "Canvas" );
				_writer.SetAttribute( "Clip", Converter.ToString( _path ) );
				_states.Push( new DummyState() );
			}
		}

		/// <summary>
		/// Writes one Path element. A solid brush becomes a Fill attribute; any other brush becomes
		/// a Path.Fill child, which has to follow all attributes of the element, so it is written
		/// after Data.
		/// </summary>
		private void DrawPath( bool fill, bool stroke )
		{
			_writer.StartElement( "Path" );
			_freshState = false;

			Brush brush = _brush;
			bool done = true;

			if ( fill )
			{
				// An indirect brush is fitted to this path's bounding box before it is written.
				if ( _indirectBrush != null )
					brush = BoundIndirectBrush( _path.GetBounds() );

				done = SaveBrush( brush );
			}

			if ( stroke )
				SavePen( _pen );

			_writer.SetAttribute( "Data", Converter.ToString( _path ) );
			
			if ( !done )
				SaveBrush( "Path.Fill", brush );

			_writer.EndElement();
		}

		/// <summary>
		/// Draws the strikeout for the text written since StartStrikeout, ending at _posX minus the
		/// trailing character spacing. Runs of 0.01 or less draw nothing.
		/// </summary>
		private void EndStrikeout()
		{
			if ( _strikeoutStarted )
			{
				_strikeoutStarted = false;

				int x1 = (int)( _strikeoutX * 100 );
				int x2 = (int)( _posX * 100 );

				if ( Math.Abs( x1 - x2 ) > 1 )
				{
					Pen pen = _pen;

					// Line thickness is a tenth of the font size; the color follows a solid brush
					// and is black otherwise.
					float width = _fontSize / 10;
					Color color = Colors.Black;

					if ( _brush.Type == BrushType.Solid )
						color = ( (SolidColorBrush)_brush ).Color;

					// Double strikeout uses two lines of half thickness: with size 12 these are
					// 0.6 thick at y - 0.6 and y + 0.9.
					if ( ( _font.Style & FontStyle.DoubleStrikeout ) == FontStyle.DoubleStrikeout )
					{
						width /= 2;

						Pen = new Pen( color, width );
						DrawLine( _strikeoutX, _strikeoutY - width, _posX - _charSpacing, _strikeoutY - width );
						DrawLine( _strikeoutX, _strikeoutY + ( width * 1.5f ), _posX - _charSpacing, _strikeoutY + ( width * 1.5f ) );
					}
					else
					{
						Pen = new Pen( color, width );
						DrawLine( _strikeoutX, _strikeoutY, _posX - _charSpacing, _strikeoutY );
					}

					// The Pen setter is used to restore the caller's pen.
					Pen = pen;
				}

				_strikeoutX = 0f;
				_strikeoutY = 0f;
			}
		}

		/// <summary>
		/// Draws the underline for the text written since StartUnderline, using the same rules as
		/// EndStrikeout.
		/// </summary>
		private void EndUnderline()
		{
			if ( _underlineStarted )
			{
				_underlineStarted = false;

				int x1 = (int)( _underlineX * 100 );
				int x2 = (int)( _posX * 100 );

				if ( Math.Abs( x1 - x2 ) > 1 )
				{
					Pen pen = _pen;

					float width = _fontSize / 10;
					Color color = Colors.Black;

					if ( _brush.Type == BrushType.Solid )
						color = ( (SolidColorBrush)_brush ).Color;

					// Double underline puts two half-thickness lines around the underline
					// position: with size 12, at y - 1.2 and y + 0.3.
					if ( ( _font.Style & FontStyle.DoubleUnderline ) == FontStyle.DoubleUnderline )
					{
						width /= 2;

						Pen = new Pen( color, width );
						DrawLine( _underlineX, _underlineY - ( width * 2 ), _posX - _charSpacing, _underlineY - ( width * 2 ) );
						DrawLine( _underlineX, _underlineY + ( width / 2 ), _posX - _charSpacing, _underlineY + ( width / 2 ) );
					}
					else
					{
						Pen = new Pen( color, width );
						DrawLine( _underlineX, _underlineY, _posX - _charSpacing, _underlineY );
					}

					Pen = pen;
				}

				_underlineX = 0f;
				_underlineY = 0f;
			}
		}

		/// <summary>
		/// Writes the pending text run as one Glyphs element and empties the buffer. Calls made
		/// while flushing, through AddHyperlinkArea or drawing lines, return at once thanks to the
		/// Flushing flag.
		/// </summary>
		private void FlushText()
		{
			if ( _textState.Flushing )
				return;

			if ( _textState.Buffer.Count > 0 )
			{
				_textState.Flushing = true;

				float x = _textState.X;
				float y = _textState.Y;
				float width = _textState.Width;

				if ( _hyperlinkStarted && !_hyperlinkPaused )
				{
					// With negative spacing the run width is widened by that amount for the
					// hyperlink area.
					if ( _charSpacing < 0 )
						width -= _charSpacing;

					AddHyperlinkArea( x, y, width, _fontHeight );
				}

				// Without a brush the text gets its hyperlink area but is otherwise dropped.
				if ( _brush == null )
				{
					_textState.Reset();
					return;
				}

				Brush brush = _brush;

				if ( _indirectBrush != null )
				{
					// Italic text leans past its advance width, so the brush box gets an extra 15%
					// of the line height.
					if ( ( _xpsFont.Style & FontStyle.Italic ) == FontStyle.Italic )
						brush = BoundIndirectBrush( new Rectangle( x, y, width + _fontHeight * 0.15f, _fontHeight ) );
					else
						brush = BoundIndirectBrush( new Rectangle( x, y, width, _fontHeight ) );
				}

				CharBuffer cbTxt = new CharBuffer();
				CharBuffer cbInd = new CharBuffer();

				// In XPS a UnicodeString that starts with '{' has to be escaped with a leading
				// "{}".
				if ( _textState.Buffer[0] == '{' )
					cbTxt.Add( "{}" );

				if ( _charSpacing == 0 )
				{
					foreach ( char ch in _textState.Buffer )
					{
						if ( ch < ' ' )
							cbTxt.Add( ' ' );
						else
							cbTxt.Add( ch );
					}
				}
				else
				{
					// With nonzero spacing each character gets an Indices entry "," followed by
					// its advance in hundredths of the em, with entries separated by ';'; the
					// empty glyph index leaves glyph selection to UnicodeString. Size 10, glyph
					// width 500 and spacing 1 give 60.
					int left = _textState.Buffer.Count;

					foreach ( char ch in _textState.Buffer )
					{
						if ( ch < ' ' )
							cbTxt.Add( ' ' );
						else
							cbTxt.Add( ch );

						cbInd.Add( ',' );
						// The advance is divided by the bold factor because the RenderTransform
						// below stretches it again.
						cbInd.Add( Converter.ToString( GetCharWidth( ch ) * 100f / _fontSize / _boldFactor, 3 ) );

						left--;
						if ( left > 0 )
							cbInd.Add( ';' );
					}
				}

				_writer.StartElement( "Glyphs" );
				_freshState = false;

				// Glyphs are positioned by their baseline, which lies one ascent below the top of
				// the text.
				y += _fontAscent;

				if ( _boldFactor != 1.0f || _italicFactor != 0f )
				{
					// The transform maps X to b X - i Y; storing X = (x + y i)/b puts the origin
					// back at x. With b = 1.15, i = 0 and x = 10, OriginX is about 8.696.
					x = ( x + y * _italicFactor ) / _boldFactor;
					_writer.SetAttribute( "RenderTransform", new Matrix( _boldFactor, 0f, -_italicFactor, 1f, 0f, 0f ) );
				}

				_writer.SetAttribute( "OriginX", x );
				_writer.SetAttribute( "OriginY", y );
				_writer.SetAttribute( "FontRenderingEmSize", _fontSize );
				_writer.SetAttribute( "FontUri", _xpsFont.ResourceName( true ) );
				_writer.SetAttribute( "UnicodeString", cbTxt.ToString() );

				if ( cbInd.Count > 0 )
					_writer.SetAttribute( "Indices", cbInd.ToString() );

				bool done = SaveBrush( brush );

				if ( !done )
					SaveBrush( "Glyphs.Fill", brush );

				_writer.EndElement();
				_textState.Reset();
			}
		}

		/// <summary>
		/// Opens a Canvas that has no children yet and records the graphics state to restore when
		/// it closes. The matrix is cloned so later transforms do not change the snapshot.
		/// </summary>
		private void PushState()
		{
			_writer.StartElement( "Canvas" );
			_freshState = true;

			RealState state = new RealState();
			state.Font = _font;
			state.Brush = _brush;
			state.Pen = _pen;
			state.Matrix = _matrix.Clone();
			state.CharSpacing = _charSpacing;
			state.AlternateFill = _alternateFill;

			_states.Push( state );
		}

		/// <summary>
		/// Closes one Canvas per popped entry, passing over DummyStates, until a RealState is
		/// closed and its values are restored through the setters.
		/// </summary>
		private void PopState()
		{
			while ( _states.Count > 0 )
			{
				State state = _states.Pop();
				_writer.EndElement();
				// The parent Canvas already holds children, so no attribute may be added to it.
				_freshState = false;

				if ( state.Type == StateType.Real )
				{
					RealState rs = (RealState)state;
					Font = rs.Font;

					// RestoreState has already ended the decorations, and the Font setter does
					// nothing when the restored font is the current one, so they are restarted
					// here explicitly.
					if ( _font != null && ( ( _font.Style & FontStyle.Underline ) == FontStyle.Underline || ( _font.Style & FontStyle.DoubleUnderline ) == FontStyle.DoubleUnderline ) )
						StartUnderline();

					if ( _font != null && ( ( _font.Style & FontStyle.Strikeout ) == FontStyle.Strikeout || ( _font.Style & FontStyle.DoubleStrikeout ) == FontStyle.DoubleStrikeout ) )
						StartStrikeout();

					Brush = rs.Brush;
					Pen = rs.Pen;
					_matrix = rs.Matrix;
					_charSpacing = rs.CharSpacing;
					_alternateFill = rs.AlternateFill;
					break;
				}
			}
		}

		/// <summary>
		/// Returns true when the brush needs no child element: null writes nothing, solid writes a
		/// Fill attribute. False means the caller must call the tagged overload after all
		/// attributes.
		/// </summary>
		private bool SaveBrush( Brush brush )
		{
			if ( brush == null )
				return true;

			if ( brush.Type == BrushType.Solid )
			{
				_writer.SetAttribute( "Fill", ( (SolidColorBrush)brush ).Color.ToHex() );
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Writes a non-solid brush as a property element such as Path.Fill; other brush types
		/// produce an empty element.
		/// </summary>
		private void SaveBrush( string tag, Brush brush )
		{
			if ( brush == null )
				return;

			_writer.StartElement( tag );

			switch ( brush.Type )
			{
				case BrushType.LinearGradientDirect:
				{
					LinearGradientDirectBrush gb = (LinearGradientDirectBrush)brush;
					_writer.StartElement( "LinearGradientBrush" );
					_writer.SetAttribute( "MappingMode", "Absolute" );
					// The gradient runs horizontally across the brush rectangle in absolute
					// coordinates; the brush transform supplies any rotation.
					_writer.SetAttribute( "StartPoint", Converter.ToString( gb.Rectangle.X, 3 ) + ", 0" );
					_writer.SetAttribute( "EndPoint", Converter.ToString( gb.Rectangle.X + gb.Rectangle.Width, 3 ) + ", 0" );
					_writer.SetAttribute( "Transform", Converter.ToString( gb.Transform ) );
					_writer.StartElement( "LinearGradientBrush.GradientStops" );

					ColorBlend cb = gb.Blend.Complete();

					foreach ( ColorBlendEntry cbe in cb )
					{
						_writer.StartElement( "GradientStop" );
						_writer.SetAttribute( "Color", cbe.Color.ToHex() );
						_writer.SetAttribute( "Offset", cbe.Position );
						_writer.EndElement();
					}

					_writer.EndElement();
					_writer.EndElement();
					break;
				}

				case BrushType.RadialGradientDirect:
				{
					RadialGradientDirectBrush gb = (RadialGradientDirectBrush)brush;
					// The radial brush is written as a circle of the larger radius and squashed by
					// the transform. With RadiusX 50 and RadiusY 25 the scales are 1 and 0.5.
					float rad = Math.Max( gb.RadiusX, gb.RadiusY );
					float scaleX = gb.RadiusX / rad;
					float scaleY = gb.RadiusY / rad;

					Point focus = gb.Focus.Clone();
					// The focus offset is divided by the scale so it returns to its place after
					// scaling; a focus 10 below the center is written 20 below.
					focus.X = gb.Center.X + ( ( focus.X - gb.Center.X ) / scaleX );
					focus.Y = gb.Center.Y + ( ( focus.Y - gb.Center.Y ) / scaleY );

					Matrix transform = new Matrix();
					transform.Multiply( new Matrix( 1f, 0f, 0f, 1f, -gb.Center.X, -gb.Center.Y ), MatrixOrder.Append );
					transform.Multiply( new Matrix( scaleX, 0f, 0f, scaleY, 0f, 0f ), MatrixOrder.Append );
					transform.Multiply( new Matrix( 1f, 0f, 0f, 1f, gb.Center.X, gb.Center.Y ), MatrixOrder.Append );
					transform.Multiply( gb.Transform, MatrixOrder.Append );

					_writer.StartElement( "RadialGradientBrush" );
					_writer.SetAttribute( "MappingMode", "Absolute" );
					_writer.SetAttribute( "Center", Converter.ToString( gb.Center.X, 3 ) + ", " + Converter.ToString( gb.Center.Y, 3 ) );
					_writer.SetAttribute( "GradientOrigin", Converter.ToString( focus.X, 3 ) + ", " + Converter.ToString( focus.Y, 3 ) );
					_writer.SetAttribute( "RadiusX", Converter.ToString( rad, 3 ) );
					_writer.SetAttribute( "RadiusY", Converter.ToString( rad, 3 ) );
					_writer.SetAttribute( "Transform", Converter.ToString( transform ) );
					_writer.StartElement( "RadialGradientBrush.GradientStops" );

					ColorBlend cb = gb.Blend.Complete();

					// Stops are emitted in reverse order with mirrored offsets, so a blend
					// position p becomes 1 - p.
					for ( int i = cb.Count; i > 0; i-- )
					{
						ColorBlendEntry cbe = cb[i - 1];

						_writer.StartElement( "GradientStop" );
						_writer.SetAttribute( "Color", cbe.Color.ToHex() );
						_writer.SetAttribute( "Offset", 1f - cbe.Position );
						_writer.EndElement();
					}

					_writer.EndElement();
					_writer.EndElement();
					break;
				}

				case BrushType.TextureDirect:
				{
					TextureDirectBrush tb = (TextureDirectBrush)brush;

					Infragistics.Documents.Reports.XPS.Image image = _page.GetImage( tb.Image, null );

					_writer.StartElement( "ImageBrush" );
					_writer.SetAttribute( "ImageSource", image.ResourceName( true ) );
					_writer.SetAttribute( "TileMode", "Tile" );
					_writer.SetAttribute( "Viewbox", "0, 0, " + Converter.ToString( tb.Image.Width ) + ", " + Converter.ToString( tb.Image.Height ) );
					_writer.SetAttribute( "ViewboxUnits", "Absolute" );
					_writer.SetAttribute( "Viewport", "0, 0, " + Converter.ToString( tb.Image.Width ) + ", " + Converter.ToString( tb.Image.Height ) );
					_writer.SetAttribute( "ViewportUnits", "Absolute" );
					_writer.SetAttribute( "Transform", Converter.ToString( tb.Transform ) );
					_writer.EndElement();
					break;
				}

				case BrushType.Hatch:
				{
					HatchBrush hb = (HatchBrush)brush;
					Color bgColor = hb.BackColor;
					Color fgColor = hb.ForeColor;

					// Each pattern byte is one row of an 8-pixel-wide tile.
					byte[] pattern = hb.GetStylePattern();
					int height = pattern.Length;

					Infragistics.Documents.Reports.Graphics.Image hi = new Infragistics.Documents.Reports.Graphics.Image( 8, height );
					hi.Preferences.Compressor = ImageCompressors.Flate;

					for ( int i = 0; i < height; i++ )
					{
						byte row = pattern[i];

						for ( int j = 0; j < 8; j++ )
						{
							// The highest bit is the leftmost pixel: a set bit paints the fore
							// color, a clear bit the back color, so 0x81 gives fore, six back,
							// fore.
							if ( ( row & 0x80 ) == 0 )
								hi.SetPixel( j, i, bgColor );
							else
								hi.SetPixel( j, i, fgColor );

							row <<= 1;
						}
					}

					Infragistics.Documents.Reports.XPS.Image image = _page.GetImage( hi, null );

					_writer.StartElement( "ImageBrush" );
					_writer.SetAttribute( "ImageSource", image.ResourceName( true ) );
					_writer.SetAttribute( "TileMode", "Tile" );
					_writer.SetAttribute( "Viewbox", "0, 0, " + Converter.ToString( hi.Width ) + ", " + Converter.ToString( hi.Height ) );
					_writer.SetAttribute( "ViewboxUnits", "Absolute" );
					_writer.SetAttribute( "Viewport", "0, 0, " + Converter.ToString( hi.Width ) + ", " + Converter.ToString( hi.Height ) );
					_writer.SetAttribute( "ViewportUnits", "Absolute" );
					_writer.EndElement();
					break;
				}
			}

			_writer.EndElement();
		}

		/// <summary>
		/// Writes stroke attributes for the current pen; values equal to the defaults (thickness 1,
		/// flat caps, miter join, miter limit 10) are left out.
		/// </summary>
		private void SavePen( Pen pen )
		{
			if ( pen == null )
				return;

			_writer.SetAttribute( "Stroke", _pen.Color.ToHex() );

			if ( _pen.Width != 1 )
				_writer.SetAttribute( "StrokeThickness", _pen.Width );

			if ( _pen.Style != DashStyle.Solid )
			{
				float[] pattern = _pen.GetStylePattern();
				CharBuffer cb = new CharBuffer();

				for ( int i = 0, l = pattern.Length; i < l; i++ )
				{
					// XPS dash lengths are multiples of the stroke thickness, so the pattern is
					// divided by the pen width before conversion to pixels.
					cb.Add( Converter.ToString( Converter.PointsToPixels( pattern[i] / _pen.Width ), 3 ) );

					if ( i < l - 1 )
						cb.Add( " " );
				}

				_writer.SetAttribute( "StrokeDashArray", cb.ToString() );
			}

			if ( _pen.Cap != LineCap.Flat )
			{
				string cap = _pen.Cap.ToString();
				_writer.SetAttribute( "StrokeStartLineCap", cap );
				_writer.SetAttribute( "StrokeEndLineCap", cap );
			}

			if ( _pen.Join != LineJoin.Miter )
				_writer.SetAttribute( "StrokeLineJoin", _pen.Join.ToString() );

			if ( _pen.MiterLimit != 10f )
				_writer.SetAttribute( "StrokeMiterLimit", _pen.MiterLimit );
		}

		/// <summary>
		/// Moves the pen only on a jump of more than 0.01: 12.345 and 12.35 truncate to 1234 and
		/// 1235 and count as the same place, leaving _posX unchanged.
		/// </summary>
		private void SetTextPosition( float x, float y )
		{
			int priorX = (int)( _posX * 100 );
			int nextX = (int)( x * 100 );
			int priorY = (int)( _posY * 100 );
			int nextY = (int)( y * 100 );

			if ( Math.Abs( priorX - nextX ) > 1 || Math.Abs( priorY - nextY ) > 1 )
			{
				bool underline = false;
				bool strikeout = false;

				// A decoration never spans a jump: it is drawn up to the old position and
				// restarted at the new one.
				if ( _underlineStarted )
				{
					underline = true;
					EndUnderline();
				}

				if ( _strikeoutStarted )
				{
					strikeout = true;
					EndStrikeout();
				}

				_posX = x;
				_posY = y;

				if ( underline )
					StartUnderline();

				if ( strikeout )
					StartStrikeout();
			}
		}

		private void StartStrikeout()
		{
			if ( !_strikeoutStarted )
			{
				_strikeoutStarted = true;
				_strikeoutX = _posX;
				// Strikeout sits a third of the font size above the baseline: with size 12, ascent
				// 9.6 and y 100, at 105.6.
				_strikeoutY = _posY + _fontAscent - ( _fontSize / 3f );
			}
		}

		private void StartUnderline()
		{
			if ( !_underlineStarted )
			{
				_underlineStarted = true;
				_underlineX = _posX;
				// Underline sits a sixth of the font size below the baseline: with the same
				// numbers, at 111.6.
				_underlineY = _posY + _fontAscent + ( _fontSize / 6f );
			}
		}

        #endregion // Private methods (private members)

        #region Private Classes

        /// <summary>
        /// Tells PopState whether a popped entry carries values to restore.
        /// </summary>
        private enum StateType
        {
            Real,
            Dummy
        }

        private abstract class State
        {
            protected State()
            {
            }

            public abstract StateType Type { get; }
        }

        /// <summary>
        /// Snapshot of the values restored by PopState: font, brush, pen, matrix, spacing and fill
        /// rule.
        /// </summary>
        private class RealState : State
        {
            private Infragistics.Documents.Reports.Graphics.Font _font;
            private Brush _brush;
            private Pen _pen;
            private Matrix _matrix;
            private float _charSpacing;
            private bool _alternateFill;

            public override StateType Type
            {
                get { return StateType.Real; }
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

            public Infragistics.Documents.Reports.Graphics.Font Font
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
        }

        /// <summary>
        /// Marks a Canvas opened only for a transform or clip; popping it closes the Canvas and
        /// restores nothing.
        /// </summary>
        private class DummyState : State
        {
            public override StateType Type
            {
                get { return StateType.Dummy; }
            }
        }

        /// <summary>
        /// Pending text run: start position, accumulated width and characters, plus the flag that
        /// blocks reentrant flushing.
        /// </summary>
        private class TextState
        {
            private float _x;
            private float _y;
            private float _width;
            private bool _flushing;
            private CharBuffer _cb;

            public TextState()
            {
                // 250 is only the buffer's initial size.
                _cb = new CharBuffer( 250 );
            }

            public CharBuffer Buffer
            {
                get { return _cb; }
            }

            public bool Flushing
            {
                get { return _flushing; }
                set { _flushing = value; }
            }

            public float Width
            {
                get { return _width; }
                set { _width = value; }
            }

            public float X
            {
                get { return _x; }
                set { _x = value; }
            }

            public float Y
            {
                get { return _y; }
                set { _y = value; }
            }

            /// <summary>
            /// Also clears Flushing, so FlushText can run again once a run has been written or
            /// dropped.
            /// </summary>
            public void Reset()
            {
                _x = 0f;
                _y = 0f;
                _width = 0f;
                _flushing = false;
                _cb.Clear();
            }
        }

        #endregion
    }
}
